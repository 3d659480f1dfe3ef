namespace GarneNo.Rett.Serializer.JSON
{
    public class JsonSignatureEngine : WrappingSignatureEngineBase
    {
        /// <summary>
        /// Signature engine that uses the JSON serializer for both the payload and the signed
        /// wrapper.
        /// </summary>
        public JsonSignatureEngine() : base(new JsonSerializer())
        {
        }
    }
}
