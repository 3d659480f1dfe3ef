/* Stand-in for the Windows desktop (stubs/desktop): Shcore.dll's GetDpiForMonitor, answering
   from the monitors of the shared state file. */
#include "desktop.h"

EXPORT int GetDpiForMonitor(intptr_t hmonitor, int type, unsigned *dpi_x, unsigned *dpi_y)
{
    state_t *s = desktop_open(0);
    monitor_t *m = s ? desktop_monitor(s, hmonitor) : NULL;
    if (m) *dpi_x = *dpi_y = m->dpi;
    desktop_close(s, 0);
    return m ? 0 : (int)0x80070057; /* E_INVALIDARG */
}
