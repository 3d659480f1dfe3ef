/*
 * Raised for the server's clock-skew error; unlike the other server errors, LicenseManager keeps
 * the stored license key.
 */
namespace GarneNo.Rett
{
    public class TimestampOutOfSyncException : LicenseException
    {
        public TimestampOutOfSyncException() : base(ErrorType.TimestampOutOfSync, "The time on your machine is too different from the time on the validation server, and therefore your license could not be validated.")
        {
            
        }
    }
}
