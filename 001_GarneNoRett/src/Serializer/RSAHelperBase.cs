/*
 * Base for signers and verifiers. It imports a Base64 CSP key blob into an
 * RSACryptoServiceProvider and fixes SHA-512 with PKCS#1 v1.5 padding for both sides, so
 * signatures made by one can be checked by the other. The two guards let subclasses require either
 * a public-only key or a private key.
 */
using System;
using System.Security.Cryptography;

namespace GarneNo.Rett.Serializer
{
    public abstract class RSAHelperBase
    {
        protected RSAHelperBase(string key)
        {
            ServiceProvider = new RSACryptoServiceProvider();
            // Bad Base64 throws FormatException; ImportCspBlob accepts public or private blobs,
            // and PublicOnly reports which one was given.
            ServiceProvider.ImportCspBlob(Convert.FromBase64String(key));
        }

        protected RSACryptoServiceProvider ServiceProvider { get; }
        protected HashAlgorithmName HashAlgorithm { get; } = HashAlgorithmName.SHA512;
        protected RSASignaturePadding Padding { get; } = RSASignaturePadding.Pkcs1;

        protected void ThrowIfContainsPrivateKey()
        {
            if (!ServiceProvider.PublicOnly)
            {
                throw new ArgumentException("Private key is not supported");
            }
        }

        protected void ThrowIfOnlyPublicKey()
        {
            if (ServiceProvider.PublicOnly)
            {
                throw new ArgumentException("Private key was expected");
            }
        }
    }
}
