/*
 * Stand-in for the game's engine library (plugins\GameManager.dll), which is not part of this
 * repository. It starts no game: each call is written into GameManager.log in the current folder,
 * so that what the launcher and the asset editor hand the engine can be seen. The localised
 * strings come from GameManager.txt beside this library, one "KEY<TAB>text" per line, English only.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char sLanguage[8] = "en";

static FILE *OpenLog(void)
{
    return fopen("GameManager.log", "a");
}

int RWInitForWrapper(const char *commandLine, const char **options, int assetEditor)
{
    FILE *log = OpenLog();
    int count = 0;
    if (log == NULL)
        return 2;
    fprintf(log, "RWInitForWrapper\ncommandLine=%s\nassetEditor=%s\n", commandLine ? commandLine : "",
            assetEditor ? "true" : "false");
    for (; options != NULL && options[count] != NULL; ++count)
        fprintf(log, "option%d=%s\n", count, options[count]);
    fclose(log);
    return count > 0 ? 0 : 1;
}

int RWTestCurrentSettings(int width, int height, int aa, int fullScreen)
{
    FILE *log = OpenLog();
    if (log != NULL)
    {
        fprintf(log, "RWTestCurrentSettings width=%d height=%d aa=%d fullScreen=%s\n", width, height, aa,
                fullScreen ? "true" : "false");
        fclose(log);
    }
    return width > 0 && height > 0;
}

static int LogCall(const char *name)
{
    FILE *log = OpenLog();
    if (log == NULL)
        return 1;
    fprintf(log, "%s\n", name);
    fclose(log);
    return 0;
}

int RWRun(void) { return LogCall("RWRun"); }

int RWShutdown(void) { return LogCall("RWShutdown"); }

/* The language comes as a bare array of 8-bit characters without a terminator: a language code
   is letters and '-', at most five of them. */
void SetLanguage(const char *language)
{
    int n = 0;
    while (n < 5 && language != NULL &&
           ((language[n] >= 'a' && language[n] <= 'z') || (language[n] >= 'A' && language[n] <= 'Z') || language[n] == '-'))
    {
        sLanguage[n] = language[n];
        ++n;
    }
    sLanguage[n] = '\0';
    FILE *log = OpenLog();
    if (log != NULL)
    {
        fprintf(log, "SetLanguage %s\n", sLanguage);
        fclose(log);
    }
}

/* The caller frees the answer, so it is always malloc'd. */
char *RWGetLocalisedStr(const char *key)
{
    Dl_info info;
    char path[4096], line[4096];
    char *answer = NULL;
    size_t keyLen = strlen(key);
    if (dladdr((void *)RWGetLocalisedStr, &info) && info.dli_fname != NULL)
    {
        const char *slash = strrchr(info.dli_fname, '/');
        snprintf(path, sizeof(path), "%.*sGameManager.txt", slash ? (int)(slash - info.dli_fname + 1) : 0, info.dli_fname);
        FILE *table = fopen(path, "r");
        while (table != NULL && answer == NULL && fgets(line, sizeof(line), table) != NULL)
        {
            if (strncmp(line, key, keyLen) == 0 && line[keyLen] == '\t')
            {
                line[strcspn(line, "\r\n")] = '\0';
                answer = strdup(line + keyLen + 1);
            }
        }
        if (table != NULL)
            fclose(table);
    }
    return answer != NULL ? answer : strdup(key);
}
