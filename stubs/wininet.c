/* Stand-in for wininet.dll (Windows Internet), which these machines lack: the two calls that
   BriraFen makes. Built with cc into an ELF shared object named wininet.dll. */
#include <stdio.h>
#include <stdlib.h>

int InternetSetOption(void *internet, int option, void *buffer, int length)
{
    return 1;
}

/* Appends the URL and the cookie data to the cookie file in the user's home. */
int InternetSetCookie(const char *url, const char *name, const char *data)
{
    char path[4096];
    FILE *cookies;

    snprintf(path, sizeof path, "%s/.wininet-cookies", getenv("HOME"));
    cookies = fopen(path, "a");
    if (cookies == NULL)
        return 0;
    fprintf(cookies, "%s\t%s\n", url, data);
    fclose(cookies);
    return 1;
}
