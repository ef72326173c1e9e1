/*
 * Stand-in for the ALM library (IJPLM, e.g. IJPLML64.DLL) that EvleBex.WPF.CrossModel.Alm
 * loads by path and calls through its WriteAppInfoW export (003 src/IjplmLibMethod.cs).
 * It spools the one-line application record it is handed to
 * <CommonApplicationData>/SelnevelIJPLM/<fileName>.ALM (CommonApplicationData is /usr/share
 * under Mono), the file DebugAlmHandler later moves into its log folder. It sends nothing
 * anywhere; nothing here uploads the spool.
 */
#include <errno.h>
#include <stdio.h>
#include <sys/stat.h>
#include "utf16.h"

#define ALM_SPOOL_DIR "/usr/share/SelnevelIJPLM"

int WriteAppInfoW(const char16 *fileName, const char16 *appName, const char16 *xml)
{
    char *name = utf16_to_utf8(fileName);
    char *record = utf16_to_utf8(xml);
    int ok = 0;

    if (name != NULL && record != NULL && *name != '\0'
        && (mkdir(ALM_SPOOL_DIR, 0755) == 0 || errno == EEXIST)) {
        size_t len = strlen(ALM_SPOOL_DIR) + strlen(name) + 6;
        char *path = malloc(len);
        snprintf(path, len, "%s/%s.ALM", ALM_SPOOL_DIR, name);
        FILE *f = fopen(path, "w");
        if (f != NULL) {
            ok = fputs(record, f) >= 0;
            ok = (fclose(f) == 0) && ok;
        }
        free(path);
    }
    (void)appName; /* the record already carries <Application Name="..."> */
    free(name);
    free(record);
    return ok;
}
