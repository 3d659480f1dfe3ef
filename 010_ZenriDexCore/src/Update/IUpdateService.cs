namespace ZenriDex.Core.Update
{
    public interface IUpdateService
    {
        string CurrentVersionString { get; }

        bool IsInstalledApp { get; }
    }

    /// <summary>
    /// Progress of the update lifecycle; Unmanaged is the state of a program whose IsInstalledApp
    /// is false.
    /// </summary>
    public enum UpdateState
    {
        Unmanaged,
        Unchecked,
        CheckingForUpdates,
        NoUpdate,
        UpdateAvailable,
        Downloading,
        Installing,
        ReadyToRun,
        Failed
    }
}
