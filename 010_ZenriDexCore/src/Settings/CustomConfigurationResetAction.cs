/*
 * Given the default and current values of type T, returns the value to keep after a reset.
 */
namespace ZenriDex.Core.Settings
{
    public delegate T CustomConfigurationResetAction<T>(T defaultConfiguration, T currentConfiguration);
}
