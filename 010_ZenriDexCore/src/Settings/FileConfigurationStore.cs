/*
 * Reads and writes the configuration files directly and records the text of each file in _known.
 * The watcher's Changed, Created and Renamed events go through the debouncer to
 * ReportOutsideChanges. That method rereads every file and raises ConfigurationChanged only where
 * the text differs from the recorded text. Writes raise the event themselves, so subscribers see
 * both changes made here and changes made by others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Serilog;
using ZenriDex.Core.Native;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// Keeps the configuration files as JSON in the configuration folder: config.json, and one
    /// file per monitor under monitors/. A file edited outside is reported through
    /// ConfigurationChanged once the edits have settled.
    /// </summary>
    internal class FileConfigurationStore : IConfigurationStore
    {
        private const string MonitorFolder = "monitors";

        private readonly string _folder;
        private readonly ILogger _logger;
        private readonly FileSystemWatcher _watcher;
        private readonly DebounceDispatcher _debouncer;

        /// <summary>
        /// The text last read or written per file, so that only changes made by others are reported.
        /// </summary>
        private readonly Dictionary<ConfigurationFile, string> _known = new Dictionary<ConfigurationFile, string>();

        public FileConfigurationStore(IConfigurationLocation location, ILogger logger)
        {
            // The folder is made absolute once, so every path built from it stays the same if the
            // working directory changes.
            _folder = Path.GetFullPath(location.Folder);
            _logger = logger;
            // The folder must exist before the watcher is created, or the watcher cannot be
            // pointed at it.
            Directory.CreateDirectory(_folder);

            _debouncer = new DebounceDispatcher(250, ReportOutsideChanges);
            // Subdirectories are included so that edits under monitors/ are seen too.
            _watcher = new FileSystemWatcher(_folder, "*.json") { IncludeSubdirectories = true };
            _watcher.Changed += (sender, args) => _debouncer.Trigger();
            _watcher.Created += (sender, args) => _debouncer.Trigger();
            _watcher.Renamed += (sender, args) => _debouncer.Trigger();
            _watcher.EnableRaisingEvents = true;
        }

        public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

        public Task<string> ReadConfiguration(ConfigurationFile file)
        {
            var path = GetPath(file);
            // A missing file reads as null, and that null is remembered. A file created later by
            // someone else then differs from it and is reported.
            var json = File.Exists(path) ? File.ReadAllText(path) : null;
            Remember(file, json);
            return Task.FromResult(json);
        }

        public Task WriteConfiguration(ConfigurationFile file, string json)
        {
            var path = GetPath(file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The text is remembered before it is written, so the watcher events this write causes
            // find the same text and do not report it a second time.
            Remember(file, json);
            File.WriteAllText(path, json);
            _logger.Debug("Wrote configuration file {path}", path);

            ConfigurationChanged?.Invoke(this, new ConfigurationChangedEventArgs(json, file));
            return Task.CompletedTask;
        }

        public IEnumerable<ConfigurationFile> GetConfigurationFiles()
        {
            var files = new List<ConfigurationFile>();
            if (File.Exists(GetPath(ConfigurationFile.Default)))
            {
                files.Add(ConfigurationFile.Default);
            }

            var monitorFolder = Path.Combine(_folder, MonitorFolder);
            if (Directory.Exists(monitorFolder))
            {
                // A monitor file's name without .json is the monitor identifier: monitors/Monitor
                // 1.json becomes ForMonitor("Monitor 1").
                files.AddRange(Directory.GetFiles(monitorFolder, "*.json").Select(f => ConfigurationFile.ForMonitor(Path.GetFileNameWithoutExtension(f))));
            }

            return files;
        }

        private string GetPath(ConfigurationFile file)
        {
            return file.Type == ConfigurationFileType.Default
                ? Path.Combine(_folder, "config.json")
                : Path.Combine(_folder, MonitorFolder, file.Name + ".json");
        }

        private void Remember(ConfigurationFile file, string json)
        {
            lock (_known)
            {
                _known[file] = json;
            }
        }

        private void ReportOutsideChanges()
        {
            foreach (var file in GetConfigurationFiles())
            {
                var json = File.ReadAllText(GetPath(file));
                // The lock keeps the compare-and-record step whole against Remember calls from
                // reads and writes.
                lock (_known)
                {
                    if (_known.TryGetValue(file, out var known) && known == json)
                    {
                        continue;
                    }

                    // The new text is recorded before the event is raised, so the next pass skips
                    // this file unless it changes again.
                    _known[file] = json;
                }

                _logger.Information("Configuration file {path} was changed outside", GetPath(file));
                ConfigurationChanged?.Invoke(this, new ConfigurationChangedEventArgs(json, file));
            }
        }
    }
}
