/*
 * Reports the OS version and MAC address through native reads, and the first IP address through
 * DNS, reading each one fresh on every property access. The two native reads turn any failure into
 * an empty string, while the IP lookup lets DNS exceptions reach the caller.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using System;
    using System.Linq;
    using System.Net;
    using Common.Data;
    using Common.Services;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// MotherBoardInformation.
    /// </summary>
    public class MotherBoardInformation : IMotherBoardInformation
    {
        /// <summary>
        /// Gets OsVersion
        /// </summary>
        public string OsVersion
        {
            get
            {
                string osVersionString = string.Empty;
                // Five bytes is the buffer size handed to ReadOSVersion, which fills it in place.
                byte[] osVersionByteArray = new byte[5];

                try
                {
                    if (NativeMethods.ReadOSVersion(osVersionByteArray))
                    {
                        osVersionString = StringHelper.DecodeToString(osVersionByteArray);
                    }

                    // Only one leading "0" is removed, so a decoded "007" becomes "07". A failed
                    // read leaves the empty string, which passes through unchanged.
                    return osVersionString.StartsWith("0") ? osVersionString.Remove(0, 1) : osVersionString;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets MacAddress
        /// </summary>
        public string MacAddress
        {
            get
            {
                string macAddress = string.Empty;
                byte[] mac = new byte[6];
                try
                {
                    if (Native.ReadMACAddress(mac))
                    {
                        // BitConverter gives hyphen-separated hex pairs such as
                        // "00-1A-2B-3C-4D-5E"; a false result from the read leaves the empty
                        // string.
                        macAddress = BitConverter.ToString(mac);
                    }
                }
                catch (Exception)
                {
                    return string.Empty;
                }

                return macAddress;
            }
        }

        /// <summary>
        /// Gets IpAddress
        /// </summary>
        public string IpAddress
        {
            get
            {
                string hostName = Dns.GetHostName();
                IPAddress[] address = Dns.GetHostEntry(hostName).AddressList;

                if (!address.Any())
                {
                    // Returned when the host has no addresses; otherwise only the first address in
                    // the list is returned.
                    return "---";
                }

                return address[0].ToString();
            }
        }
    }
}
