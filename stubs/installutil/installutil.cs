// Stand-in for InstallUtil (stubs/installutil): installs an assembly's installers ([RunInstaller(true)])
// as .NET Framework's InstallUtil does, with the /name=value arguments as their context's parameters
// and their log on the console. Mono's installutil refuses such arguments, and Mono's installers get
// no context, parse "/name=Value" as "/name" = "value" and raise no events in Install and Commit.
//     mono installutil.exe [/name=value ...] assembly.dll
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;

internal static class Program
{
    private static readonly string[] Steps = { "OnBeforeInstall", "OnAfterInstall", "OnCommitting", "OnCommitted" };

    private static void Main(string[] arguments)
    {
        var context = new InstallContext(null, new[] { "LogToConsole=true" });
        foreach (var option in arguments.Take(arguments.Length - 1).Select(a => a.TrimStart('/', '-').Split(new[] { '=' }, 2)))
            context.Parameters[option[0]] = option.Length > 1 ? option[1] : "true";

        foreach (var type in Assembly.LoadFrom(arguments.Last()).GetExportedTypes()
            .Where(t => typeof(Installer).IsAssignableFrom(t) && t.GetCustomAttribute<RunInstallerAttribute>()?.RunInstaller == true))
        {
            var installer = (Installer)Activator.CreateInstance(type);
            installer.Context = context;
            var state = new Hashtable();
            foreach (var step in Steps)
                typeof(Installer).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(installer, new object[] { state });
        }
    }
}
