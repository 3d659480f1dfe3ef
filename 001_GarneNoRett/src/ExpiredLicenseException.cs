/*
 * License failure tagged with ErrorType.Expired and carrying a fixed user-facing message.
 */
namespace GarneNo.Rett
{
    public class ExpiredLicenseException : LicenseException
    {
        public ExpiredLicenseException() : base(ErrorType.Expired, "Your license has expired.")
        {
        }
    }
}
