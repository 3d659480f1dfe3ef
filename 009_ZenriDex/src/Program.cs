using Caliburn.Micro;
using System;
using System.Threading;
using System.Windows.Forms;
using ZenriDex.Core;
using ZenriDex.Core.Communication.Messages;
using ZenriDex.Core.IoC;

namespace ZenriDex
{
    internal static class Program
    {
        [STAThread]
        internal static void Main(string[] arguments)
        {
            // Logging is set up before the container so that every service logs to the core's file.
            LogSetup.Setup(ApplicationPart.Core, false);
            var bootstrapper = new LoggerContextContainer().Use<ServerModule>().GetInstance<Bootstrapper>();

            // The services start on this thread's message loop, which the keyboard hook and the
            // window events need, and the loop ends with the core.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Run(bootstrapper, arguments);
            Application.Run();
        }

        private static async void Run(Bootstrapper bootstrapper, string[] arguments)
        {
            try
            {
                await bootstrapper.Run(arguments);
            }
            finally
            {
                Application.ExitThread();
            }
        }
    }
}
