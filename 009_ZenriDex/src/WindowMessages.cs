/*
 * Holds the window message IDs that ZenriDex processes use to talk to each other, each obtained
 * from RegisterWindowMessage with a fixed string. The system returns the same ID for the same
 * string to every process in the session, so the main process and its sub-process can send and
 * recognize these messages without sharing constants. The values are known only at run time, so
 * they are static readonly fields rather than constants and cannot serve as switch case labels.
 * All fields are set once, during type initialization, before any of them is read.
 */
using ZenriDex.Native;

namespace ZenriDex
{
	/// <summary>
	/// Contains custom window message IDs as registered with Windows.
	/// </summary>
	public static class WindowMessages
	{
		/// <summary>
		/// Disables Zenridex.
		/// </summary>
		public static readonly uint Disable = NativeMethods.RegisterWindowMessage ( "ZenridexDisable" );

		/// <summary>
		/// Enables Zenridex.
		/// </summary>
		public static readonly uint Enable = NativeMethods.RegisterWindowMessage ( "ZenridexEnable" );

		/// <summary>
		/// Reports the window handle of the sub-process to the main ZenriDex process.
		/// </summary>
		public static readonly uint SubProcessReportTo = NativeMethods.RegisterWindowMessage ( "ZenriDexSubProcessReportTo" );

		/// <summary>
		/// Specifies whether Zenridex should be enabled right away or start in silent mode.
		/// </summary>
		public static readonly uint SetPassiveMode = NativeMethods.RegisterWindowMessage ( "ZenriDexSetPassiveMode" );

		/// <summary>
		/// The registered string, not the field name, fixes the ID, so any process using one of
		/// these messages must register exactly the same string.
		/// </summary>
		public static readonly uint ModifierKey = NativeMethods.RegisterWindowMessage ( "ZenridexModifierKey" );
		/// <summary>
		/// If registration fails, the field is left at zero instead of a value in the registered
		/// range 0xC000 through 0xFFFF.
		/// </summary>
		public static readonly uint Terminate = NativeMethods.RegisterWindowMessage ( "ZenriDexTerminate" );
		public static readonly uint Maximize = NativeMethods.RegisterWindowMessage ( "ZenridexMaximize" );
		public static readonly uint Minimize = NativeMethods.RegisterWindowMessage ( "ZenridexMinimize" );
		public static readonly uint Restore = NativeMethods.RegisterWindowMessage ( "ZenridexRestore" );
		public static readonly uint ClearDisabledAreas = NativeMethods.RegisterWindowMessage("ZenriDexClearDisabledAreas");
		public static readonly uint SetDisabledAreaLeft = NativeMethods.RegisterWindowMessage("ZenriDexSetDisabledAreaLeft");
		public static readonly uint SetDisabledAreaRight = NativeMethods.RegisterWindowMessage("ZenriDexSetDisabledAreaRight");
		public static readonly uint SetDisabledAreaTop = NativeMethods.RegisterWindowMessage("ZenriDexSetDisabledAreaTop");
		public static readonly uint SetDisabledAreaBottom = NativeMethods.RegisterWindowMessage("ZenriDexSetDisabledAreaBottom");
		public static readonly uint ClearSnapRectangles = NativeMethods.RegisterWindowMessage("ZenriDexClearSnapRectangles");
		public static readonly uint SetSnapRectangleLeft = NativeMethods.RegisterWindowMessage("ZenriDexSetSnapRectangleLeft");
		public static readonly uint SetSnapRectangleRight = NativeMethods.RegisterWindowMessage("ZenriDexSetSnapRectangleRight");
		public static readonly uint SetSnapRectangleTop = NativeMethods.RegisterWindowMessage("ZenriDexSetSnapRectangleTop");
		public static readonly uint SetSnapRectangleBottom = NativeMethods.RegisterWindowMessage("ZenriDexSetSnapRectangleBottom");
		public static readonly uint SetSnapRange = NativeMethods.RegisterWindowMessage("ZenriDexSetSnapRange");
		public static readonly uint SetSnapToWindows = NativeMethods.RegisterWindowMessage("ZenriDexSetSnapToWindows");
		public static readonly uint WindowMoving = NativeMethods.RegisterWindowMessage("ZenriDexWindowMoving");
		public static readonly uint WindowMoved = NativeMethods.RegisterWindowMessage("ZenriDexWindowMoved");
		public static readonly uint WindowActivated = NativeMethods.RegisterWindowMessage("ZenriDexWindowActivated");
		public static readonly uint Exit = NativeMethods.RegisterWindowMessage ( "ZenriDexExit" );
		/// <summary>
		/// This field's name differs from its registered string, and senders and receivers match on
		/// the string ZenriDexEnableMoveTransparency.
		/// </summary>
		public static readonly uint SetEnableMoveTransparency = NativeMethods.RegisterWindowMessage ( "ZenriDexEnableMoveTransparency" );
		public static readonly uint SetEnableMoveTransparencyAnimation = NativeMethods.RegisterWindowMessage ( "ZenriDexEnableMoveTransparencyAnimation" );
		public static readonly uint SetWindowTransparency = NativeMethods.RegisterWindowMessage ( "ZenriDexSetWindowTransparency" );
		public static readonly uint StartTest = NativeMethods.RegisterWindowMessage("ZenriDexStartTest");

		/// <summary>
		/// TaskbarCreated is the shell's own registered message, broadcast to top-level windows
		/// when the taskbar is created, for example after Explorer restarts. It is registered here
		/// so that it can be recognized.
		/// </summary>
		public static readonly uint TaskbarCreated = NativeMethods.RegisterWindowMessage ( "TaskbarCreated" );
	}
}
