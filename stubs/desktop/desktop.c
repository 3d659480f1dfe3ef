/* Stand-in for the Windows desktop (stubs/desktop): the `desktop` command, to set up, look at
   and act on the desktop in the state file that ZENRIDEX_DESKTOP names. See README.md. */
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include "desktop.h"

static const char usage[] =
    "usage: desktop [show]\n"
    "       desktop monitor LEFT TOP RIGHT BOTTOM [work L T R B] [dpi N] [primary 1] [name TEXT]\n"
    "       desktop window CLASS LEFT TOP RIGHT BOTTOM [pid N] [style HEX] [title TEXT]\n"
    "       desktop key down|up|press KEY        (KEY: a letter, digit, name below or code)\n"
    "       desktop post MESSAGE [WPARAM [LPARAM]]   (a message registered by name, to the hook's window)\n"
    "       desktop cursor X Y\n"
    "keys: shift control alt lwin rwin left right up down escape enter space tab\n";

static const struct { const char *name; int vk; } keys[] = {
    { "shift", 0xA0 }, { "control", 0xA2 }, { "ctrl", 0xA2 }, { "alt", 0xA4 }, { "lwin", 0x5B },
    { "rwin", 0x5C }, { "left", 0x25 }, { "up", 0x26 }, { "right", 0x27 }, { "down", 0x28 },
    { "escape", 0x1B }, { "enter", 0x0D }, { "space", 0x20 }, { "tab", 0x09 },
};

static int fail(const char *message)
{
    fprintf(stderr, "desktop: %s\n%s", message, usage);
    return 2;
}

/* Joins the arguments after "monitor"/"window" into one line of the state file's form. */
static char *line_of(int argc, char **argv, const char *kind, const char *defaults)
{
    static char line[1024];
    int n = snprintf(line, sizeof line, "%s %s", kind, defaults);
    for (int i = 0; i < argc && n < (int)sizeof line - 1; i++)
        n += snprintf(line + n, sizeof line - n, " %s", argv[i]);
    return line;
}

static int key_code(const char *name)
{
    for (size_t i = 0; i < sizeof keys / sizeof keys[0]; i++)
        if (!strcasecmp(keys[i].name, name)) return keys[i].vk;
    if (strlen(name) == 1 && (name[0] >= '0' && name[0] <= '9')) return name[0];
    if (strlen(name) == 1) return name[0] & ~0x20;
    return strtol(name, NULL, 0);
}

static void key(state_t *s, int vk, int down)
{
    int i = 0;
    while (i < s->nkey && s->key[i] != vk) i++;
    if (down && i == s->nkey && i < 32) s->key[s->nkey++] = vk;
    if (!down && i < s->nkey) s->key[i] = s->key[--s->nkey];
    if (s->nev == 16) memmove(&s->ev[0], &s->ev[1], 15 * sizeof s->ev[0]), s->nev--;
    s->ev[s->nev++] = (keyevent_t){ ++s->seq, down, vk };
}

int main(int argc, char **argv)
{
    const char *command = argc > 1 ? argv[1] : "show";
    state_t *s = desktop_open(strcmp(command, "show") != 0);
    if (!s) return perror("desktop"), 1;
    int write = 1, status = 0;
    if (!strcmp(command, "show")) {
        desktop_print(s, stdout);
        write = 0;
    } else if (!strcmp(command, "monitor") && argc >= 6) {
        desktop_parse_line(s, line_of(argc - 2, argv + 2, "monitor", "rect"));
    } else if (!strcmp(command, "window") && argc >= 7) {
        char defaults[96];
        intptr_t hwnd = s->next;
        snprintf(defaults, sizeof defaults, "0x%lx pid %d class %s rect", (long)hwnd, getppid(), argv[2]);
        desktop_parse_line(s, line_of(argc - 3, argv + 3, "window", defaults));
        desktop_raise(s, hwnd, 1);
        printf("0x%lx\n", (long)hwnd);
    } else if (!strcmp(command, "key") && argc == 4) {
        int vk = key_code(argv[3]), press = !strcmp(argv[2], "press");
        if (press || !strcmp(argv[2], "down")) key(s, vk, 1);
        if (press || !strcmp(argv[2], "up")) key(s, vk, 0);
    } else if (!strcmp(command, "post") && argc >= 3) {
        int i = 0;
        while (i < s->nmsg && strcasecmp(s->msg[i], argv[2])) i++;
        if (i == s->nmsg) status = fail("no such registered message");
        else if (!s->hook) status = fail("no hook is set");
        else if (!desktop_x11_post(s->hook, 0xC000 + i, argc > 3 ? strtol(argv[3], NULL, 0) : 0,
                                   argc > 4 ? strtol(argv[4], NULL, 0) : 0))
            status = fail("could not post to the hook's window");
        write = 0;
    } else if (!strcmp(command, "cursor") && argc == 4) {
        Display *display = XOpenDisplay(NULL);
        if (!display) status = fail("no X display");
        else {
            XWarpPointer(display, None, DefaultRootWindow(display), 0, 0, 0, 0, atoi(argv[2]), atoi(argv[3]));
            XCloseDisplay(display);
        }
        write = 0;
    } else {
        status = fail("unknown command or missing arguments");
        write = 0;
    }
    desktop_close(s, write);
    return status;
}
