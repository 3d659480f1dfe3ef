/*
 * Keeps the license key as a UTF-8 text file at an environment-expanded path, and reports changes
 * to that file through the Changed event. A FileSystemWatcher on the file's directory, filtered to
 * the file's name, re-reads the file when it is created or written and passes the new text to
 * subscribers; a delete raises Changed with null. The file's last write time serves as the last
 * verification time, because LicenseManager stores the key through Set after each successful
 * server check. Dispose stops the watcher.
 */
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace GarneNo.Rett
{
    using System;

    public class FileBasedLicenseStorage : ILicenseStorage, IDisposable
    {
        private readonly string _path;
        private readonly FileSystemWatcher _watcher;
        private string _cachedLicense;

        public FileBasedLicenseStorage(string path)
        {
            // Expanding variables before GetFullPath lets callers give per-user locations; a
            // relative path resolves against the current directory.
            _path = Path.GetFullPath(Environment.ExpandEnvironmentVariables(path));
            // The directory has to exist before a watcher can be created on it.
            Directory.CreateDirectory(Path.GetDirectoryName(_path));

            // Watching the directory, with the file name as the filter, lets the watcher see the
            // creation of a file that does not exist yet.
            _watcher = new FileSystemWatcher(Path.GetDirectoryName(_path), Path.GetFileName(_path));
            _watcher.Changed += WatcherEvent;
            _watcher.Created += WatcherEvent;
            // A delete skips the read and reports null, the same answer Get gives for a missing
            // file.
            _watcher.Deleted += (sender, args) =>
            {
                _cachedLicense = null;
                Changed?.Invoke(this, new LicenseChangedEventArgs(null));
            };
            // FileName covers creation, deletion and renames; LastWrite and Size catch rewrites of
            // the content.
            _watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.Size;
            _watcher.EnableRaisingEvents = true;
        }

        public event EventHandler<LicenseChangedEventArgs> Changed;

        public async Task<string> Get()
        {
            if (_cachedLicense != null)
            {
                return _cachedLicense;
            }
            if (!File.Exists(_path))
            {
                return null;
            }
            return await ReadAllText(_path);
        }

        /// <summary>
        /// Any rewrite of the file, including one by Set, moves this time forward and so counts as
        /// a fresh check.
        /// </summary>
        public Task<DateTime> GetLastCheck()
        {
            return Task.FromResult(File.GetLastWriteTimeUtc(_path));
        }

        public async Task Set(string license)
        {
            await WriteAllText(_path, license);
        }

        public Task Remove()
        {
            File.Delete(_path);
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            _watcher?.Dispose();
        }

        private static async Task<string> ReadAllText(string path)
        {
            // FileShare.ReadWrite lets the read go ahead while another handle, such as a
            // concurrent Set, has the file open.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var textReader = new StreamReader(stream, Encoding.UTF8))
            {
                return await textReader.ReadToEndAsync();
            }
        }

        private static async Task WriteAllText(string path, string contents)
        {
            // FileMode.Create truncates existing content, so a shorter key leaves nothing of the
            // old one behind.
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            using (var textWriter = new StreamWriter(stream, Encoding.UTF8))
            {
                await textWriter.WriteAsync(contents);
            }
        }

        /// <summary>
        /// Re-reads the file so that subscribers get its current text; one write can raise several
        /// events, and each one triggers its own read.
        /// </summary>
        private async void WatcherEvent(object sender, FileSystemEventArgs fileSystemEventArgs)
        {
            var license = await Get();
            Changed?.Invoke(this, new LicenseChangedEventArgs(license));
        }
    }
}
