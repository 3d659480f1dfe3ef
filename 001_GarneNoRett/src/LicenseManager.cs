namespace GarneNo.Rett
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using System.Text;
    using System.Globalization;
    using Newtonsoft.Json;

    /// <summary>
    /// Decodes and verifies a license of type T and revalidates it against the server, persisting
    /// the server's answer in storage.
    /// </summary>
    public class LicenseManager<T> where T: class, ILicense
    {
        private readonly LicenseOptions _options;
        private readonly IVerifier _verifier;
        private readonly HttpClient _httpClient;
        private readonly ILicenseStorage _licenseStorage;

        public LicenseManager(LicenseOptions options, IVerifier verifier, HttpClient httpClient, ILicenseStorage licenseStorage)
        {
            _options = options;
            _verifier = verifier;
            _httpClient = httpClient;
            _licenseStorage = licenseStorage;
        }

        /// <summary>
        /// Sets the license key and gets the current version from the server.
        /// </summary>
        /// <param name="license">The base 64 encoded license key.</param>
        /// <returns>The updated license (or the original if the server returned 204 has not updated the license).</returns>
        /// <exception cref="InvalidSignatureException">The digital signature in the license key is wrong.</exception>
        /// <exception cref="UndecodableLicenseException">The license key is broken (that is, broken Base64 or unserializable).</exception>
        /// <exception cref="ExpiredLicenseException">The license key has expired.</exception>
        /// <exception cref="ServerReturnedInvalidLicenseException">The license key with the updated license was not decodable.</exception>
        /// <exception cref="RevokedLicenseException">The license has been revoked.</exception>
        /// <exception cref="UnknownException">Some network or server error occurred.</exception>
        public async Task<T> ApplyLicense(string license)
        {
            // The key is decoded only so that a bad signature throws before any request is sent;
            // the result is discarded.
            DecodeLicense(license);
            license = await VerifyWithServer(license);
            // Decodes what the server returned, or the original key when the server was
            // unreachable and offline activation applied.
            return DecodeLicense(license);
        }

        /// <summary>
        /// Gets the current license key, checking it with the server if it has not been checked recently.
        /// </summary>
        /// <returns>The license key, decoded.</returns>
        public async Task<T> GetCurrentLicense()
        {
            var encodedLicense = await _licenseStorage.Get();
            if (encodedLicense == null)
            {
                return null;
            }
            var decodedLicense = DecodeLicense(encodedLicense);
            // A key that fails Base64 decoding counts as no license.
            if (decodedLicense == null)
            {
                return null;
            }

            var lastChecked = await _licenseStorage.GetLastCheck();
            // The stored key is served only while the cache window since the last write and the
            // license itself are both current. For example, a key written 25 hours ago under the
            // default one-day window goes to the server.
            if (DateTime.UtcNow < lastChecked.Add(_options.LocalCacheTime) &&
                decodedLicense.Expires > DateTime.UtcNow)
            {
                return decodedLicense;
            }

            // Get latest license
            var licenseUpdate = await VerifyWithServer(encodedLicense);
            // The key is re-decoded only when the server sent a different one.
            if (licenseUpdate != encodedLicense)
            {
                decodedLicense = DecodeLicense(licenseUpdate);
            }

            return decodedLicense;
        }

        public T DecodeLicense(string license)
        {
            try
            {
                // Only FormatException, whether from the key's Base64 or the signature's Base64,
                // maps to null. InvalidSignatureException and serializer errors propagate.
                var decodedBase64 = Base64Helper.FromBase64(license ?? string.Empty);
                return _verifier.Verify<T>(decodedBase64);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private async Task<string> VerifyWithServer(string license)
        {
            var validationRequest = new HttpRequestMessage(HttpMethod.Post, _options.ValidationEndpoint);
            // Sends the client clock, formatted in the invariant culture, so that the server can
            // answer TimestampOutOfSync.
            validationRequest.Headers.Add("X-Current-DateTime", DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
            validationRequest.Headers.Accept.Clear();
            validationRequest.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("text/plain"));
            validationRequest.Content = new StringContent(license, Encoding.UTF8, "text/plain");

            try
            {
                var response = await _httpClient.SendAsync(validationRequest);
                // A 204 means the submitted key is current. Storing it again refreshes the
                // last-check time.
                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    await _licenseStorage.Set(license);
                    return license;
                }

                if (response.IsSuccessStatusCode)
                {
                    var newLicense = await response.Content.ReadAsStringAsync();
                    // A replacement with bad Base64 throws here before it is stored, so the old
                    // key stays. A bad signature throws InvalidSignatureException from the decode
                    // instead.
                    if (DecodeLicense(newLicense) == null)
                    {
                        throw new ServerReturnedInvalidLicenseException();
                    }

                    await _licenseStorage.Set(newLicense);
                    return newLicense;
                }

                // Only JSON 400 bodies are read as a ServerError. Any other response falls through
                // to UnknownException.
                if (response.StatusCode == HttpStatusCode.BadRequest &&
                    response.Content.Headers.ContentType?.MediaType == "application/json")
                {
                    var body = await response.Content.ReadAsStringAsync();
                    var error = JsonConvert.DeserializeObject<ServerError>(body);
                    if (error.Error == ErrorType.TimestampOutOfSync)
                    {
                        // Don't remove the locally stored license key because it might well be valid (if the using computer is the one requiring the sync).
                        throw new TimestampOutOfSyncException();
                    }
                    // For every other reported error the stored key is deleted first. A code not
                    // handled by the switch still ends in UnknownException.
                    await _licenseStorage.Remove();
                    switch (error.Error)
                    {
                        case ErrorType.InvalidSignature:
                            throw new InvalidSignatureException();
                        case ErrorType.Undecodable:
                            throw new UndecodableLicenseException();
                        case ErrorType.Expired:
                            throw new ExpiredLicenseException();
                        case ErrorType.Revoked:
                            throw new RevokedLicenseException();
                    }
                }

                throw new UnknownException(response.StatusCode, response.ReasonPhrase);
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
            {
                // HttpClient reports timeouts as TaskCanceledException. When offline activation
                // applies, storage is left untouched, so the next call retries the server.
                if (!_options.AllowOfflineActivation)
                {
                    throw;
                }
                return license;
            }
        }
    }
}
