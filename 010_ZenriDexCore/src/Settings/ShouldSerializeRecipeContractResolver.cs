/*
 * Serializes with camelCase property names. For properties declared on RecipeConfiguration itself,
 * a recipe that is not custom writes only Enabled and Id, while a custom recipe writes all of
 * them.
 */
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ZenriDex.Core.Settings
{
    public class ShouldSerializeRecipeContractResolver : CamelCasePropertyNamesContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            // DeclaringType is the class that declares the member, so properties inherited from a
            // base class are not filtered here.
            if (property.DeclaringType == typeof(RecipeConfiguration))
            {
                property.ShouldSerialize = instance =>
                {
                    var recipe = (RecipeConfiguration)instance;
                    // PropertyName has already been camel-cased by the base class ("enabled"),
                    // which is why the comparison ignores case.
                    return property.PropertyName.Equals("Enabled", System.StringComparison.InvariantCultureIgnoreCase) ||
                        property.PropertyName.Equals("Id", System.StringComparison.InvariantCultureIgnoreCase) ||
                        recipe.IsCustomRecipe ||
                        property.Ignored;
                };
            }

            return property;
        }
    }
}
