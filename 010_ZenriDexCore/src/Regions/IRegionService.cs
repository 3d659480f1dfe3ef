/*
 * Holds the current regions as rectangles and raises RegionsChanged when they change. It reads the
 * active region configuration for a monitor or sets it asynchronously. It also reports whether
 * virtual desktops keep separate regions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Regions
{
    public interface IRegionService
    {
        event EventHandler<EventArgs> RegionsChanged;

        bool VirtualDesktopsHaveSeparateRegions { get; }

        List<Rectangle> Regions { get; }

        RegionConfiguration GetActiveRegionForMonitor(ZenriDex.Core.Native.Monitor monitor);

        Task SetActiveRegionForMonitor(ZenriDex.Core.Native.Monitor monitor, RegionConfiguration configuration);
    }
}
