/*
 * Holds the title, subtitle and description text that Shim.Descriptions maps to.
 */
namespace ZenriDex.DTO
{
    public class ShimDescription
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Description { get; set; }
    }
}
