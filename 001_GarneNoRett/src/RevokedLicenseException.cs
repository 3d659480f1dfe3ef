/*
 * License failure tagged with ErrorType.Revoked, raised for the server's revocation reply.
 */
namespace GarneNo.Rett
{
    public class RevokedLicenseException : LicenseException
    {
        public RevokedLicenseException() : base(ErrorType.Revoked, "Your license has been revoked.")
        {
        }
    }
}
