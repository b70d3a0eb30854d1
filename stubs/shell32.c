/*
 * Stand-in for Windows' shell32 SHFileOperation, for running Selmetra under Mono off Windows.
 * Only FO_DELETE is carried out: with FOF_ALLOWUNDO each item is moved into the user's trash
 * folder ($XDG_DATA_HOME/Trash/files, else ~/.local/share/Trash/files), without it the item is
 * removed. There is no dialog, so the title and the confirmation and progress flags are unused.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <iconv.h>
#include <libgen.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define FO_DELETE 3u
#define FOF_ALLOWUNDO 0x0040

/* Laid out as NativeMethods.SHFileOpStruct; the strings are UTF-16. */
typedef struct {
    void *windowHandle;
    unsigned int operation;
    const uint16_t *sourcePaths;
    const uint16_t *destinationPaths;
    unsigned short operationFlags;
    int anyOperationsAborted;
    void *nameMappings;
    const uint16_t *progressTitle;
} SHFileOpStruct;

/* Converts one null-terminated UTF-16 path to UTF-8; returns 0 on success. */
static int utf8_path(const uint16_t *text, size_t units, char *out, size_t outSize)
{
    iconv_t converter = iconv_open("UTF-8", "UTF-16LE");
    if (converter == (iconv_t)-1)
        return -1;
    char *in = (char *)text;
    size_t inLeft = units * 2;
    size_t outLeft = outSize - 1;
    size_t result = iconv(converter, &in, &inLeft, &out, &outLeft);
    iconv_close(converter);
    if (result == (size_t)-1)
        return -1;
    *out = '\0';
    return 0;
}

/* Creates the folder and its parents where missing. */
static int make_folders(char *path)
{
    for (char *slash = strchr(path + 1, '/'); ; slash = strchr(slash + 1, '/')) {
        if (slash != NULL)
            *slash = '\0';
        int failed = mkdir(path, 0700) != 0 && errno != EEXIST;
        if (slash != NULL)
            *slash = '/';
        if (failed)
            return -1;
        if (slash == NULL)
            return 0;
    }
}

/* Copies a regular file, for a move across file systems. */
static int copy_file(const char *from, const char *to)
{
    FILE *in = fopen(from, "rb");
    if (in == NULL)
        return -1;
    FILE *out = fopen(to, "wb");
    if (out == NULL) {
        fclose(in);
        return -1;
    }
    char buffer[65536];
    size_t count;
    int failed = 0;
    while ((count = fread(buffer, 1, sizeof buffer, in)) > 0)
        if (fwrite(buffer, 1, count, out) != count)
            failed = 1;
    failed |= ferror(in);
    fclose(in);
    failed |= fclose(out) != 0;
    if (failed)
        unlink(to);
    return failed ? -1 : 0;
}

/* Moves the item into the trash folder, under a free name; returns 0 on success. */
static int move_to_trash(const char *path)
{
    char trash[PATH_MAX], name[PATH_MAX], target[2 * PATH_MAX + 16];
    const char *dataHome = getenv("XDG_DATA_HOME");
    if (dataHome != NULL && dataHome[0] != '\0')
        snprintf(trash, sizeof trash, "%s/Trash/files", dataHome);
    else if (getenv("HOME") != NULL)
        snprintf(trash, sizeof trash, "%s/.local/share/Trash/files", getenv("HOME"));
    else
        return -1;
    if (make_folders(trash) != 0)
        return -1;

    snprintf(name, sizeof name, "%s", path);
    const char *base = basename(name);
    snprintf(target, sizeof target, "%s/%s", trash, base);
    for (int copy = 1; access(target, F_OK) == 0; copy++)
        snprintf(target, sizeof target, "%s/%s.%d", trash, base, copy);

    if (rename(path, target) == 0)
        return 0;
    struct stat info;
    if (errno != EXDEV || stat(path, &info) != 0 || !S_ISREG(info.st_mode))
        return -1;
    if (copy_file(path, target) != 0)
        return -1;
    return unlink(path);
}

/* Returns 0 when every item of the source list was handled, nonzero otherwise. */
int SHFileOperation(SHFileOpStruct *operation)
{
    if (operation == NULL || operation->operation != FO_DELETE || operation->sourcePaths == NULL)
        return 1;
    int failures = 0;
    const uint16_t *item = operation->sourcePaths;
    while (*item != 0) {
        size_t units = 0;
        while (item[units] != 0)
            units++;
        char path[PATH_MAX];
        if (utf8_path(item, units, path, sizeof path) != 0)
            failures++;
        else if (operation->operationFlags & FOF_ALLOWUNDO)
            failures += move_to_trash(path) != 0;
        else
            failures += remove(path) != 0;
        item += units + 1;
    }
    return failures;
}
