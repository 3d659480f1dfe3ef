/*
 * Carries a list of rectangles, stored by reference at construction and replaceable through the
 * public setter.
 */
namespace ZenriDex.Core.Communication.Messages
{
    using System.Collections.Generic;
    using System.Drawing;

    public class RegionsChangedMessage : Message
    {
        public IList<Rectangle> Regions { get; set; }

        public RegionsChangedMessage(IList<Rectangle> regions)
        {
            this.Regions = regions;
        }
    }
}
