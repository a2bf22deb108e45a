// The burette messages go through the one Messenger and the form tests share the one UI: no parallel runs.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Hardware.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Hardware;
    using ElriLix.Geneva.WinCE.Tools;
    using Xunit;

    /// <summary>
    /// The burette over the fake stepper motor and fake electrovalve drivers, as the instrument
    /// program binds them off the device.
    /// </summary>
    public class BuretteTests
    {
        /// <summary>
        /// Collects every valve that CreateBurette builds, in syringe order, so _valves[0] belongs
        /// to syringe one and _valves[1] to syringe two.
        /// </summary>
        private readonly List<Electrovalve> _valves = new List<Electrovalve>();
        /// <summary>
        /// Set by OperationCompleted. Each successful WaitOne in Complete consumes one signal, so
        /// each completed operation satisfies exactly one wait.
        /// </summary>
        private readonly AutoResetEvent _completed = new AutoResetEvent(false);
        /// <summary>
        /// Holds every BuretteMessage operation received since CreateBurette. It is locked both
        /// where the Messenger handler adds to it and where the tests read it.
        /// </summary>
        private readonly List<BuretteMessageOperation> _messages = new List<BuretteMessageOperation>();

        /// <summary>
        /// Builds a burette over the fake stepper motor, with the given number of syringes. It also
        /// hooks the completion event and registers this test instance with the Messenger for
        /// burette messages.
        /// </summary>
        private Burette CreateBurette(int syringes)
        {
            var logger = new NullLogger();
            var list = new List<Syringe>();
            for (int i = 0; i < syringes; i++)
            {
                // Each syringe gets its own valve over its own fake driver, so the tests can check
                // one valve position apart from the other.
                var valve = new Electrovalve(new FakeElectrovalveDriver(), logger);
                _valves.Add(valve);
                list.Add(new Syringe(new SyringeParameters { Volume = 10, FillingFlowRate = 30, EmptyingFlowRate = 30, DeliveringFlowRate = 30, OffsetStroke = 2.5, Stroke = 60 }, valve));
            }

            // The motor's StepsPerMm and the syringes' 60 Stroke match those the form tests use.
            var burette = new Burette(logger, new BuretteParameters { StepsPerMm = 42666.666666666664d }, new ReadOnlyCollection<Syringe>(list), new FakeStepperMotoSt6470());
            burette.OperationCompleted += (s, e) => _completed.Set();
            // Registered with this test instance as recipient, so the handler collects messages
            // from any burette that sends them.
            Messenger.Default.Register<BuretteMessage>(this, m => { lock (_messages) _messages.Add(m.Operation); });
            return burette;
        }

        /// <summary>
        /// The operation's call has already run by the time this is called; started is its return
        /// value. The method then waits up to 10 s for OperationCompleted and requires the burette
        /// to be back in Idle.
        /// </summary>
        private void Complete(Burette burette, bool started)
        {
            Assert.True(started);
            Assert.True(_completed.WaitOne(10000), "operation did not complete");
            Assert.Equal(BuretteState.Idle, burette.State);
        }

        /// <summary>
        /// Reads the delivered volume of one syringe and fails the test if the burette refuses to
        /// report it.
        /// </summary>
        private static double Delivered(Burette burette, SyringeId syringe)
        {
            var volume = new TimeStampedVolume();
            Assert.True(burette.GetTimeStampedDeliveredVolume(syringe, volume));
            return volume.Volume;
        }

        [Fact]
        public void FillDeliverDoseAndPurge()
        {
            var burette = CreateBurette(1);
            // Before any fill the burette refuses a delivery and returns false rather than
            // throwing.
            Assert.False(burette.Deliver(SyringeId.One, 1), "no deliver before a fill");

            // After the first fill the delivered count starts from 0 and FirstFillWellPerfomed is
            // set.
            Complete(burette, burette.Fill());
            Assert.True(burette.FirstFillWellPerfomed);
            Assert.Equal(0, Delivered(burette, SyringeId.One), 6);

            Complete(burette, burette.Deliver(SyringeId.One, 2.5));
            Assert.Equal(2.5, Delivered(burette, SyringeId.One), 6);
            // After a delivery the valve is left turned to the beaker.
            Assert.Equal(ElectrovalvePosition.ToBeaker, _valves[0].Position);
            // After 2.5 mL from the 10 mL syringe, 7.5 mL remain, so a delivery of 8 mL is
            // refused.
            Assert.False(burette.Deliver(SyringeId.One, 8), "more than the syringe still holds");

            // A dose does not end by itself: the burette stays in DoseInProgress until
            // StopOperation, and Complete then waits for the stop's completion.
            Assert.True(burette.Dose(SyringeId.One, 5));
            Assert.Equal(BuretteState.DoseInProgress, burette.State);
            Complete(burette, burette.StopOperation());

            // Purging brings the delivered volume back to 0 and turns the valve back to the
            // bottle.
            Complete(burette, burette.PurgeAll());
            Assert.Equal(0, Delivered(burette, SyringeId.One), 6);
            Assert.Equal(ElectrovalvePosition.ToBottle, _valves[0].Position);

            var expected = new[] { BuretteMessageOperation.FillStarted, BuretteMessageOperation.FillFinished, BuretteMessageOperation.DeliverStarted, BuretteMessageOperation.DeliverFinished, BuretteMessageOperation.DoseStarted, BuretteMessageOperation.DoseCanceled, BuretteMessageOperation.PurgeStarted, BuretteMessageOperation.PurgeFinished };
            lock (_messages)
            {
                // Both sequences are sorted by enum value first, so only which messages came
                // counts, not the order in which they arrived.
                Assert.Equal(expected.OrderBy(m => m), _messages.OrderBy(m => m));
            }
        }

        [Fact]
        public void AStopAskedAsTheDeliveryEndsByItselfDoesNotEndTheNextFill()
        {
            var burette = CreateBurette(1);
            Complete(burette, burette.Fill());
            // A stop asked (as a titration's end asks it) just as the delivery's motion completes by itself, the motor already stopped.
            Action<BuretteMessage> stop = m => { if (m.Operation == BuretteMessageOperation.DeliverFinished) burette.StopOperation(); };
            // Registered under the burette as recipient so that the Unregister below removes just
            // this handler, not the test's collector.
            Messenger.Default.Register(burette, stop);
            Complete(burette, burette.Deliver(SyringeId.One, 1));
            Messenger.Default.Unregister(burette, stop);
            Thread.Sleep(100); // the stop's own end on the stopped motor

            // The fill must run to its own end even though the earlier stop is still being
            // handled; the last message must be FillFinished, not a cancel.
            Complete(burette, burette.Fill());
            Assert.Equal(0, Delivered(burette, SyringeId.One), 6);
            lock (_messages)
            {
                Assert.Equal(BuretteMessageOperation.FillFinished, _messages.Last());
            }
        }

        [Fact]
        public void DoseDeliversAtItsFlowRateUntilStopped()
        {
            var burette = CreateBurette(1);
            Complete(burette, burette.Fill());
            var watch = Stopwatch.StartNew();
            // The dose is started, then stopped by hand after about a second.
            Assert.True(burette.Dose(SyringeId.One, 6));
            Thread.Sleep(1000);
            Complete(burette, burette.StopOperation());
            double delivered = Delivered(burette, SyringeId.One);
            // The upper bound is 6 times the elapsed minutes. For example, 1.1 s elapsed gives 6 ×
            // 0.0183 ≈ 0.11, so at most about 0.11 mL may have been delivered.
            Assert.InRange(delivered, 0.09, 6 * watch.Elapsed.TotalMinutes);
            Thread.Sleep(100);
            // Read again 100 ms after the stop: the volume must not grow once the motor has
            // stopped.
            Assert.Equal(delivered, Delivered(burette, SyringeId.One));
        }

        [Fact]
        public void SecondSyringeDeliversThroughItsOwnValveAndHoldsTheBurette()
        {
            var burette = CreateBurette(2);
            // InstalledSyringes lists the syringes in construction order.
            Assert.Equal(new[] { SyringeId.One, SyringeId.Two }, burette.InstalledSyringes.ToArray());
            Complete(burette, burette.Fill());

            Complete(burette, burette.Deliver(SyringeId.Two, 1));
            // Only syringe two's valve turns to the beaker; syringe one's valve stays on the
            // bottle.
            Assert.Equal(ElectrovalvePosition.ToBottle, _valves[0].Position);
            Assert.Equal(ElectrovalvePosition.ToBeaker, _valves[1].Position);
            Assert.Equal(1, Delivered(burette, SyringeId.Two), 6);

            // While syringe two holds delivered volume, syringe one is refused both for delivery
            // and for reading its volume.
            Assert.False(burette.Deliver(SyringeId.One, 1), "the other syringe is in use");
            Assert.False(burette.GetTimeStampedDeliveredVolume(SyringeId.One, new TimeStampedVolume()));
        }

        [Fact]
        public void SingleSyringeBuretteRejectsSyringeTwo()
        {
            var burette = CreateBurette(1);
            // A syringe that is not installed is rejected with an exception, not with a false
            // return.
            Assert.Throws<ArgumentOutOfRangeException>(() => burette.Deliver(SyringeId.Two, 1));
            // Setting parameters for an absent second syringe throws a DataException.
            Assert.Throws<System.Data.DataException>(() => burette.SyringeTwoParameters = new SyringeParameters());
        }
    }
}
