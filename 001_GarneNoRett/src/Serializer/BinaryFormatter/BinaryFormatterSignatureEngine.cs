/*
 * Signature engine that uses BinaryFormatter for both the payload and the signed wrapper.
 */
namespace GarneNo.Rett.Serializer.BinaryFormatter
{
    public class BinaryFormatterSignatureEngine : WrappingSignatureEngineBase
    {
        public BinaryFormatterSignatureEngine() : base(new BinaryFormatterSerializer())
        {
        }
    }
}
