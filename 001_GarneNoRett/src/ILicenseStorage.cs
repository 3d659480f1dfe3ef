using System;
using System.Threading.Tasks;

namespace GarneNo.Rett
{
    /// <summary>
    /// GetLastCheck must move forward on every Set, because LicenseManager re-stores confirmed keys
    /// to mark them as checked.
    /// </summary>
    public interface ILicenseStorage
    {
        event EventHandler<LicenseChangedEventArgs> Changed;
        /// <summary>
        /// Gets the license key or null if it does not exist.
        /// </summary>
        Task<string> Get();
        /// <summary>
        /// Gets the last time the license-key was verified.
        /// </summary>
        Task<DateTime> GetLastCheck();
        /// <summary>
        /// Sets the license key.
        /// </summary>
        /// <param name="license">The license key.</param>
        Task Set(string license);
        /// <summary>
        /// Removes the license key.
        /// </summary>
        Task Remove();
    }
}
