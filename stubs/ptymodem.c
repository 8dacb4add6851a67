/* STAND-IN for the modem lines of a serial port, loaded with LD_PRELOAD. Mono's SerialPort.Open
 * sets DTR and RTS with the ioctls TIOCMGET and TIOCMSET; on a pseudo-terminal (socat standing in
 * for a Bluetooth serial port) the kernel answers ENOTTY. Those two ioctls alone are then answered
 * as done, with no modem lines; every other call goes to the real ioctl untouched.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    void *argument;
    int result;

    va_start(args, request);
    argument = va_arg(args, void *);
    va_end(args);
    if (real_ioctl == NULL)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, argument);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET))
    {
        if (request == TIOCMGET)
            *(int *)argument = 0;
        return 0;
    }
    return result;
}
