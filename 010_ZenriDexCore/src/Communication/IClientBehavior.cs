namespace ZenriDex.Core.Communication
{
    /// <summary>
    /// A behaviour a client pipe uses (client count, state).
    /// </summary>
    public interface IClientBehavior : IBehavior<NamedPipeClient>
    {
    }
}
