namespace ZenriDex.Core.Communication
{
    /// <summary>
    /// A behaviour the server pipe manager uses (hub, client count, state).
    /// </summary>
    public interface IServerBehavior : IBehavior<NamedPipeServerManager>
    {
    }
}
