/*
 * Stand-in for the three kernel32.dll functions that EvleBex.WPF.CrossModel.Alm calls
 * (003 src/Properties/NativeMethods.cs): LoadLibrary(W) takes a UTF-16 path and loads the
 * library with dlopen, GetProcAddress looks an export up with dlsym, FreeLibrary unloads it
 * with dlclose. Mapped in by stubs/EvleBex.WPF.CrossModel.Alm.dll.config (Mono dllmap).
 */
#include <dlfcn.h>
#include <stdio.h>
#include "utf16.h"

void *LoadLibraryW(const char16 *fileName)
{
    char *path = utf16_to_utf8(fileName);
    if (path == NULL)
        return NULL;
    void *handle = dlopen(path, RTLD_NOW | RTLD_LOCAL);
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
