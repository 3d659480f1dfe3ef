/*
 * Carries the license text after a storage change, or null when the key was deleted.
 */
using System;

namespace GarneNo.Rett
{
    public class LicenseChangedEventArgs : EventArgs
    {
        public LicenseChangedEventArgs(string license)
        {
            License = license;
        }

        public string License { get; }
    }
}
