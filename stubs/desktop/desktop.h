/* Stand-in for the Windows desktop (stubs/desktop): the state every stand-in library and the
   desktop command share. Not part of ZenriDex: on Windows, user32 and the shell hold this. */
#ifndef DESKTOP_H
#define DESKTOP_H
#include <stdint.h>
#include <stdio.h>

#define EXPORT __attribute__((visibility("default")))
#define DESKTOP_WINDOW 0x10010 /* GetDesktopWindow; real windows get handles above it */

typedef struct { int l, t, r, b; } rect_t;
typedef struct { rect_t rect, work; int dpi, primary; char name[64]; } monitor_t;
typedef struct {
    intptr_t hwnd; int pid, show, alpha; unsigned style, exstyle;
    rect_t rect, normal; char cls[64], title[256];
} window_t;
typedef struct { intptr_t hwnd, value; char name[64]; } prop_t;
typedef struct { char name[64]; char value[960]; } setting_t;
typedef struct { long seq; int down, vk; } keyevent_t;

typedef struct {
    int nmon, nwin, nprop, nmsg, nset, nkey, nev;
    monitor_t mon[16];
    window_t win[256];      /* in z-order, front first */
    prop_t prop[1024];
    char msg[64][64];       /* registered window messages: id is 0xC000 + index */
    setting_t set[16];      /* the hook's settings */
    int key[32];            /* keys held down */
    keyevent_t ev[16];      /* the latest key events, oldest first */
    intptr_t foreground, hook, next;
    int hookpid;
    long seq;
    int fd;
} state_t;

/* Opens the state file (ZENRIDEX_DESKTOP, else /tmp/zenridex-desktop) under a shared or
   exclusive lock and reads it; desktop_close writes it back when exclusive, and unlocks. */
state_t *desktop_open(int exclusive);
void desktop_close(state_t *s, int write);
void desktop_print(state_t *s, FILE *out);
void desktop_parse_line(state_t *s, char *line); /* one line of the file's form */

window_t *desktop_window(state_t *s, intptr_t hwnd);
int desktop_window_index(state_t *s, intptr_t hwnd);
monitor_t *desktop_monitor(state_t *s, intptr_t hmonitor);
intptr_t desktop_monitor_at(state_t *s, rect_t r, int nearest);
void desktop_place(state_t *s, int from, int to);
void desktop_raise(state_t *s, intptr_t hwnd, int activate);
setting_t *desktop_setting(state_t *s, const char *name);
int desktop_key_down(state_t *s, int vk);
int desktop_keys_down(const int *key, int nkey, int vk);

int desktop_x11_window(intptr_t hwnd);
/* Posts a window message to a window of a real (Mono WinForms) program through X11. */
int desktop_x11_post(intptr_t hwnd, unsigned msg, intptr_t wparam, intptr_t lparam);

void utf16_to_utf8(const uint16_t *in, char *out, int size);
int utf8_to_utf16(const char *in, uint16_t *out, int size);
#endif
