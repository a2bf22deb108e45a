/*
 * Manual test bench for a burette: it builds one syringe per parameter set, each with an
 * electrovalve, and a stepper motor. Both use real drivers on a WinCE device and fakes elsewhere.
 * Buttons call burette operations and show the error label when one is refused. The burette's
 * OperationCompleted event moves two state machines forward. The first is an endless fill,
 * empty-to-beaker, wait loop, whose wait is timed by timer2. The second is a volume test that
 * delivers, waits, then refills. timer1 keeps refreshing the status, cycle count, delay and
 * delivered-volume labels.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
using ElriLix.Geneva.WinCE.Tools;

namespace BuretteTest
{
    public partial class BuretteForm : System.Windows.Forms.Form
    {
        #region Fields
        /// <summary>
        /// Reused on every timer1 tick; the burette fills it in place rather than returning a new
        /// object.
        /// </summary>
        readonly TimeStampedVolume _deliveredVolume = new TimeStampedVolume();
        readonly ElriLix.Geneva.WinCE.Tools.ILogger _logger = new ElriLix.Geneva.WinCE.Tools.BasicLogger();
        readonly ElriLix.Geneva.Common.Services.IBurette _burette;
        readonly ElriLix.Geneva.Common.Data.BuretteParameters _buretteParams;
        readonly ReadOnlyCollection<ElriLix.Geneva.Common.Data.SyringeParameters> _syringeParams;

        /// <summary>
        /// Step1 is a fill, Step2 is emptying syringe one to the beaker, and Step3 is the timed
        /// pause before the next fill.
        /// </summary>
        private enum CycleState
        {
            Step1InProgress, Step2InProgress, Step3InProgress
        }

        bool _cycleStarted;
        int _cycleCount;
        /// <summary>
        /// Only meaningful while _cycleStarted is true; completion events read it to pick the next
        /// step.
        /// </summary>
        CycleState _cycleState;
        /// <summary>
        /// Set when Step3 begins so timer1 can show the seconds elapsed in the pause.
        /// </summary>
        DateTime _step3Start;

        private enum VolumeTestState
        {
            Idle, Step1InProgress, Step2InProgress
        }

        /// <summary>
        /// When no cycle runs, completion events drive this state instead: Step1 is the delivery,
        /// Step2 the refill.
        /// </summary>
        VolumeTestState _volumeTestState;
        #endregion

        #region Constructor
        public BuretteForm(BuretteParameters buretteParams, ReadOnlyCollection<SyringeParameters> syringeParams)
        {
            InitializeComponent();

            _syringeParams = syringeParams;
            _buretteParams = buretteParams;

            ConfigureLogger();

            // Create syringes with electrovlaves
            IList<Syringe> syringes = new List<Syringe>();
            // Off the device the valves and the motor go through the fakes, as in the instrument program.
            IElectrovalveDriver electrovalveDriver = SystemHelper.IsWinCEDevice ? (IElectrovalveDriver)new ElectrovalveDriver() : new FakeElectrovalveDriver();

            // Syringes keep the order of syringeParams, so index 0 is the syringe shown as
            // SyringeId.One.
            foreach (SyringeParameters syringeParam in syringeParams)
            {
                Syringe syringe = new Syringe(syringeParam, new Electrovalve(electrovalveDriver, _logger));
                syringes.Add(syringe);
            }

            // Create burette
            IStepperMotor stepperMotor = SystemHelper.IsWinCEDevice ? (IStepperMotor)new StepperMotorSt6470(new StepperMotorSt6470Driver(_logger)) : new FakeStepperMotoSt6470();
            _burette = new Burette(_logger, buretteParams, new ReadOnlyCollection<Syringe>(syringes), stepperMotor);
            // Every cycle and volume-test step after the first is started from this handler.
            _burette.OperationCompleted += this.ActionCompletedHandler;

            // timer1 refreshes the display from the start; timer2 stays off until CycleStep3 arms
            // it.
            timer1.Enabled = true;
            timer2.Enabled = false;
        }
        #endregion

        void ConfigureLogger()
        {
            _logger.MinimumLoggerSeverity = LoggerSeverity.Trace;

            try
            {
                // If the flash writer or listener can't be created, the logger keeps working
                // without a file listener and the user gets a warning.
                BufferedTraceListener fileListener = new BufferedTraceListener(new ElriLix.Geneva.WinCE.Tools.FlashWriter(ElriLix.Geneva.WinCE.Tools.PathHelper.DevicePath(@"\Traces\Trace")), 10);
                _logger.Listeners.Add(fileListener);
            }
            catch (Exception ex)
            {
                // The type name comes first, e.g. "IOException: <message>".
                string msg = string.Format(CultureInfo.InvariantCulture, "{1}: {0}", ex.Message, ex.GetType().Name);
                MessageBox.Show(msg, "Logger configuration", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        #region Events handling
        void ActionCompletedHandler(object sender, EventArgs args)
        {
            // The worker thread only posts the work back to the UI thread through BeginInvoke, so
            // all state below is read and changed on the UI thread.
            Thread workerThread = new Thread(delegate()
                {
                    // explicitely pause for a short time otherwise this event handler does not have time to run completely
                    lblEvent.BeginInvoke(new Action(delegate()
                        {
                            lblEvent.Visible = true;
                            // The label flash blocks the UI thread for half a second; DoEvents
                            // lets it paint before the sleep.
                            Application.DoEvents();
                            Thread.Sleep(500);
                            lblEvent.Visible = false;

                            if (_cycleStarted)
                            {
                                if (_cycleState == CycleState.Step1InProgress)
                                {
                                    CycleStep2();
                                    // A cycle counts as done when its fill completes, so the count
                                    // grows as each emptying starts.
                                    _cycleCount++;
                                }
                                else if (_cycleState == CycleState.Step2InProgress)
                                {
                                    // Step3 has no completion event of its own; timer2_Tick ends
                                    // it.
                                    CycleStep3();
                                }
                            }
                            else
                            {
                                if (_volumeTestState == VolumeTestState.Step1InProgress)
                                {
                                    // A three second pause on the UI thread between the end of
                                    // delivery and the refill.
                                    Thread.Sleep(3000);
                                    _burette.Fill();
                                    _volumeTestState = VolumeTestState.Step2InProgress;
                                }
                                else if (_volumeTestState == VolumeTestState.Step2InProgress)
                                {
                                    _volumeTestState = VolumeTestState.Idle;
                                }
                            }
                        }));
                });
            workerThread.Start();
        }
        #endregion

        private void BuretteForm_Load(object sender, EventArgs e)
        {
            // Set the window title
            this.Text += string.Format(" V{0}", Assembly.GetExecutingAssembly().GetName().Version.ToString(2));

            lblBuretteParams.Text = string.Format(CultureInfo.InvariantCulture, "Steps/mm={0}", ResolutionHelper.ToString(_buretteParams.StepsPerMm, Resolution.TwoDecimals));
            lblSyringeOneParams.Text = string.Format(CultureInfo.InvariantCulture, "V={0}mL,FFR={1}mLmin,EFR={2}mLmin,DFR={3}mLmin,OS={4}mm,S={5}",
                                                                _syringeParams[0].Volume, _syringeParams[0].FillingFlowRate, _syringeParams[0].EmptyingFlowRate, _syringeParams[0].DeliveringFlowRate, _syringeParams[0].OffsetStroke, _syringeParams[0].Stroke);
            // With one syringe the combo holds a single entry, so SyringeId.Two can't be selected.
            if (_burette.SyringesCount == 1)
            {
                comboSyringe.Items.Add(EnumHelper.GetDescription(SyringeId.One));
                lblSyringeTwoParams.Text = "not installed";
            }
            else if (_burette.SyringesCount == 2)
            {
                lblSyringeTwoParams.Text = string.Format(CultureInfo.InvariantCulture, "V={0}mL,FFR={1}mLmin,EFR={2}mLmin,DFR={3}mLmin,OS={4}mm,S={5}",
                                                                    _syringeParams[1].Volume, _syringeParams[1].FillingFlowRate, _syringeParams[1].EmptyingFlowRate, _syringeParams[1].DeliveringFlowRate, _syringeParams[1].OffsetStroke, _syringeParams[1].Stroke);
                comboSyringe.Items.Add(EnumHelper.GetDescription(SyringeId.One));
                comboSyringe.Items.Add(EnumHelper.GetDescription(SyringeId.Two));
            }
            SelectedSyringe = SyringeId.One;
        }

        SyringeId SelectedSyringe
        {
            // Any index other than 0 maps to syringe two.
            get { return comboSyringe.SelectedIndex == 0 ? SyringeId.One : SyringeId.Two; }
            set { comboSyringe.SelectedIndex = value == SyringeId.One ? 0 : 1; }
        }

        #region Manual commands
        void btnFill_Click(object sender, EventArgs e)
        {
            // Burette calls return true when the operation was accepted; ErrorStatus shows the
            // error label on false.
            this.ErrorStatus = _burette.Fill();
        }

        void btnManualFill_Click(object sender, EventArgs e)
        {
            this.ErrorStatus = _burette.ManualFill();
        }

        void btnDeliver_Click(object sender, EventArgs e)
        {
            double volumeToDeliver;
            try
            {
                // Unparsable text becomes 0.0 and is still passed to the burette. Parsing uses the
                // invariant culture, so the decimal separator is always a dot.
                volumeToDeliver = Double.Parse(this.volumeToDeliver.Text, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                volumeToDeliver = 0.0;
            }
            this.ErrorStatus = _burette.Deliver(SelectedSyringe, volumeToDeliver);
        }

        void btnDose_Click(object sender, EventArgs e)
        {
            double flowRateToDose;
            try
            {
                flowRateToDose = Double.Parse(this.flowRateToDose.Text, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                flowRateToDose = 0.0;
            }
            this.ErrorStatus = _burette.Dose(SelectedSyringe, flowRateToDose);
        }

        void btnStop_Click(object sender, EventArgs e)
        {
            if (_cycleStarted)
            {
                // In cycle mode the stop goes through StopCycle and the error label is left as it
                // was.
                StopCycle();
            }
            else
            {
                this.ErrorStatus = _burette.StopOperation();
            }
        }

        void btnPurgeAll_Click(object sender, EventArgs e)
        {
            this.ErrorStatus = _burette.PurgeAll();
        }

        void btnEmptyToBottle_Click(object sender, EventArgs e)
        {
            this.ErrorStatus = _burette.EmptyToBottle();
        }

        void btnPurgeOne_Click(object sender, EventArgs e)
        {
            this.ErrorStatus = _burette.PurgeOne(SelectedSyringe);
        }

        void btnEmptyToBeaker_Click(object sender, EventArgs e)
        {
            this.ErrorStatus = _burette.EmptyToBeaker(SelectedSyringe);
        }
        #endregion

        bool ErrorStatus
        {
            set
            {
                // Write-only: true hides the error label, false shows it.
                this.errStatus.Visible = !value;
            }
        }

        void BuretteForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            timer1.Enabled = false;
            // Timers are stopped before the logger is closed so no tick runs against a closed
            // logger.
            timer1.Dispose();

            timer2.Enabled = false;
            timer2.Dispose();

            // Processes pending posted messages, such as a flash queued by ActionCompletedHandler,
            // before unsubscribing.
            Application.DoEvents();

            _burette.OperationCompleted -= this.ActionCompletedHandler;

            _logger.Close();
        }

        void timer1_Tick(object sender, EventArgs e)
        {
            lblBuretteStatus.Invoke(new Action(delegate()
            {
                lblBuretteStatus.Text = _burette.State.ToString();

                if (_cycleStarted)
                {
                    btnStartStopCycles.Text = string.Format("Stop cycles ({0} cycles)", _cycleCount);
                }

                if (_cycleStarted && _cycleState == CycleState.Step3InProgress)
                {
                    // Elapsed pause rounded to whole seconds, e.g. 2.6 s is shown as "3 s".
                    lblCycleDelayProgress.Text = Math.Round((DateTime.Now-_step3Start).TotalSeconds, 0).ToString(CultureInfo.CurrentCulture) + " s";
                }
                else
                {
                    lblCycleDelayProgress.Text = string.Empty;
                }

                // When the burette gives no time-stamped volume for the selected syringe, "NA" is
                // shown.
                if (_burette.GetTimeStampedDeliveredVolume(SelectedSyringe, _deliveredVolume))
                {
                    lblDeliveredVolume.Text = _deliveredVolume.ToString();
                }
                else
                {
                    lblDeliveredVolume.Text = "NA";
                }
            }));
        }

        #region Timer2 mangement (Cycles step 3 - Delay after Step2)
        void timer2_Tick(object sender, EventArgs e)
        {
            // After StopCycle, or while another step runs, ticks are ignored and timer2 stays
            // enabled.
            if (!_cycleStarted || _cycleState != CycleState.Step3InProgress)
            {
                return;
            }

            // Disabled first so the loop restarts only once per pause; CycleStep3 re-arms it.
            timer2.Enabled = false;
            CycleStep1();
        }
        #endregion

        #region Cycles management
        void btnStartStopCycles_Click(object sender, EventArgs e)
        {
            if (!_cycleStarted)
            {
                StartCycle();
            }
            else
            {
                StopCycle();
            }
        }

        /// <summary>
        /// The count is reset on each start; the first fill is issued right away, without a pause.
        /// </summary>
        void StartCycle()
        {
            _cycleCount = 0;
            _cycleStarted = true;
            CycleStep1();
        }

        void StopCycle()
        {
            btnStartStopCycles.Text = "Start cycles";
            _burette.StopOperation();
            // Once this is false, later completion events take the volume-test branch of
            // ActionCompletedHandler.
            _cycleStarted = false;
        }

        void CycleStep1()
        {
            _burette.Fill();
            _cycleState = CycleState.Step1InProgress;
        }

        void CycleStep2()
        {
            // Cycles always empty syringe one, whatever syringe is selected.
            _burette.EmptyToBeaker(SyringeId.One);
            _cycleState = CycleState.Step2InProgress;
        }

        void CycleStep3()
        {
            double delay;
            try
            {
                delay = Double.Parse(this.cycleDelay.Text, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                delay = 0.0;
            }
            // The delay is read in seconds and converted to milliseconds, e.g. "2.5" gives 2500.
            // Zero, negative or unparsable text gives the 1 ms floor.
            timer2.Interval = Math.Max(1, (int)(delay*1000));
            timer2.Enabled = true;
            // The timestamp is taken after the timer is armed, so the displayed pause starts with
            // the timer.
            _step3Start = DateTime.Now;
            _cycleState = CycleState.Step3InProgress;
        }

        void btnVolumeTest_Click(object sender, EventArgs e)
        {
            double volumeToDeliver;
            try
            {
                volumeToDeliver = Double.Parse(this.volumeTestToDeliver.Text, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                volumeToDeliver = 0.0;
            }

            bool delivered = _burette.Deliver(SelectedSyringe, volumeToDeliver);
            this.ErrorStatus = delivered;
            if (delivered)
            {
                // The test is armed only when the delivery was accepted; its completion event then
                // triggers the refill.
                _volumeTestState = VolumeTestState.Step1InProgress;
            }
        }
        #endregion
    }
}
