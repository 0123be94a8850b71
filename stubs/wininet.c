/*
 * Stand-in for Windows' wininet.dll (InternetGetConnectedState only), built into libwininet.so
 * beside the exe, where Mono finds it for DllImport("wininet.dll").
 * Like the Windows call: TRUE with INTERNET_CONNECTION_LAN in *flags when a non-loopback network
 * interface is up, FALSE with no flags otherwise.
 */
#include <stddef.h>
#include <ifaddrs.h>
#include <net/if.h>

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *list, *ifa;
    int connected = 0;

    (void)reserved;
    if (getifaddrs(&list) == 0) {
        for (ifa = list; ifa != NULL; ifa = ifa->ifa_next)
            if ((ifa->ifa_flags & IFF_UP) && !(ifa->ifa_flags & IFF_LOOPBACK))
                connected = 1;
        freeifaddrs(list);
    }
    if (flags != NULL)
        *flags = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}
