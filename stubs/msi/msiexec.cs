// Stand-in for msiexec (stubs/msi): does msiexec's part for one custom action of ZenriDex.Installer.
// It opens a session on the msi.dll stand-in, sets the NAME=value properties given, runs the action
// named (Install or Uninstall) and prints the session's log, then the action's result.
//     mono msiexec.exe Install SERIALCODE=... REGISTERTO=... UPDATES=0
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Deployment.WindowsInstaller;
using ZenriDex.Installer;

internal static class Program
{
    [DllImport("msi.dll", CharSet = CharSet.Unicode)]
    private static extern uint MsiOpenPackageW(string packagePath, out IntPtr session);

    private static int Main(string[] arguments)
    {
        MsiOpenPackageW("", out var handle);
        using (var session = Session.FromHandle(handle, true))
        {
            foreach (var property in arguments.Skip(1).Select(a => a.Split(new[] { '=' }, 2)))
                session[property[0]] = property[1];
            var result = arguments[0] == "Uninstall" ? CustomActions.Uninstall(session) : CustomActions.Install(session);
            Console.WriteLine(result);
            return result == ActionResult.Success ? 0 : 1;
        }
    }
}
