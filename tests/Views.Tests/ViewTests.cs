/*
 * Drives real views through their private members to check the shared View behaviour and a few
 * screens. Press calls the protected Form.ProcessCmdKey by reflection with an empty Message, as if
 * a key had been pressed, and Field reads a private instance field by name. The tests cover soft
 * keys while a blocking message box waits, tile selection by arrows and taps, the full first
 * application line of a KF main menu, elapsed-time labels past one hour, and AM/PM hour choices in
 * a culture that writes the designator first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Xunit;
using ButtonState = ElriLix.Geneva.Toutatis.WinCE.ButtonState;

namespace Views.Tests
{
    /// <summary>
    /// The base of every screen (View), through real views: the soft keys, the message box that waits for an answer,
    /// and the tiles chosen by the arrow keys or a tap.
    /// </summary>
    public class ViewTests
    {
        [Fact]
        public void MessageBoxTakesTheSoftKeysUntilAnswered()
        {
            using (var view = new PurgeView(new BasicLogger(), null))
            {
                var raised = new List<ButtonState>();
                view.ButtonSelected += (sender, args) => raised.Add(args.ButtonState);
                view.SetButtonsState(ButtonState.Back, ButtonState.None, ButtonState.Select);
                var answers = new List<ButtonState>();
                // Each answer is added to the list through the callback, so the list shows how
                // often and with which value the box was answered.
                view.ShowUserMessageBox("Delete the results?", UserMessageBoxType.YesNo, answers.Add, false);

                // F2 is pressed while the box waits; the box must stay shown, and the final checks
                // show it neither answered the box nor raised ButtonSelected.
                Press(view, Keys.F2);
                Assert.True(view.IsBlockingMessageBoxDisplayed);
                Press(view, Keys.F1);

                Assert.Equal("No", string.Join(",", answers));
                Assert.False(view.IsBlockingMessageBoxDisplayed);
                // Once the box is gone, F3 reaches the view again; raised holds only "Select", so
                // neither key pressed during the box leaked through.
                Press(view, Keys.F3);
                Assert.Equal("Select", string.Join(",", raised));
            }
        }

        [Fact]
        public void ArrowsAndTapsChooseTilesOnTheGrid()
        {
            using (var view = new MaintenanceView(new BasicLogger(), null))
            {
                var profiles = new List<NavigationProfile>();
                var raised = new List<ButtonState>();
                view.ControlItemSelected += (sender, args) => profiles.Add(args.Profile);
                view.ButtonSelected += (sender, args) => raised.Add(args.ButtonState);
                // Navigation is defined before Show, so the arrow keys below have a grid to move
                // on.
                view.DefineControlNavigation();
                view.SetButtonsState(ButtonState.Back, ButtonState.None, ButtonState.Select);
                view.Show();
                Application.DoEvents();

                Press(view, Keys.Right);
                Press(view, Keys.Down);
                Control tile = Field(view, "tileReagentReplacement");
                // Control.OnClick is protected, so it is invoked by reflection to act like a tap
                // on the tile.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tile, new object[] { System.EventArgs.Empty });

                // Four profiles come from two arrows and one tap; the last, ReagentReplacement, is
                // the tapped tile's.
                Assert.Equal("BuretteActivationMenu,PumpActivationMenu,PumpManagement,ReagentReplacement", string.Join(",", profiles));
                Assert.Equal("Select", string.Join(",", raised));
                // The tile must lie below y 39 and above y 441, between header and footer as the
                // message says.
                Assert.True(tile.Top > 39 && tile.Bottom < 441 && tile.Height > 0, "tile inside the screen between header and footer: " + tile.Bounds);
                view.Close();
            }
        }

        [Fact]
        public void ArrowsStayUsableOnceTheSelectedApplicationTileIsGone()
        {
            using (var view = new MainView(new BasicLogger(), null))
            {
                var profiles = new List<NavigationProfile>();
                view.ControlItemSelected += (sender, args) => profiles.Add(args.Profile);
                view.DefineControlNavigation();
                view.SetApplicationControlItem(true, NavigationProfile.SampleBatchLaunch, 0, "A");
                view.SetApplicationControlItem(true, NavigationProfile.SampleBatchLaunch, 1, "B");
                view.Show();
                Application.DoEvents();
                // Up raises DataLogMenu and Right then raises the first SampleBatchLaunch in the
                // expected list.
                Press(view, Keys.Up);
                Press(view, Keys.Right);

                // The applications are loaded again, one fewer: the selected tile of "B" leaves the grid.
                view.RemoveAllApplicationControlNavigations();
                view.SetApplicationControlItem(true, NavigationProfile.SampleBatchLaunch, 0, "A");
                // Left still raises a profile after the selected tile was removed, giving the
                // third entry.
                Press(view, Keys.Left);

                Assert.Equal("DataLogMenu,SampleBatchLaunch,SampleBatchLaunch", string.Join(",", profiles));
                view.Close();
            }
        }

        [Fact]
        public void KFMainMenuRefusesASecondSyringeApplicationOnceItsLineIsFull()
        {
            using (var view = new MainView(new BasicLogger(), null) { KfInstrument = true })
            {
                view.DefineControlNavigation();
                // Indices 0 to 4 fill the five tiles of the first line with "A0" to "A4".
                for (int i = 0; i < 5; i++)
                {
                    view.SetApplicationControlItem(true, NavigationProfile.SampleBatchLaunch, i, "A" + i);
                }

                // A KF instrument shows every application on the first line, which holds five tiles.
                view.SetApplicationControlItem(false, NavigationProfile.SampleBatchLaunch, 10, "B");

                // The refused call must leave the last tile of the line showing "A4".
                Assert.Equal("A4", Field(view, "tileApplication4").Text);
            }
        }

        [Fact]
        public void ElapsedTimesOfAnHourOrMoreKeepTheirHours()
        {
            using (var pump = new ManualPumpActivationView(new BasicLogger(), null))
            using (var live = new LiveMeasureView(new BasicLogger(), null))
            {
                // Ninety minutes show as "90:00", so minutes are not turned into hours here.
                pump.ElapsedTime = TimeSpan.FromMinutes(90);
                // One day, one hour, one minute and two seconds is 25 h 01 min 02 s, shown as
                // "25:01:02" with the day folded into the hours.
                live.ElapsedTime = new TimeSpan(1, 1, 1, 2);

                Assert.Equal("90:00", Field(pump, "labelElapsedTimeValue").Text);
                Assert.Equal("25:01:02", Field(live, "labelTime").Text);
            }
        }

        [Fact]
        public void AutoShutoffListsAmPmHoursWhenTheCultureWritesTheDesignatorFirst()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // ko-KR is used as a culture whose time pattern puts the AM/PM designator first; 13:30
            // must then show "01 PM".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ko-KR");
            try
            {
                using (var view = new AutoShutoffView(new BasicLogger(), null) { TimeOfDay = new TimeSpan(13, 30, 0) })
                {
                    Assert.Equal("01 PM", ((ChoiceList)Field(view, "hourUpDown")).Value);
                }
            }
            finally
            {
                // The thread culture is restored in finally, so later tests on this thread run in
                // the culture they started with.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private static Control Field(Form view, string name)
        {
            // GetField returns null for an unknown name, so a misspelt field ends in a
            // NullReferenceException, not a test value.
            return (Control)view.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
        }

        private static void Press(Form view, Keys key)
        {
            MethodInfo processCmdKey = typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
            // A default Message is passed because only the key value is used here; the bool result
            // of ProcessCmdKey is ignored.
            processCmdKey.Invoke(view, new object[] { new Message(), key });
        }
    }
}
