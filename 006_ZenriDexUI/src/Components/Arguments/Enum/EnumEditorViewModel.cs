/*
 * Enum editor for any enum type T, offering every declared value of T as a choice.
 */
using System.Collections;
using ZenriDex.Core.Commands;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Arguments.Enum
{
    /// <summary>
    /// One of the values of an enum.
    /// </summary>
    internal sealed class EnumEditorViewModel<T> : ArgumentEditorViewModel<EnumArgumentDefinition<T>, T>
        where T : struct, System.Enum
    {
        public EnumEditorViewModel(EnumArgumentDefinition<T> definition, PropertyReference<T> reference) : base(definition, reference)
        {
        }

        /// <summary>
        /// Each read creates a new array from System.Enum.GetValues.
        /// </summary>
        public IEnumerable Values => System.Enum.GetValues(typeof(T));
    }
}
