/*
 * Kind of configuration file: the default file or a monitor file.
 */
namespace ZenriDex.Core.Settings
{
    public enum ConfigurationFileType
    {
        Default = 0,
        Monitor = 1
    }
}
