/*
 * Converts payloads to and from bytes, and splits a signed envelope into signature and payload.
 */
namespace GarneNo.Rett.Serializer
{
    public interface ISerializer
    {
        byte[] Serialize<T>(T data);
        DeserializedSignature DeserializeSignature(byte[] data);
        T Deserialize<T>(byte[] data);
    }
}
