using System;

namespace ZenriDex.Update
{
    /// <summary>
    /// Represents information of an update check.
    /// </summary>
    public class UpdateResult
    {
        /// <summary>
        /// Gets or sets the version string of the latest edition of ZenriDex.
        /// </summary>
        public string NewVersion { get; set; }


        /// <summary>
        /// Gets or sets whether the update check was able to find an update.
        /// </summary>
        public bool FoundUpdate { get; set; }

        /// <summary>
        /// Gets or sets the download URL for the new version.
        /// </summary>
        public Uri UrlFile { get; set; }

        /// <summary>
        /// Gets or sets the changelog that explains changes made between the current version and the newer version.
        /// </summary>
        public string Changelog { get; set; }

        /// <summary>
        /// Gets or sets whether the current installation needs to be upgraded.
        /// </summary>
        public bool NeedsUpgrade { get; set; }
    }
}
