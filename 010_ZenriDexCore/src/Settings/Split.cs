/*
 * A node in a binary split tree: an optional orientation and distance, plus two child nodes.
 */
namespace ZenriDex.Core.Settings
{
    public class Split
    {
        public Orientation? Orientation { get; set; }
        public double? Distance { get; set; }
        public Split Child1 { get; set; }
        public Split Child2 { get; set; }
    }
}
