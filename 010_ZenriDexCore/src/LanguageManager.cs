using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core
{
    /// <summary>
    /// The process's language: the configured one from its start (none is the system's), out of
    /// the languages that the program's texts are translated into.
    /// </summary>
    public class LanguageManager : ILanguageManager, IAsyncInitializerService
    {
        private readonly IConfigurationManager _configurationManager;
        private string _startLanguage;

        public LanguageManager(IConfigurationManager configurationManager)
        {
            _configurationManager = configurationManager;
        }

        /// <summary>
        /// English, the texts' own language, and those that a folder of satellite resources
        /// beside the program stands for.
        /// </summary>
        public ICollection<CultureInfo> Cultures =>
            new[] { CultureInfo.GetCultureInfo("en") }
                .Concat(Directory.GetDirectories(Path.GetDirectoryName(GetType().Assembly.Location))
                    .Where(folder => File.Exists(Path.Combine(folder, "ZenriDex.Core.resources.dll")))
                    .Select(folder => CultureInfo.GetCultureInfo(Path.GetFileName(folder))))
                .ToList();

        /// <summary>
        /// The configured language is not the one this process started with, until a restart.
        /// </summary>
        public bool LanguageChanged => _configurationManager.Configuration.Language != _startLanguage;

        public Task InitializeAsync()
        {
            _startLanguage = _configurationManager.Configuration.Language;
            if (_startLanguage != null)
            {
                CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.GetCultureInfo(_startLanguage);
            }

            return Task.CompletedTask;
        }
    }
}
