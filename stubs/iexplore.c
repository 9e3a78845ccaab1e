/* Stand-in for Internet Explorer (iexplore.exe), which these machines lack: it prints the URL
   it was opened with and runs until it is ended. */
#include <stdio.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    printf("%s\n", argc > 1 ? argv[1] : "");
    fflush(stdout);
    for (;;)
        pause();
}
