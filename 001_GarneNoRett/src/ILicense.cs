/*
 * Contract for decoded licenses; LicenseManager compares Expires with UTC now, and a null value
 * forces a server check.
 */
using System;

namespace GarneNo.Rett
{
    public interface ILicense
    {
        DateTime? Expires { get; }
    }
}
