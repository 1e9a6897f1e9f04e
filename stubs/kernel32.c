/* Stand-in for the two Windows loader calls of kernel32.dll that NativeMethods imports, for
 * machines without Windows. Built as an ELF file named kernel32.dll with its own folder as run
 * path, so that LoadLibrary finds the solver stand-in beside it, as Windows searches the
 * program's folder. On failure the calls set errno, which Marshal.GetLastWin32Error reads, to
 * ERROR_MOD_NOT_FOUND (126) or ERROR_PROC_NOT_FOUND (127). */
#include <dlfcn.h>
#include <errno.h>

void *LoadLibrary(const char *name)
{
    void *handle = dlopen(name, RTLD_NOW);
    if (!handle)
        errno = 126;
    return handle;
}

void *GetProcAddress(void *module, const char *name)
{
    void *proc = module ? dlsym(module, name) : 0;
    if (!proc)
        errno = 127;
    return proc;
}
