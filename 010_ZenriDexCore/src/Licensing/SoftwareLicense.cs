using System;
using GarneNo.Rett;

namespace ZenriDex.Core.Licensing
{
    /// <summary>
    /// The licence ZenriDex's keys carry: signed by the licence server and checked by
    /// GarneNo.Rett's LicenseManager.
    /// </summary>
    public class SoftwareLicense : ILicense
    {
        public string RegisteredTo { get; set; }

        public DateTime? Expires { get; set; }
    }
}
