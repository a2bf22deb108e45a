/*
 * Contract for a running action screen. Result boxes are created, updated or deleted by integer
 * identifier, either as main and secondary text or as a time span. The view also has three extra
 * information lines, a stirring speed and visibility flags.
 */
using System;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IRunActionView : IRunMethodBaseView
    {
        string ProgressMessage { set; }

        void CreateBoxItem(int identifier, string main, string secondary);
        void CreateBoxItem(int identifier, TimeSpan time);
        void UpdateBoxItem(int identifier, string main, string secondary);
        void UpdateBoxItem(int identifier, TimeSpan time);
        void DeleteBoxItems();

        string AdditionalInformationLine1 { set; }
        string AdditionalInformationLine2 { set; }
        string AdditionalInformationLine3 { set; }

        int StirringSpeedPercent { set; }

        bool ResultBoxVisible { set; }
        bool AdditionalInformationVisible { set; }
        bool StirringVisible { set; }
    }
}
