/*
 * Contravariant hook that configures behavior on a given pipe through Setup.
 */
namespace ZenriDex.Core.Communication
{
    public interface IBehavior<in T>
    {
        void Setup(T pipe);
    }
}
