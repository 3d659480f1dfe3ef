/*
 * View model for a compatibility shim entry. It holds an Enabled flag with change notification and
 * works out a notice level and a list of affected features from the shim's flags. The
 * parameterless constructor builds a fixed sample shim with one English description.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Caliburn.Micro;
using ZenriDex.Core;
using ZenriDex.Core.Shims;
using ZenriDex.UI.Components.Settings.Compatibility.Details;

namespace ZenriDex.UI.ViewModels
{
    class ShimSummary : PropertyChangedBase
    {
        private bool _enabled;

        public ShimSummary()
        {
            // The sample shim cannot be disabled and has subclassing disabled, so it reports
            // Warning and three affected features. Enabled stays false.
            var description = new ShimDescription
            {
                Title = "Fooo foo-foo foo",
                Subtitle = "Bar barbar bar bar",
                Description =
                    "Lorem ipsum dolor sit amet, consectetur adipiscing elit. Sed vel laoreet elit, quis euismod elit. Nulla sit amet semper eros, sed laoreet orci. Sed condimentum sapien vel est facilisis, sed faucibus augue ultricies. Fusce non sapien quis enim dictum gravida. Etiam consectetur laoreet varius.\r\n\r\nSed tincidunt ullamcorper diam. Donec ut quam tincidunt, sodales lectus auctor, ultricies lorem. Etiam volutpat, felis quis egestas interdum, libero purus ultrices urna, at placerat metus enim eget nisl. Nullam rutrum accumsan commodo. Donec est mauris, ornare et tincidunt vitae, varius vitae neque. Curabitur porta leo sit amet ultricies efficitur.\r\nSed diam orci, bibendum eu sollicitudin at, gravida at augue. Vestibulum at egestas mauris. Aliquam vitae diam nulla. Vestibulum sagittis suscipit euismod. Donec quis augue et nisi consectetur efficitur.Ut lacinia odio nulla, quis interdum orci aliquet id. Interdum et malesuada fames ac ante ipsum primis in faucibus.Nam ex sem, egestas id lorem at, pharetra ultricies metus. Sed sed justo ut mauris rutrum maximus tincidunt sed lacus. In elementum bibendum faucibus. Cras convallis ipsum vel nibh porta, nec bibendum ipsum bibendum."
            };
            Details = new Shim
            {
                CanDisable = false,
                DisableSubclassing = true,
                Descriptions = new Dictionary<string, ShimDescription>
                {
                    {"en", description}
                }
            };
        }
        
        public ShimSummary(Shim shim)
        {
            Details = shim;
            // The initial state is taken from the shim's default and is raised as a property
            // change.
            Enabled = shim.DefaultEnabled;
        }

        public Shim Details { get; }

        public bool Enabled { get => _enabled; set { _enabled = value; NotifyOfPropertyChange(nameof(Enabled)); } }

        /// <summary>
        /// Ignore takes precedence over DisableSubclassing; for example, a shim with both set gives
        /// Info, not Warning.
        /// </summary>
        public NoticeLevel Level =>  Details.Ignore ? NoticeLevel.Info : Details.DisableSubclassing ? NoticeLevel.Warning : NoticeLevel.Info;

        public ICollection<string> AffectedFeatures
        {
            get
            {
                // A new collection is built on each read, so callers never share one list.
                var affected = new Collection<string>();
                if (Details.Ignore)
                {
                    // An ignored shim gives just this single entry. No other flags are checked.
                    affected.Add(DetailsStrings.AffectedIgnore);
                    return affected;
                }

                if (Details.EmulatesMaximize)
                {
                    affected.Add(DetailsStrings.AffectedEmulatesMaximize);
                }

                // Both DisableSubclassing and DisableSnapping add the snap entry. For example,
                // DisableSubclassing alone gives snap, drag-to-maximize and transparency, while
                // DisableSnapping alone gives only snap.
                if (Details.DisableSubclassing || Details.DisableSnapping)
                {
                    affected.Add(DetailsStrings.AffectedSnapToEdge);
                }

                if (Details.DisableSubclassing)
                {
                    affected.Add(DetailsStrings.AffectedDragToMaximize);
                }

                if (Details.DisableSubclassing || Details.DisableTransparency)
                {
                    affected.Add(DetailsStrings.AffectedTransparency);
                }

                return affected;
            }
        }
    }
}
