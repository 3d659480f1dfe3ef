/*
 * How much identity an error report carries: none, a machine identifier, or the license.
 */
namespace ZenriDex.Core.Settings
{
    public enum ErrorReportingAnonymityLevel
    {
        Anonymous = 0,
        MachineIdentifier = 1,
        License = 2
    }
}
