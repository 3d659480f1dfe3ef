using System;
using GarneNo.Rett;
using GarneNo.Rett.Serializer.JSON;

namespace ZenriDex.Core.Licensing
{
    /// <summary>
    /// The licence settings of ZenriDex.exe.config, read through the given lookup: the licence
    /// server's address, and the verifier of the product's public key (with no key, no licence passes).
    /// </summary>
    public class LicenseSettings
    {
        public LicenseSettings(Func<string, string> setting)
        {
            var endpoint = setting("LicenseValidationEndpoint");
            var publicKey = setting("LicensePublicKey");
            Endpoint = endpoint != null ? new Uri(endpoint) : new Uri(Constants.BaseUri, "license/validate");
            Verifier = string.IsNullOrEmpty(publicKey) ? new NoKeyVerifier() : new JsonSignatureEngine().GetVerifier(publicKey);
        }

        public Uri Endpoint { get; }

        public IVerifier Verifier { get; }
    }
}
