/* Stand-in for the Windows desktop (stubs/desktop): dwmapi.dll. Composition is always on, as on
   Windows 8 and later; blur behind a window is accepted and, with no pixels here, shows nothing. */
#include "desktop.h"

EXPORT int DwmIsCompositionEnabled(int *enabled)
{
    *enabled = 1;
    return 0;
}

EXPORT int DwmEnableBlurBehindWindow(intptr_t hwnd, const void *blur_behind) { return 0; }
