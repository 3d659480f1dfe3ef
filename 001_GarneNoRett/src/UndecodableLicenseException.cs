/*
 * License failure tagged with ErrorType.Undecodable, raised for the server's undecodable reply.
 */
namespace GarneNo.Rett
{
    public class UndecodableLicenseException : LicenseException
    {
        public UndecodableLicenseException() : base(ErrorType.Undecodable, "The license you provided was undecodable.")
        {
        }
    }
}
