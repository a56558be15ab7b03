/*
 * Stand-in for the engine's test hook library (TestLib.dll). Events are shared between the
 * processes that load it through a folder of files, TestLibEvents in the current folder: an
 * event is a file named after it that holds its data. Posting writes it, consuming reads and
 * removes it.
 */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define QUEUE "TestLibEvents"

static void EventPath(char *path, size_t size, const char *eventName)
{
    snprintf(path, size, QUEUE "/%s", eventName);
}

void TestLibPostEvent(const char *eventName, const char *eventData)
{
    char path[1024], temp[1100];
    mkdir(QUEUE, 0777);
    EventPath(path, sizeof(path), eventName);
    snprintf(temp, sizeof(temp), "%s.%d.tmp", path, (int)getpid());
    FILE *f = fopen(temp, "w");
    if (f == NULL)
        return;
    fputs(eventData, f);
    fclose(f);
    rename(temp, path);
}

int TestLibEventPosted(const char *eventName)
{
    char path[1024];
    EventPath(path, sizeof(path), eventName);
    return access(path, F_OK) == 0;
}

/* The caller frees the answer, so it is always malloc'd; an event not posted gives "". */
char *TestLibConsumeEvent(const char *eventName)
{
    char path[1024];
    char *data = calloc(1, 1);
    EventPath(path, sizeof(path), eventName);
    FILE *f = fopen(path, "r");
    if (f == NULL)
        return data;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    rewind(f);
    free(data);
    data = calloc(1, size + 1);
    if (fread(data, 1, size, f) != (size_t)size)
        data[0] = '\0';
    fclose(f);
    remove(path);
    return data;
}

void TestLibClearQueue(void)
{
    char path[1024];
    DIR *dir = opendir(QUEUE);
    struct dirent *entry;
    while (dir != NULL && (entry = readdir(dir)) != NULL)
    {
        if (entry->d_name[0] == '.')
            continue;
        EventPath(path, sizeof(path), entry->d_name);
        remove(path);
    }
    if (dir != NULL)
        closedir(dir);
}
