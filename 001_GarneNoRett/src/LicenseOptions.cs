using System;

namespace GarneNo.Rett
{
    /// <summary>
    /// LocalCacheTime defaults to one day when it is not given.
    /// </summary>
    public class LicenseOptions
    {
        public LicenseOptions(Uri validationEndpoint, bool allowOfflineActivation = false,
            TimeSpan? localCacheTime = null)
        {
            ValidationEndpoint = validationEndpoint;
            AllowOfflineActivation = allowOfflineActivation;
            LocalCacheTime = localCacheTime ?? TimeSpan.FromDays(1);
        }

        public Uri ValidationEndpoint { get; }
        public TimeSpan LocalCacheTime { get; }

        /// <summary>
        /// If allowed, the license manager will allow unchecked licenses if the server cannot be reached.
        /// If the server responds, but not with a valid license, an exception will still be thrown.
        /// </summary>
        public bool AllowOfflineActivation { get; }
    }
}
