/* Stand-in for the Windows DLLs that LilyLaunch calls (kernel32, User32, shell32), which Mono
 * does not have. Each call writes one line on stderr with its name and arguments. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

int Wow64DisableWow64FsRedirection(void **old)
{
    fprintf(stderr, "Wow64DisableWow64FsRedirection(%ld)\n", (long)(intptr_t)*old);
    return 1;
}

int Wow64RevertWow64FsRedirection(void *old)
{
    fprintf(stderr, "Wow64RevertWow64FsRedirection(%ld)\n", (long)(intptr_t)old);
    return 1;
}

int ShowWindowAsync(void *hWnd, int cmdShow)
{
    fprintf(stderr, "ShowWindowAsync(%ld, %d)\n", (long)(intptr_t)hWnd, cmdShow);
    return 1;
}

int SetForegroundWindow(void *hWnd)
{
    fprintf(stderr, "SetForegroundWindow(%ld)\n", (long)(intptr_t)hWnd);
    return 1;
}

void *ShellExecute(void *hwnd, const char *operation, const char *file, const char *parameters,
                   const char *directory, int showCmd)
{
    fprintf(stderr, "ShellExecute(%ld, %s, %s, %s, %s, %d)\n", (long)(intptr_t)hwnd, operation, file,
            parameters, directory, showCmd);
    if (fork() == 0)
    {
        char path[4096];
        snprintf(path, sizeof path, strchr(file, '/') ? "%s" : "./%s", file);
        if (chdir(directory) == 0)
            execl(path, file, parameters, (char *)NULL);
        _exit(127);
    }
    return (void *)42;
}
