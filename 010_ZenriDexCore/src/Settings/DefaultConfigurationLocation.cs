/*
 * Resolves the folder that holds configuration files. It starts from %AppData%\ZenriDex, expanded,
 * then reads candidate pointer files in a fixed order and switches to the first folder path they
 * name that exists. Missing files or folders only produce log entries.
 */
using Serilog;
using System;
using System.IO;

namespace ZenriDex.Core.Settings
{
    internal class DefaultConfigurationLocation : IConfigurationLocation
    {
        const string DefaultSettingsLocation = @"%AppData%\ZenriDex";

        /// <summary>
        /// Checked in array order; the relative config.location is resolved against the process's
        /// current directory.
        /// </summary>
        private readonly string[] _locationFilePaths = new[] { @"%AppData%\ZenriDex\config.location", "config.location", @"%LocalAppData%\ZenriDex" };
        
        public DefaultConfigurationLocation(ILogger logger)
        {
            // Always default to this.
            Folder = Environment.ExpandEnvironmentVariables(DefaultSettingsLocation);

            foreach (var locationFilePath in _locationFilePaths)
            {
                logger.Debug("Examining configuration location file {path}", locationFilePath);

                var expandedLocationFilePath = Environment.ExpandEnvironmentVariables(locationFilePath);

                logger.Debug("Expanded configuration location file {path} to {realPath}", locationFilePath, expandedLocationFilePath);
                if (!File.Exists(expandedLocationFilePath))
                {
                    logger.Debug("Skipping configuration location file {path}, does not exist.", locationFilePath);
                    continue;
                }
                
                var location = File.ReadAllText(expandedLocationFilePath);
                logger.Debug("Found configuration location " + location);

                // Trims the file text, expands variables, then GetFullPath makes it absolute; for
                // example, a file holding %USERPROFILE%\cfg plus a newline becomes the full path
                // of cfg under the profile.
                location = (Path.GetFullPath(Environment.ExpandEnvironmentVariables(location.Trim())));
                logger.Debug("Expanded configuration location to " + location + ".");

                if (Directory.Exists(location))
                {
                    Folder = location;
                    logger.Information("Using configuration path {path}", location);
                    return;

                }
                else
                {
                    // A pointer to a missing folder is skipped, not created, and the loop goes on
                    // to the next candidate file.
                    logger.Warning("Found configuration folder {path}, but the folder did not exist", location);
                }
            }

            logger.Information("Found no specified configuration location file, using default settings location {path}", Folder);
        }

        public string Folder { get; }
    }
}
