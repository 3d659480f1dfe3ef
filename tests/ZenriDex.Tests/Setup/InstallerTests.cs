/*
 * Runs the installer's parts the way their hosts would and checks what they leave behind. The
 * setup events are called through reflection with InstallUtil-style context parameters. The MSI
 * custom actions get a session opened by msi.dll. The license validator talks to a local HTTP
 * listener. Results are read back from the saved configuration JSON, the current user's Run
 * registry key, the console log and the license file in app data.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using GarneNo.Rett.Serializer.JSON;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using Newtonsoft.Json;
using Xunit;
using ZenriDex.Core;
using ZenriDex.Core.Licensing;
using ZenriDex.Core.Settings;
using ZenriDex.DTO;
using ZenriDex.Installer;
using ZenriDex.Licensing;
using ZenriDex.SetupEvents;

namespace ZenriDex.Tests.Setup
{
    /// <summary>
    /// The installer parts as their hosts run them: the setup events as InstallUtil does, the custom
    /// actions as msiexec does, on the msi.dll stand-in. What they set is in the core's configuration.
    /// </summary>
    public class InstallerTests : HubTestBase
    {
        /// <summary>
        /// Opens an installer session for a package path and returns its handle through the out
        /// parameter; the uint result is not checked by the test.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern uint MsiOpenPackageW(string packagePath, out IntPtr session);

        /// <summary>
        /// Deserializes the file again on every access, so each assertion sees the configuration as
        /// written at that moment.
        /// </summary>
        private Configuration Stored => JsonConvert.DeserializeObject<Configuration>(File.ReadAllText(ConfigurationPath));

        /// <summary>
        /// Null when either the Run key or the ZenriDex value is absent, thanks to the
        /// null-conditional call.
        /// </summary>
        private static string RunValue() => (string)Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run")?.GetValue("ZenriDex");

        [Fact]
        public void SetupEventsRefuseASerialOfAnotherKeyAndTurnUpdatesOff()
        {
            var engine = new JsonSignatureEngine();
            // The serial is signed with a key pair generated on the spot, not the product's, which
            // is what makes it a serial of another key.
            var serial = engine.GetSigner(engine.GenerateKeyPair(1024).PrivateKey).Sign(new SoftwareLicense { RegisteredTo = "Eve" });
            // LogToConsole=true makes the install context write its log messages to the console,
            // which is how the error text can be captured below.
            var installer = new InstallerParameters { Context = new InstallContext(null, new[] { "LogToConsole=true" }) };
            installer.Context.Parameters["serialcode"] = Convert.ToBase64String(serial);
            installer.Context.Parameters["email"] = "Eve";
            installer.Context.Parameters["updates"] = "off";
            // Console output is redirected into a StringWriter and restored in finally, so an
            // exception from Invoke cannot leave later tests writing into this log.
            var console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                // OnAfterInstall is protected, so it is reached through reflection on the base
                // Installer type; Invoke dispatches virtually to any override in
                // InstallerParameters. The empty Hashtable is the saved state argument.
                typeof(System.Configuration.Install.Installer).GetMethod("OnAfterInstall", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(installer, new object[] { new Hashtable() });
            }
            finally
            {
                Console.SetOut(console);
            }

            // The message must appear as a whole line, including its trailing newline.
            Assert.Contains("Error: Serial code was invalid and was not stored" + Environment.NewLine, log.ToString());
            Assert.False(File.Exists(Path.Combine(_appData, "ZenriDex", "license.key")));
            // The updates=off parameter is still applied even though the serial was refused.
            Assert.False(Stored.Updates.Enabled);
        }

        [Fact]
        public void CustomActionsClearStartWithWindowsOnUninstallAndSetItOnInstall()
        {
            MsiOpenPackageW("", out var handle);
            using (var session = Session.FromHandle(handle, true))
            {
                // Uninstall runs first on the fresh session, so the later Install is checked
                // against a cleared state.
                Assert.Equal(ActionResult.Success, CustomActions.Uninstall(session));
                Assert.False(Stored.Startup.StartOnLogon);
                Assert.Null(RunValue());

                // UPDATES = "0" is the session property that Install reads to turn updates off.
                session["UPDATES"] = "0";
                Assert.Equal(ActionResult.Success, CustomActions.Install(session));
                Assert.True(Stored.Startup.StartOnLogon);
                // The Run value holds the executable path wrapped in double quotes.
                Assert.Equal($"\"{Bootstrapper.ExecutablePath}\"", RunValue());
                Assert.False(Stored.Updates.Enabled);
            }
        }

        [Fact]
        public async Task ValidateAsksTheLicenseServerAndReadsItsAnswer()
        {
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:47613/validate/");
                server.Start();
                // Only one request is served: the continuation parses the body as a
                // LicenseCheckRequest, replies Revoked, and hands the parsed request back for the
                // final assertion.
                var asked = server.GetContextAsync().ContinueWith(request =>
                {
                    var check = JsonConvert.DeserializeObject<LicenseCheckRequest>(new StreamReader(request.Result.Request.InputStream).ReadToEnd());
                    var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new LicenseCheckResult { Result = DTO.LicenseResult.Revoked }));
                    request.Result.Response.OutputStream.Write(body, 0, body.Length);
                    request.Result.Response.Close();
                    return check;
                });

                // Create comes before Get, which returns the validator the call below uses.
                LicenseValidator.Create("api key");
                Assert.Equal(DTO.LicenseResult.Revoked, LicenseValidator.Get().Validate("serial", "Ada", "1.2").ReturnCode);
                // Awaited only after Validate has returned, by which point the listener has
                // already read the request that carried the username.
                Assert.Equal("Ada", (await asked).Username);
            }
        }
    }
}
