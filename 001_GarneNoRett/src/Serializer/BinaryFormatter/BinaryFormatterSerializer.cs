/*
 * Implements ISerializer with the .NET BinaryFormatter, whose output embeds type information, so
 * Deserialize rebuilds whatever object graph the bytes describe and then casts it to T.
 * DeserializeSignature expects a graph with Signature and Data properties, like the signing
 * wrapper, and serializes the Data value again on its own, matching how the signer serialized the
 * payload before signing it.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace GarneNo.Rett.Serializer.BinaryFormatter
{
    public class BinaryFormatterSerializer : ISerializer
    {
        private object DeserializeInternal(byte[] data)
        {
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (var stream = new MemoryStream(data))
            {
                return formatter.Deserialize(stream);
            }
        }

        private byte[] SerializeInternal(object data)
        {
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, data);
                stream.Seek(0, SeekOrigin.Begin);
                return stream.ToArray();
            }
        }

        public T Deserialize<T>(byte[] data)
        {
            // A graph of a different type makes the cast throw InvalidCastException.
            return (T) DeserializeInternal(data);
        }

        public byte[] Serialize<T>(T data)
        {
            return SerializeInternal(data);
        }

        /// <summary>
        /// Reads the properties by reflection because the wrapper's generic argument is unknown
        /// here; a graph lacking either property makes GetProperty return null, so the call throws.
        /// </summary>
        public DeserializedSignature DeserializeSignature(byte[] data)
        {
            var readData = DeserializeInternal(data);
            return new DeserializedSignature
            {
                Signature = (string)readData.GetType().GetProperty("Signature").GetValue(readData),
                Data = SerializeInternal(readData.GetType().GetProperty("Data").GetValue(readData))
            };
        }
    }
}
