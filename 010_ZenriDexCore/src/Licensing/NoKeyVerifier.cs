using GarneNo.Rett;

namespace ZenriDex.Core.Licensing
{
    /// <summary>
    /// The verifier where no public key of the product is configured: no signature is right.
    /// </summary>
    internal class NoKeyVerifier : IVerifier
    {
        public T Verify<T>(byte[] signed) => throw new InvalidSignatureException();
    }
}
