/*
 * Holds the serial code, username and version for a license check.
 */
using System;

namespace ZenriDex.DTO
{
    public class LicenseCheckRequest
    {
        public string SerialCode { get; set; }
        public string Username { get; set; }
        public string Version { get; set; }
    }
}
