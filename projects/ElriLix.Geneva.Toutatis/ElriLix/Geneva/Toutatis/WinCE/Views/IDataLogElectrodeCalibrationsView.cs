/*
 * Contract for a view that lists electrode calibration history. Values go in through write-only
 * properties before DisplayGrid is called, and the chosen probe is read back from
 * ElectrodeSelectedIndex.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public interface IDataLogElectrodeCalibrationsView : IView, IDisposable {
        DataLogResultsGridType GridType { set; }
        IEnumerable<ElectrodeCalibrationHistory> ElectrodeCalibrationResults { set; }
        FilterInformation Filter { set; }
        void DisplayGrid();

        ParameterId ElectrodeId { set; }
        List<string> ElectrodeNames { set; }
        event EventHandler NewProbeSelected;
        int ElectrodeSelectedIndex { get; }

        void InitGraphs( int electrodeIndex );
        int ActiveScreen { get; }
        /// <summary>
        /// Fills the caller's x and y collections for position pos, and returns the axis units and
        /// the result name as out values.
        /// </summary>
        void GetCurveData( ICollection<double> x, ICollection<double> y, int pos, out string yUnit, out string xUnit, out string resultName );
    }
}
