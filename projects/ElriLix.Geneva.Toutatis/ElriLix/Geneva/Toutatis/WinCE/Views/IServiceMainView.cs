/*
 * Service screen with an action details text and a call that launches the inspection test.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IServiceMainView : IView
    {
        string ActionDetails { set; }
        void LaunchInspectionTest();
    }
}
