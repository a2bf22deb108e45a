/*
 * Host stand-in for the serial ports' modem lines, preloaded into Mono (LD_PRELOAD=libptyserial.so)
 * when a run gives the programs' serial devices (balance, sampler) peers on pseudo-terminals (socat).
 * Mono's SerialPort.Open sets DTR and RTS through the modem-line ioctls, which a pseudo-terminal
 * lacks (ENOTTY), so the port would not open. Here those ioctls succeed on a terminal that lacks
 * them: the lines read as a connected peer (DSR, CTS, CD) and setting them changes nothing. Every
 * other call goes to the C library unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*next)(int, unsigned long, ...);
    va_list args;
    void *argument;
    int result;

    va_start(args, request);
    argument = va_arg(args, void *);
    va_end(args);
    if (!next)
        next = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = next(fd, request, argument);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)argument = TIOCM_DSR | TIOCM_CTS | TIOCM_CAR;
        return 0;
    }
    return result;
}
