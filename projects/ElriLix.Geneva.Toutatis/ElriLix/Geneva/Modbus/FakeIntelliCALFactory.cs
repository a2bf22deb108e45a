/*
 * Device factory that reads the probe definition file over the given transaction manager and
 * builds a pHIntellical on it. It starts measuring once Initialize succeeds and returns null when
 * Initialize fails.
 */
using ElriLix.Geneva.Measurement;

namespace ElriLix.Geneva.Modbus
{
    internal class FakeIntelliCALFactory : IDeviceFactory
    {
        public IDisconnectable CreateDevice(IModbusTransactionManager transactionManager)
        {
            Intellical.ReadProbeDefinitionFile(transactionManager);
            Intellical intellical = new pHIntellical(transactionManager, null);
            if (!intellical.Initialize())
            {
                return null;
            }
            intellical.StartMeasurement();
            return intellical;
        }
    }

}
