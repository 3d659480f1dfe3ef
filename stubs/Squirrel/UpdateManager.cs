// Stand-in for Squirrel's UpdateManager, which NuGet does not serve here: only the members that
// ZenriDex calls. CurrentlyInstalledVersion reads Squirrel's install layout (the program runs from
// an "app-<version>" folder beside Update.exe); a plain build has no such layout and gets null.
using System;
using System.IO;
using NuGet;

namespace Squirrel
{
    public class UpdateManager : IDisposable
    {
        /// <summary>
        /// The release feed matters only for downloading updates, which ZenriDex does not ask for.
        /// </summary>
        public UpdateManager(string urlOrPath)
        {
        }

        public SemanticVersion CurrentlyInstalledVersion(string executable = null)
        {
            var folder = new DirectoryInfo(executable != null ? Path.GetDirectoryName(executable) : AppDomain.CurrentDomain.BaseDirectory);
            var isInstalled = folder.Name.StartsWith("app-", StringComparison.OrdinalIgnoreCase)
                && folder.Parent != null && File.Exists(Path.Combine(folder.Parent.FullName, "Update.exe"));
            return isInstalled ? SemanticVersion.Parse(folder.Name.Substring(4)) : null;
        }

        public void Dispose()
        {
        }
    }
}
