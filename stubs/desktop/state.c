/* Stand-in for the Windows desktop (stubs/desktop): reads and writes the shared state file,
   a plain text file of one line per monitor, window, property, registered message, hook
   setting and key; see README.md. Every process takes it under flock. */
#define _GNU_SOURCE
#include <fcntl.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include "desktop.h"

static char *rect_parse(char *p, rect_t *r)
{
    r->l = strtol(p, &p, 0); r->t = strtol(p, &p, 0);
    r->r = strtol(p, &p, 0); r->b = strtol(p, &p, 0);
    return p;
}

/* Reads " key value..." pairs of a monitor or window line; "name" and "title" take the rest. */
static void parse_fields(char *p, monitor_t *m, window_t *w)
{
    char key[16], *text = NULL;
    int n, normal = 0;
    while (!text && sscanf(p, " %15s%n", key, &n) == 1) {
        p += n;
        if (!strcmp(key, "rect")) p = rect_parse(p, m ? &m->rect : &w->rect);
        else if (!strcmp(key, "work")) p = rect_parse(p, &m->work);
        else if (!strcmp(key, "normal")) { p = rect_parse(p, &w->normal); normal = 1; }
        else if (!strcmp(key, "name") || !strcmp(key, "title")) text = p + strspn(p, " ");
        else if (!strcmp(key, "class")) { sscanf(p, " %63s%n", w->cls, &n); p += n; }
        else {
            long v = strtol(p, &p, 0);
            if (!strcmp(key, "dpi")) m->dpi = v;
            else if (!strcmp(key, "primary")) m->primary = v;
            else if (!strcmp(key, "pid")) w->pid = v;
            else if (!strcmp(key, "style")) w->style = v;
            else if (!strcmp(key, "exstyle")) w->exstyle = v;
            else if (!strcmp(key, "show")) w->show = v;
            else if (!strcmp(key, "alpha")) w->alpha = v;
        }
    }
    if (m) {
        snprintf(m->name, sizeof m->name, "%s", text ? text : "Generic PnP Monitor");
        if (!m->work.r) m->work = m->rect;
    } else {
        snprintf(w->title, sizeof w->title, "%s", text ? text : "");
        if (!normal) w->normal = w->rect;
    }
}

void desktop_parse_line(state_t *s, char *line)
{
    char kind[16];
    int n;
    if (sscanf(line, "%15s%n", kind, &n) != 1 || kind[0] == '#') return;
    char *p = line + n;
    if (!strcmp(kind, "monitor") && s->nmon < 16) {
        monitor_t *m = &s->mon[s->nmon++];
        m->dpi = 96;
        parse_fields(p, m, NULL);
    } else if (!strcmp(kind, "window") && s->nwin < 256) {
        window_t *w = &s->win[s->nwin++];
        *w = (window_t){ .show = 1, .alpha = 255, .style = 0x10CF0000, .exstyle = 0x100 };
        w->hwnd = strtol(p, &p, 0);
        parse_fields(p, NULL, w);
        if (w->hwnd >= s->next) s->next = w->hwnd + 4;
    } else if (!strcmp(kind, "prop") && s->nprop < 1024) {
        prop_t *q = &s->prop[s->nprop++];
        q->hwnd = strtol(p, &p, 0);
        sscanf(p, " %63s %ld", q->name, &q->value);
    } else if (!strcmp(kind, "message") && s->nmsg < 64) {
        sscanf(p, " %*s %63s", s->msg[s->nmsg++]);
    } else if (!strcmp(kind, "setting") && s->nset < 16) {
        setting_t *t = &s->set[s->nset++];
        sscanf(p, " %63s %959[^\n]", t->name, t->value);
    } else if (!strcmp(kind, "event") && s->nev < 16) {
        keyevent_t *e = &s->ev[s->nev++];
        char what[8] = "";
        sscanf(p, " %ld %7s %i", &e->seq, what, &e->vk);
        e->down = !strcmp(what, "down");
        if (e->seq > s->seq) s->seq = e->seq;
    } else if (!strcmp(kind, "key") && s->nkey < 32) s->key[s->nkey++] = strtol(p, NULL, 0);
    else if (!strcmp(kind, "foreground")) s->foreground = strtol(p, NULL, 0);
    else if (!strcmp(kind, "hook")) sscanf(p, " %li pid %d", (long *)&s->hook, &s->hookpid);
}

static const char *path(void)
{
    const char *p = getenv("ZENRIDEX_DESKTOP");
    return p && *p ? p : "/tmp/zenridex-desktop";
}

state_t *desktop_open(int exclusive)
{
    int fd = open(path(), O_RDWR | O_CREAT, 0666);
    if (fd < 0) return NULL;
    flock(fd, exclusive ? LOCK_EX : LOCK_SH);
    state_t *s = calloc(1, sizeof *s);
    s->fd = fd;
    s->next = DESKTOP_WINDOW + 0x10;
    off_t size = lseek(fd, 0, SEEK_END);
    char *text = calloc(1, size + 1);
    if (pread(fd, text, size, 0) == size) {
        char *save, *line = strtok_r(text, "\n", &save);
        for (; line; line = strtok_r(NULL, "\n", &save)) desktop_parse_line(s, line);
    }
    free(text);
    return s;
}

void desktop_print(state_t *s, FILE *out)
{
    fprintf(out, "# The Windows desktop stand-in (stubs/desktop); windows front to back.\n");
    for (int i = 0; i < s->nmon; i++) {
        monitor_t *m = &s->mon[i];
        fprintf(out, "monitor rect %d %d %d %d work %d %d %d %d dpi %d primary %d name %s\n",
                m->rect.l, m->rect.t, m->rect.r, m->rect.b, m->work.l, m->work.t, m->work.r, m->work.b,
                m->dpi, m->primary, m->name);
    }
    for (int i = 0; i < s->nwin; i++) {
        window_t *w = &s->win[i];
        fprintf(out, "window 0x%lx pid %d class %s style 0x%08x exstyle 0x%x show %d alpha %d "
                "rect %d %d %d %d normal %d %d %d %d title %s\n", (long)w->hwnd, w->pid, w->cls,
                w->style, w->exstyle, w->show, w->alpha, w->rect.l, w->rect.t, w->rect.r, w->rect.b,
                w->normal.l, w->normal.t, w->normal.r, w->normal.b, w->title);
    }
    for (int i = 0; i < s->nprop; i++)
        fprintf(out, "prop 0x%lx %s %ld\n", (long)s->prop[i].hwnd, s->prop[i].name, (long)s->prop[i].value);
    if (s->foreground) fprintf(out, "foreground 0x%lx\n", (long)s->foreground);
    for (int i = 0; i < s->nmsg; i++) fprintf(out, "message 0x%x %s\n", 0xC000 + i, s->msg[i]);
    if (s->hook) fprintf(out, "hook 0x%lx pid %d\n", (long)s->hook, s->hookpid);
    for (int i = 0; i < s->nset; i++) fprintf(out, "setting %s %s\n", s->set[i].name, s->set[i].value);
    for (int i = 0; i < s->nkey; i++) fprintf(out, "key 0x%x\n", s->key[i]);
    for (int i = 0; i < s->nev; i++)
        fprintf(out, "event %ld %s 0x%x\n", s->ev[i].seq, s->ev[i].down ? "down" : "up", s->ev[i].vk);
}

void desktop_close(state_t *s, int write)
{
    if (!s) return;
    if (write) {
        char *text = NULL;
        size_t size = 0;
        FILE *out = open_memstream(&text, &size);
        desktop_print(s, out);
        fclose(out);
        if (ftruncate(s->fd, 0) == 0 && pwrite(s->fd, text, size, 0) != (ssize_t)size) perror("desktop");
        free(text);
    }
    flock(s->fd, LOCK_UN);
    close(s->fd);
    free(s);
}

int desktop_window_index(state_t *s, intptr_t hwnd)
{
    for (int i = 0; i < s->nwin; i++)
        if (hwnd && s->win[i].hwnd == hwnd) return i;
    return -1;
}

window_t *desktop_window(state_t *s, intptr_t hwnd)
{
    int i = desktop_window_index(s, hwnd);
    return i < 0 ? NULL : &s->win[i];
}

monitor_t *desktop_monitor(state_t *s, intptr_t hmonitor)
{
    return hmonitor > 0 && hmonitor <= s->nmon ? &s->mon[hmonitor - 1] : NULL;
}

/* The monitor (handle: index + 1) that shares most area with r; else, if nearest, the one
   whose centre is closest to r's. */
intptr_t desktop_monitor_at(state_t *s, rect_t r, int nearest)
{
    long best = 0, found = 0, closest = -1;
    for (int i = 0; i < s->nmon; i++) {
        rect_t m = s->mon[i].rect;
        long w = (r.r < m.r ? r.r : m.r) - (r.l > m.l ? r.l : m.l);
        long h = (r.b < m.b ? r.b : m.b) - (r.t > m.t ? r.t : m.t);
        long area = w > 0 && h > 0 ? w * h : 0;
        long dx = (m.l + m.r - r.l - r.r) / 2, dy = (m.t + m.b - r.t - r.b) / 2;
        long distance = dx * dx + dy * dy;
        if (area > best) best = area, found = i + 1;
        if (nearest && !best && (closest < 0 || distance < closest)) closest = distance, found = i + 1;
    }
    return found;
}

/* Moves the window at index from to index to, shifting those in between. */
void desktop_place(state_t *s, int from, int to)
{
    window_t w = s->win[from];
    if (from < to) memmove(&s->win[from], &s->win[from + 1], (to - from) * sizeof w);
    else memmove(&s->win[to + 1], &s->win[to], (from - to) * sizeof w);
    s->win[to] = w;
}

/* Brings a window to the front of its band (topmost windows stay above the others). */
void desktop_raise(state_t *s, intptr_t hwnd, int activate)
{
    int i = desktop_window_index(s, hwnd), to = 0;
    if (i < 0) return;
    if (!(s->win[i].exstyle & 0x8))
        for (int j = 0; j < s->nwin; j++) to += j != i && (s->win[j].exstyle & 0x8);
    desktop_place(s, i, to);
    if (activate) s->foreground = hwnd;
}

setting_t *desktop_setting(state_t *s, const char *name)
{
    for (int i = 0; i < s->nset; i++)
        if (!strcmp(s->set[i].name, name)) return &s->set[i];
    if (s->nset == 16) return NULL;
    setting_t *t = &s->set[s->nset++];
    snprintf(t->name, sizeof t->name, "%s", name);
    return t;
}

/* The generic Shift, Control and Alt keys are down when either of their sides is. */
int desktop_keys_down(const int *key, int nkey, int vk)
{
    for (int i = 0; i < nkey; i++) {
        int k = key[i];
        if (k == vk || (vk >= 0x10 && vk <= 0x12 && (k == 0xA0 + 2 * (vk - 0x10) || k == 0xA1 + 2 * (vk - 0x10))))
            return 1;
    }
    return 0;
}

int desktop_key_down(state_t *s, int vk) { return desktop_keys_down(s->key, s->nkey, vk); }

static int x11_error;
static int ignore_error(Display *display, XErrorEvent *error) { return x11_error = 1, 0; }

/* A window of a real (Mono WinForms) program: its handle is its X window. */
int desktop_x11_window(intptr_t hwnd)
{
    Display *display = hwnd ? XOpenDisplay(NULL) : NULL;
    if (!display) return 0;
    XErrorHandler previous = XSetErrorHandler(ignore_error);
    XWindowAttributes attributes;
    x11_error = 0;
    int found = XGetWindowAttributes(display, hwnd, &attributes) && !x11_error;
    XSync(display, False);
    XSetErrorHandler(previous);
    XCloseDisplay(display);
    return found;
}

/* Mono's X11 driver hands a ClientMessage of this type to the WndProc of the form whose handle
   (its X window) is in the first field. */
int desktop_x11_post(intptr_t hwnd, unsigned msg, intptr_t wparam, intptr_t lparam)
{
    Display *display = XOpenDisplay(NULL);
    if (!display) return 0;
    XErrorHandler previous = XSetErrorHandler(ignore_error);
    XEvent event = { 0 };
    event.xclient.type = ClientMessage;
    event.xclient.window = hwnd;
    event.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = hwnd;
    event.xclient.data.l[1] = msg;
    event.xclient.data.l[2] = wparam;
    event.xclient.data.l[3] = lparam;
    int sent = XSendEvent(display, hwnd, False, NoEventMask, &event);
    XSync(display, False);
    XSetErrorHandler(previous);
    XCloseDisplay(display);
    return sent != 0;
}

void utf16_to_utf8(const uint16_t *in, char *out, int size)
{
    int n = 0;
    for (; in && *in && n < size - 3; in++) {
        unsigned c = *in;
        if (c < 0x80) out[n++] = c;
        else if (c < 0x800) out[n++] = 0xC0 | c >> 6, out[n++] = 0x80 | (c & 0x3F);
        else out[n++] = 0xE0 | c >> 12, out[n++] = 0x80 | (c >> 6 & 0x3F), out[n++] = 0x80 | (c & 0x3F);
    }
    out[n] = 0;
}

/* Returns the length in UTF-16 units; writes at most size units, the last one a 0. */
int utf8_to_utf16(const char *in, uint16_t *out, int size)
{
    int n = 0;
    for (const unsigned char *p = (const unsigned char *)in; *p; n++) {
        unsigned c = *p++;
        if (c >= 0xE0 && p[0] && p[1]) c = (c & 0x0F) << 12 | (p[0] & 0x3F) << 6 | (p[1] & 0x3F), p += 2;
        else if (c >= 0xC0 && p[0]) c = (c & 0x1F) << 6 | (*p++ & 0x3F);
        if (out && n < size - 1) out[n] = c;
    }
    if (out && size > 0) out[n < size - 1 ? n : size - 1] = 0;
    return n;
}
