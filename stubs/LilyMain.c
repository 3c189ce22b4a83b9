/* Stand-in for LilyMain.exe, the main program that LilyLaunch starts: it writes its arguments on
 * stderr, ends the launcher that started it with -run once it is up (2 s stand for its start-up),
 * then runs until it is ended. */
#define _GNU_SOURCE
#include <signal.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    setvbuf(stderr, NULL, _IOLBF, BUFSIZ);
    fprintf(stderr, "LilyMain");
    for (int i = 1; i < argc; i++)
        fprintf(stderr, " %s", argv[i]);
    fprintf(stderr, "\n");

    if (argc > 1 && strcmp(argv[1], "-run") == 0)
    {
        sleep(2);
        pid_t parent = getppid();
        char path[64], cmdline[4096];
        snprintf(path, sizeof path, "/proc/%d/cmdline", (int)parent);
        FILE *f = fopen(path, "r");
        size_t n = f ? fread(cmdline, 1, sizeof cmdline, f) : 0;
        if (f)
            fclose(f);
        if (memmem(cmdline, n, "LilyLaunch.exe", strlen("LilyLaunch.exe")))
            kill(parent, SIGKILL);
    }
    for (;;)
        pause();
}
