/* Stand-in for InternetGetConnectedState of Windows' wininet, which Mono on Linux lacks. It
 * answers from this machine's real network state: connected when an interface other than loopback
 * is up and running with an IPv4 or IPv6 address (reported as a LAN connection), else offline.
 * Built by the test project as libwininet.so beside the test binaries. */
#include <ifaddrs.h>
#include <net/if.h>
#include <sys/socket.h>

#define INTERNET_CONNECTION_LAN 0x02
#define INTERNET_CONNECTION_OFFLINE 0x20

int InternetGetConnectedState(int *connectionDescription, int reserved)
{
    struct ifaddrs *list, *it;
    int connected = 0;
    (void)reserved;
    if (getifaddrs(&list) == 0) {
        for (it = list; it; it = it->ifa_next) {
            if (it->ifa_addr && (it->ifa_addr->sa_family == AF_INET || it->ifa_addr->sa_family == AF_INET6) &&
                (it->ifa_flags & IFF_UP) && (it->ifa_flags & IFF_RUNNING) && !(it->ifa_flags & IFF_LOOPBACK))
                connected = 1;
        }
        freeifaddrs(list);
    }
    *connectionDescription = connected ? INTERNET_CONNECTION_LAN : INTERNET_CONNECTION_OFFLINE;
    return connected;
}
