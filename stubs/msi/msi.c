/* Stand-in for Windows Installer's msi.dll (stubs/msi): the session that msiexec hands a custom
   action, with only what DTF's Session calls for a property (get, set) and for Log. Sessions hold
   their properties in this process's memory; log messages go to standard output, as msiexec's log.
   MsiOpenPackageW opens a session with no properties: there is no package here to read them from. */
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))
enum { SUCCESS = 0, INVALID_HANDLE = 6, MORE_DATA = 234, INFO = 0x04000000, HANDLES = 256 };

typedef uint16_t wchar; /* Windows' UTF-16, as Mono passes it */
typedef struct property { wchar *name, *value; struct property *next; } property_t;
typedef struct { int kind; unsigned count; wchar **field; property_t *properties; } handle_t;
enum { FREE, SESSION, RECORD };

static handle_t handles[HANDLES]; /* handle n is handles[n - 1] */

static size_t wlen(const wchar *s) { size_t n = 0; while (s && s[n]) n++; return n; }

static int wequal(const wchar *a, const wchar *b)
{
    size_t n = wlen(a);
    return n == wlen(b) && !memcmp(a, b, n * sizeof(wchar));
}

static wchar *wdup(const wchar *s)
{
    size_t n = wlen(s);
    wchar *d = malloc((n + 1) * sizeof(wchar));
    if (n) memcpy(d, s, n * sizeof(wchar));
    d[n] = 0;
    return d;
}

static handle_t *get(unsigned h, int kind)
{
    return h >= 1 && h <= HANDLES && handles[h - 1].kind == kind ? &handles[h - 1] : NULL;
}

static unsigned open_handle(int kind, unsigned count)
{
    for (unsigned i = 0; i < HANDLES; i++)
        if (handles[i].kind == FREE) {
            handles[i] = (handle_t){ kind, count, calloc(count + 1, sizeof(wchar *)), NULL };
            return i + 1;
        }
    return 0;
}

static void print(const wchar *s)
{
    char out[4096] = "";
    char *in = (char *)s, *to = out;
    size_t inleft = wlen(s) * sizeof(wchar), outleft = sizeof out - 1;
    iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
    iconv(cd, &in, &inleft, &to, &outleft);
    iconv_close(cd);
    *to = 0;
    fputs(out, stdout);
}

EXPORT unsigned MsiOpenPackageW(const wchar *path, unsigned *session)
{
    *session = open_handle(SESSION, 0);
    return *session ? SUCCESS : INVALID_HANDLE;
}

/* No session here runs scheduled, rollback or commit actions: every mode asked for is off. */
EXPORT int MsiGetMode(unsigned session, int mode) { return 0; }

EXPORT unsigned MsiGetPropertyW(unsigned session, const wchar *name, wchar *value, unsigned *size)
{
    handle_t *s = get(session, SESSION);
    if (!s) return INVALID_HANDLE;
    const wchar *found = NULL;
    for (property_t *p = s->properties; p && !found; p = p->next)
        if (wequal(p->name, name)) found = p->value;
    size_t n = wlen(found);
    if (!value || n >= *size) {
        if (value && *size) value[0] = 0;
        *size = n;
        return value ? MORE_DATA : SUCCESS;
    }
    if (n) memcpy(value, found, n * sizeof(wchar));
    value[n] = 0;
    *size = n;
    return SUCCESS;
}

EXPORT unsigned MsiSetPropertyW(unsigned session, const wchar *name, const wchar *value)
{
    handle_t *s = get(session, SESSION);
    if (!s) return INVALID_HANDLE;
    property_t **p = &s->properties;
    while (*p && !wequal((*p)->name, name)) p = &(*p)->next;
    if (!*p) {
        *p = calloc(1, sizeof(property_t));
        (*p)->name = wdup(name);
    }
    free((*p)->value);
    (*p)->value = wdup(value);
    return SUCCESS;
}

EXPORT unsigned MsiCreateRecord(unsigned count) { return open_handle(RECORD, count); }

EXPORT unsigned MsiRecordGetFieldCount(unsigned record)
{
    handle_t *r = get(record, RECORD);
    return r ? r->count : (unsigned)-1;
}

EXPORT unsigned MsiRecordSetStringW(unsigned record, unsigned field, const wchar *value)
{
    handle_t *r = get(record, RECORD);
    if (!r || field > r->count) return INVALID_HANDLE;
    free(r->field[field]);
    r->field[field] = wdup(value);
    return SUCCESS;
}

/* Writes an informational message to the log: its template (field 0), or else its fields as
   "1: value 2: value", as Windows Installer formats a record without a template. */
EXPORT int MsiProcessMessage(unsigned session, int type, unsigned record)
{
    handle_t *r = get(record, RECORD);
    if (!get(session, SESSION) || !r) return -1;
    if ((type & 0xFF000000) != INFO) return 0;
    if (wlen(r->field[0]))
        print(r->field[0]);
    else
        for (unsigned i = 1; i <= r->count; i++) {
            printf("%s%u: ", i > 1 ? " " : "", i);
            print(r->field[i]);
        }
    putchar('\n');
    fflush(stdout);
    return 1; /* IDOK */
}

EXPORT unsigned MsiCloseHandle(unsigned h)
{
    if (h == 0) return SUCCESS;
    if (h > HANDLES || handles[h - 1].kind == FREE) return INVALID_HANDLE;
    handle_t *x = &handles[h - 1];
    for (unsigned i = 0; i <= x->count; i++) free(x->field[i]);
    free(x->field);
    while (x->properties) {
        property_t *p = x->properties;
        x->properties = p->next;
        free(p->name);
        free(p->value);
        free(p);
    }
    x->kind = FREE;
    return SUCCESS;
}
