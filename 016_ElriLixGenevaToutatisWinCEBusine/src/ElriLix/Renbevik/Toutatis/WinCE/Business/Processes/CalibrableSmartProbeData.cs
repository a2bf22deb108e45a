using System.Collections.Generic;
using ElriLix.Renbevik.Common.Data;
using ElriLix.Renbevik.Common.Services;
using ElriLix.Renbevik.Toutatis.WinCE.Data;

namespace ElriLix.Renbevik.Toutatis.WinCE.Business.Processes {
    public class CalibrableSmartProbeData {
        public CalibrableSmartProbeData() {
            Parameters = new Dictionary<ToutatisApplication, ElectrodeCalibrationParameters>();
        }


        public ICalibrableSmartProbe CalibrableSmartProbe { get; set; }
        public Dictionary<ToutatisApplication, ElectrodeCalibrationParameters> Parameters { get; private set; }
    }
}
