/*
 * Stand-in for Windows CE's iphlpapi.dll (IP helper), built into libiphlpapi.so beside each program
 * so that Mono finds it for DllImport("iphlpapi.dll"). The device has one network adapter; off the
 * device it is this machine's first network interface that is up and has a hardware address.
 *
 * GetAdaptersInfo gives that adapter in the device's IP_ADAPTER_INFO layout (32-bit pointers and
 * times, 640 bytes): name, description, hardware address and index; the lists of IP addresses,
 * gateways, DHCP and WINS servers are left empty.
 */
#include <ifaddrs.h>
#include <linux/if_packet.h>
#include <net/if.h>
#include <stdint.h>
#include <string.h>

#define ERROR_SUCCESS 0
#define ERROR_BUFFER_OVERFLOW 111
#define ERROR_NO_DATA 232
#define MIB_IF_TYPE_ETHERNET 6

typedef struct
{
    uint32_t next;
    uint32_t comboIndex;
    char adapterName[260];
    char description[132];
    uint32_t addressLength;
    uint8_t address[8];
    uint32_t index;
    uint32_t type;
    uint32_t dhcpEnabled;
    uint32_t currentIpAddress;
    uint8_t ipAddressList[40];
    uint8_t gatewayList[40];
    uint8_t dhcpServer[40];
    uint32_t haveWins;
    uint8_t primaryWinsServer[40];
    uint8_t secondaryWinsServer[40];
    uint32_t leaseObtained;
    uint32_t leaseExpires;
} IpAdapterInfo;

int32_t GetAdaptersInfo(IpAdapterInfo *adapterInfo, int32_t *size)
{
    struct ifaddrs *interfaces, *entry;
    int32_t result = ERROR_NO_DATA;

    if (getifaddrs(&interfaces) != 0)
        return ERROR_NO_DATA;
    for (entry = interfaces; entry != NULL; entry = entry->ifa_next)
    {
        struct sockaddr_ll *link = (struct sockaddr_ll *)entry->ifa_addr;
        if (link == NULL || link->sll_family != AF_PACKET || link->sll_halen != 6
            || !(entry->ifa_flags & IFF_UP) || (entry->ifa_flags & IFF_LOOPBACK))
            continue;
        if (adapterInfo == NULL || *size < (int32_t)sizeof(IpAdapterInfo))
        {
            *size = sizeof(IpAdapterInfo);
            result = ERROR_BUFFER_OVERFLOW;
            break;
        }
        memset(adapterInfo, 0, sizeof(IpAdapterInfo));
        strncpy(adapterInfo->adapterName, entry->ifa_name, sizeof(adapterInfo->adapterName) - 1);
        strncpy(adapterInfo->description, entry->ifa_name, sizeof(adapterInfo->description) - 1);
        adapterInfo->addressLength = link->sll_halen;
        memcpy(adapterInfo->address, link->sll_addr, link->sll_halen);
        adapterInfo->index = if_nametoindex(entry->ifa_name);
        adapterInfo->type = MIB_IF_TYPE_ETHERNET;
        result = ERROR_SUCCESS;
        break;
    }
    freeifaddrs(interfaces);
    return result;
}
