/* Stand-in for the Windows desktop (stubs/desktop): ZenriDex.Hook.x86.dll, the hook that watches
   other programs' windows. It records the window that receives its messages and its settings in
   the shared state file; `desktop post` then sends that window the hook's registered messages. */
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include "desktop.h"

static void set(const char *name, const char *value)
{
    state_t *s = desktop_open(1);
    setting_t *t = s ? desktop_setting(s, name) : NULL;
    if (t) snprintf(t->value, sizeof t->value, "%s", value);
    desktop_close(s, t != NULL);
}

static void set_rectangles(const char *name, const char *first, unsigned count, const rect_t *areas)
{
    char value[960];
    int n = snprintf(value, sizeof value, "%s", first);
    for (unsigned i = 0; i < count && n < (int)sizeof value - 48; i++)
        n += snprintf(value + n, sizeof value - n, " %d,%d,%d,%d", areas[i].l, areas[i].t, areas[i].r, areas[i].b);
    set(name, value);
}

EXPORT int SetHook(intptr_t hwnd)
{
    state_t *s = desktop_open(1);
    if (!s) return 0;
    s->hook = hwnd;
    s->hookpid = getpid();
    desktop_close(s, 1);
    return 1;
}

EXPORT int ClearHook(void)
{
    state_t *s = desktop_open(1);
    if (!s) return 0;
    s->hook = 0;
    s->hookpid = 0;
    desktop_close(s, 1);
    return 0;
}

static void join(char *value, int size, uint16_t **names, unsigned count)
{
    int n = 0;
    value[0] = 0;
    for (unsigned i = 0; i < count && n < size - 130; i++) {
        utf16_to_utf8(names[i], value + n + (n > 0), 128);
        if (n > 0) value[n] = ',';
        n += strlen(value + n);
    }
}

EXPORT void SetNoSubclass(uint16_t **classes, unsigned class_count, uint16_t **processes, unsigned process_count)
{
    char value[480];
    join(value, sizeof value, classes, class_count);
    set("no-subclass-classes", value);
    join(value, sizeof value, processes, process_count);
    set("no-subclass-processes", value);
}

EXPORT void SetSnapOptions(int to_windows, unsigned range, unsigned count, const rect_t *areas)
{
    char first[32];
    snprintf(first, sizeof first, "windows %d range %u areas", to_windows != 0, range);
    set_rectangles("snap", first, count, areas);
}

EXPORT void SetDisabledAreas(unsigned count, const rect_t *areas) { set_rectangles("disabled-areas", "", count, areas); }

EXPORT void SetTransparentWindows(int enabled) { set("transparent-windows", enabled ? "1" : "0"); }

EXPORT void SetPassiveMode(int enabled) { set("passive-mode", enabled ? "1" : "0"); }
