/*
 * Carries the name of a recipe to run and the type string of the trigger that caused it;
 * DefaultRecipeController publishes it and awaits a RecipeExecutedResponse.
 */
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Recipes
{
    public class ExecuteRecipeMessage : Message
    {
        public ExecuteRecipeMessage(string name, string sourceTriggerType)
        {
            Name = name;
            SourceTriggerType = sourceTriggerType;
        }

        public ExecuteRecipeMessage()
        {

        }

        public string Name { get; set; }

        public string SourceTriggerType { get; set; }
    }
}
