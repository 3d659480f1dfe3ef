/*
 * Gives the folder where configuration is kept.
 */
namespace ZenriDex.Core.Settings
{
    public interface IConfigurationLocation
    {
        string Folder { get; }
    }
}
