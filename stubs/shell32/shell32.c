/* Stand-in for shell32's CommandLineToArgvW and kernel32's LocalFree (Windows argument rules), so
   that Burn's Command.GetCommandLineArgs runs under Mono in the tests. */
#include <stdint.h>
#include <stdlib.h>

typedef uint16_t wchar;

wchar **CommandLineToArgvW(const wchar *line, int *argc)
{
    size_t len = 0, max;
    while (line[len]) len++;
    max = len / 2 + 2;
    wchar **argv = malloc((max + 1) * sizeof(wchar *) + (len + max) * sizeof(wchar));
    wchar *out = (wchar *)(argv + max + 1);
    const wchar *p = line;
    int n = 0;
    for (;;)
    {
        while (*p == ' ' || *p == '\t') p++;
        if (!*p) break;
        argv[n++] = out;
        int quoted = 0;
        while (*p && (quoted || (*p != ' ' && *p != '\t')))
        {
            size_t slashes = 0;
            while (*p == '\\') { slashes++; p++; }
            if (*p == '"')
            {
                /* 2n backslashes and a quote: n backslashes, the quote toggles quoting;
                   2n+1: n backslashes and a literal quote. */
                for (size_t i = 0; i < slashes / 2; i++) *out++ = '\\';
                if (slashes % 2) *out++ = '"'; else quoted = !quoted;
                p++;
            }
            else
            {
                for (size_t i = 0; i < slashes; i++) *out++ = '\\';
                if (*p && (quoted || (*p != ' ' && *p != '\t'))) *out++ = *p++;
            }
        }
        *out++ = 0;
    }
    argv[n] = NULL;
    *argc = n;
    return argv;
}

void *LocalFree(void *memory)
{
    free(memory);
    return NULL;
}
