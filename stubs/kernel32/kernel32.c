/* Stand-in for the Windows system library kernel32: the private-profile (INI file) calls that
   the project makes (IniHelper and the parts' own INI readers), the system profile win.ini in
   %WINDIR% (WriteProfileString, 011's font registration), and opening a file to see that it
   can be written (_lopen, CloseHandle). Sections and keys match without
   regard to case; values are trimmed. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Finds key in section; copies its value into out. Returns 1 when found. */
static int lookup(const char *section, const char *key, const char *file, char *out, size_t size)
{
    char line[4096], *s, *eq;
    int in = 0;
    FILE *f = fopen(file, "r");
    if (!f) return 0;
    while (fgets(line, sizeof line, f)) {
        s = trim(line);
        if (*s == '[') {
            char *close = strchr(s, ']');
            if (close) *close = 0;
            in = strcasecmp(trim(s + 1), section) == 0;
        } else if (in && (eq = strchr(s, '=')) != NULL) {
            *eq = 0;
            if (strcasecmp(trim(s), key) == 0) {
                snprintf(out, size, "%s", trim(eq + 1));
                fclose(f);
                return 1;
            }
        }
    }
    fclose(f);
    return 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *file)
{
    if (size <= 0) return 0;
    if (!section || !key || !lookup(section, key, file, ret, (size_t)size))
        snprintf(ret, (size_t)size, "%s", def ? def : "");
    return (int)strlen(ret);
}

/* Writes key=value into section, adding either where missing; a null value removes the key. */
long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    char line[4096], copy[4096], *s, *eq, *text = NULL;
    size_t len = 0, cap = 0;
    int in = 0, seen = 0, done = 0;
    FILE *f = fopen(file, "r");
#define APPEND(str) do { size_t n = strlen(str); if (len + n + 1 > cap) { cap = (len + n + 1) * 2; text = realloc(text, cap); } memcpy(text + len, str, n + 1); len += n; } while (0)
    APPEND("");
    while (f && fgets(line, sizeof line, f)) {
        snprintf(copy, sizeof copy, "%s", line);
        s = trim(copy);
        if (*s == '[') {
            char *close = strchr(s, ']');
            if (in && !done && value) { APPEND(key); APPEND("="); APPEND(value); APPEND("\n"); done = 1; }
            if (close) *close = 0;
            in = strcasecmp(trim(s + 1), section) == 0;
            seen |= in;
        } else if (in && !done && (eq = strchr(s, '=')) != NULL) {
            *eq = 0;
            if (strcasecmp(trim(s), key) == 0) {
                if (value) { APPEND(key); APPEND("="); APPEND(value); APPEND("\n"); }
                done = 1;
                continue;
            }
        }
        APPEND(line);
        if (len && text[len - 1] != '\n') APPEND("\n");
    }
    if (f) fclose(f);
    if (!done && value) {
        if (!seen) { APPEND("["); APPEND(section); APPEND("]\n"); }
        APPEND(key); APPEND("="); APPEND(value); APPEND("\n");
    }
    f = fopen(file, "w");
    if (!f) { free(text); return 0; }
    fputs(text, f);
    fclose(f);
    free(text);
    return 1;
}

/* Writes key=value into section of win.ini, the profile in the Windows folder (%WINDIR%). */
long WriteProfileString(const char *section, const char *key, const char *value)
{
    char file[4096];
    const char *windir = getenv("WINDIR");
    if (!windir) return 0;
    snprintf(file, sizeof file, "%s/win.ini", windir);
    return WritePrivateProfileString(section, key, value, file);
}

/* Opens the file with the access asked (OF_READ 0, OF_WRITE 1, OF_READWRITE 2); the share flags
   mean nothing here. Backslashes in the path are separators. Returns the handle, or -1
   (HFILE_ERROR) when the file cannot be opened so. */
#include <fcntl.h>
#include <stdint.h>
#include <unistd.h>

intptr_t _lopen(const char *path, int mode)
{
    char name[4096];
    size_t i;
    int access = (mode & 3) == 2 ? O_RDWR : (mode & 3) == 1 ? O_WRONLY : O_RDONLY;
    for (i = 0; path[i] && i < sizeof name - 1; i++) name[i] = path[i] == '\\' ? '/' : path[i];
    name[i] = 0;
    return open(name, access);
}

int CloseHandle(intptr_t handle)
{
    return close((int)handle) == 0;
}
