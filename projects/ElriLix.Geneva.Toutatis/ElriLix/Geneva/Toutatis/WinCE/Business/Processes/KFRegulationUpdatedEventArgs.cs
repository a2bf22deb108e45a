/*
 * Carries the regulation information for KFRegulationUpdated; the internal setter lets the worker
 * refill a single instance for each update.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public class KFRegulationUpdatedEventArgs : EventArgs
    {
        public KFRegulationUpdatedEventArgs(KFRegulationInformation information)
        {
            this.RegulationInformation = information;
        }

        public KFRegulationInformation RegulationInformation { get; internal set; }
    }
}
