/*
 * A region configuration with type "split" whose layout is a Split tree.
 */
namespace ZenriDex.Core.Settings
{
    public class SplitRegionConfiguration : RegionConfiguration
    {
        public override string Type => "split";

        public Split Splits { get; set; }
    }
}
