using System.Collections.Generic;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// One command of a recipe, with its arguments keyed by lower-case parameter name.
    /// </summary>
    public class IngredientConfiguration
    {
        public string Command { get; set; }

        public IDictionary<string, object> Parameters { get; set; } = new Dictionary<string, object>();
    }
}
