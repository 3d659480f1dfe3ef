/*
 * Creates window-operation objects for a given window. Each one receives the recipe controller and
 * compatibility shim manager this accessor was built with. Every For call builds a new instance,
 * and nothing is cached between calls.
 */
using ZenriDex.Core.Recipes;
using ZenriDex.Core.Shims;

namespace ZenriDex.Core.Native
{
    internal class ZenriDexWindowOperationsAccessor : IZenriDexWindowOperationsAccessor
    {
        private readonly IRecipeController _recipeController;
        private readonly ICompatibilityShimsManager _compatibilityShimsManager;

        public ZenriDexWindowOperationsAccessor(IRecipeController recipeController, ICompatibilityShimsManager compatibilityShimsManager)
        {
            _recipeController = recipeController;
            _compatibilityShimsManager = compatibilityShimsManager;
        }

        public IZenriDexWindowOperations For(Native.Windows.ISystemWindow window) => new ZenriDexWindowOperations(window, _recipeController, _compatibilityShimsManager);
    }
}
