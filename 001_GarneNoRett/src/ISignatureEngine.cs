/*
 * Creates RSA signers and verifiers from Base64 key strings and generates new key pairs.
 */
namespace GarneNo.Rett
{
    public interface ISignatureEngine
    {
        ISigner GetSigner(string privateKey);
        IVerifier GetVerifier(string publicKey);
        Keys GenerateKeyPair(int keySize = 4096);
    }
}
