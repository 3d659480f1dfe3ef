/*
 * Runs the license commands through the core's command registry and executor, as the core does for
 * a request, and checks their result texts and exceptions. One test signs a license with a key the
 * core does not verify with. Another sends a string that is no key and plays the validation server
 * on a local HttpListener, answering once with an Undecodable error.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Caliburn.Micro;
using GarneNo.Rett;
using GarneNo.Rett.Serializer.JSON;
using Xunit;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Licensing;

namespace ZenriDex.Tests.Licensing
{
    /// <summary>
    /// The licence commands as the core runs them, with the settings of the tests' App.config.
    /// </summary>
    public class LicenseCommandsTests : HubTestBase
    {
        private static async Task<CommandResponse> Execute(SimpleContainer core, string name, string key = null)
        {
            // The key argument is added only when given, so status and remove run with no
            // arguments.
            var arguments = new Dictionary<string, object>();
            if (key != null) arguments["key"] = key;
            return await core.GetInstance<ICommandExecutor>().Execute(core.GetInstance<ICommandRegistry>().CreateRequest(name, arguments));
        }

        [Fact]
        public async Task StatusWithNothingStoredAndRemoveAnswerWithTheirTexts()
        {
            var core = await Start(ApplicationPart.Core);

            Assert.Equal("No valid license is applied.", (await Execute(core, "license:status")).Result.ToString());
            Assert.Equal("Removed the license.", (await Execute(core, "license:remove")).Result.ToString());
        }

        [Fact]
        public async Task KeysSignedByAnotherKeyOrUndecodableAreRefused()
        {
            var core = await Start(ApplicationPart.Core);
            var engine = new JsonSignatureEngine();
            // A freshly made key pair, not the one the core verifies with, so the signature check
            // must fail.
            var otherKey = engine.GetSigner(engine.GenerateKeyPair(1024).PrivateKey)
                .Sign(new SoftwareLicense { RegisteredTo = "Eve", Expires = DateTime.UtcNow.AddDays(30) });

            var wrong = await Execute(core, "license:apply", Convert.ToBase64String(otherKey));
            Assert.IsType<InvalidSignatureException>(wrong.Exception);
            Assert.Equal("The digital signature in your license was incorrect.", wrong.Exception.Message);

            // An undecodable key goes to the licence server, which says so.
            using (var server = new HttpListener())
            {
                // The validation address the core's license options point at under the tests'
                // configuration.
                server.Prefixes.Add("http://127.0.0.1:47613/validate/");
                server.Start();
                var answer = server.GetContextAsync().ContinueWith(request =>
                {
                    var response = request.Result.Response;
                    response.StatusCode = 400;
                    response.ContentType = "application/json";
                    // Error is sent as the enum's integer value in a JSON body.
                    var body = Encoding.UTF8.GetBytes($"{{\"Error\":{(int)ErrorType.Undecodable}}}");
                    response.OutputStream.Write(body, 0, body.Length);
                    response.Close();
                });

                var undecodable = await Execute(core, "license:apply", "not a key!");
                // Awaiting the answer makes sure the server handled the request before the
                // listener is disposed.
                await answer;
                Assert.Equal("The license you provided was undecodable.", undecodable.Exception.Message);
            }
        }
    }
}
