/*
 * Pairs a calibrable smart probe with one set of electrode calibration parameters per Toutatis
 * application. The constructor creates the dictionary, so Parameters is never null, and only this
 * class can replace it.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes {
    public class CalibrableSmartProbeData {
        public CalibrableSmartProbeData() {
            Parameters = new Dictionary<ToutatisApplication, ElectrodeCalibrationParameters>();
        }


        public ICalibrableSmartProbe CalibrableSmartProbe { get; set; }
        /// <summary>
        /// The dictionary is keyed by application, so adding the same application twice throws;
        /// assigning through the indexer overwrites the earlier entry.
        /// </summary>
        public Dictionary<ToutatisApplication, ElectrodeCalibrationParameters> Parameters { get; private set; }
    }
}
