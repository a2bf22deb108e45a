/*
 * Three small enums, each with a single member valued zero, so default(PortType) is PortInvalid.
 */
namespace ElriLix.Geneva.Toutatis.Printer.Tools
{
    public enum Handshake { Busy = 0 }


    public enum PortType
    {
        PortInvalid = 0
    }


    public enum CountryCode { EnglishUSA = 0 }
}
