/* Stand-in for sensapi.dll: a network is alive when an interface other than loopback is up. */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>

int IsNetworkAlive(int *flags)
{
    struct ifaddrs *interfaces, *entry;

    *flags = 0;
    if (getifaddrs(&interfaces) != 0)
        return 0;
    for (entry = interfaces; entry != NULL; entry = entry->ifa_next)
        if ((entry->ifa_flags & IFF_UP) && !(entry->ifa_flags & IFF_LOOPBACK))
            *flags = 1; /* NETWORK_ALIVE_LAN */
    freeifaddrs(interfaces);
    return *flags;
}
