using System.Linq;

namespace ZenriDex.Core
{
    /// <summary>
    /// The satellites (e.g. the Companion) run only when the core starts them: the core passes
    /// them the handshake argument.
    /// </summary>
    public static class SatelliteHelper
    {
        public const string HandshakeArgument = "--zenridex-satellite";

        public static bool EnsureSecretHandshake(string[] arguments)
        {
            return arguments.Contains(HandshakeArgument);
        }
    }
}
