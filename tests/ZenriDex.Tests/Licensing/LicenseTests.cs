/*
 * Checks the signing engines and LicenseManager<T>. The signing tests sign a TestLicense with a
 * fresh 1024-bit key pair, verify it, then change the owner in the signed bytes so that the
 * verifier must refuse it. The manager tests give LicenseManager an in-memory storage and a
 * validation URL on a free loopback port. There, Apply serves exactly one response with a chosen
 * status, content type and body. Each test checks the license returned or the exception thrown,
 * and what the storage holds afterwards.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GarneNo.Rett;
using GarneNo.Rett.Serializer.BinaryFormatter;
using GarneNo.Rett.Serializer.JSON;
using Xunit;

namespace ZenriDex.Tests.Licensing
{
    /// <summary>
    /// Serializable lets the BinaryFormatter engine write it.
    /// </summary>
    [Serializable]
    public class TestLicense : ILicense
    {
        public string Owner { get; set; }
        public DateTime? Expires { get; set; }
    }

    public class LicenseSigningTests
    {
        /// <summary>
        /// The theory runs once for each engine.
        /// </summary>
        public static readonly TheoryData<ISignatureEngine> Engines = new TheoryData<ISignatureEngine>
        {
            new JsonSignatureEngine(), new BinaryFormatterSignatureEngine()
        };

        [Theory, MemberData(nameof(Engines))]
        public void SignedLicenseVerifiesAndTamperedOneIsRefused(ISignatureEngine engine)
        {
            var keys = engine.GenerateKeyPair(1024);
            var signed = engine.GetSigner(keys.PrivateKey).Sign(new TestLicense { Owner = "Ada", Expires = new DateTime(2030, 1, 1) });

            var verified = engine.GetVerifier(keys.PublicKey).Verify<TestLicense>(signed);
            Assert.Equal("Ada", verified.Owner);

            // For JSON the signed bytes are text, so replacing the owner in the decoded string
            // tampers with them.
            var tampered = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(signed).Replace("Ada", "Eve"));
            // Binary output may not survive a trip through a UTF-8 string, so for this engine the
            // bytes are changed in place. ASCII decoding maps each byte to one char, so the index
            // of "Ada" is its byte offset, and 'A' becomes 'E'.
            if (engine is BinaryFormatterSignatureEngine)
            {
                tampered = (byte[])signed.Clone();
                var at = Encoding.ASCII.GetString(signed).IndexOf("Ada", StringComparison.Ordinal);
                tampered[at] = (byte)'E';
            }
            Assert.Throws<InvalidSignatureException>(() => engine.GetVerifier(keys.PublicKey).Verify<TestLicense>(tampered));
        }

        [Fact]
        public void VerifierRefusesAPrivateKey()
        {
            var engine = new JsonSignatureEngine();
            var keys = engine.GenerateKeyPair(1024);
            // A verifier is made only from a public key; given the private one, the engine throws.
            Assert.Throws<ArgumentException>(() => engine.GetVerifier(keys.PrivateKey));
        }
    }

    public class LicenseManagerTests
    {
        private class MemoryStorage : ILicenseStorage
        {
            /// <summary>
            /// What the manager stored last; Set replaces it and Remove clears it to null.
            /// </summary>
            public string Stored;
            /// <summary>
            /// Only Remove sets this, so a test can tell a removal apart from any store.
            /// </summary>
            public bool Removed;
            public event EventHandler<LicenseChangedEventArgs> Changed;
            public Task<string> Get() => Task.FromResult(Stored);
            public Task<DateTime> GetLastCheck() => Task.FromResult(DateTime.MinValue);
            public Task Set(string license) { Stored = license; return Task.CompletedTask; }
            public Task Remove() { Removed = true; Stored = null; return Task.CompletedTask; }
        }

        private static readonly JsonSignatureEngine Engine = new JsonSignatureEngine();
        /// <summary>
        /// One key pair for every test; the manager verifies with its public half.
        /// </summary>
        private static readonly Keys Keys = Engine.GenerateKeyPair(1024);

        /// <summary>
        /// Licenses expire 30 days ahead, so they are valid now; the signed bytes are turned into
        /// Base64 before the manager is given them.
        /// </summary>
        private static string Encode(string owner) =>
            Convert.ToBase64String(Engine.GetSigner(Keys.PrivateKey).Sign(new TestLicense { Owner = owner, Expires = DateTime.UtcNow.AddDays(30) }));

        private static int FreePort()
        {
            // Port 0 makes the system pick a free port, which is read back and released for the
            // listener, or, in the offline test, left with nothing listening.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Runs ApplyLicense against a validation server on 127.0.0.1 that answers once.</summary>
        private static async Task<(Task<TestLicense> result, MemoryStorage storage)> Apply(int status, string contentType, string body, bool allowOffline = false)
        {
            var url = $"http://127.0.0.1:{FreePort()}/validate/";
            // Storage starts with "old", so a test can see whether the manager replaced it.
            var storage = new MemoryStorage { Stored = "old" };
            var manager = new LicenseManager<TestLicense>(new LicenseOptions(new Uri(url), allowOffline),
                Engine.GetVerifier(Keys.PublicKey), new HttpClient(), storage);
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                // Answers exactly one request with the given status, an optional content type and
                // a body; an empty body writes nothing.
                var serve = Task.Run(async () =>
                {
                    var context = await listener.GetContextAsync();
                    context.Response.StatusCode = status;
                    if (contentType != null) context.Response.ContentType = contentType;
                    var bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
                    if (bytes.Length > 0) context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                });
                var result = manager.ApplyLicense(Encode("Ada"));
                // The failure is swallowed here only so that the server task can be awaited and
                // the listener disposed; the caller awaits result again to see the exception.
                try { await result; } catch { }
                await serve;
                return (result, storage);
            }
        }

        [Fact]
        public async Task NoContentKeepsAndStoresTheLicense()
        {
            // 204 brings no replacement, so the license that was sent is returned and stored.
            var (result, storage) = await Apply(204, null, null);
            Assert.Equal("Ada", (await result).Owner);
            Assert.Equal("Ada", Engine.GetVerifier(Keys.PublicKey).Verify<TestLicense>(Convert.FromBase64String(storage.Stored)).Owner);
        }

        [Fact]
        public async Task AReplacementLicenseIsStoredAndReturned()
        {
            // A 200 text body is taken as a replacement license and stored in place of the one
            // sent.
            var (result, storage) = await Apply(200, "text/plain", Encode("Bob"));
            Assert.Equal("Bob", (await result).Owner);
            Assert.Equal("Bob", Engine.GetVerifier(Keys.PublicKey).Verify<TestLicense>(Convert.FromBase64String(storage.Stored)).Owner);
        }

        [Fact]
        public async Task AnUndecodableReplacementIsRefused()
        {
            // "@@@" is not Base64, so the replacement cannot be decoded.
            var (result, _) = await Apply(200, "text/plain", "@@@");
            await Assert.ThrowsAsync<ServerReturnedInvalidLicenseException>(() => result);
        }

        [Theory]
        [InlineData(ErrorType.InvalidSignature, typeof(InvalidSignatureException), true)]
        [InlineData(ErrorType.Undecodable, typeof(UndecodableLicenseException), true)]
        [InlineData(ErrorType.Expired, typeof(ExpiredLicenseException), true)]
        [InlineData(ErrorType.Revoked, typeof(RevokedLicenseException), true)]
        [InlineData(ErrorType.TimestampOutOfSync, typeof(TimestampOutOfSyncException), false)]
        public async Task ServerErrorsBecomeTheirExceptions(ErrorType error, Type exception, bool removesStored)
        {
            // Each error code sent as JSON maps to its own exception; every one except
            // TimestampOutOfSync also removes the stored license.
            var (result, storage) = await Apply(400, "application/json", $"{{\"Error\":{(int)error},\"Message\":\"no\"}}");
            var thrown = await Record.ExceptionAsync(() => result);
            Assert.IsType(exception, thrown);
            Assert.Equal(removesStored, storage.Removed);
        }

        [Fact]
        public async Task AnUnknownStatusIsAnUnknownException()
        {
            // A status the manager does not map gives UnknownException and leaves the storage
            // alone.
            var (result, storage) = await Apply(503, "text/plain", "down");
            await Assert.ThrowsAsync<UnknownException>(() => result);
            Assert.False(storage.Removed);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task NoServerFailsUnlessOfflineActivationIsAllowed(bool allowOffline)
        {
            // Nothing listens on the free port, so the request fails; with allowOffline the
            // license is accepted without the server.
            var manager = new LicenseManager<TestLicense>(new LicenseOptions(new Uri($"http://127.0.0.1:{FreePort()}/validate/"), allowOffline),
                Engine.GetVerifier(Keys.PublicKey), new HttpClient(), new MemoryStorage());
            var apply = manager.ApplyLicense(Encode("Ada"));
            if (allowOffline)
                Assert.Equal("Ada", (await apply).Owner);
            else
                await Assert.ThrowsAsync<HttpRequestException>(() => apply);
        }
    }
}
