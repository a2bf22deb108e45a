/*
 * Shows a screen with an empty title, no title icon and an information message box saying the
 * syringe or syringes are being emptied while the instrument turns off. UpdateButtonsState blanks
 * every button, so this screen offers no navigation of its own.
 */
#region Using Directives

using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Common.Data;

using ElriLix.Geneva.WinCE.Tools;
using System.IO.IsolatedStorage;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
#endregion
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
   public class EmptyingSyringesPresenter : Presenter<ILaunchView>
   {
      #region Constructor
      public EmptyingSyringesPresenter(ILaunchView view, Business.Processes.ToutatisInstrument instrument)
         : base(view, instrument)
      {

      }
      #endregion

      #region Protected Methods

      protected override void InitializePresentation()
      {
         View.Text = string.Empty;
         View.SetTitleIcon(TitleIcon.None);
         View.Message = string.Empty;
         string message;
         // A count of exactly 1 selects the singular emptying message. Any other count, including
         // 0, selects the plural one.
         if (Instrument.Burette.SyringesCount == 1)
         {
            // The turn-off text goes on its own line, followed by the emptying message and the
            // wait prompt joined by ". ".
            message = Properties.Resources.TurnOffButtonMessage + "\r\n" + Properties.Resources.TurnOffEmptyingSyringeMessage + ". " + Properties.Resources.PleaseWait;
         }
         else
         {
            message = Properties.Resources.TurnOffButtonMessage + "\r\n" + Properties.Resources.TurnOffEmptyingSyringesMessage + ". " + Properties.Resources.PleaseWait;
         }
         View.ShowUserMessageBox(message, UserMessageBoxType.Information, null);
      }

      protected override void UpdateButtonsState()
      {
         View.SetButtonsState(ButtonState.Blank, ButtonState.Blank, ButtonState.Blank);
      }
      #endregion
   }
}
