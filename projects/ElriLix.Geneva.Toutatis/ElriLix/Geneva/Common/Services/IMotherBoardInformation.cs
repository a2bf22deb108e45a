/*
 * Read-only string access to the operating system version, MAC address and IP address.
 */
namespace ElriLix.Geneva.Common.Services
{
    public interface IMotherBoardInformation
    {
        string OsVersion { get; }
        string MacAddress { get; }
        string IpAddress { get; }
    }
}
