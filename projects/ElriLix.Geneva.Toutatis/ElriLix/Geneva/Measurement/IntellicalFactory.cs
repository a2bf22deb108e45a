/*
 * Builds and starts the device object for a probe on a serial port. It announces an install state,
 * reads the probe definition, picks an Intellical subclass from the first parameter's id,
 * initializes the device and starts measurement. Each failure along the way returns null instead
 * of a device.
 */
using ElriLix.Geneva.Modbus;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Measurement
{
  internal class IntellicalFactory : IDeviceFactory
  {
    private const string Header = "IntellicalFactory";

    public IDisconnectable CreateDevice(IModbusTransactionManager transactionManager)
    {
      transactionManager.Logger.Log(LoggerSeverity.Information, LoggerCategory.Probe, "{0}.CreateDevice entering", IntellicalFactory.Header);

      // During the full initialize process, we need to send this to the observers to keep them busy
      ProbeMessage probeMessage = new ProbeMessage(ProbeStateMessage.Install, transactionManager.SerialPortId);
      Messenger.Default.Send<ProbeMessage>(probeMessage);
      
      ProbeDefinition probeDefinition = Intellical.ReadProbeDefinitionFile(transactionManager);

      if (probeDefinition == null)
      {
        // Nothing else is sent to observers on this path, and the caller only sees null.
        transactionManager.Logger.Log(LoggerSeverity.Error, LoggerCategory.Modbus, "{0}.CreateDevice: probe def. read fails", IntellicalFactory.Header); ;
        return null;
      }

      Intellical device;
      // Only the first parameter decides the device type. ORP_1 and ORP share one class, and ISE_1
      // and ISE share another.
      var parameterId = (ElriLix.Geneva.Common.Data.ParameterId)(probeDefinition.Parameters[0].ParameterId);

      switch (parameterId)
      {
        case Common.Data.ParameterId.pH:
          device = new pHIntellical(transactionManager, probeDefinition);
          break;

        case Common.Data.ParameterId.Conductivity:
          device = new ConductivityIntellical(transactionManager, probeDefinition);
          break;

        case Common.Data.ParameterId.Generic:
          device = new LegacyIntellical(transactionManager, probeDefinition);
          break;
        case Common.Data.ParameterId.ORP_1:
        case Common.Data.ParameterId.ORP:
          device = new OrpIntellical(transactionManager, probeDefinition);
          break;
        case Common.Data.ParameterId.ISE_1:
        case Common.Data.ParameterId.ISE:
          device = new ISEIntellical(transactionManager, probeDefinition);
          break;
        case Common.Data.ParameterId.PtPt:
          device = new PtPtIntelliCal(transactionManager, probeDefinition);
          break;
        default:
          transactionManager.Logger.Log(LoggerSeverity.Error, LoggerCategory.Modbus, "{0}.CreateDevice: Unknown parameter id= {1}", IntellicalFactory.Header, parameterId);
          return null;
      }

      // A device that fails Initialize is dropped without StartMeasurement, so measurement starts
      // only after a successful initialize.
      if (device.Initialize() == false)
      {
        return null;
      }

      device.StartMeasurement();
      return device;
    }


  }
}
