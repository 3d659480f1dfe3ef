using System;
using ZenriDex.Core.Native;

namespace ZenriDex.UI.ViewModels
{
    /// <summary>
    /// Makes the region editor of a monitor; the action applies the regions of every monitor.
    /// </summary>
    internal interface ISetRegionViewModelFactory
    {
        SetRegionViewModel Create(Monitor monitor, Action apply);
    }
}
