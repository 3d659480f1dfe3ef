/* Stand-in for the Windows desktop (stubs/desktop): user32.dll, with the calls ZenriDex makes,
   acting on the shared state file. Windows of real (Mono WinForms) programs are reached
   through X11 for messages; the state's windows have no message queue. */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include "desktop.h"

typedef intptr_t HWND;
typedef int (*ENUMPROC)(HWND, intptr_t);
typedef int (*MONITORPROC)(intptr_t, intptr_t, rect_t *, intptr_t);
typedef intptr_t (*HOOKPROC)(int, intptr_t, void *);

enum { VISIBLE = 0x10000000, MINIMIZE = 0x20000000, MAXIMIZE = 0x01000000, TOPMOST = 0x8 };

static rect_t virtual_screen(state_t *s)
{
    rect_t v = s->nmon ? s->mon[0].rect : (rect_t){ 0 };
    for (int i = 1; i < s->nmon; i++) {
        rect_t m = s->mon[i].rect;
        if (m.l < v.l) v.l = m.l;
        if (m.t < v.t) v.t = m.t;
        if (m.r > v.r) v.r = m.r;
        if (m.b > v.b) v.b = m.b;
    }
    return v;
}

static monitor_t *primary(state_t *s)
{
    for (int i = 0; i < s->nmon; i++)
        if (s->mon[i].primary) return &s->mon[i];
    return s->nmon ? &s->mon[0] : NULL;
}

/* After a window hides or minimizes, the frontmost other shown window takes the foreground. */
static void activate_next(state_t *s, HWND hwnd)
{
    if (s->foreground != hwnd) return;
    s->foreground = 0;
    for (int i = 0; i < s->nwin && !s->foreground; i++)
        if (s->win[i].hwnd != hwnd && (s->win[i].style & (VISIBLE | MINIMIZE)) == VISIBLE) s->foreground = s->win[i].hwnd;
}

EXPORT int GetSystemMetrics(int index)
{
    state_t *s = desktop_open(0);
    if (!s) return 0;
    rect_t v = virtual_screen(s);
    monitor_t *p = primary(s);
    int value = 0;
    switch (index) {
    case 0: value = p ? p->rect.r - p->rect.l : 0; break;
    case 1: value = p ? p->rect.b - p->rect.t : 0; break;
    case 28: value = 136; break; /* the smallest window Windows 10 allows at 96 dpi */
    case 29: value = 39; break;
    case 76: value = v.l; break;
    case 77: value = v.t; break;
    case 78: value = v.r - v.l; break;
    case 79: value = v.b - v.t; break;
    case 80: value = s->nmon; break;
    }
    desktop_close(s, 0);
    return value;
}

/* Names are compared without regard to case, as Windows does. */
EXPORT int RegisterWindowMessage(const uint16_t *name16)
{
    char name[64];
    utf16_to_utf8(name16, name, sizeof name);
    state_t *s = desktop_open(1);
    if (!s) return 0;
    int i = 0;
    while (i < s->nmsg && strcasecmp(s->msg[i], name)) i++;
    int added = i == s->nmsg && i < 64;
    if (added) snprintf(s->msg[s->nmsg++], 64, "%s", name);
    desktop_close(s, added);
    return i < 64 ? 0xC000 + i : 0;
}

EXPORT int ChangeWindowMessageFilter(unsigned message, unsigned action) { return 1; }

EXPORT int EnumWindows(ENUMPROC callback, intptr_t parameter)
{
    HWND handles[256];
    state_t *s = desktop_open(0);
    if (!s) return 0;
    int n = s->nwin;
    for (int i = 0; i < n; i++) handles[i] = s->win[i].hwnd;
    desktop_close(s, 0);
    for (int i = 0; i < n && callback(handles[i], parameter); i++) {}
    return 1;
}

EXPORT int EnumDesktopWindows(intptr_t desktop, ENUMPROC callback, intptr_t parameter)
{
    return EnumWindows(callback, parameter);
}

EXPORT HWND GetForegroundWindow(void)
{
    state_t *s = desktop_open(0);
    HWND hwnd = s && desktop_window(s, s->foreground) ? s->foreground : 0;
    desktop_close(s, 0);
    return hwnd;
}

EXPORT int SetForegroundWindow(HWND hwnd)
{
    state_t *s = desktop_open(1);
    int found = s && desktop_window(s, hwnd);
    if (found) desktop_raise(s, hwnd, 1);
    desktop_close(s, found);
    return found;
}

EXPORT HWND GetDesktopWindow(void) { return DESKTOP_WINDOW; }

EXPORT HWND FindWindow(const uint16_t *class16, const uint16_t *title16)
{
    char cls[64], title[256];
    utf16_to_utf8(class16, cls, sizeof cls);
    utf16_to_utf8(title16, title, sizeof title);
    state_t *s = desktop_open(0);
    HWND found = 0;
    for (int i = 0; s && i < s->nwin && !found; i++)
        if ((!class16 || !strcmp(s->win[i].cls, cls)) && (!title16 || !strcmp(s->win[i].title, title)))
            found = s->win[i].hwnd;
    desktop_close(s, 0);
    return found;
}

EXPORT HWND GetShellWindow(void)
{
    static const uint16_t progman[] = { 'P', 'r', 'o', 'g', 'm', 'a', 'n', 0 };
    return FindWindow(progman, NULL);
}

/* Copies the window's entry; the desktop window is the virtual screen. */
static int get(HWND hwnd, window_t *w)
{
    state_t *s = desktop_open(0);
    window_t *found = s ? desktop_window(s, hwnd) : NULL;
    if (found) *w = *found;
    else if (s && hwnd == DESKTOP_WINDOW) *w = (window_t){ .hwnd = hwnd, .style = VISIBLE, .rect = virtual_screen(s) };
    desktop_close(s, 0);
    return found || hwnd == DESKTOP_WINDOW;
}

EXPORT int IsWindow(HWND hwnd)
{
    window_t w;
    return get(hwnd, &w) || desktop_x11_window(hwnd);
}

EXPORT int IsWindowVisible(HWND hwnd)
{
    window_t w;
    return get(hwnd, &w) && (w.style & VISIBLE);
}

EXPORT int GetWindowRect(HWND hwnd, rect_t *rect)
{
    window_t w;
    if (!get(hwnd, &w)) return 0;
    *rect = w.rect;
    return 1;
}

EXPORT int GetClientRect(HWND hwnd, rect_t *rect)
{
    window_t w;
    if (!get(hwnd, &w)) return 0;
    *rect = (rect_t){ 0, 0, w.rect.r - w.rect.l, w.rect.b - w.rect.t };
    return 1;
}

EXPORT int GetWindowTextLength(HWND hwnd)
{
    window_t w;
    return get(hwnd, &w) ? utf8_to_utf16(w.title, NULL, 0) : 0;
}

EXPORT int GetWindowText(HWND hwnd, uint16_t *text, int size)
{
    window_t w;
    if (!get(hwnd, &w) || size <= 0) return 0;
    int n = utf8_to_utf16(w.title, text, size);
    return n < size ? n : size - 1;
}

EXPORT int GetClassName(HWND hwnd, uint16_t *text, int size)
{
    window_t w;
    if (!get(hwnd, &w) || size <= 0) return 0;
    int n = utf8_to_utf16(w.cls, text, size);
    return n < size ? n : size - 1;
}

EXPORT int GetWindowLong(HWND hwnd, int index)
{
    window_t w;
    if (!get(hwnd, &w)) return 0;
    return index == -16 ? (int)w.style : index == -20 ? (int)w.exstyle : 0;
}

EXPORT int SetWindowLong(HWND hwnd, int index, int value)
{
    state_t *s = desktop_open(1);
    window_t *w = s ? desktop_window(s, hwnd) : NULL;
    unsigned *field = !w ? NULL : index == -16 ? &w->style : index == -20 ? &w->exstyle : NULL;
    int previous = field ? (int)*field : 0;
    if (field) *field = value;
    desktop_close(s, field != NULL);
    return previous;
}

EXPORT unsigned GetWindowThreadProcessId(HWND hwnd, unsigned *pid)
{
    window_t w;
    if (!get(hwnd, &w)) return 0;
    if (pid) *pid = w.pid;
    return w.pid;
}

/* The state holds top-level windows only: their parent is the desktop, their root themselves. */
EXPORT HWND GetAncestor(HWND hwnd, unsigned flag)
{
    window_t w;
    if (!get(hwnd, &w) || hwnd == DESKTOP_WINDOW) return 0;
    return flag == 1 ? DESKTOP_WINDOW : hwnd;
}

EXPORT int GetWindowPlacement(HWND hwnd, int *placement)
{
    window_t w;
    if (!get(hwnd, &w)) return 0;
    rect_t normal = w.show == 1 ? w.rect : w.normal;
    int fields[] = { 44, 0, w.show, -1, -1, -1, -1, normal.l, normal.t, normal.r, normal.b };
    memcpy(placement, fields, sizeof fields);
    return 1;
}

EXPORT int SetWindowPos(HWND hwnd, HWND after, int x, int y, int cx, int cy, unsigned flags)
{
    state_t *s = desktop_open(1);
    window_t *w = s ? desktop_window(s, hwnd) : NULL;
    if (w) {
        if (!(flags & 0x2)) w->rect = (rect_t){ x, y, x + w->rect.r - w->rect.l, y + w->rect.b - w->rect.t };
        if (!(flags & 0x1)) w->rect.r = w->rect.l + cx, w->rect.b = w->rect.t + cy;
        if (flags & 0x40) w->style |= VISIBLE;
        if (flags & 0x80) w->style &= ~VISIBLE, activate_next(s, hwnd);
        if (!(flags & 0x4)) {
            int i = desktop_window_index(s, hwnd), behind = desktop_window_index(s, after);
            if (after == -1) w->exstyle |= TOPMOST;
            if (after == -2) w->exstyle &= ~TOPMOST;
            if (after == 1) desktop_place(s, i, s->nwin - 1);
            else if (behind < 0) desktop_raise(s, hwnd, 0);
            else if (behind != i) desktop_place(s, i, behind > i ? behind : behind + 1);
        }
        if (!(flags & 0x10)) s->foreground = hwnd;
    }
    desktop_close(s, w != NULL);
    return w != NULL;
}

EXPORT int ShowWindow(HWND hwnd, int command)
{
    state_t *s = desktop_open(1);
    window_t *w = s ? desktop_window(s, hwnd) : NULL;
    int was_visible = w && (w->style & VISIBLE);
    if (w) {
        if (command != 0) w->style |= VISIBLE;
        if (command == 0) w->style &= ~VISIBLE, activate_next(s, hwnd);
        if (command == 3 && w->show != 3) {
            monitor_t *m = desktop_monitor(s, desktop_monitor_at(s, w->rect, 1));
            if (w->show == 1) w->normal = w->rect;
            if (m) w->rect = m->work;
            w->style = (w->style & ~MINIMIZE) | MAXIMIZE;
            w->show = 3;
            desktop_raise(s, hwnd, 1);
        }
        if ((command == 2 || command == 6 || command == 7) && w->show != 2) {
            if (w->show == 1) w->normal = w->rect;
            w->style = (w->style & ~MAXIMIZE) | MINIMIZE;
            w->show = 2;
            activate_next(s, hwnd);
        }
        if ((command == 1 || command == 9) && w->show != 1) {
            w->rect = w->normal;
            w->style &= ~(MINIMIZE | MAXIMIZE);
            w->show = 1;
            desktop_raise(s, hwnd, 1);
        }
    }
    desktop_close(s, w != NULL);
    return was_visible;
}

EXPORT int PostMessage(HWND hwnd, unsigned message, intptr_t wparam, intptr_t lparam)
{
    window_t w;
    return get(hwnd, &w) || desktop_x11_post(hwnd, message, wparam, lparam);
}

/* Across processes no answer comes back: the message is posted and 0 returned. */
EXPORT intptr_t SendMessage(HWND hwnd, unsigned message, intptr_t wparam, intptr_t lparam)
{
    PostMessage(hwnd, message, wparam, lparam);
    return 0;
}

/* Properties: value, or 0 when absent; set and remove return what SetProp/RemoveProp do. */
static intptr_t property(HWND hwnd, const uint16_t *name16, int set, intptr_t value, int remove)
{
    char name[64];
    utf16_to_utf8(name16, name, sizeof name);
    if ((set || remove) && !IsWindow(hwnd)) return 0;
    state_t *s = desktop_open(set || remove);
    if (!s) return 0;
    int i = 0;
    while (i < s->nprop && !(s->prop[i].hwnd == hwnd && !strcmp(s->prop[i].name, name))) i++;
    intptr_t result = i < s->nprop ? s->prop[i].value : 0;
    if (set && i == s->nprop && i < 1024) s->nprop++, snprintf(s->prop[i].name, 64, "%s", name);
    if (set && i < s->nprop) s->prop[i].hwnd = hwnd, s->prop[i].value = value, result = 1;
    if (remove && i < s->nprop) s->prop[i] = s->prop[--s->nprop];
    desktop_close(s, set || remove);
    return result;
}

EXPORT int SetProp(HWND hwnd, const uint16_t *name, intptr_t value) { return property(hwnd, name, 1, value, 0); }
EXPORT intptr_t GetProp(HWND hwnd, const uint16_t *name) { return property(hwnd, name, 0, 0, 0); }
EXPORT intptr_t RemoveProp(HWND hwnd, const uint16_t *name) { return property(hwnd, name, 0, 0, 1); }

EXPORT int SetLayeredWindowAttributes(HWND hwnd, unsigned key, unsigned char alpha, unsigned flags)
{
    state_t *s = desktop_open(1);
    window_t *w = s ? desktop_window(s, hwnd) : NULL;
    int done = w && (w->exstyle & 0x80000);
    if (done && (flags & 0x2)) w->alpha = alpha;
    desktop_close(s, done);
    return done;
}

/* Monitors: handle = index + 1; device \\.\DISPLAYn for the n-th. */
EXPORT int EnumDisplayMonitors(intptr_t hdc, rect_t *clip, MONITORPROC callback, intptr_t parameter)
{
    rect_t rects[16];
    state_t *s = desktop_open(0);
    if (!s) return 0;
    int n = s->nmon;
    for (int i = 0; i < n; i++) rects[i] = s->mon[i].rect;
    desktop_close(s, 0);
    for (int i = 0; i < n && callback(i + 1, hdc, &rects[i], parameter); i++) {}
    return 1;
}

/* MONITORINFOEX: the size the caller sets tells a one-byte (72) from a two-byte (104) name. */
EXPORT int GetMonitorInfo(intptr_t hmonitor, unsigned *info)
{
    state_t *s = desktop_open(0);
    monitor_t *m = s ? desktop_monitor(s, hmonitor) : NULL;
    if (m) {
        char name[32];
        snprintf(name, sizeof name, "\\\\.\\DISPLAY%ld", (long)hmonitor);
        memcpy(info + 1, &m->rect, sizeof(rect_t));
        memcpy(info + 5, &m->work, sizeof(rect_t));
        info[9] = m->primary;
        if (info[0] >= 104) utf8_to_utf16(name, (uint16_t *)(info + 10), 32);
        else if (info[0] >= 72) memcpy(info + 10, name, 32);
    }
    desktop_close(s, 0);
    return m != NULL;
}

/* DISPLAY_DEVICE: one-byte (424) or two-byte (840) strings, as its size says. */
static void device_text(char *device, int wide, int offset, int size, const char *text)
{
    if (wide) utf8_to_utf16(text, (uint16_t *)(device + 4 + offset * 2 - (offset > 160 ? 4 : 0)), size);
    else snprintf(device + 4 + offset, size, "%s", text);
}

EXPORT int EnumDisplayDevices(const char *parent, unsigned index, char *device, unsigned flags)
{
    int wide = *(unsigned *)device >= 840, n = 0;
    char name[64] = "", text[160];
    if (parent && wide) utf16_to_utf8((const uint16_t *)parent, name, sizeof name);
    else if (parent) snprintf(name, sizeof name, "%s", parent);
    state_t *s = desktop_open(0);
    if (!s) return 0;
    if (parent) sscanf(name, "\\\\.\\DISPLAY%d", &n);
    monitor_t *m = parent ? (index == 0 ? desktop_monitor(s, n) : NULL) : desktop_monitor(s, n = index + 1);
    if (m) {
        unsigned state = parent ? 0x3 : 0x1 | (m->primary ? 0x4 : 0);
        if (parent) snprintf(text, sizeof text, "%s\\Monitor0", name);
        else snprintf(text, sizeof text, "\\\\.\\DISPLAY%d", n);
        device_text(device, wide, 0, 32, text);
        device_text(device, wide, 32, 128, parent ? m->name : "Stand-in display adapter");
        memcpy(device + 4 + (wide ? 320 : 160), &state, 4);
        snprintf(text, sizeof text, parent ? "MONITOR\\STB%04d\\{4d36e96e-e325-11ce-bfc1-08002be10318}\\%04d" : "PCI\\VEN_0000&DEV_%04d", n, n);
        device_text(device, wide, 164, 128, text);
        snprintf(text, sizeof text, "\\Registry\\Machine\\System\\CurrentControlSet\\Control\\%s\\%04d",
                 parent ? "Class\\{4d36e96e-e325-11ce-bfc1-08002be10318}" : "Video\\{00000000-0000-0000-0000-000000000000}", n);
        device_text(device, wide, 292, 128, text);
    }
    desktop_close(s, 0);
    return m != NULL;
}

/* Flags: 0 no monitor when outside all, 1 the primary, 2 the nearest. */
static intptr_t monitor_from(rect_t r, int flags)
{
    state_t *s = desktop_open(0);
    if (!s) return 0;
    intptr_t found = desktop_monitor_at(s, r, flags == 2);
    monitor_t *p = primary(s);
    if (!found && flags == 1 && p) found = p - s->mon + 1;
    desktop_close(s, 0);
    return found;
}

EXPORT intptr_t MonitorFromPoint(int64_t point, int flags)
{
    int x = (int)point, y = (int)(point >> 32);
    return monitor_from((rect_t){ x, y, x + 1, y + 1 }, flags);
}

EXPORT intptr_t MonitorFromWindow(HWND hwnd, int flags)
{
    window_t w;
    return get(hwnd, &w) ? monitor_from(w.rect, flags) : flags ? monitor_from((rect_t){ 0 }, 1) : 0;
}

/* Keyboard: the desktop command writes key events to the state; a thread of each process with a
   low-level keyboard hook reads them and calls its hooks, newest first, as Windows would. */
static HOOKPROC hooks[8];
static long seen;
static pthread_mutex_t hook_lock = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;

static pthread_t watcher;

/* The hooks are managed code: each key goes to them on a thread of its own that ends afterwards,
   as Mono would otherwise wait at exit for a thread that called into it (Windows calls them on the
   thread that set them). While they run, GetAsyncKeyState answers with the keys held at the event. */
typedef struct { intptr_t message; int info[6]; int key[32], nkey; } key_call_t;
static __thread key_call_t *held;

static void *call_hooks(void *argument)
{
    key_call_t *call = held = argument;
    pthread_mutex_lock(&hook_lock);
    for (int h = 7; h >= 0; h--)
        if (hooks[h] && hooks[h](0, call->message, call->info)) break;
    pthread_mutex_unlock(&hook_lock);
    return NULL;
}

static void *watch_keys(void *unused)
{
    for (;;) {
        usleep(10000);
        key_call_t calls[16];
        int n = 0;
        state_t *s = desktop_open(0);
        if (!s) continue;
        for (int i = 0; i < s->nev; i++) {
            if (s->ev[i].seq <= seen) continue;
            key_call_t *call = &calls[n++];
            /* The keys held at the event: those held now, less the later events. */
            memcpy(call->key, s->key, sizeof call->key);
            call->nkey = s->nkey;
            for (int j = s->nev - 1; j > i; j--) {
                int k = 0;
                while (k < call->nkey && call->key[k] != s->ev[j].vk) k++;
                if (s->ev[j].down && k < call->nkey) call->key[k] = call->key[--call->nkey];
                if (!s->ev[j].down && k == call->nkey && k < 32) call->key[call->nkey++] = s->ev[j].vk;
            }
            call->message = (s->ev[i].down ? 0x100 : 0x101) + (desktop_keys_down(call->key, call->nkey, 0x12) ? 4 : 0);
            call->info[0] = s->ev[i].vk, call->info[1] = 0, call->info[2] = s->ev[i].down ? 0 : 0x80;
            seen = s->ev[i].seq;
        }
        desktop_close(s, 0);
        for (int i = 0; i < n; i++) {
            key_call_t *call = &calls[i];
            pthread_t caller;
            if (pthread_create(&caller, NULL, call_hooks, call) == 0) pthread_join(caller, NULL);
        }
        pthread_mutex_lock(&hook_lock);
        int hooked = 0;
        for (int h = 0; h < 8; h++) hooked |= hooks[h] != NULL;
        if (!hooked) watcher = 0;
        pthread_mutex_unlock(&hook_lock);
        if (!hooked) return NULL;
    }
}

EXPORT intptr_t SetWindowsHookEx(int type, HOOKPROC callback, intptr_t module, unsigned thread)
{
    int slot = 0;
    if (type != 13) return 0; /* WH_KEYBOARD_LL only */
    pthread_mutex_lock(&hook_lock);
    while (slot < 8 && hooks[slot]) slot++;
    if (slot < 8) hooks[slot] = callback;
    if (!watcher) {
        state_t *s = desktop_open(0);
        seen = s ? s->seq : 0;
        desktop_close(s, 0);
        pthread_create(&watcher, NULL, watch_keys, NULL);
        pthread_detach(watcher);
    }
    pthread_mutex_unlock(&hook_lock);
    return slot < 8 ? slot + 1 : 0;
}

EXPORT int UnhookWindowsHookEx(intptr_t hook)
{
    if (hook < 1 || hook > 8) return 0;
    pthread_mutex_lock(&hook_lock);
    hooks[hook - 1] = NULL;
    pthread_mutex_unlock(&hook_lock);
    return 1;
}

/* The next hooks of this process are called by watch_keys itself. */
EXPORT intptr_t CallNextHookEx(intptr_t hook, int code, intptr_t wparam, void *lparam) { return 0; }

EXPORT short GetAsyncKeyState(int vk)
{
    if (held) return desktop_keys_down(held->key, held->nkey, vk) ? (short)0x8000 : 0;
    state_t *s = desktop_open(0);
    int down = s && desktop_key_down(s, vk);
    desktop_close(s, 0);
    return down ? (short)0x8000 : 0;
}

EXPORT short GetKeyState(int vk) { return GetAsyncKeyState(vk); }
