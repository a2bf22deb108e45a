/*
 * Contract for a titration run screen that receives live measure, volume, duration, temperature,
 * stirring, drift and warning values, and plots a curve.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public interface IRunTitrationView : IRunMethodBaseView{
        string ProgressMessage { set; }
        string MainMeasureValue { set; }
        double VolumeValue { set; }
        string DurationValue { set; }
        double TemperatureValue { set; }
        string TemperatureUnit { set; }
        int StirringSpeedPercent { set; }
        string PrimaryAxisFormatString { set; }
        string CellDriftValue { set; }
        bool CellDriftVisible { set; }
        int CellDriftStability { set; }
        string Warning { set; }

        /// <summary>
        /// Chooses the abscissa and ordinate kinds for the graph that the AddGraphData overloads
        /// then feed, one point or an array at a time.
        /// </summary>
        void InitializeGraph( CurveAbscisseType abscisseType, CurveOrdinateType ordinateType, double ordinateMinimumRange);
        void AddGraphData(double abscissa, double ordinate);
        void AddGraphData( ResultCurvePoint[] points );
    }
}
