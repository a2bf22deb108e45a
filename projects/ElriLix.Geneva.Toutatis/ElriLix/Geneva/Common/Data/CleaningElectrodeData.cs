/*
 * Holds one selected smart probe and a list of usable probes, both typed as plain objects, with no
 * checks or defaults.
 */
using System;
using System.Collections.Generic;

namespace ElriLix.Geneva.Common.Data
{
    public class CleaningElectrodeData
    {
        #region Constructors

        #endregion

        #region Properties

        public Object SelectedSmartProbe { get; set; }
        public List<Object> UsableSmartProbes { get; set; }

        #endregion
    }
}
