/* Stand-in for the modem lines of the serial cable to the console.
 * The console's end is a pseudo-terminal (see console.sh), which has no modem lines:
 * ioctl TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC fail on it with ENOTTY, and Mono's
 * SerialPort.Open then fails when it sets DTR. Preloaded with LD_PRELOAD, this answers
 * those four calls from a held value of the lines (CTS, DSR and CD up) where the real
 * call fails with ENOTTY; every other call passes through untouched. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines = TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result != -1 || errno != ENOTTY)
        return result;
    switch (request) {
    case TIOCMGET: *(int *)arg = lines; return 0;
    case TIOCMSET: lines = *(int *)arg; return 0;
    case TIOCMBIS: lines |= *(int *)arg; return 0;
    case TIOCMBIC: lines &= ~*(int *)arg; return 0;
    }
    return result;
}
