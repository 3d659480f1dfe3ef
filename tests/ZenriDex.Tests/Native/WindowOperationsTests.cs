/*
 * Checks, through the core's IZenriDexWindowOperationsAccessor, that maximizing a window to a
 * region moves it there and stores the region's hash in a MAXTOMIZED property. It also checks that
 * RestorePosition returns the window to its earlier rectangle and removes that property.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using Caliburn.Micro;
using Xunit;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.Native;
using ZenriDex.Core.Native.Windows;

namespace ZenriDex.Tests.Native
{
    public class WindowOperationsTests : HubTestBase
    {
        [Fact]
        public async Task WindowIsMaximizedToARegionAndRestored()
        {
            NativeLayerTests.UseDesktop("window 0x10020 pid 1 class Notepad rect 100 100 900 700 title Untitled");
            var core = await Start(ApplicationPart.Core);
            var window = SystemWindowManager.Current.FromHandle((IntPtr)0x10020);
            var operations = core.GetInstance<IZenriDexWindowOperationsAccessor>().For(window);
            var region = new Rectangle(960, 0, 960, 1040);

            operations.MaximizeToRegion(region);
            Assert.Equal(region, window.Position);
            Assert.Equal(region.GetHashCode(), window.GetProperty("MAXTOMIZED"));

            operations.RestorePosition();
            // The file's rect 100 100 900 700 is left, top, right, bottom, so the restored window
            // has width 800 and height 600.
            Assert.Equal(new Rectangle(100, 100, 800, 600), window.Position);
            Assert.False(window.HasProperty("MAXTOMIZED"));
        }
    }
}
