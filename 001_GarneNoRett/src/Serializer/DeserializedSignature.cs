/*
 * An envelope split into its Base64 signature text and the payload bytes that the signature
 * covers.
 */
namespace GarneNo.Rett.Serializer
{
    public class DeserializedSignature
    {
        public string Signature { get; set; }
        public byte[] Data { get; set; }
    }
}
