/*
 * Raised when a successful server reply holds a key that fails to decode; uses the Undecodable
 * category.
 */
namespace GarneNo.Rett
{
    public class ServerReturnedInvalidLicenseException : LicenseException
    {
        public ServerReturnedInvalidLicenseException() : base(ErrorType.Undecodable, "The server returned an updated license key that was not decodable.")
        {
        }
    }
}
