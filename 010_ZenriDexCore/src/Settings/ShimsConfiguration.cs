/*
 * A settings section mapping each compatibility shim ID to true or false, for shims the user
 * turned on or off by hand; it starts empty.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ZenriDex.Core.Settings
{
    public class ShimsConfiguration
    {
        [DisplayName("Toggled shims")]
        [Description("Map of compatibility shim IDs and bool values indicating if you have manually turned enabled or disabled this shim.")]
        public Dictionary<string, bool> Toggled { get; set; } = new Dictionary<string, bool>();
    }
}
