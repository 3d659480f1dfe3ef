/*
 * License failure tagged with ErrorType.InvalidSignature, raised by verifiers and for the server's
 * signature error.
 */
namespace GarneNo.Rett
{
    public class InvalidSignatureException : LicenseException
    {
        public InvalidSignatureException() : base(ErrorType.InvalidSignature, "The digital signature in your license was incorrect.")
        {
        }
    }
}
