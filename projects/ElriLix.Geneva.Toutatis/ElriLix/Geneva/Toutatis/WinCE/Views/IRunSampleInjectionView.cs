/*
 * Sample injection screen whose drift, times, temperature and amount are all set as strings.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public interface IRunSampleInjectionView : IView {
        string CellDrift { set; }
        string RemainingTime { set; }
        string ElapsedTime { set; }
        string Temperature { set; }
        string Amount { set; }
    }
}
