/*
 * Builds RSA signing on top of any ISerializer. The signer serializes the payload, signs those
 * bytes, and then serializes a wrapper holding the payload and the Base64 signature. The verifier
 * asks the serializer to split a wrapper back into signature and payload bytes, checks them, and
 * only then deserializes the payload. A verifier refuses a private key, a signer requires one, and
 * subclasses supply only the serializer.
 */
namespace GarneNo.Rett.Serializer
{
    using System;
    using System.Security.Cryptography;

    /// <summary>
    /// [Serializable] lets BinaryFormatter write the wrapper; Signature and Data are the names both
    /// serializers look up when splitting an envelope.
    /// </summary>
    [Serializable]
    internal class SignatureWrapper<T>
    {
        public string Signature { get; set; }
        public T Data { get; set; }
    }

    internal class WrappingSigner : WrappingVerifier, ISigner
    {
        public WrappingSigner(ISerializer serializer, string key) : base(serializer, key)
        {
            // Runs after the base constructors have imported the key.
            ThrowIfOnlyPublicKey();
        }

        public byte[] Sign<T>(T data)
        {
            // The signature covers the serialized payload alone, not the wrapper, so verification
            // must recover exactly those payload bytes.
            var serializedData = Serializer.Serialize(data);
            var signedData = ServiceProvider.SignData(serializedData, HashAlgorithm, Padding);
            var wrapper = new SignatureWrapper<T>
            {
                Data = data,
                Signature = Convert.ToBase64String(signedData)
            };
            return Serializer.Serialize(wrapper);
        }
    }

    internal class WrappingVerifier : RSAHelperBase, IVerifier
    {
        public WrappingVerifier(ISerializer serializer, string key) : base(key)
        {
            Serializer = serializer;
            // Signers derive from this class, so the private-key rejection applies only to plain
            // verifiers.
            if (!(this is WrappingSigner))
            {
                ThrowIfContainsPrivateKey();
            }
        }

        protected ISerializer Serializer { get; }

        public T Verify<T>(byte[] signed)
        {
            var withData = Serializer.DeserializeSignature(signed);
            // A signature string that is not Base64 throws FormatException, which
            // LicenseManager.DecodeLicense turns into null; a mismatch throws
            // InvalidSignatureException.
            if (ServiceProvider.VerifyData(withData.Data, Convert.FromBase64String(withData.Signature), HashAlgorithm, Padding))
            {
                return Serializer.Deserialize<T>(withData.Data);
            }
            throw new InvalidSignatureException();
        }
    }


    public abstract class WrappingSignatureEngineBase : ISignatureEngine
    {
        private readonly ISerializer _serializer;

        protected WrappingSignatureEngineBase(ISerializer serializer)
        {
            _serializer = serializer;
        }

        public ISigner GetSigner(string privateKey)
        {
            return new WrappingSigner(_serializer, privateKey);
        }

        public IVerifier GetVerifier(string publicKey)
        {
            return new WrappingVerifier(_serializer, publicKey);
        }

        public Keys GenerateKeyPair(int keySize = 4096)
        {
            // A new provider creates a random key of keySize bits; ExportCspBlob(false) gives the
            // public blob and true gives the full private one.
            var csp = new RSACryptoServiceProvider(keySize);
            return new Keys(Convert.ToBase64String(csp.ExportCspBlob(false)), Convert.ToBase64String(csp.ExportCspBlob(true)));
        }
    }
}
