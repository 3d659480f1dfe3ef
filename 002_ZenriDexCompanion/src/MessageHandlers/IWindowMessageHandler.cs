/*
 * Declares which window message ids a handler wants and the method run for each one.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenriDex.Companion.MessageHandlers
{
    public interface IWindowMessageHandler
    {
        IEnumerable<int> WindowMessages { get; }

        void Act(Message message);
    }
}
