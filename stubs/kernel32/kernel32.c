/*
 * A stand-in for the one kernel32.dll call the program makes, GetPrivateProfileString, for Mono
 * on Linux, which has no kernel32. Built into libkernel32.so beside the executable, where Mono
 * finds it for [DllImport("kernel32")]. Mono marshals the strings as 8-bit text and the
 * StringBuilder as a char buffer. The INI parsing is handed to libinih.
 */
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ini.h>

struct lookup
{
    const char *section;
    const char *key;
    char *buffer;
    int size;
    int found;
};

static void copy_value(struct lookup *l, const char *value)
{
    strncpy(l->buffer, value, l->size - 1);
    l->buffer[l->size - 1] = '\0';
}

/* Section and key names match without regard to case, as on Windows; the first match wins. */
static int on_value(void *user, const char *section, const char *name, const char *value)
{
    struct lookup *l = user;
    if (!l->found && strcasecmp(section, l->section) == 0 && strcasecmp(name, l->key) == 0)
    {
        copy_value(l, value);
        l->found = 1;
    }
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buffer, int size, const char *file)
{
    struct lookup l = { section, key, buffer, size, 0 };
    char *path, *p;

    if (size <= 0)
        return 0;
    /* The file name comes with Windows backslashes. */
    path = strdup(file);
    for (p = path; *p; p++)
        if (*p == '\\')
            *p = '/';
    ini_parse(path, on_value, &l);
    free(path);
    if (!l.found)
        copy_value(&l, def ? def : "");
    return (int)strlen(buffer);
}
