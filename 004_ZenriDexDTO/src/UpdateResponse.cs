/*
 * Reports an UpdateStatus together with the latest available Release.
 */
namespace ZenriDex.DTO
{
    public class UpdateResponse
    {
        public Release LatestAvailable { get; set; }

        public UpdateStatus Status { get; set; }
    }

    public enum UpdateStatus
    {
        /// <summary>
        /// Because the members are unnumbered, LatestVersionInstalled is 0 and is the default.
        /// </summary>
        LatestVersionInstalled,
        UpdateAvailable,
        UpdateBlockedDueToLicense
    }
}
