/*
 * Describes one numbered feature entry. Its type and issue number are nullable, so either may be
 * absent.
 */
namespace ZenriDex.DTO
{
    public class Feature
    {
        public int Id { get; set; }
        public FeatureType? FeatureType { get; set; }
        public string Description { get; set; }

        public int? IssueNumber { get; set; }
    }

    public enum FeatureType
    {
        Feature,
        Improvement,
        Bug,
    }
}
