using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ZenriDex.Core.Native.Windows;
using ZenriDex.Core.Native.Windows.Imports;
using Microsoft.Win32;
using Point = System.Drawing.Point;

namespace ZenriDex.Core.Native
{
    public class Monitor : IEquatable<Monitor>
    {
        /// <summary>
        /// Gets fired when a geometric change to the external monitor setup is detected.
        /// </summary>
        public static event EventHandler LayoutChanged;

        /// <summary>
        /// Gets fired when a monitor is connected.
        /// </summary>
        public static event EventHandler<MonitorChangedEventArgs> Connected;

        /// <summary>
        /// Gets fired when a monitor is disconnected.
        /// </summary>
        public static event EventHandler<MonitorChangedEventArgs> Disconnected;

        /// <summary>
        /// Gets fired when a monitor is changed.
        /// </summary>
        /// <remarks>
        /// Monitors are considered to be changed when their working area or resolution has changed.
        /// </remarks>
        public static event EventHandler<MonitorChangedEventArgs> Changed;

        /// <summary>
        /// Gets a list of monitors attached to the system
        /// </summary>
        public static ICollection<Monitor> AttachedMonitors
        {
            get
            {
                // Lazily loaded on first access and then cached. The cache is only refreshed by
                // DetectChanges, not by this getter.
                if (attachedMonitors != null)
                {
                    return attachedMonitors;
                }
                attachedMonitors = GetMonitors();
                return attachedMonitors;
            }
        }

        /// <summary>
        /// Gets the bounds of the entire desktop across all attached displays.
        /// There may be gaps in between monitors, if they are not all arranged neatly.
        /// </summary>
        public static Rectangle DesktopBounds =>
            new Rectangle(
                NativeMethods.GetSystemMetrics(SystemMetric.VirtualScreenLeft),
                NativeMethods.GetSystemMetrics(SystemMetric.VirtualScreenTop),
                NativeMethods.GetSystemMetrics(SystemMetric.VirtualScreenWidth),
                NativeMethods.GetSystemMetrics(SystemMetric.VirtualScreenHeight));

        /// <summary>
        /// Gets the technical device name of the display device.
        /// </summary>
        public string DeviceName { get; }

        /// <summary>
        /// Gets the Id of the monitor, which is the trailing portion of the <see cref="DeviceName"/> (ex: '1' for '\\.\DISPLAY1')
        /// </summary>
        public int Number { get; }

        public nint Handle { get; }

        /// <summary>
        /// Gets a string that contains the plug and play device instance id of the device plugged into a physical video output.
        /// To get information about that physical video output, pass this id to the <a href="https://docs.microsoft.com/en-us/windows/desktop/api/Dxva2/nf-dxva2-getnumberofphysicalmonitorsfromi">GetNumberOfPhysicalMonitorsFromI</a>
        /// or <a href="https://docs.microsoft.com/en-us/windows/desktop/api/Dxva2/nf-dxva2-getphysicalmonitorsfromi">GetPhysicalMonitorsFromIDirect3DDevice9</a> i function.
        /// Source: <a href="https://docs.microsoft.com/en-gb/windows/desktop/api/wingdi/ns-wingdi-_displaydevicea">MSDN</a>
        /// </summary>
        public string LocationIdentifier { get; }

        /// <summary>
        /// Gets the serial number id of this monitor based on its <see cref="DeviceName" /> + <see cref="LocationIdentifier" />.
        /// May be empty when there was no serial number in the EDID stored in the registry.
        /// </summary>
        public string SerialNumber { get; }

        public string FriendlyName { get; }

        public bool IsPrimary { get; }
        public bool IsRemote { get; }

        /// <summary>
        /// The entire area covered by the monitor in pix.
        /// </summary>
        public Rectangle Bounds { get; }

        /// <summary>
        /// Gets the work area - the bounds of the monitor screen minus space taken up by desktop toolbars - in pix.
        /// </summary>
        public Rectangle WorkingArea { get; }

        /// <summary>
        /// Gets the monitor's horizontal DPI.
        /// </summary>
        public uint HorizontalDpi { get; }

        /// <summary>
        /// Gets the monitor's vertical DPI.
        /// </summary>
        public uint VerticalDpi { get; }

        /// <summary>
        /// Gets the monitor a given <paramref name="window"/> is currently rendered on.
        /// </summary>
        /// <param name="window">The window to get its monitor for.</param>
        /// <exception cref="Win32Exception">An error occured while calling native function.</exception>
        public static Monitor FromWindow(ISystemWindow window)
        {
            // DefaultToNearest always returns a monitor handle. The result can still be null if
            // that handle is not in the cached list, for example after a change that has not yet
            // been detected.
            var monitorHandle = Native.MonitorFromWindow(window.Handle, Native.MonitorFromWindowFlags.DefaultToNearest);
            return AttachedMonitors.FirstOrDefault(m => m.Handle == monitorHandle);
        }

        /// <summary>
        /// Gets the monitor a given physical <paramref name="p">point</paramref> is positioned on.
        /// </summary>
        /// <param name="p">The physical point to get its monitor for.</param>
        /// <exception cref="Win32Exception">An error occured while calling native function.</exception>
        public static Monitor FromPoint(Point p)
        {
            // Same lookup as FromWindow, with the same possibility of a null result against a
            // stale cache.
            var monitorHandle = Native.MonitorFromPoint((Windows.Imports.Point)p, Native.MonitorFromWindowFlags.DefaultToNearest);
            return AttachedMonitors.FirstOrDefault(m => m.Handle == monitorHandle);
        }

        /// <summary>
        /// Checks the <see cref="AttachedMonitors"/> collection for changes.
        /// </summary>
        private static readonly DebounceDispatcher Debouncer = new DebounceDispatcher(250, DetectChanges);

        /// <summary>
        /// The current list of monitors.
        /// </summary>
        private static IList<Monitor> attachedMonitors;

        /// <summary>
        /// Initializes the <see cref="Monitor"/> class. 
        /// </summary>
        static Monitor()
        {
            // Changes are only detected by listening to the WM_DISPLAYCHANGE message when the app
            // already has windows open. So we're also watching for other system messages, which
            // indicate the possibility of changed devices for apps that don't have windows open yet.
            SystemEvents.UserPreferenceChanged += (s, e) => CheckForChanges();
            // Each handler only triggers the debouncer, so several of these events firing together
            // lead to one detection pass.
            SystemEvents.DisplaySettingsChanged += (s, e) => CheckForChanges();
            SystemEvents.SessionSwitch += (s, e) => CheckForChanges();
            SystemEvents.PowerModeChanged += (s, e) => CheckForChanges();
        }

        /// <summary>
        /// Collects, per adapter device name, the trimmed registry key and the IDs and names of its
        /// attached monitors.
        /// </summary>
        private class MonitorInfo
        {
            public MonitorInfo(string id)
            {
                Id = id;
                FriendlyNames = new List<string>();
                DeviceIDs = new List<string>();
            }

            public string Id { get; }
            public IList<string> FriendlyNames { get; }
            public IList<string> DeviceIDs { get; }
        }

        /// <summary>
        /// Schedules a debounced check of the <see cref="AttachedMonitors"/> collection for changes.
        /// </summary>
        private static void CheckForChanges()
        {
            Debouncer.Trigger();
        }

        /// <summary>
        /// Re-reads the attached monitors and fires the appropriate events.
        /// </summary>
        private static void DetectChanges()
        {
            // Takes a copy of the old list before replacing it, so the comparisons below see the
            // previous snapshot, loaded through AttachedMonitors if nothing has read it yet.
            var existingMonitors = AttachedMonitors.ToList();
            var newMonitors = GetMonitors();
            attachedMonitors = newMonitors;

            // A device counts as the same physical unit when its name, serial and location all
            // match. Any of these changing is therefore reported as one Disconnected and one
            // Connected event, not as Changed.
            foreach (var monitor in existingMonitors.Where(m => !newMonitors.Any(m2 => IsSameDevice(m2, m))).ToList())
            {
                Disconnected?.Invoke(null, new MonitorChangedEventArgs(monitor));
            }

            foreach (var monitor in newMonitors.Where(m => !existingMonitors.Any(m2 => IsSameDevice(m2, m))).ToList())
            {
                Connected?.Invoke(null, new MonitorChangedEventArgs(monitor));
            }

            // Changed also fires for newly connected monitors, because Equals(null) is false. A
            // new monitor therefore raises both Connected and Changed.
            foreach (var monitor in newMonitors.Where(m => !m.Equals(existingMonitors.FirstOrDefault(m2 => IsSameDevice(m2, m)))).ToList())
            {
                Changed?.Invoke(null, new MonitorChangedEventArgs(monitor));
            }

            // LayoutChanged fires at most once per detection: either the counts differ, or the
            // first position where the ordered lists differ triggers it. The comparison is by
            // index, so a reorder with no other difference also counts as a layout change.
            if (newMonitors.Count != existingMonitors.Count)
            {
                LayoutChanged?.Invoke(null, EventArgs.Empty);
                return;
            }

            for (var i = 0; i < newMonitors.Count; i++)
            {
                if (!newMonitors[i].Equals(existingMonitors[i]))
                {
                    LayoutChanged?.Invoke(null, EventArgs.Empty);
                    return;
                }
            }
        }

        /// <summary>
        /// Identity only, ignoring geometry and DPI, so that a resized or moved monitor is still
        /// recognised as the same device.
        /// </summary>
        private static bool IsSameDevice(Monitor first, Monitor second)
        {
            return first.DeviceName == second.DeviceName
                   && first.SerialNumber == second.SerialNumber
                   && first.LocationIdentifier == second.LocationIdentifier;
        }

        /// <summary>
        /// See <see cref="AttachedMonitors"/>.
        /// </summary>
        private static IList<Monitor> GetMonitors()
        {
            var monitors = new List<Monitor>();

            // Get the friendly names of all display devices by enumerating the display devices tree.
            // Family tree: adapter (~videocard) -> monitor(s) (this includes RDP/VM display drivers) -> generic monitor
            var displayDevice = new Native.DisplayDevice { Size = Marshal.SizeOf(typeof(Native.DisplayDevice)) };
            // Must use the same device names that GetMonitorInfo returns, because the lookups in
            // the EnumDisplayMonitors callback below use mi.DeviceName.
            var infoMap = new Dictionary<string, MonitorInfo>(); // key: device name
            var i = 0u;
            while (Native.EnumDisplayDevices(null, i, ref displayDevice, 0))
            {
                if (!displayDevice.StateFlags.HasFlag(Native.DisplayDeviceStateFlags.AttachedToDesktop)) // If the device is attached, find its monitor(s)
                {
                    i++;
                    continue;
                }

                var deviceName = displayDevice.DeviceName;
                // Strips the registry prefix from the adapter key so only the trailing part is
                // kept as LocationIdentifier. If DeviceKey has a different prefix, it is kept
                // whole.
                var instanceId = displayDevice.DeviceKey.Replace("\\Registry\\Machine\\System\\CurrentControlSet\\Control\\Video", string.Empty);
                // Add throws if two attached adapters report the same device name; each name is
                // expected to appear once per enumeration.
                infoMap.Add(deviceName, new MonitorInfo(instanceId));
                // Enumerate monitors of the device
                uint j = 0;
                // The same displayDevice struct is reused for the child enumeration, so deviceName
                // must be copied out first, as it is above, before it is overwritten.
                while (Native.EnumDisplayDevices(deviceName, j, ref displayDevice, 0))
                {
                    if (!displayDevice.StateFlags.HasFlag(Native.DisplayDeviceStateFlags.AttachedToDesktop))
                    {
                        j++;
                        continue;
                    }

                    infoMap[deviceName].DeviceIDs.Add(displayDevice.DeviceID);
                    infoMap[deviceName].FriendlyNames.Add(displayDevice.DeviceString);
                    j++;
                }
                i++;
            }

            // SerialNumber is derived from monitor's EDID. See http://en.wikipedia.org/wiki/Extended_display_identification_data.
            // For more information see http://msdn.microsoft.com/en-us/library/windows/hardware/jj673062(v=vs.85).aspx.
            var serialNumbers = GetSerialNumbers(); // track here instead of in the Monitor ctor so we don't call this for every instance

            // get all monitor info
            Native.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero,
                delegate (nint hMonitor, nint hdcMonitor, ref Native.Rect lprcMonitor, nint dwData)
                {
                    // Size must be set before the call so the native side knows which structure
                    // version it was given.
                    var mi = new Native.MonitorInfoEx { Size = (uint)Marshal.SizeOf(typeof(Native.MonitorInfoEx)) };
                    // Returning false stops EnumDisplayMonitors, so one failed GetMonitorInfo
                    // drops every later monitor from this snapshot.
                    if (!Native.GetMonitorInfo(hMonitor, ref mi))
                        return false;

                    // Get DPI
                    var dpiX = 96u;
                    var dpiY = 96u;
                    try
                    {
                        // The return value is discarded, so if the call fails the DPI values are
                        // whatever the out parameters hold, not necessarily the 96 defaults.
                        _ = Native.GetDpiForMonitor(hMonitor, Native.DpiType.Effective, out dpiX, out dpiY);
                    }
                    catch (DllNotFoundException)
                    { // Shcore.dll is not present before Windows 8.1, keep the default DPI.
                    }
                    catch (EntryPointNotFoundException)
                    { // Same as above - if user doesn't have previous Windows update.
                    }

                    // A monitor whose adapter was not in the enumeration above is skipped, not
                    // reported, because no MonitorInfo exists to name it.
                    if (!infoMap.ContainsKey(mi.DeviceName))
                    { // just to play it safe
                        return true; // continue
                    }

                    // get monitor and work areas
                    var bounds = new Rectangle(mi.Monitor.Left, mi.Monitor.Top, mi.Monitor.Right - mi.Monitor.Left, mi.Monitor.Bottom - mi.Monitor.Top);
                    var workingArea = new Rectangle(mi.WorkArea.Left, mi.WorkArea.Top, mi.WorkArea.Right - mi.WorkArea.Left, mi.WorkArea.Bottom - mi.WorkArea.Top);

                    var info = infoMap[mi.DeviceName];
                    // Builds the serial for an adapter from all of its attached monitors, sorted
                    // by device ID so the result does not depend on enumeration order. For
                    // example, two monitors whose serials are "A1" and "B2" give "A1 + B2". A
                    // device ID with no serial in the registry adds an empty entry, so one missing
                    // serial among two monitors gives " + B2".
                    var serialNumber = string.Join(" + ", info.DeviceIDs.OrderBy(n => n).Select(n => serialNumbers.ContainsKey(n) ? serialNumbers[n] : string.Empty));
                    // Joins sorted friendly names the same way, so a cloned or mirrored output
                    // with two panels reads "Name1 + Name2".
                    var friendlyName = string.Join(" + ", info.FriendlyNames.OrderBy(n => n));

                    monitors.Add(new Monitor(
                        mi.Flags.HasFlag(Native.MonitorInfoFlags.PrimaryDevice),
                        hMonitor,
                        mi.DeviceName,
                        info.Id,
                        serialNumber,
                        friendlyName,
                        bounds,
                        workingArea,
                        dpiX,
                        dpiY,
                        System.Windows.Forms.SystemInformation.TerminalServerSession));

                    return true;
                }, IntPtr.Zero);

            return monitors;
        }

        /// <summary>
        /// Attempts to parse serial number from given <paramref name="edid"/>.
        /// </summary>
        /// <param name="edid">The <seealso href="http://en.wikipedia.org/wiki/Extended_display_identification_data">EDID</seealso> to parse for a serial number.</param>
        /// <param name="serialNumber">The parse serial number when method returns <c>true</c>.</param>
        /// <returns><c>true</c> when serial number was found within the given <paramref name="edid"/>,
        /// otherwise <c>false</c> which means <paramref name="serialNumber"/> is invalid.</returns>
        private static bool TryGetSerialNumber(byte[] edid, out string serialNumber)
        {
            serialNumber = null;

            if (edid == null)
            {
                return false;
            }

            // Descriptor blocks reach up to offset 125, so anything shorter than the 128-byte base
            // block is rejected before indexing.
            if (edid.Length < 128)
            {
                return false;
            }

            byte[] desc = new byte[4];
            // Walks the four 18-byte descriptor blocks of the base EDID block, which start at
            // offsets 54, 72, 90 and 108; the bound 109 stops after the one at 108.
            for (int i = 54; i < 109; i = i + 18)
            {
                StringBuilder descText = new StringBuilder();

                // Copies the first four bytes of the descriptor and reverses them so BitConverter
                // reads them big-endian on a little-endian machine; only a block whose first three
                // bytes are zero and fourth byte is 0xFF compares equal to 0xFF.
                Buffer.BlockCopy(edid, i, desc, 0, 4);
                Array.Reverse(desc);

                // Text starts five bytes into the block, after the four tag bytes and one more
                // byte. Reading stops at the first 0x0A or at the end of the 18-byte block, but
                // edid[j] is read before the bound is tested.
                if (BitConverter.ToInt32(desc, 0).Equals(0xFF))
                {
                    // Found serial number descriptor block.
                    for (int j = i + 5; edid[j] != 0x0A && j < i + 18; j++)
                    {
                        descText.Append((char)edid[j]);
                    }

                    // Store serial number.
                    serialNumber = descText.ToString().Trim();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Obtains serial numbers of attached displays from the EDIDs stored in the registry.
        /// </summary>
        /// <returns>
        /// Dictionary where key is an unique identifier of the display and value is its serial number.
        /// If some monitor didn't have it's serial number available in the EDID structure it's omitted.
        /// Returns empty <see cref="IDictionary{TKey,TValue}"/> if the display registry key cannot be opened.
        /// </returns>
        private static IDictionary<string, string> GetSerialNumbers()
        {
            IDictionary<string, string> serialNumbers = new Dictionary<string, string>();

            // Get display information from EDID stored in registry
            var displayKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\DISPLAY");
            if (displayKey == null)
            {
                return serialNumbers;
            }

            foreach (var deviceParam in displayKey.GetSubKeyNames())
            {
                var deviceKey = displayKey.OpenSubKey(deviceParam);
                if (deviceKey == null)
                {
                    continue;
                }

                foreach (var instanceParam in deviceKey.GetSubKeyNames())
                {
                    var key = deviceKey.OpenSubKey(instanceParam);
                    if (key == null)
                    {
                        continue;
                    }

                    // Only the first HardwareID entry is used. Together with the Driver value, it
                    // forms the key "hardwareID\driver", which is matched against the DeviceID
                    // values gathered from EnumDisplayDevices.
                    string hardwareID = ((string[])key.GetValue("HardwareID", null))?.FirstOrDefault();
                    string instanceID = (string)key.GetValue("Driver", null);

                    var deviceParamKey = key.OpenSubKey("Device Parameters");
                    if (instanceID == null || hardwareID == null || deviceParamKey == null || !TryGetSerialNumber((byte[])deviceParamKey.GetValue("EDID"), out string serialNumber))
                    {
                        continue;
                    }

                    // The serial is passed through MakeValidFileName with no replacement
                    // character, so characters that are invalid in file names are removed.
                    serialNumber = MakeValidFileName(serialNumber);
                    // Add throws if two registry instances produce the same HardwareID + Driver
                    // key.
                    serialNumbers.Add(hardwareID + @"\" + instanceID, serialNumber);
                }
            }

            return serialNumbers;
        }

        /// <summary>
        /// Makes the given <paramref name="text"/> a valid file name by replacing <see cref="Path.GetInvalidFileNameChars"/> with the given <paramref name="replacement"/> character.
        /// </summary>
        /// <param name="text">The input text to be work on.</param>
        /// <param name="replacement">The replacement for invalid characters or null to remove them completely.</param>
        /// <returns>
        /// Resulting path.
        /// If the result would be empty, an empty string ("") is returned.
        /// </returns>
        public static string MakeValidFileName(string text, char? replacement = null)
        {
            StringBuilder sb = new StringBuilder(text.Length);
            var invalids = Path.GetInvalidFileNameChars();
            bool changed = false;

            foreach (var c in text)
            {
                if (invalids.Contains(c))
                {
                    changed = true;
                    // A null replacement and '\0' are treated the same, and both remove the
                    // invalid character.
                    if (replacement.GetValueOrDefault() != '\0')
                    {
                        sb.Append(replacement.Value);
                    }
                }
                else
                {
                    sb.Append(c);
                }
            }

            // If every character was removed, an empty string is returned.
            if (sb.Length == 0)
            {
                return string.Empty;
            }

            // The original instance is returned when nothing was replaced.
            return changed ? sb.ToString() : text;
        }

        /// <summary>
        /// Compares every reported property, so a moved or rescaled monitor is not equal to its
        /// previous snapshot. DetectChanges relies on this to raise Changed and LayoutChanged.
        /// </summary>
        public bool Equals(Monitor other)
        {
            if (other == null)
            {
                return false;
            }

            return ReferenceEquals(this, other) || (string.Equals(DeviceName, other.DeviceName)
                                                    && string.Equals(LocationIdentifier, other.LocationIdentifier)
                                                    && string.Equals(SerialNumber, other.SerialNumber)
                                                    && string.Equals(FriendlyName, other.FriendlyName)
                                                    && IsPrimary == other.IsPrimary
                                                    && IsRemote == other.IsRemote
                                                    && Bounds.Equals(other.Bounds)
                                                    && WorkingArea.Equals(other.WorkingArea)
                                                    && HorizontalDpi == other.HorizontalDpi
                                                    && VerticalDpi == other.VerticalDpi);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            return ReferenceEquals(this, obj) || obj.GetType() == GetType() && Equals((Monitor)obj);
        }

        /// <summary>
        /// Combines the same fields that Equals compares, so equal monitors hash alike. 397 is just
        /// the multiplier used to mix the fields, and unchecked lets the result wrap on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var result = (DeviceName != null ? DeviceName.GetHashCode() : 0);
                result = (result * 397) ^ (LocationIdentifier != null ? LocationIdentifier.GetHashCode() : 0);
                result = (result * 397) ^ (SerialNumber != null ? SerialNumber.GetHashCode() : 0);
                result = (result * 397) ^ (FriendlyName != null ? FriendlyName.GetHashCode() : 0);
                result = (result * 397) ^ IsPrimary.GetHashCode();
                result = (result * 397) ^ IsRemote.GetHashCode();
                result = (result * 397) ^ Bounds.GetHashCode();
                result = (result * 397) ^ WorkingArea.GetHashCode();
                result = (result * 397) ^ (int)HorizontalDpi;
                result = (result * 397) ^ (int)VerticalDpi;
                return result;
            }
        }

        private Monitor(bool isPrimary, nint handle, string deviceName, string locationIdentifier, string serialNumber, string friendlyName, Rectangle bounds, Rectangle workingArea, uint dpiX, uint dpiY, bool isRemote)
        {
            IsPrimary = isPrimary;
            Handle = handle;
            DeviceName = deviceName;
            // Assumes the device name is "\\.\DISPLAY" followed by digits only. NumberStyles.None
            // rejects signs and whitespace, so any other form throws FormatException.
            Number = int.Parse(deviceName.Replace(@"\\.\DISPLAY", string.Empty), NumberStyles.None, CultureInfo.InvariantCulture);
            LocationIdentifier = locationIdentifier;
            SerialNumber = serialNumber;
            Bounds = bounds;
            WorkingArea = workingArea;
            HorizontalDpi = dpiX;
            VerticalDpi = dpiY;
            IsRemote = isRemote;
            FriendlyName = friendlyName;
        }

        /// <summary>
        /// Native function definitions
        /// </summary>
        private static class Native
        {
            private const int CCHDEVICENAME = 32;

            internal delegate bool MonitorEnumDelegate(nint hMonitor, nint hdcMonitor, ref Rect lprcMonitor, nint dwData);

            [DllImport("user32.dll")]
            public static extern bool EnumDisplayMonitors(nint hdc, nint lprcClip, MonitorEnumDelegate lpfnEnum, nint dwData);

            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern bool GetMonitorInfo(nint hMonitor, ref MonitorInfoEx lpmi);

            [DllImport("user32.dll")]
            public static extern bool EnumDisplayDevices(
                string lpDevice, // device name
                uint iDevNum, // display device
                ref DisplayDevice lpDisplayDevice, // information for display device
                uint dwFlags);

            [DllImport("user32.dll", PreserveSig = true, ExactSpelling = false)]
            public static extern nint MonitorFromWindow(
                [In] nint handle,
                [In] MonitorFromWindowFlags flags);

            /// <see cref="https://docs.microsoft.com/en-us/windows/desktop/api/winuser/nf-winuser-monitorfromwindow"/>
            public enum MonitorFromWindowFlags : uint
            { DefaultToNull = 0x0, DefaultToPrimary = 0x1, DefaultToNearest = 0x2 }

            [DllImport("user32.dll", PreserveSig = true, ExactSpelling = false)]
            public static extern nint MonitorFromPoint([In] Windows.Imports.Point point, [In] MonitorFromWindowFlags flags);

            [Flags]
            public enum DisplayDeviceStateFlags : uint
            {
                /// <summary>The device is part of the desktop.</summary>
                AttachedToDesktop = 0x1,
                MultiDriver = 0x2,

                /// <summary>The primary desktop is on the device.</summary>
                PrimaryDevice = 0x4,

                MirroringDriver = 0x8,

                /// <summary>The device is VGA compatible.</summary>
                VGACompatible = 0x10,

                /// <summary>The device is removable; it cannot be the primary display.</summary>
                Removable = 0x20,
                ModesPruned = 0x8000000,
                Remote = 0x4000000,
                Disconnect = 0x2000000
            }

            /// <summary>
            /// https://docs.microsoft.com/en-gb/windows/desktop/api/wingdi/ns-wingdi-taga-displaydevicea
            /// </summary>
            public struct DisplayDevice
            {
                [MarshalAs(UnmanagedType.U4)]
                public int Size;

                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
                public readonly string DeviceName;

                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
                public readonly string DeviceString;

                [MarshalAs(UnmanagedType.U4)]
                public readonly DisplayDeviceStateFlags StateFlags;

                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
                public readonly string DeviceID;

                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
                public readonly string DeviceKey;
            }

            public struct Rect
            {
                public readonly int Left;
                public readonly int Top;
                public readonly int Right;
                public readonly int Bottom;
            }

            /// <see cref="https://msdn.microsoft.com/en-us/hi-in/library/windows/desktop/dn280510(v=vs.85).aspx"/>
            public enum DpiType
            {
                Effective = 0,
                Angular = 1,
                Raw = 2
            }

            [DllImport("Shcore.dll")]
            public static extern nint GetDpiForMonitor([In] nint hmonitor, [In] DpiType dpiType, out uint dpiX, out uint dpiY);

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            internal struct MonitorInfoEx
            {
                public uint Size;
                public Rect Monitor;
                public Rect WorkArea;
                public readonly MonitorInfoFlags Flags;

                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
                public readonly string DeviceName;
            }

            [Flags]
            public enum MonitorInfoFlags : uint
            {
                None = 0x00,
                /// <summary>
                /// This is the primary monitor
                /// </summary>
                PrimaryDevice = 0x1
            }
        }
    }
}
