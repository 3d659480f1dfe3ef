/*
 * Runs recipes by trigger type T. It can check whether a trigger of type T exists, execute the
 * recipes for T, or execute only those whose trigger passes a filter. Both execute calls yield an
 * int.
 */
using System;
using System.Threading.Tasks;
using ZenriDex.Core.Settings.Triggers;

namespace ZenriDex.Core.Recipes
{
    public interface IRecipeController
    {
        bool HasTrigger<T>() where T : TriggerConfiguration;

        Task<int> ExecuteWithFilter<T>(Func<T, bool> filter) where T : TriggerConfiguration;

        Task<int> Execute<T>() where T : TriggerConfiguration;
    }
}
