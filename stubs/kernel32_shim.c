/*
 * Stand-in for the three kernel32.dll functions that EvleBex.WPF.CrossModel.Alm calls
 * (003 src/Properties/NativeMethods.cs): LoadLibrary(W) takes a UTF-16 path and loads the
 * library with dlopen, GetProcAddress looks an export up with dlsym, FreeLibrary unloads it
 * with dlclose. Mapped in by stubs/EvleBex.WPF.CrossModel.Alm.dll.config (Mono dllmap).
 * A Windows path (with backslashes) of the ALM library (IJPLM*.DLL, e.g. AlmSampleMode's
 * C:\Program Files (x86)\Selnevel\IJPLM\IJPLML64.DLL) loads the ALM stand-in libijplm.so that
 * lies next to this shim.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <strings.h>
#include "utf16.h"

void *LoadLibraryW(const char16 *fileName);

static void *load_alm_stand_in(const char *path)
{
    const char *name = strrchr(path, '\\');
    Dl_info shim;
    if (name == NULL || strncasecmp(name + 1, "IJPLM", 5) != 0 || dladdr((void *)LoadLibraryW, &shim) == 0)
        return NULL;
    const char *slash = strrchr(shim.dli_fname, '/');
    size_t dir = slash == NULL ? 0 : (size_t)(slash - shim.dli_fname) + 1;
    char *stand_in = malloc(dir + sizeof "libijplm.so");
    if (stand_in == NULL)
        return NULL;
    memcpy(stand_in, shim.dli_fname, dir);
    strcpy(stand_in + dir, "libijplm.so");
    void *handle = dlopen(stand_in, RTLD_NOW | RTLD_LOCAL);
    free(stand_in);
    return handle;
}

void *LoadLibraryW(const char16 *fileName)
{
    char *path = utf16_to_utf8(fileName);
    if (path == NULL)
        return NULL;
    void *handle = dlopen(path, RTLD_NOW | RTLD_LOCAL);
    if (handle == NULL)
        handle = load_alm_stand_in(path);
    if (handle == NULL)
        fprintf(stderr, "LoadLibrary: %s\n", dlerror());
    free(path);
    return handle;
}

void *LoadLibrary(const char16 *fileName)
{
    return LoadLibraryW(fileName);
}

void *GetProcAddress(void *module, const char *procName)
{
    if (module == NULL || procName == NULL)
        return NULL;
    return dlsym(module, procName);
}

int FreeLibrary(void *module)
{
    return module != NULL && dlclose(module) == 0;
}
