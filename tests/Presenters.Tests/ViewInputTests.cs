/*
 * Drives the views the way the device does, through a program object that taps tiles, presses keys
 * and pumps the message loop, then checks what the presenters end up with. Several tests reach
 * private parts of the views by reflection, the tile fields and the waiting box, because their
 * screens expose only their interfaces. Tests that need results bind the SQL-backed results
 * repository through `WithTheDatabase`, which first resets the database file. Worker-thread calls
 * go through `OnWorkerThread`, which joins the thread before pumping, so every assertion runs on
 * the test's own UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using Ninject;
using Xunit;
using ButtonState = ElriLix.Geneva.Toutatis.WinCE.ButtonState;
using View = ElriLix.Geneva.Toutatis.WinCE.Views.View;

namespace Presenters.Tests
{
    /// <summary>
    /// What the user's taps and keys reach through the views' base (View, the graphic library's tiles): taps on tiles, the waiting
    /// message that presenters show from their worker threads, the answers of the message boxes, the arrow keys.
    /// </summary>
    public class ViewInputTests
    {
        /// <summary>
        /// `NonPublic | Instance` also finds protected members, which lets `TapAsAMouse` reach
        /// `OnMouseDown` and `OnMouseUp`.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void ATapOnATileOpensItsScreen()
        {
            using (var program = new InstrumentProgram())
            {
                // Unlike `program.Tap`, this goes through the tile's mouse handlers, so it tests
                // the path that a real tap takes.
                TapAsAMouse(program, "tileSettings");
                Assert.IsType<SettingsPresenter>(program.Current);
            }
        }

        [Fact]
        public void AWaitingMessageFromAWorkerThreadIsShownHiddenAndGivesTheKeyboardBack()
        {
            using (var program = new InstrumentProgram())
            {
                var view = (View)program.View;
                OnWorkerThread(() => view.ShowWaitingMessageBoxWithoutTimeout("Reading the stick"));
                // The box is read from the view's private field; `InvokeRequired` being false
                // shows it was created on the UI thread even though a worker asked for it.
                var box = (Form)typeof(View).GetField("_waitingMessageView", Private).GetValue(view);
                Assert.False(box.InvokeRequired);
                Assert.True(box.Visible);

                OnWorkerThread(view.HideWaitingMessageBox);
                // Hiding may finish only once queued UI messages run, so the test pumps until the
                // box is gone before checking that focus is back on the view.
                InstrumentProgram.PumpUntil(() => !box.Visible);
                Assert.False(box.Visible);
                Assert.True(view.ContainsFocus);
            }
        }

        [Fact]
        public void RestoreDefaultsRestoresOnTheBoxAnswer()
        {
            using (var program = new InstrumentProgram())
            {
                var settings = program.Kernel.Get<ISystemSettingsProvider>();
                // Set to 6:30 so that the restored default of 23:59 is a visible change.
                settings.CurrentSettings.AutoShutoffTimeTicks = new TimeSpan(6, 30, 0).Ticks;
                settings.Save();
                program.Tap("tileSettings");
                program.Tap("tileRestoreDefaults");

                program.Press(Keys.F3);
                // Waits until the blocking message box is up, the point at which the test expects
                // the defaults to be saved.
                InstrumentProgram.PumpUntil(() => program.View.IsBlockingMessageBoxDisplayed);

                // Reloaded from its store, so only a saved restore passes.
                settings.Load();
                Assert.Equal(new TimeSpan(23, 59, 0).Ticks, settings.CurrentSettings.AutoShutoffTimeTicks);
            }
        }

        [Fact]
        public void AMaintenanceTaskResetOnTheBoxAnswerIsSavedWhenTheLeftKeyGoesBack()
        {
            using (var program = new InstrumentProgram())
            {
                // One second of slack, so a reset stamped within the test's first second still
                // compares as later or equal.
                DateTime start = DateTime.Now.AddSeconds(-1);
                var schedule = program.Kernel.Get<IMaintenanceScheduleProvider>();
                schedule.Load();
                program.Tap("tileMaintenance");
                program.Tap("tileMaintenanceSummary");

                // The first F3 acts on the summary, the second answers the box, and F1 goes back;
                // the schedule is then reloaded so only a saved reset passes.
                program.Press(Keys.F3);
                program.Press(Keys.F3);
                program.Press(Keys.F1);

                Assert.IsType<MaintenancePresenter>(program.Current);
                schedule.Load();
                Assert.Contains(schedule.CurrentMaintenanceSchedule.MaintenanceBuretteGroups[0].MaintenanceTasks, task => task.Periodicity.Date >= start);
            }
        }

        [Fact]
        public void EachMessageBoxAnswersWhatItsPresentersRead()
        {
            using (var program = new InstrumentProgram())
            {
                var view = program.View;
                var answers = new List<ButtonState>();
                // Restore defaults, purge end, maintenance task reset, data log deletion, licence key warning.
                foreach (UserMessageBoxType type in new[] { UserMessageBoxType.ConfirmApply, UserMessageBoxType.Info, UserMessageBoxType.YesNo, UserMessageBoxType.Warning })
                {
                    // F3 answers each box as soon as it is shown, and the callback collects the
                    // answers in order.
                    view.ShowUserMessageBox("?", type, answers.Add, false);
                    program.Press(Keys.F3);
                }

                Assert.Equal(new List<ButtonState> { ButtonState.Yes, ButtonState.Back, ButtonState.DialogBoxYes, ButtonState.Ok }, answers);
                Assert.Equal(ButtonState.EnterKey, answers[2]);
            }
        }

        [Fact]
        public void TheDataLogFilterChosenWithTheArrowsIsApplied()
        {
            using (var program = WithTheDatabase())
            {
                program.Tap("tileDataLog");
                program.Press(Keys.F3);
                var filterView = (IDataLogFilterView)program.View;
                ResultType shown = filterView.ResultType;

                // The right arrow must change the filter on the screen and in the repository's
                // filter together.
                program.Press(Keys.Right);

                Assert.NotEqual(shown, filterView.ResultType);
                Assert.Equal(filterView.ResultType, program.Kernel.Get<IResultsRepository>().Filter.ResultType);
            }
        }

        [Fact]
        public void TheDataLogIsPrintedOnTheZeroKey()
        {
            string printer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterOutput.txt");
            // Deleted first, so only this test's printout can contain the sample name.
            File.Delete(printer);
            using (var program = WithTheDatabase())
            {
                program.SaveSampleResult("Vinegar", 4.2);
                program.Tap("tileDataLog");
                program.Press(Keys.F3);
                program.Press(Keys.F3);

                // The table of results, once they are read.
                Assert.True(InstrumentProgram.PumpUntil(() =>
                {
                    program.Press(Keys.D0);
                    return File.Exists(printer) && File.ReadAllText(printer).Contains("Vinegar");
                }));
            }
        }

        [Fact]
        public void TheDownKeyPagesTheInformationScreen()
        {
            using (var program = WithTheDatabase())
            {
                program.SaveSampleResult("Vinegar", 4.2, 5);
                program.Tap("tileDataLog");
                program.Press(Keys.F3);
                program.Press(Keys.F3);
                // F3 is pressed until the information screen opens, since it appears only after
                // the results load.
                Assert.True(InstrumentProgram.PumpUntil(() =>
                {
                    program.Press(Keys.F3);
                    return program.View is IInformationView;
                }));
                var text = (RichTextBox)((Control)program.Field("scrollablePanel")).Controls[0];
                Assert.True(((IInformationView)program.View).IsScrollable);
                // The line under the client area's bottom-left pixel is the last one visible.
                Func<int> lastVisibleLine = () => text.GetLineFromCharIndex(text.GetCharIndexFromPosition(new Point(1, text.ClientSize.Height - 1)));
                int lastLine = text.GetLineFromCharIndex(text.TextLength);
                // At least three lines are hidden, so the text really scrolls.
                Assert.True(lastVisibleLine() < lastLine - 2);

                // Less than two pages: the next page ends the text.
                program.Press(Keys.Down);

                Assert.Equal(lastLine, lastVisibleLine());
            }
        }

        [Fact]
        public void TheDownKeyMovesTheApplicationEditorsSelection()
        {
            using (var program = LayoutTests.StartWith(LayoutTests.Application("Acidity")))
            {
                program.Tap("tileSettings");
                program.Tap("tileApplications");
                program.Press(Keys.F3);
                var editor = (IApplicationEditorView)program.View;
                string description = editor.Description;

                program.Press(Keys.Down);

                Assert.NotEqual(description, editor.Description);
            }
        }

        /// <summary>The program with the database repositories of the instrument, as Program binds them on the device.</summary>
        internal static InstrumentProgram WithTheDatabase()
        {
            // Reset before the kernel is built, so the repositories open a fresh database.
            InstrumentProgram.NewDatabase();
            // One singleton cache over the SQL access, so every resolve of `IResultsRepository`
            // shares the same filter and data.
            return new InstrumentProgram(kernel => kernel.Rebind<IResultsRepository>().To<ResultsCacheAccess>()
                .InSingletonScope().WithConstructorArgument("repository", kernel.Get<ResultsSqlDataAccess>()));
        }

        /// <summary>Taps the middle of a tile as the mouse does: pressed and released on the element host inside it.</summary>
        private static void TapAsAMouse(InstrumentProgram program, string tileField)
        {
            var tile = (Control)program.View.GetType().GetField(tileField, Private).GetValue(program.View);
            // The press and release go to the tile's first child control, at its centre.
            Control host = tile.Controls[0];
            var args = new MouseEventArgs(MouseButtons.Left, 1, host.Width / 2, host.Height / 2, 0);
            typeof(Control).GetMethod("OnMouseDown", Private).Invoke(host, new object[] { args });
            typeof(Control).GetMethod("OnMouseUp", Private).Invoke(host, new object[] { args });
            // Runs the messages the tap posted, so the new screen is current when the call
            // returns.
            InstrumentProgram.Pump();
        }

        private static void OnWorkerThread(Action action)
        {
            // `Join` blocks until the worker ends, then `Pump` runs the UI work it left queued.
            var thread = new Thread(() => action());
            thread.Start();
            thread.Join();
            InstrumentProgram.Pump();
        }
    }
}
