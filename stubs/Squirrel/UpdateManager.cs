// Stand-in for Squirrel's UpdateManager, which NuGet does not serve here: only the members that
// ZenriDex calls, on Squirrel's install layout. The program runs from an "app-<version>" folder
// beside Update.exe (a plain build has no such layout, and no installed version). The release feed,
// a folder or an http address, holds a RELEASES file, one line per package ("SHA1 file-name size",
// the file named "<id>-<version>-full.nupkg"); a check compares those versions with the installed
// one, a download copies the newest package into "packages" beside Update.exe and checks its size and
// SHA1, and applying it unpacks the package's lib files into a new "app-<version>" folder there.
// Delta packages are not read.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NuGet;

namespace Squirrel
{
    public class UpdateManager : IDisposable
    {
        private static readonly Regex FullPackage = new Regex(@"^.+?-(?<version>\d+(\.\d+)*(-[0-9A-Za-z.-]+?)?)-full\.nupkg$", RegexOptions.IgnoreCase);

        private readonly string _urlOrPath;

        public UpdateManager(string urlOrPath)
        {
            _urlOrPath = urlOrPath;
        }

        /// <summary>Where Update.exe, the app-&lt;version&gt; folders and the packages are.</summary>
        private static string RootDirectory => Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));

        public SemanticVersion CurrentlyInstalledVersion(string executable = null)
        {
            var folder = new DirectoryInfo(executable != null ? Path.GetDirectoryName(executable) : AppDomain.CurrentDomain.BaseDirectory);
            var isInstalled = folder.Name.StartsWith("app-", StringComparison.OrdinalIgnoreCase)
                && folder.Parent != null && File.Exists(Path.Combine(folder.Parent.FullName, "Update.exe"));
            return isInstalled ? SemanticVersion.Parse(folder.Name.Substring(4)) : null;
        }

        /// <summary>
        /// Reads the feed's RELEASES: the newest full package above the installed version is to be
        /// applied, if there is one.
        /// </summary>
        public async Task<UpdateInfo> CheckForUpdate()
        {
            var installed = CurrentlyInstalledVersion() ?? throw new InvalidOperationException("ZenriDex is not installed, so it cannot be updated.");
            var releases = System.Text.Encoding.UTF8.GetString(await Fetch("RELEASES"))
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(fields => fields.Length == 3 && FullPackage.IsMatch(fields[1]))
                .Select(fields => new ReleaseEntry(fields[0], fields[1], long.Parse(fields[2]), SemanticVersion.Parse(FullPackage.Match(fields[1]).Groups["version"].Value)));
            var newest = releases.Where(release => release.Version > installed).OrderBy(release => release.Version).LastOrDefault();
            return new UpdateInfo(newest == null ? new List<ReleaseEntry>() : new List<ReleaseEntry> { newest });
        }

        /// <summary>
        /// Copies each package into the packages folder; one whose size or SHA1 is not as the
        /// feed says is deleted again, and fails the download.
        /// </summary>
        public async Task DownloadReleases(IEnumerable<ReleaseEntry> releasesToDownload)
        {
            var packages = Directory.CreateDirectory(Path.Combine(RootDirectory, "packages")).FullName;
            foreach (var release in releasesToDownload)
            {
                var file = Path.Combine(packages, release.Filename);
                var bytes = await Fetch(release.Filename);
                File.WriteAllBytes(file, bytes);
                string sha1;
                using (var hash = SHA1.Create())
                {
                    sha1 = BitConverter.ToString(hash.ComputeHash(bytes)).Replace("-", "");
                }

                if (bytes.Length != release.Filesize || !string.Equals(sha1, release.SHA1, StringComparison.OrdinalIgnoreCase))
                {
                    File.Delete(file);
                    throw new InvalidDataException($"The package {release.Filename} is not the one the release feed names: its size or SHA1 differs.");
                }
            }
        }

        /// <summary>
        /// Unpacks the newest downloaded package's lib files into its app-&lt;version&gt; folder
        /// and answers that folder.
        /// </summary>
        public Task<string> ApplyReleases(UpdateInfo updateInfo)
        {
            var release = updateInfo.ReleasesToApply.OrderBy(r => r.Version).Last();
            var folder = Path.Combine(RootDirectory, "app-" + release.Version);
            using (var package = new ZipArchive(File.OpenRead(Path.Combine(RootDirectory, "packages", release.Filename))))
            {
                // lib/<framework>/<path> goes to app-<version>/<path>.
                foreach (var entry in package.Entries.Where(e => e.FullName.StartsWith("lib/", StringComparison.OrdinalIgnoreCase) && e.Name != ""))
                {
                    var path = Path.Combine(folder, Uri.UnescapeDataString(string.Join("/", entry.FullName.Split('/').Skip(2))));
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (var source = entry.Open())
                    using (var target = File.Create(path))
                    {
                        source.CopyTo(target);
                    }
                }
            }

            return Task.FromResult(folder);
        }

        public void Dispose()
        {
        }

        /// <summary>A file of the feed, from its folder or its address.</summary>
        private async Task<byte[]> Fetch(string file)
        {
            if (Uri.TryCreate(_urlOrPath, UriKind.Absolute, out var uri) && !uri.IsFile)
            {
                using (var client = new WebClient())
                {
                    return await client.DownloadDataTaskAsync(new Uri(new Uri(_urlOrPath.TrimEnd('/') + "/"), file));
                }
            }

            return File.ReadAllBytes(Path.Combine(_urlOrPath, file));
        }
    }

    /// <summary>What a check found: the packages to apply (none when the installed version is the newest).</summary>
    public class UpdateInfo
    {
        public UpdateInfo(List<ReleaseEntry> releasesToApply)
        {
            ReleasesToApply = releasesToApply;
        }

        public List<ReleaseEntry> ReleasesToApply { get; }
    }

    /// <summary>One line of RELEASES.</summary>
    public class ReleaseEntry
    {
        public ReleaseEntry(string sha1, string filename, long filesize, SemanticVersion version)
        {
            SHA1 = sha1;
            Filename = filename;
            Filesize = filesize;
            Version = version;
        }

        public string SHA1 { get; }

        public string Filename { get; }

        public long Filesize { get; }

        public SemanticVersion Version { get; }
    }
}
