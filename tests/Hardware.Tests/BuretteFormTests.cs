/*
 * Drives the BuretteForm as a user would: it looks up controls by name, sets their text, clicks
 * buttons with PerformClick, and then polls label and button texts until they show the expected
 * values. WaitFor runs the form's pending window messages between checks and fails the test after
 * 20 seconds, because the form only updates its labels through its message loop. The first test
 * fills the burette, delivers 2.5 mL, then starts and stops endurance cycles with a one-second
 * delay. The second test starts cycles with no delay and waits until two cycles have been counted.
 */
namespace Hardware.Tests
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows.Forms;
    using BuretteTest;
    using ElriLix.Geneva.Common.Data;
    using Xunit;

    /// <summary>
    /// The BuretteTest program's burette form, clicked as a user would, over the real burette.
    /// </summary>
    public class BuretteFormTests
    {
        [Fact]
        public void FillDeliverAndEnduranceCycle()
        {
            var syringe = new SyringeParameters { Volume = 10, FillingFlowRate = 30, EmptyingFlowRate = 30, DeliveringFlowRate = 30, OffsetStroke = 2.5, Stroke = 60 };
            // The one parameters object is passed twice, so the form is built with two identical
            // syringes.
            var form = new BuretteForm(new BuretteParameters { StepsPerMm = 42666.666666666664d }, new ReadOnlyCollection<SyringeParameters>(new[] { syringe, syringe }));
            // Find searches nested child controls too; the [0] index throws if no control has that
            // name.
            Func<string, Control> control = name => form.Controls.Find(name, true)[0];
            Action<string> click = name => ((Button)control(name)).PerformClick();
            form.Show();

            click("btnFill");
            // The label is matched on its start only, so whatever the form shows after the volume
            // is ignored.
            WaitFor(() => control("lblDeliveredVolume").Text.StartsWith("0.000000mL"));

            control("volumeToDeliver").Text = "2.5";
            click("btnDeliver");
            // Both conditions are needed: the volume can read 2.5 mL before the status has gone
            // back to Idle.
            WaitFor(() => control("lblDeliveredVolume").Text.StartsWith("2.500000mL") && control("lblBuretteStatus").Text == "Idle");
            Assert.False(control("errStatus").Visible);

            control("cycleDelay").Text = "1";
            click("btnStartStopCycles");
            // The button text carries the count of finished cycles, so this waits for the first
            // cycle to complete.
            WaitFor(() => control("btnStartStopCycles").Text == "Stop cycles (1 cycles)");
            click("btnStartStopCycles");
            // The text is checked straight after the click with no wait, so the stop must relabel
            // the button synchronously.
            Assert.Equal("Start cycles", control("btnStartStopCycles").Text);
            form.Close();
        }

        [Fact]
        public void EnduranceCyclesWithoutDelayGoOn()
        {
            var syringe = new SyringeParameters { Volume = 10, FillingFlowRate = 30, EmptyingFlowRate = 30, DeliveringFlowRate = 30, OffsetStroke = 2.5, Stroke = 60 };
            var form = new BuretteForm(new BuretteParameters { StepsPerMm = 42666.666666666664d }, new ReadOnlyCollection<SyringeParameters>(new[] { syringe }));
            Func<string, Control> control = name => form.Controls.Find(name, true)[0];
            form.Show();

            control("cycleDelay").Text = "0";
            ((Button)control("btnStartStopCycles")).PerformClick();
            WaitFor(() => control("btnStartStopCycles").Text == "Stop cycles (2 cycles)");
            ((Button)control("btnStartStopCycles")).PerformClick();
            form.Close();
        }

        private static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                // The time check comes before each pump of messages, so a condition that never
                // holds fails after about 20 s rather than hanging.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "the form did not get there");
                // Lets the form handle its queued messages and timer ticks on this thread, which
                // is where its labels get updated.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
