/*
 * Checks a value against a recipe configuration and exposes the notices it finds as a read-only
 * observable collection.
 */
using System.Collections.ObjectModel;

namespace ZenriDex.Core.Commands
{
    internal interface INoticeProducer
    {
        ReadOnlyObservableCollection<Notice> Notices { get; }

        void Check(object value, ZenriDex.Core.Settings.RecipeConfiguration recipe);
    }
}
