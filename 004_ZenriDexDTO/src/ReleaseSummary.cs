/*
 * Condenses a release into its main fields plus a feature count, instead of holding the feature
 * entries themselves.
 */
using System;

namespace ZenriDex.DTO
{
    public class ReleaseSummary
    {
        public int Id { get; set; }
        public string Version { get; set; }
        public string Description { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public int FeatureCount { get; set; }
        public Uri DownloadUri { get; set; }
    }
}
