/*
 * Lists the operations a printer connection offers: connect to a named port, send text, a file or
 * raw bytes, check status, abort and disconnect. Each returns its own status enum.
 */
namespace ElriLix.Geneva.Toutatis.Printer.Tools
{
    public interface IPrinterTool
    {
        PrinterGetStatus GetStatus();
        DisconnectionStatus Disconnect();
        AbortStatus Abort();
        ConnectionStatus Connect(string portName);
        PrinterSendDataStatus SendText(string text);
        PrinterSendDataStatus SendDataFile(string filePath);
        PrinterSendDataStatus SendBinary(byte[] byteData);
        bool PortTypeConnected();
        bool IsOpen();
        bool IsPrinterBusy { get; set; }
    }
}
