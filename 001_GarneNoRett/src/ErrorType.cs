/*
 * Failure categories shared by license exceptions and by the server's JSON error replies.
 */
namespace GarneNo.Rett
{
    public enum ErrorType
    {
        InvalidSignature,
        Undecodable,
        Expired,
        TimestampOutOfSync,
        Revoked
    }
}
