/*
 * Contract for the main menu view. Application tiles are set per line and profile index, or
 * removed together, and flags switch the burette and KF tiles.
 */
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;

namespace ElriLix.Geneva.Toutatis.WinCE.Views {
    public interface IMainView : IView{
        void SetApplicationControlItem(bool firstLine, NavigationProfile profile, int profileIndex, string text);
        void SetBuretteActivationControlItem(bool isEnable);
        void RemoveAllApplicationControlNavigations();
        bool KfInstrument { set; }
        bool ActivateKFTiles { set; }
    }
}
