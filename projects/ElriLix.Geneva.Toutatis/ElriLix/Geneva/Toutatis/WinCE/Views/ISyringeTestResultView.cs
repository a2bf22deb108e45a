/*
 * Syringe test result contract. Results are added with alarm text and a status colour, summary
 * fields are set as strings, and the view raises LoadResultGrid.
 */
using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ISyringeTestResultView : IView
    {
        void AddResult(string value, string alarmText, StatusIndicator colorIndicator);
        string Temperature { set; }
        string SyringeType { set; }
        string Result { set; }
        string TestedVolumes { set; }
        void Terminate();
        string User { set; }
        string SyringeVolume { set; }
        void MainInformation( string firstInfo, string secondaryInfo, StatusIndicator status );
        event EventHandler<EventArgs> LoadResultGrid;
    }
}
