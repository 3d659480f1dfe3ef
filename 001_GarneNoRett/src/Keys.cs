/*
 * Holds a generated RSA key pair as Base64 CSP blobs; the private blob also contains the public
 * parameters.
 */
namespace GarneNo.Rett
{
    public class Keys
    {
        public Keys(string publicKey, string privateKey)
        {
            PublicKey = publicKey;
            PrivateKey = privateKey;
        }

        public string PublicKey { get; }
        public string PrivateKey { get; }
    }
}
