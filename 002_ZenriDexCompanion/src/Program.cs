/*
 * Entry point: returns at once unless the satellite helper accepts the command-line arguments,
 * then sets up logging for the 32- or 64-bit companion and runs MainForm's message loop.
 */
using ZenriDex.Core.Communication.Messages;
using System;
using System.Windows.Forms;
using ZenriDex.Core;

namespace ZenriDex.Companion
{
    internal static class Program
    {
        [STAThread]
        internal static void Main(string[] arguments)
        {
            if (!SatelliteHelper.EnsureSecretHandshake(arguments))
                return;

            LogSetup.Setup(Environment.Is64BitProcess ? ApplicationPart.CompanionX64 : ApplicationPart.CompanionX86, true);

            Application.Run(new MainForm());
        }
    }
}
