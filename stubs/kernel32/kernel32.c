/* Stand-in for the Windows kernel32 ini reader GetPrivateProfileStringW, written from its only caller,
   002 TorriMex.iBolt.Utility.iBUtility (P/Invoke to "KERNEL32.DLL": GetIniFileString, GetKeys,
   GetCategories). iBUtility also declares WritePrivateProfileStringW but calls it nowhere, so it is left out.
   Reads the real ini file as Windows does: section and key names case-insensitive, spaces around names and
   values trimmed, ';' lines skipped, first matching section and key win, '\' in the path taken as '/'.
   key == NULL: the section's key names, each NUL-terminated, plus a final NUL; app == NULL: the section names
   likewise; a list too long for nSize is cut and ends in two NULs (returns nSize-2). A missing key, section or
   file gives the default (NULL -> ""), cut to nSize-1 chars. Returns the chars copied, final NUL excluded.
   The caller's buffer is a .NET string that Mono and CoreCLR pin and pass as is, so the chars written here
   reach it. UTF-16 is uint16_t (wchar_t is 32-bit on Linux); the file is read as UTF-8.
   kernel32.csproj builds it with gcc as libKERNEL32.DLL.so, to sit beside the assembly holding the P/Invoke.
   CoreCLR (dotnet msbuild) finds it there by itself; Mono needs dllmap.config beside it as <assembly>.dll.config. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef uint16_t wch;
static const wch none[1];

static char *to8(const wch *s)
{
    size_t n = 0;
    while (s[n]) n++;
    char *o = malloc(n * 3 + 1), *p = o;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) *p++ = 0xC0 | c >> 6;
        else if (c < 0x10000) *p++ = 0xE0 | c >> 12, *p++ = 0x80 | (c >> 6 & 0x3F);
        else *p++ = 0xF0 | c >> 18, *p++ = 0x80 | (c >> 12 & 0x3F), *p++ = 0x80 | (c >> 6 & 0x3F);
        if (c >= 0x80) *p++ = 0x80 | (c & 0x3F);
    }
    *p = 0;
    return o;
}

static wch *put(wch *o, const char *s)
{
    for (const unsigned char *p = (const unsigned char *)s; *p;) {
        uint32_t c = *p++;
        int k = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (k) c &= 0x3F >> k;
        while (k-- > 0 && (*p & 0xC0) == 0x80) c = c << 6 | (*p++ & 0x3F);
        if (c >= 0x10000) *o++ = 0xD800 + ((c - 0x10000) >> 10), c = 0xDC00 + (c & 0x3FF);
        *o++ = c;
    }
    return o;
}

static char *trim(char *s)
{
    while (*s == ' ' || *s == '\t') s++;
    char *e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r')) *--e = 0;
    return s;
}

int GetPrivateProfileStringW(const wch *app, const wch *key, const wch *def, wch *ret, int size, const wch *file)
{
    if (!ret || size <= 0) return 0;
    char *a = app ? to8(app) : NULL, *k = key ? to8(key) : NULL, *d = to8(def ? def : none);
    char *f = to8(file), *text = calloc(1, 1), *save, *line, *eq;
    for (char *p = f; *p; p++) if (*p == '\\') *p = '/';
    FILE *fp = fopen(f, "rb");
    long len = 0;
    if (fp && !fseek(fp, 0, SEEK_END) && (len = ftell(fp)) > 0) {
        text = realloc(text, len + 1);
        rewind(fp);
        text[fread(text, 1, len, fp)] = 0;
    }
    if (fp) fclose(fp);
    wch *buf = malloc((len + strlen(d) + 2) * sizeof(wch)), *o = buf;
    int in = 0, found = 0, list = !a || !k;
    for (line = strtok_r(text, "\n", &save); line && !found; line = strtok_r(NULL, "\n", &save)) {
        line = trim(line);
        if (*line == '[') {
            if (a && in) break;
            if ((eq = strchr(line, ']'))) *eq = 0;
            line = trim(line + 1);
            in = a && !strcasecmp(line, a);
            if (!a) o = put(o, line), *o++ = 0;
        } else if (in && *line != ';' && (eq = strchr(line, '='))) {
            *eq = 0;
            if (!k) o = put(o, trim(line)), *o++ = 0;
            else if (!strcasecmp(trim(line), k)) o = put(o, trim(eq + 1)), found = 1;
        }
    }
    if (!list && !found) o = put(o, trim(d));
    int n = o - buf, cut = n > size - 1, r = cut ? size - 1 - (list && size > 1) : n;
    memcpy(ret, buf, r * sizeof(wch));
    ret[r] = 0;
    if (cut && list && size > 1) ret[r + 1] = 0;
    free(a), free(k), free(d), free(f), free(text), free(buf);
    return r;
}
