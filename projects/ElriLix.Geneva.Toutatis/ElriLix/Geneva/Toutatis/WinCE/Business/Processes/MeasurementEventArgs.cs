/*
 * Carries a MeasurementSet as event data: the constructor stores the given reference, and callers
 * outside the class can only read it.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public class MeasurementEventArgs : EventArgs
    {
        #region Constructor
        public MeasurementEventArgs(MeasurementSet measurement)
        {
            Measurement = measurement;
        }
        #endregion

        #region Properties
        public MeasurementSet Measurement { get; private set; }
        #endregion
    }
}
