/*
 * Host stand-in for the serial ports' modem lines, preloaded into Mono (LD_PRELOAD=libptyserial.so)
 * when a run gives the programs' serial devices (balance, sampler) peers on pseudo-terminals (socat).
 * Mono's SerialPort.Open sets DTR and RTS through the modem-line ioctls, which a pseudo-terminal
 * lacks (ENOTTY), so the port would not open. Here those ioctls succeed on a terminal that lacks
 * them: the lines read as a connected peer (DSR, CTS, CD) and setting them changes nothing.
 * A pseudo-terminal also keeps its settings from one open to the next but ignores a character size
 * or parity (the sampler's 7E2): reopened at the same speed, no setting that the C library can check
 * changes, so it refuses them (EINVAL) and the port would not reopen. Here a pseudo-terminal that
 * the program closes gets back the settings it had before the program first changed them, as a
 * serial line is the device's again once the port is closed. Every other call goes to the C library
 * unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

#define SAVED_TERMINALS 1024

static int (*nextIoctl)(int, unsigned long, ...);
static int (*nextTcsetattr)(int, int, const struct termios *);

/* Settings of each pseudo-terminal before the program's first change, by file descriptor. */
static struct termios savedSettings[SAVED_TERMINALS];
static char settingsSaved[SAVED_TERMINALS];

int ioctl(int fd, unsigned long request, ...)
{
    va_list args;
    void *argument;
    int result;

    va_start(args, request);
    argument = va_arg(args, void *);
    va_end(args);
    if (!nextIoctl)
        nextIoctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = nextIoctl(fd, request, argument);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)argument = TIOCM_DSR | TIOCM_CTS | TIOCM_CAR;
        return 0;
    }
    return result;
}

/* A terminal without modem lines: a pseudo-terminal. */
static int isPseudoTerminal(int fd)
{
    int lines;
    struct termios settings;
    if (!nextIoctl)
        nextIoctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    return tcgetattr(fd, &settings) == 0 && nextIoctl(fd, TIOCMGET, &lines) == -1 && errno == ENOTTY;
}

int tcsetattr(int fd, int actions, const struct termios *settings)
{
    if (!nextTcsetattr)
        nextTcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");

    if (fd >= 0 && fd < SAVED_TERMINALS && !settingsSaved[fd] && isPseudoTerminal(fd))
        settingsSaved[fd] = tcgetattr(fd, &savedSettings[fd]) == 0;
    return nextTcsetattr(fd, actions, settings);
}

int close(int fd)
{
    static int (*next)(int);
    if (!next)
        next = (int (*)(int))dlsym(RTLD_NEXT, "close");

    if (fd >= 0 && fd < SAVED_TERMINALS && settingsSaved[fd])
    {
        settingsSaved[fd] = 0;
        nextTcsetattr(fd, TCSANOW, &savedSettings[fd]);
    }
    return next(fd);
}
