using System;
using System.Configuration;
using System.Net.Http;
using System.Text;
using GarneNo.Rett;
using Newtonsoft.Json;
using ZenriDex.Core.Licensing;
using ZenriDex.DTO;

namespace ZenriDex.Licensing
{
    /// <summary>
    /// Checks a serial for the installers: a serial is a licence key of the program, which must
    /// carry the product's signature and the name it is registered to, and which the licence server
    /// then confirms. The settings are ZenriDex.exe's, read from its own file where the process that
    /// hosts this class (InstallUtil, msiexec) names none of them.
    /// </summary>
    public class LicenseValidator
    {
        private static LicenseValidator _instance;
        private readonly LicenseSettings _settings = new LicenseSettings(Setting);
        private readonly string _apiKey;

        private LicenseValidator(string apiKey)
        {
            _apiKey = apiKey;
        }

        public static void Create(string apiKey) => _instance = new LicenseValidator(apiKey);

        public static LicenseValidator Get() => _instance;

        public bool CheckSerialIntegrity(string serial, string name)
        {
            try
            {
                return _settings.Verifier.Verify<SoftwareLicense>(Base64Helper.FromBase64(serial)).RegisteredTo == name;
            }
            catch (Exception)
            {
                // Not Base64, not a signed licence, or a signature that the product's key refuses.
                return false;
            }
        }

        /// <summary>
        /// Asks the licence server; a failure to reach it is thrown.
        /// </summary>
        public LicenseResult Validate(string serial, string name, string version)
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("X-Api-Key", _apiKey);
                var request = JsonConvert.SerializeObject(new LicenseCheckRequest { SerialCode = serial, Username = name, Version = version });
                var response = client.PostAsync(_settings.Endpoint, new StringContent(request, Encoding.UTF8, "application/json")).Result;
                var result = JsonConvert.DeserializeObject<LicenseCheckResult>(response.Content.ReadAsStringAsync().Result)
                    ?? new LicenseCheckResult { Result = DTO.LicenseResult.InvalidReply };
                return new LicenseResult { ReturnCode = result.Result, Url = result.Url };
            }
        }

        private static string Setting(string name) => ConfigurationManager.AppSettings[name]
            ?? ConfigurationManager.OpenExeConfiguration(typeof(LicenseValidator).Assembly.Location).AppSettings.Settings[name]?.Value;
    }
}
