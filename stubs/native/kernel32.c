/* Stand-in for the two INI-file functions of Windows' kernel32, which Mono on Linux lacks.
 * Built by the test project as libkernel32.so beside the test binaries, where Mono finds it for
 * [DllImport("kernel32")]. Strings arrive as UTF-8 (Mono's ANSI marshalling). The file is read
 * and written whole: "[section]" lines, "key=value" lines; names compare without case. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

typedef struct { char **lines; int count; } IniLines;

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

static void load(const char *file, IniLines *ini)
{
    char buf[65536];
    FILE *f = fopen(file, "r");
    ini->lines = NULL;
    ini->count = 0;
    if (!f) return;
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = '\0';
        ini->lines = realloc(ini->lines, sizeof(char *) * (ini->count + 1));
        ini->lines[ini->count++] = strdup(buf);
    }
    fclose(f);
}

static void release(IniLines *ini)
{
    int i;
    for (i = 0; i < ini->count; i++) free(ini->lines[i]);
    free(ini->lines);
}

/* Index of the "[section]" line, or -1. */
static int find_section(IniLines *ini, const char *section)
{
    int i;
    for (i = 0; i < ini->count; i++) {
        char *copy = strdup(ini->lines[i]), *s = trim(copy);
        size_t n = strlen(s);
        int found = n >= 2 && s[0] == '[' && s[n - 1] == ']' &&
            n - 2 == strlen(section) && strncasecmp(s + 1, section, n - 2) == 0;
        free(copy);
        if (found) return i;
    }
    return -1;
}

/* Index of the key's line inside the section starting at start, or -1; *end is the section's end. */
static int find_key(IniLines *ini, int start, const char *key, int *end)
{
    int i, result = -1;
    for (i = start + 1; i < ini->count; i++) {
        char *copy = strdup(ini->lines[i]), *s = trim(copy), *eq;
        if (s[0] == '[') { free(copy); break; }
        eq = strchr(s, '=');
        if (eq && result < 0) {
            *eq = '\0';
            if (strcasecmp(trim(s), key) == 0) result = i;
        }
        free(copy);
    }
    *end = i;
    return result;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *retVal, int size, const char *file)
{
    IniLines ini;
    const char *value = def;
    char *copy = NULL;
    int start, end, line, n;
    if (size <= 0) return 0;
    load(file, &ini);
    start = find_section(&ini, section);
    line = start >= 0 ? find_key(&ini, start, key, &end) : -1;
    if (line >= 0) {
        copy = strdup(strchr(ini.lines[line], '=') + 1);
        value = trim(copy);
        n = strlen(value);
        if (n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) {
            copy[(value - copy) + n - 1] = '\0';
            value++;
        }
    }
    n = strlen(value);
    if (n > size - 1) n = size - 1;
    memcpy(retVal, value, n);
    retVal[n] = '\0';
    free(copy);
    release(&ini);
    return n;
}

long long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    IniLines ini;
    FILE *f;
    int i, start, end = 0, line;
    char *added = malloc(strlen(key) + strlen(val) + 2);
    sprintf(added, "%s=%s", key, val);
    load(file, &ini);
    start = find_section(&ini, section);
    line = start >= 0 ? find_key(&ini, start, key, &end) : -1;
    f = fopen(file, "w");
    if (!f) { free(added); release(&ini); return 0; }
    for (i = 0; i < ini.count; i++) {
        if (i == line) { fprintf(f, "%s\n", added); continue; }
        fprintf(f, "%s\n", ini.lines[i]);
        if (line < 0 && start >= 0 && i == end - 1) fprintf(f, "%s\n", added);
    }
    if (start < 0) fprintf(f, "[%s]\n%s\n", section, added);
    fclose(f);
    free(added);
    release(&ini);
    return 1;
}
