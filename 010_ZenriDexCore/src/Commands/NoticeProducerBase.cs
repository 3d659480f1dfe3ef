/*
 * Keeps a writable notice list for subclasses and exposes it to callers only through a read-only
 * observable view, which Check refreshes.
 */
using System.Collections.ObjectModel;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Commands
{
    public abstract class NoticeProducerBase : INoticeProducer
    {
        protected NoticeProducerBase()
        {
            NoticesInternal = new ObservableCollection<Notice>();
            // The wrapper shares the underlying list, so notices added to NoticesInternal appear
            // in Notices and raise its change events.
            Notices = new ReadOnlyObservableCollection<Notice>(NoticesInternal);
        }

        public ReadOnlyObservableCollection<Notice> Notices { get; }

        protected ObservableCollection<Notice> NoticesInternal { get; }

        /// <summary>
        /// Clears earlier notices and ignores both arguments; overrides should call it before
        /// adding new notices, or the previous check's results stay listed.
        /// </summary>
        public virtual void Check(object value, RecipeConfiguration recipe)
        {
            NoticesInternal.Clear();
        }
    }
}
