/*
 * Pairs a license check's LicenseResult with a URL, and defines LicenseState for stored licenses.
 */
using System;

namespace ZenriDex.DTO
{
    public class LicenseCheckResult
    {
        public LicenseResult Result { get; set; }
        public Uri Url { get; set; }
    }

    /// <remarks>
    /// http://httpstatus.es/
    /// http://en.wikipedia.org/wiki/List_of_HTTP_status_codes#6xx_Unofficial_codes
    /// </remarks>
    public enum LicenseResult 
    {
        /// <summary>
        /// Explicit values keep each member's number fixed; Inconclusive is the only negative one.
        /// </summary>
        Ok = 200,
        Revoked = 401,
        Invalid = 402,
        NeedsNewLicense = 403,
        NeedsVersionInformation = 404,
        InvalidSignature = 405,

        InvalidReply = 500,

        Inconclusive = -100,
    }

    public enum LicenseState
    {
        /// <summary>
        /// Because it is zero, Inactive is the default for an unset state.
        /// </summary>
        Inactive = 0,
        Active = 1,
        Revoked = 2
    }
}
