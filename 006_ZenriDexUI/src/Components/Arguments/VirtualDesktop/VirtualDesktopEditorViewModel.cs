/*
 * Virtual desktop editor that suggests a fixed list rather than the definition's own: the current,
 * next and previous desktop constants.
 */
using System.Collections.Generic;
using ZenriDex.Core.Commands;
using ZenriDex.UI.Components.Arguments.Suggestive;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Arguments.VirtualDesktop
{
    /// <summary>
    /// A virtual desktop, by number or relative to the current one.
    /// </summary>
    internal sealed class VirtualDesktopEditorViewModel : SuggestiveEditorViewModel
    {
        public VirtualDesktopEditorViewModel(VirtualDesktopDefinition definition, PropertyReference<string> reference) : base(definition, reference)
        {
        }

        /// <summary>
        /// Overrides the base, so the definition is never cast to a suggestive one here.
        /// </summary>
        public override IEnumerable<string> Suggestions =>
            new[] { VirtualDesktopDefinition.Current, VirtualDesktopDefinition.Next, VirtualDesktopDefinition.Previous };
    }
}
