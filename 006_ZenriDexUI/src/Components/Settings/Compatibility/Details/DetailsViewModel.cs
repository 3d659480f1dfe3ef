using System.Globalization;
using System.Linq;
using Caliburn.Micro;
using ZenriDex.Core.Shims;
using ZenriDex.UI.ViewModels;

namespace ZenriDex.UI.Components.Settings.Compatibility.Details
{
    /// <summary>
    /// One compatibility shim: its description in the user's language (else the first one) and
    /// the features it affects.
    /// </summary>
    internal sealed class DetailsViewModel : Screen
    {
        public DetailsViewModel(ShimSummary shim)
        {
            Shim = shim;
            var descriptions = shim.Details.Descriptions;
            Description = descriptions == null ? new ShimDescription()
                : descriptions.TryGetValue(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, out var description) ? description
                : descriptions.Values.FirstOrDefault() ?? new ShimDescription();
            DisplayName = Description.Title;
        }

        public ShimSummary Shim { get; }

        public ShimDescription Description { get; }
    }
}
