/*
 * Wraps one printer driver object that the constructor creates and configures with 3000 ms send
 * and receive timeouts and the default country setting. Every public call forwards to that driver
 * and casts its integer result to a local status enum. Text is split into chunks before sending,
 * while binary data and files that exceed their size limits throw PrinterException. Abort and
 * Disconnect always clear IsPrinterBusy, even when the driver call throws.
 */
using System;
using System.IO;
using System.Text;
using SII.SII_Print;

namespace ElriLix.Geneva.Toutatis.Printer.Tools
{
    public class PrinterTool : IPrinterTool
    {
        /// <summary>
        /// The single driver instance used by every call; it is assigned only in Initialize.
        /// </summary>
        private SII.SII_Print.DPU_S445 _printerDriver ;
        private const int MaxTextByteSize = 3840;
        private const int MaxBinaryDataSize = 3840;
        /// <summary>
        /// 1048576 bytes is 1 MiB; SendDataFile rejects files of this size or larger.
        /// </summary>
        private const int MaxFileSizeInBytes = 1048576; 

        #region Actions

        public PrinterTool()
        {
            // Because the constructor runs Initialize, a failure to create the driver surfaces as
            // a PrinterException from the constructor itself.
            Initialize();
        }

        #endregion Actions



        #region Properties

        /// <summary>
        /// Nothing in this class sets the flag to true; Abort and Disconnect only reset it to
        /// false.
        /// </summary>
        public bool IsPrinterBusy { get; set; }
        #endregion

        #region Methods

        private void Initialize()
        {
            try
            {
                // The inner try turns any driver construction failure into a PrinterException; the
                // outer catch then rethrows it unchanged, because the driver field is still null.
                try
                {
                    _printerDriver = new SII.SII_Print.DPU_S445();
                }
                catch (Exception)
                {
                    // GetHashCode on an int-based enum value returns its underlying number, which
                    // becomes the error code.
                    throw new PrinterException("Printer initialization failed", ErrorCode.PrinterInitializationFailed.GetHashCode());
                }

                _printerDriver.SendTimeout = 3000;
                _printerDriver.ReceiveTimeout = 3000;
                _printerDriver.SPS_COUNTRY = SII.SII_Print.SPS_COUNTRY.SPS_COUNTRY_DEFAULT;
            }
            catch (Exception)
            {
                // If the driver was created but applying its settings threw, the same settings are
                // tried once more before the original exception is rethrown; if this retry throws,
                // that new exception propagates instead.
                if (_printerDriver != null)
                {
                    _printerDriver.SendTimeout = 3000;
                    _printerDriver.ReceiveTimeout = 3000;
                    _printerDriver.SPS_COUNTRY = SII.SII_Print.SPS_COUNTRY.SPS_COUNTRY_DEFAULT;
                }
                throw;
            }
        }

        

        ///<summary>
        /// Method to connect to the printer
        ///</summary>
        ///<param name="portName">Printer port name.</param>
        ///<returns></returns>
        public ConnectionStatus Connect(string portName)
        {
            // The driver's integer result is cast directly, so ConnectionStatus values correspond
            // to the driver's return codes.
            return (ConnectionStatus)_printerDriver.Connect(portName);
        }
       

        ///<summary>
        ///Method to get an indication of the current printer status
        ///</summary>
        ///<returns></returns>
        public PrinterGetStatus GetStatus()
        {
            if (_printerDriver == null)
            {
                return PrinterGetStatus.ErrorDeviceNotConnected;
            }

            int printerStatus = 0;
            PrinterGetStatus driverStatus = (PrinterGetStatus)_printerDriver.GetStatus(ref printerStatus);
            // Only the low five status bits are kept. For example, 0x20 masks to 0 and reports
            // Success, while 0x21 masks to 1 and reports PrinterError.
            printerStatus &= 0x1f;
            if (driverStatus == PrinterGetStatus.Success)
            {
                return printerStatus != 0 ? PrinterGetStatus.PrinterError : PrinterGetStatus.Success;
            }
            // A failed driver call returns its own code unchanged, and the status bits are
            // ignored.
            return driverStatus;
        }

        ///<summary>
        ///Method to get if the printer is currently open
        ///</summary>
        ///<returns></returns>
        public bool IsOpen()
        {
            return _printerDriver.IsOpen;
        }

        ///<summary>
        ///Method to check the current port type (Serial or USB)
        ///</summary>
        ///<returns></returns>
        public bool PortTypeConnected()
        {
            SPS_PORT portType = _printerDriver.PortType;
            // Only USB yields true; every other port type, serial included, yields false.
            if (portType != SPS_PORT.SPS_PORT_USB) return false;
            return true;
        }


        ///<summary>
        ///Method to send text
        ///</summary>
        ///<param name="text">sent text to printer</param>
        ///<returns></returns>
        public PrinterSendDataStatus SendText(string text)
        {
             
          PrinterSendDataStatus sendStatus = PrinterSendDataStatus.Success;
             
          // Null or empty text sends nothing and reports Success.
          if (string.IsNullOrEmpty(text))
          {
            return sendStatus;
          }

          int textByteSize = Encoding.ASCII.GetByteCount(text);
          
          // Text of exactly 3840 bytes takes the chunked path, not the single send.
          if (textByteSize < MaxTextByteSize)
          {
            sendStatus = (PrinterSendDataStatus) _printerDriver.SendText(text);
          }
          else
          {
            int segmentIndex = 0;

            do
            {
              // The byte count is used as the character offset. For 8000 characters, the chunks
              // are 3840, 3840 and 320, and the loop stops once 3 × 3840 = 11520 is no longer
              // below 8000.
              int chunkLength = (segmentIndex+1)* MaxTextByteSize > textByteSize ? (textByteSize - (segmentIndex * MaxTextByteSize)) : MaxTextByteSize;   
              string cutString = text.Substring(segmentIndex * MaxTextByteSize, chunkLength);
              // The first failed chunk's result is kept and returned, and sending continues
              // after a failed chunk.
              PrinterSendDataStatus chunkStatus = (PrinterSendDataStatus)_printerDriver.SendText(cutString);
              if (sendStatus == PrinterSendDataStatus.Success) sendStatus = chunkStatus;
              segmentIndex += 1;

            } while ((MaxTextByteSize*segmentIndex) < textByteSize);
          }
          
          return sendStatus;
        }

        ///<summary>
        ///Method to send Binary data
        ///</summary>
        ///<param name="byteData">sent data to printer</param>
        ///<returns></returns>
    
        public PrinterSendDataStatus SendBinary(Byte[] byteData)
        {
          PrinterSendDataStatus sendStatus = PrinterSendDataStatus.Success;

          // A null array returns Success without sending, whereas an empty array throws.
          if (byteData == null)
            return sendStatus;

          if (byteData.Length == 0)
            throw new PrinterException("Print content is empty", ErrorCode.PrintContentIsEmpty.GetHashCode());
      

          // Exactly 3840 bytes is accepted here, unlike SendText, which chunks at that size.
          if (byteData.Length > MaxBinaryDataSize) 
            throw new PrinterException("Print content is out of range", ErrorCode.PrinterContentSizeOutOfRange.GetHashCode()); 


          sendStatus = (PrinterSendDataStatus)_printerDriver.SendBinary(byteData);

          return sendStatus;
        }

        ///<summary>
        ///Method to send Data file
        ///</summary>
        ///<param name="filePath">file path</param>
        ///<returns></returns>
        public PrinterSendDataStatus SendDataFile(string filePath)
        {
            // A null or empty path is reported as file not found rather than thrown.
            if (string.IsNullOrEmpty(filePath)) return PrinterSendDataStatus.ErrorFileNotFound;
            FileInfo fileInfo = new FileInfo(filePath);

            if (!File.Exists(filePath))
                return PrinterSendDataStatus.ErrorFileNotFound;

            // A file of 1048575 bytes is sent, while 1048576 or more throws.
            if (fileInfo.Length >= MaxFileSizeInBytes)
            {
                throw new PrinterException("Data file size out of Range", ErrorCode.DataFileSizeOutOfRange.GetHashCode());
            }

            return (PrinterSendDataStatus)_printerDriver.SendDataFile(filePath);
        }

        ///<summary>
        ///Method to abort the data that is being sent
        ///</summary>
        ///<returns></returns>
        public AbortStatus Abort()
        {
            // If there is no driver, ErrorTimeout is returned and the busy flag is still cleared.
            AbortStatus abortStatus = AbortStatus.ErrorTimeout;
            try
            {
                if (_printerDriver != null)
                {
                    abortStatus = (AbortStatus)_printerDriver.Abort();
                }

            }
            finally
            {
                //Set the printer busy flag to false, as the printing might have been aborted.
                IsPrinterBusy = false;
            }

            return abortStatus;
        }

        ///<summary>
        ///Method to disconnect the printer
        ///</summary>
        ///<returns></returns>
        public DisconnectionStatus Disconnect()
        {
            // If there is no driver, ErrorInvalidFunction is returned, and the finally block still
            // clears the busy flag.
            DisconnectionStatus disconnectionStatus = DisconnectionStatus.ErrorInvalidFunction;
            try
            {
                if (_printerDriver != null)
                {
                    disconnectionStatus = (DisconnectionStatus)_printerDriver.Disconnect();
                }
            }
            finally
            {
                IsPrinterBusy = false;
            }

            return disconnectionStatus ;
        }

        
        ///<summary>
        ///Release resources
        ///</summary>
        public void Dispose()
        {
            
            // Dispose releases only the driver; it neither disconnects nor clears IsPrinterBusy.
            if (_printerDriver!=null)
            { 
                _printerDriver.Dispose();
            }
        }

        #endregion Methods
    }

}
