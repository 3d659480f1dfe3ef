/*
 * Describes a release with its version, optional date, download URI and a collection of feature
 * entries.
 */
using System;
using System.Collections.Generic;

namespace ZenriDex.DTO
{
    public class Release
    {
        public int Id { get; set; }
        public string Version { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public string Description { get; set; }
        public virtual ICollection<UpgradeFeature> Features { get; set; }
        public Uri DownloadUri { get; set; }
    }

    /// <summary>
    /// Like Feature, but without Id or IssueNumber: it holds only a type and a description.
    /// </summary>
    public class UpgradeFeature
    {
        public FeatureType? FeatureType { get; set; }
        public string Description { get; set; }
    }
}
