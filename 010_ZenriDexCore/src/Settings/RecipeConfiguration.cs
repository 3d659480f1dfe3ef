using System.Collections.Generic;
using Newtonsoft.Json;
using ZenriDex.Core.Settings.Triggers;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// A recipe: when one of its triggers fires, its ingredients (commands) run in order.
    /// </summary>
    public class RecipeConfiguration
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Built-in recipes are the defaults' own, whose Ids start with "__builtin."; every other
        /// recipe (one without an Id included) is the user's.
        /// </summary>
        [JsonIgnore]
        public bool IsCustomRecipe => Id == null || !Id.StartsWith("__builtin.");

        public ICollection<TriggerConfiguration> Triggers { get; set; } = new List<TriggerConfiguration>();

        public ICollection<IngredientConfiguration> Ingredients { get; set; } = new List<IngredientConfiguration>();
    }
}
