/*
 * A verifier that can also sign, turning a value into a signed byte envelope.
 */
namespace GarneNo.Rett
{
    public interface ISigner : IVerifier
    {
        byte[] Sign<T>(T data);
    }
}
