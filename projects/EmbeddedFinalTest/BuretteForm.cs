/*
 * Runs a dosing-accuracy test on a burette as a step machine driven by hardware completion events.
 * Pressing Yes subscribes to the burette, sampler, probes and balance. From then on, each
 * completed burette or sampler operation calls ExecuteNextStep, which chooses the next step in
 * GoToNextStep and starts it in ExecuteStep. Probe and balance events only append to shared lists,
 * and the timer moves the newest entries into _electrodeData and _balanceData, which the weighing
 * steps read. Each weighing appends a weight, temperature and tick in loop order, so
 * ComputeBuretteError can index them by syringe, volume and repeat to build per-syringe results
 * and the overall pass or fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
using ElriLix.Geneva.WinCE.Tools;
using BuretteTestStep = ElriLix.Geneva.Toutatis.WinCE.Business.Processes.BuretteTestStep;

namespace Embedded_FinalTest
{
    /// <summary>
    /// lblTitle, lblText, btnYes and btnNo are not declared here; they are inherited from TestForm
    /// and are restyled and wired in InitializeComponent.
    /// </summary>
    public class BuretteForm : TestForm
    {
        #region Properties

        /// <summary>
        /// Holds the test names, the overall status and one SyringeTestResults per tested syringe.
        /// The status starts as Passed in the Load handler, becomes Canceled on No or Cancel, and
        /// becomes Failed in ComputeBuretteError.
        /// </summary>
        public BuretteTestResults buretteTestResults
        {
            get
            {
                return _buretteTestResults;
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// Coefficients of the air-density formula in ComputeBuretteError; coeffD is added to the
        /// Celsius temperature to give kelvin.
        /// </summary>
        private const double coeffA = 0.348440;
        private const double coeffB = -0.002520;
        private const double coeffC = 0.020582;
        private const double coeffD = 273.15;

        /// <summary>
        /// Limits per syringe size in mL. ComputeBuretteError assigns the same values for 2.5, 5,
        /// 10 and 25 mL syringes.
        /// </summary>
        private const double max_systematic_error_2_5_uL = 15; // in uL
        private const double max_systematic_error_2_5_per = 0.3; // in per
        private const double max_random_error_2_5_uL = 5; // in uL
        private const double max_random_error_2_5_per = 0.1; // in per

        private const double max_systematic_error_5_uL = 15; // in uL
        private const double max_systematic_error_5_per = 0.3; // in per
        private const double max_random_error_5_uL = 5; // in uL
        private const double max_random_error_5_per = 0.1; // in per

        private const double max_systematic_error_10_uL = 20; // in uL
        private const double max_systematic_error_10_per = 0.2; // in per
        private const double max_random_error_10_uL = 7; // in uL
        private const double max_random_error_10_per = 0.07; // in per

        private const double max_systematic_error_25_uL = 50; // in uL
        private const double max_systematic_error_25_per = 0.2; // in per
        private const double max_random_error_25_uL = 17.5; // in uL
        private const double max_random_error_25_per = 0.07; // in per


        /// <summary>
        /// Set by the End step and polled by the timer, so the form closes on the next tick instead
        /// of inside a step or event handler.
        /// </summary>
        private bool _closeForm;
        private System.ComponentModel.IContainer components;
        private Timer timer1;
        private BuretteTestParameters _parameters;
        private Burette _burette;
        private SyringeId _syringe;

        private IMeasureProvider _firstMeasure;
        private IMeasureProvider _secondMeasure;

        private SamplerSerial _sampler;
        private BalanceSerial _balance;

        private Label lblBalance;
        private Label lblElectrode;
        private Button btnCancel;
        private Label lblBurette;

        private BuretteTestResults _buretteTestResults;
        /// <summary>
        /// These hold the repeat number within the current volume and the index of the current
        /// volume in DefinitonDifferentVolume. Each resets to zero when it reaches NumberSameVolume
        /// or NumberDifferentVolume.
        /// </summary>
        private int _counterSameVolume;
        private int _counterDifferentVolume;

        /// <summary>
        /// This is the balance reading treated as zero. After each stable ReadWeight it moves to
        /// the current reading, so each stored weight covers only the water just delivered.
        /// </summary>
        private double _balanceZero;
        /// <summary>
        /// Filled by the event handlers and drained by the timer, which keeps only the first entry
        /// and discards the rest.
        /// </summary>
        private List<BalanceInfo> _balanceInfo;
        private List<ElectrodeInfo> _electrodeInfo;

        private bool _balanceReady;
        private bool _samplerReady;
        private bool _firstProbeReady;
        private bool _secondProbeReady;
        private bool _serviceMode;

        private BalanceInfo _balanceData;
        private ElectrodeInfo _electrodeData;

        /// <summary>
        /// Parallel lists with one entry per ReadWeight, ordered by syringe, then volume, then
        /// repeat. ComputeBuretteError computes its indices from that order.
        /// </summary>
        private List<Double> _measuredWeight;
        private List<Double> _measuredTemperature;
        private List<int> _measuredTick;

        private BuretteTestStep _buretteTestStep;
        /// <summary>
        /// Volume in mL for each Deliver step; _initVolumeToBeDelivered is used only by
        /// DeliverInit.
        /// </summary>
        private double _volumeToBeDelivered;
        private double _initVolumeToBeDelivered;

        #endregion

        #region Methods

        /// <summary>
        /// Fills the burette, picks the probes, connects the balance and sampler, and records which
        /// devices are ready. Each ready flag later decides whether a handler is subscribed and
        /// whether a step uses hardware or a manual fallback. A missing device shows a message,
        /// except that a missing balance or sampler is silent in service mode.
        /// </summary>
        public BuretteForm(BuretteTestParameters parameters, Burette burette, ISmartProbeConnector smartProbes, SamplerSerial sampler, BalanceSerial balance, bool serviceMode)
        {
            InitializeComponent();

            _buretteTestResults = new BuretteTestResults();
            _closeForm = false;
            _balanceInfo = new List<BalanceInfo>();
            _electrodeInfo = new List<ElectrodeInfo>();
            _measuredWeight = new List<double>();
            _measuredTemperature = new List<double>();
            _measuredTick = new List<int>();

            Cursor.Current = Cursors.WaitCursor;

            _balanceReady = false;
            _samplerReady = false;
            _firstProbeReady = false;
            _secondProbeReady = false;
            _balanceZero = 0;
            _syringe = SyringeId.One;

            _parameters = parameters;
            _burette = burette;
            _sampler = sampler;
            _balance = balance;
            _serviceMode = serviceMode;

            // No completion handler is subscribed yet, so this fill does not advance the step
            // machine.
            _burette.Fill();

            // Connect to smart sensors
            if (smartProbes.Count() != 0)
            {
                // With one probe only _firstMeasure is set; with two, both feed the same
                // temperature list. With three or more probes neither branch runs and no probe is
                // marked ready.
                if (smartProbes.Count() == 1)
                {
                    _firstMeasure = smartProbes.ElementAt(0);
                    _firstProbeReady = true;
                }
                else if (smartProbes.Count() == 2)
                {
                    _firstMeasure = smartProbes.ElementAt(0);
                    _secondMeasure = smartProbes.ElementAt(1);
                    _firstProbeReady = true;
                    _secondProbeReady = true;
                }
            }
            else
            {
                InformationForm informationForm = new InformationForm(Properties.Resources.BuretteNoProbe);
                informationForm.ShowDialog();
            }

            // Connect to the balance
            if (!_balance.Connect())
            {
                // When the balance fails to connect, _balanceReady stays false. Later, BalanceTare
                // becomes an operator prompt and every weight is typed in through
                // BalanceValueForm.
                if (!_serviceMode)
                {
                    InformationForm informationForm = new InformationForm(Properties.Resources.BuretteNoUSBConverter);
                    informationForm.ShowDialog();
                }
            }
            else
            {
                _balanceReady = true;
            }

            // Connect to the sampler
            _sampler.Connect();
            // Ensure the initialization
            if (!_sampler.IdentificationSampler())
            {
                // Outside service mode the constructor returns here. In service mode it carries on
                // silently. In both cases _samplerReady stays false, so the sampler steps are
                // skipped later.
                if (!_serviceMode)
                {
                    InformationForm informationForm = new InformationForm(Properties.Resources.BuretteNoSampler);
                    informationForm.ShowDialog();
                    return;
                }
            }
            else
            {
                _samplerReady = true;
                // The sampler's OperationCompleted is not subscribed yet, so this move to the top
                // does not advance the sequence.
                _sampler.SetTravel(_parameters.TravelSamplerInStep);
                _sampler.MoveToTop();
            }
        }

        /// <summary>
        /// Starts the display timer and sets the overall status to Passed; only a cancel or a
        /// failed comparison changes it. Without a first probe only Cancel is shown, since the
        /// weighing steps read _electrodeData for every stored temperature.
        /// </summary>
        private void BuretteForm_Load(object sender, EventArgs e)
        {
            timer1.Enabled = true;

            _buretteTestResults.TestName = _parameters.TestName;
            _buretteTestResults.EnglishName = _parameters.EnglishName;
            _buretteTestResults.GermanName = _parameters.GermanName;
            _buretteTestResults.FrenchName = _parameters.FrenchName;

            lblTitle.Text = _parameters.TestName;
            _buretteTestResults.Status = TestStatus.Passed;

            if (!_firstProbeReady)
            {
                btnYes.Visible = false;
                btnNo.Visible = false;
                btnCancel.Visible = true;
                lblText.Text = Properties.Resources.BuretteInitKO;
                return;
            }
            else
            {
                lblText.Text = Properties.Resources.BuretteInitText;
            }
        }

        /// <summary>
        /// Each purge, deliver or fill operation on the burette therefore ends in exactly one step
        /// transition.
        /// </summary>
        private void BuretteOperationCompletedHandler(object sender, EventArgs e)
        {
            ExecuteNextStep();
        }

        /// <summary>
        /// Sampler moves advance the step machine in the same way as burette operations.
        /// </summary>
        private void SamplerOperationCompletedHandler(object sender, EventArgs e)
        {
            ExecuteNextStep();
        }

        /// <summary>
        /// Keeps a reading only if its temperature is not exactly 25 and its main magnitude is not
        /// exactly 7; any other reading is dropped. Only the temperature and tick count are stored.
        /// </summary>
        private void FirstMeasureReceivedHandler(object sender, MeasureReceivedEventArgs args)
        {
            ElectrodeInfo info = new ElectrodeInfo();

            if (args.Temperature.Value != 25 && args.MainMagnitude.Value != 7)
            {
                info.Temperature = args.Temperature.Value;
                info.TickCount = args.TickCount;
                _electrodeInfo.Add(info);
            }
        }

        /// <summary>
        /// Applies the same filter as the first probe. Both probes append to one list, so whichever
        /// reading the timer finds first becomes _electrodeData.
        /// </summary>
        private void SecondMeasureReceivedHandler(object sender, MeasureReceivedEventArgs args)
        {
            ElectrodeInfo info = new ElectrodeInfo();

            if (args.Temperature.Value != 25 && args.MainMagnitude.Value != 7)
            {
                info.Temperature = args.Temperature.Value;
                info.TickCount = args.TickCount;
                _electrodeInfo.Add(info);
            }
        }

        /// <summary>
        /// One event may add several readings; the timer shows and keeps only the first one still
        /// in the list at its tick.
        /// </summary>
        public void DataReceivedHandler(object sender, BalanceEventArgs args)
        {
            _balanceInfo.AddRange(args.Info);
        }

        /// <summary>
        /// Starts the run only once the constructor's fill is over; otherwise the click does
        /// nothing. It clears earlier measurements, resets the counters, subscribes only to ready
        /// devices and begins at PurgeSyringes.
        /// </summary>
        private void btnYes_Click(object sender, EventArgs e)
        {
            if (_burette.State != BuretteState.FillInProgress)
            {
                lblText.Visible = false;
                lblBalance.Visible = true;
                lblElectrode.Visible = true;
                lblBurette.Visible = true;

                btnYes.Visible = false;
                btnNo.Visible = false;
                btnCancel.Visible = true;

                _measuredWeight.Clear();
                _measuredTemperature.Clear();
                _measuredTick.Clear();

                _counterSameVolume = 0;
                _counterDifferentVolume = 0;
                // Both volumes are percentages of syringe size. For a 10 mL syringe with a first
                // entry of 50, the init volume is 1 mL and the target is 5 mL. The init volume is
                // computed once here from Syringe1 and is not recomputed when Syringe2 starts.
                _initVolumeToBeDelivered = _burette.GetSyringeSize(_syringe) * 10.0 / 100.0;
                _volumeToBeDelivered = _burette.GetSyringeSize(_syringe) * _parameters.DefinitonDifferentVolume.First() / 100.0;

                // This subscription is removed in the End step. The ready flags guard both
                // subscribing and unsubscribing, so End removes the same set of handlers.
                _burette.OperationCompleted += BuretteOperationCompletedHandler;

                // As the instrument's measurements start, each probe is asked for its next data (off the device the
                // simulated probes then play their files; on the device it changes nothing).
                if (_firstProbeReady)
                {
                    _firstMeasure.UseNextSimulationData();
                    _firstMeasure.MeasureReceived += FirstMeasureReceivedHandler;
                }
                if (_secondProbeReady)
                {
                    _secondMeasure.UseNextSimulationData();
                    _secondMeasure.MeasureReceived += SecondMeasureReceivedHandler;
                }
                if (_balanceReady)
                {
                    _balance.BalanceDataReceived += DataReceivedHandler;
                }
                if (_samplerReady)
                {
                    _sampler.OperationCompleted += SamplerOperationCompletedHandler;
                }

                _buretteTestStep = BuretteTestStep.PurgeSyringes;
                ExecuteStep();
            }
        }

        /// <summary>
        /// Declines the test. End still runs; removing a handler that was never added is a no-op
        /// for C# events.
        /// </summary>
        private void btnNo_Click(object sender, EventArgs e)
        {
            _buretteTestResults.Status = TestStatus.Canceled;
            _buretteTestStep = BuretteTestStep.End;
            ExecuteStep();
        }

        /// <summary>
        /// Stops the running burette operation, then marks the test Canceled and runs End to
        /// unsubscribe and flag the form for closing.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            _burette.StopOperation();
            _buretteTestResults.Status = TestStatus.Canceled;
            _buretteTestStep = BuretteTestStep.End;
            ExecuteStep();
        }

        /// <summary>
        /// Moves the newest balance and probe readings into _balanceData and _electrodeData,
        /// refreshes the three status labels, and closes the form once _closeForm is set. The
        /// weighing steps therefore read whatever the most recent tick stored.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Restores the cursor that the constructor set to WaitCursor.
            if (_burette.State != BuretteState.FillInProgress)
            {
                Cursor.Current = Cursors.Default;
            }

            if (_balanceInfo.Count != 0)
            {
                BalanceInfo balanceInfo = _balanceInfo.First();
                lblBalance.Text = string.Format("Balance data: {0:f3}g / Stab: {1}\n", balanceInfo.Weigth, balanceInfo.StabilityIsOK.ToString());
                _balanceData = balanceInfo;
                _balanceInfo.Clear();
            }
            if (_electrodeInfo.Count != 0)
            {
                _electrodeData = _electrodeInfo.First();
                lblElectrode.Text = string.Format("Electrode data: {0}°C / Count: {1}\n", ResolutionHelper.ToString(_electrodeData.Temperature, Resolution.TwoDecimals), _electrodeData.TickCount.ToString());
                _electrodeInfo.Clear();
            }

            lblBurette.Text = string.Format("Burette data: {0} / Step: {1} / Delivered volume: {2}mL\n", _syringe == SyringeId.One ? "First syringe" : "Second syringe", _buretteTestStep.ToString(), _volumeToBeDelivered);

            if (_closeForm)
            {
                timer1.Enabled = false;
                Close();
            }
        }

        /// <summary>
        /// Disconnects the balance and sampler on every close, including runs that never started.
        /// </summary>
        private void BuretteForm_Closed(object sender, EventArgs e)
        {
            _balance.Disconnect();
            _sampler.Disconnect();
        }

        /// <summary>
        /// Called by the completion handlers and by steps that finish immediately. In the second
        /// case it recurses into ExecuteStep, so a chain of skipped or synchronous steps nests
        /// calls.
        /// </summary>
        private void ExecuteNextStep()
        {
            GoToNextStep();
            ExecuteStep();
        }

        /// <summary>
        /// After Fill, the same volume repeats until NumberSameVolume is reached, then the next
        /// entry of DefinitonDifferentVolume is used. After the last volume, the run switches to
        /// Syringe2 at DeliverInit if two syringes are installed, otherwise it goes to Computation.
        /// For example, NumberSameVolume 3 and NumberDifferentVolume 2 with one syringe gives six
        /// Deliver-to-Fill cycles, then Computation. Every other step simply advances by one.
        /// </summary>
        private void GoToNextStep()
        {
            if (_buretteTestStep == BuretteTestStep.Fill)
            {
                _counterSameVolume = _counterSameVolume + 1;
                if (_counterSameVolume == _parameters.NumberSameVolume)
                {
                    _counterSameVolume = 0;
                    _counterDifferentVolume = _counterDifferentVolume + 1;
                    if (_counterDifferentVolume == _parameters.NumberDifferentVolume)
                    {
                        _counterDifferentVolume = 0;

                        // The second syringe restarts at DeliverInit, so the purge is not repeated
                        // but the sampler init, tare and fill init are. After Syringe2's last
                        // Fill, ++ moves from Fill to Computation.
                        if (_burette.InstalledSyringes.Count > 1)
                        {
                            if (_syringe == SyringeId.One)
                            {
                                _syringe = SyringeId.Two;
                                _volumeToBeDelivered = _burette.GetSyringeSize(_syringe) * _parameters.DefinitonDifferentVolume.First() / 100.0;
                                _buretteTestStep = BuretteTestStep.DeliverInit;
                            }
                            else
                            {
                                _buretteTestStep++;
                            }
                        }
                        else
                        {
                            _buretteTestStep++;
                        }
                    }
                    else
                    {
                        // The counter is already incremented here, so the second volume uses
                        // DefinitonDifferentVolume element 1.
                        _volumeToBeDelivered = _burette.GetSyringeSize(_syringe) * _parameters.DefinitonDifferentVolume.ElementAt(_counterDifferentVolume) / 100.0;
                        _buretteTestStep = BuretteTestStep.Deliver;
                    }
                }
                else
                {
                    _buretteTestStep = BuretteTestStep.Deliver;
                }
            }
            else
            {
                _buretteTestStep++;
            }
        }

        /// <summary>
        /// Steps that start burette or sampler work just return and wait for a completion event.
        /// Steps that finish immediately call ExecuteNextStep themselves, as do sampler steps when
        /// no sampler is ready.
        /// </summary>
        private void ExecuteStep()
        {
            bool balanceNotStable;

            // Only BalanceTare and ReadWeight set the flag, so the loop repeats just those steps
            // while the last stored balance reading is unstable.
            do
            {
                balanceNotStable = false;

                switch (_buretteTestStep)
                {
                    case BuretteTestStep.PurgeSyringes:
                        _burette.PurgeAll();
                        break;
                    case BuretteTestStep.DeliverInit:
                        _burette.Deliver(_syringe, _initVolumeToBeDelivered);
                        // Sends the main target volume, not the init volume, truncated to an
                        // integer; for example, 2.5 mL is sent as "2".
                        string msgVolumeInit = string.Format("{0}", (int)_volumeToBeDelivered);
                        _balance.SendDebugMeassage(msgVolumeInit);
                        break;
                    case BuretteTestStep.SamplerBottomInit:
                        if (_samplerReady)
                        {
                            _sampler.MoveToBottom();
                        }
                        else
                        {
                            ExecuteNextStep();
                        }
                        break;
                    case BuretteTestStep.SamplerTopInit:
                        if (_samplerReady)
                        {
                            _sampler.MoveToTop();
                        }
                        else
                        {
                            ExecuteNextStep();
                        }
                        break;
                    // Without a balance the operator is asked to zero it by hand, and zero is then
                    // taken as 0.
                    case BuretteTestStep.BalanceTare:
                        if (_balanceReady)
                        {
                            //Wait balance to be stable
                            if (_balanceData.StabilityIsOK == true)
                            {
                                _balanceZero = _balanceData.Weigth;
                                ExecuteNextStep();
                            }
                            else
                            {
                                balanceNotStable = true;
                            }
                        }
                        else
                        {
                            InformationForm informationForm = new InformationForm(Properties.Resources.BuretteMakeZero);
                            informationForm.ShowDialog();
                            _balanceZero = 0;
                            ExecuteNextStep();
                        }
                        break;
                    // Refills after the init delivery; its completion leads to the first Deliver.
                    case BuretteTestStep.FillInit:
                        _burette.Fill();
                        break;
                    case BuretteTestStep.Deliver:
                        _burette.Deliver(_syringe, _volumeToBeDelivered);
                        string msgVolume = string.Format("{0}", (int)_volumeToBeDelivered);
                        _balance.SendDebugMeassage(msgVolume);
                        break;
                    case BuretteTestStep.SamplerBottom:
                        if (_samplerReady)
                        {
                            _sampler.MoveToBottom();
                        }
                        else
                        {
                            ExecuteNextStep();
                        }
                        break;
                    case BuretteTestStep.SamplerTop:
                        if (_samplerReady)
                        {
                            _sampler.MoveToTop();
                        }
                        else
                        {
                            ExecuteNextStep();
                        }
                        break;
                    // For example, with a zero of 100.000 g and a stable reading of 104.985 g,
                    // 4.985 g is stored and 104.985 becomes the new zero. The temperature and tick
                    // come from the probe reading the timer last stored.
                    case BuretteTestStep.ReadWeight:
                        if (_balanceReady)
                        {
                            // Wait balance value to be stable
                            if (_balanceData.StabilityIsOK == true)
                            {
                                // Store weight
                                _measuredWeight.Add(_balanceData.Weigth - _balanceZero);
                                // Store temperature 
                                _measuredTemperature.Add(_electrodeData.Temperature);
                                _measuredTick.Add(_electrodeData.TickCount);

                                _balanceZero = _balanceData.Weigth;
                                ExecuteNextStep();
                            }
                            else
                            {
                                balanceNotStable = true;
                            }
                        }
                        else
                        {
                            // Manual path: the typed value is stored as entered, without
                            // subtracting _balanceZero.
                            BalanceValueForm form = new BalanceValueForm(_volumeToBeDelivered);

                            form.ShowDialog();

                            // Store weight
                            _measuredWeight.Add(form.balanceValue);
                            // Store temperature 
                            _measuredTemperature.Add(_electrodeData.Temperature);
                            _measuredTick.Add(_electrodeData.TickCount);

                            ExecuteNextStep();
                        }
                        break;
                    // This step's completion is the only one that enters GoToNextStep's counting
                    // branch.
                    case BuretteTestStep.Fill:
                        _burette.Fill();
                        break;
                    // Computation finishes synchronously and advances to End within the same call.
                    case BuretteTestStep.Computation:
                        // Calculate burette error
                        ComputeBuretteError();
                        ExecuteNextStep();
                        break;
                    // Unsubscribes under the same ready flags as btnYes_Click and sets the close
                    // flag; the timer closes the form on its next tick.
                    case BuretteTestStep.End:
                        _burette.OperationCompleted -= BuretteOperationCompletedHandler;
                        if (_firstProbeReady)
                        {
                            _firstMeasure.MeasureReceived -= FirstMeasureReceivedHandler;
                        }
                        if (_secondProbeReady)
                        {
                            _secondMeasure.MeasureReceived -= SecondMeasureReceivedHandler;
                        }
                        if (_balanceReady)
                        {
                            _balance.BalanceDataReceived -= DataReceivedHandler;
                        }
                        if (_samplerReady)
                        {
                            _sampler.OperationCompleted -= SamplerOperationCompletedHandler;
                        }

                        _closeForm = true;
                        break;
                }
            } while (balanceNotStable);
        }

        /// <summary>
        /// For each installed syringe and each volume, converts every stored weight to a volume
        /// using water and air density at the recorded temperature. It then computes the errors
        /// against the target and records averages, spread, limits and a per-volume status. Any
        /// failed volume fails the whole test.
        /// </summary>
        private void ComputeBuretteError()
        {
            // Compute results
            double pressureInMbar = _parameters.PressureInmbar;
            double humidityInPercent = _parameters.HumidityInPer;
            double airDensity = 0;
            SyringeId currentSyringe = SyringeId.One;
            List<double> syringeLoad = new List<double>();
            List<double> systematicErrorInUnL = new List<double>();
            List<double> systematicErrorInPercent = new List<double>();


            for (int nbSyringes = 0; nbSyringes <= _burette.InstalledSyringes.Count - 1; nbSyringes++)
            {
                SyringeTestResults syringeTestResults = new SyringeTestResults();

                for (int w = 0; w < _parameters.NumberDifferentVolume; w++)
                {
                    for (int v = 0; v < _parameters.NumberSameVolume; v++)
                    {
                        // Flat index from the loop position. For example, with
                        // NumberDifferentVolume 3 and NumberSameVolume 10, syringe 1, w 2 and v 4
                        // give 30 + 20 + 4 = 54.
                        int i = nbSyringes * _parameters.NumberDifferentVolume * _parameters.NumberSameVolume + w * _parameters.NumberSameVolume + v;

                        //calcul de la densité physique de l´eau en fonction de la température d´essai, donnée théorique
                        double temperature = _measuredTemperature.ElementAt(i);
                        // Water density in g/mL from the temperature in °C; at 20 °C it gives
                        // about 0.99821.
                        double waterDensity = ((999.83952 + 16.95277 * temperature - 7.9905127E-3 * Math.Pow(temperature, 2) - 46.241757E-6 * Math.Pow(temperature, 3) + 105.84601E-9 * Math.Pow(temperature, 4) - 281.03006E-12 * Math.Pow(temperature, 5)) / (1.0 + 16.887236E-3 * temperature)) / 1000;

                        //calcul de la densité de l´air en g/mL
                        airDensity = (coeffA * pressureInMbar + humidityInPercent * (coeffB * temperature + coeffC)) / (temperature + coeffD) * 1E-3;

                        //calcul de la densité des masses
                        int massDensity = 8;

                        //Volume delivered
                        double targetVolume = _burette.GetSyringeSize(currentSyringe) * _parameters.DefinitonDifferentVolume.ElementAt(w) / 100.0;

                        //calcul du volume délivré
                        double weightOfWater = _measuredWeight.ElementAt(i) * ((100 - _parameters.SyringeSystematicErrorInPer.ElementAt(w)) / 100);
                        // The weight is first reduced by SyringeSystematicErrorInPer for this
                        // volume, then divided by water minus air density and multiplied by the
                        // buoyancy factor for weights of density 8. At 1013.25 mbar, 50 % and 20
                        // °C, air density is (353.057 - 1.491) / 293.15 × 1e-3 ≈ 0.0011993 g/mL. A
                        // 4.985 g weight with 0 % correction then gives 4.985 / 0.99701 × 0.99985
                        // ≈ 4.9992 mL.
                        syringeLoad.Add(weightOfWater / (waterDensity - airDensity) * (1 - airDensity / massDensity));

                        //calcul de l´erreur en valeur absolue
                        systematicErrorInUnL.Add((syringeLoad.ElementAt(v) - targetVolume) * 1000);

                        //calcul de l´erreur en pourcentage
                        systematicErrorInPercent.Add(systematicErrorInUnL.ElementAt(v) / (_burette.GetSyringeSize(currentSyringe) * 1000) * 100);
                    }

                    // The error lines above index by v, which works because the lists are cleared
                    // for each volume. The µL error is (load - target) × 1000, and the percent
                    // error is relative to syringe size, not target: -0.8 µL on a 5 mL syringe is
                    // -0.016 %. The random error is the sample standard deviation of the µL
                    // errors.
                    syringeTestResults.VolumeTargetInmL.Add(_burette.GetSyringeSize(currentSyringe) * _parameters.DefinitonDifferentVolume.ElementAt(w) / 100.0);
                    syringeTestResults.AverageVolumeInmL.Add(syringeLoad.Average());
                    syringeTestResults.AverageSystErrorInuL.Add(systematicErrorInUnL.Average());
                    syringeTestResults.AverageSystErrorInPer.Add(systematicErrorInPercent.Average());
                    syringeTestResults.RandomErrorInuL.Add(CalculateStdDev(systematicErrorInUnL));
                    // The random error in percent is std dev in µL / mean volume in mL / 1000 ×
                    // 100 × target / size. For example, 2 µL with a mean of 2.5 mL, a 2.5 mL
                    // target and a 5 mL syringe gives 0.08 × 0.5 = 0.04 %.
                    syringeTestResults.RandomErrorInPer.Add(syringeTestResults.RandomErrorInuL.Last() / syringeTestResults.AverageVolumeInmL.Last() / 1000.0 * 100.0 * syringeTestResults.VolumeTargetInmL.Last() / _burette.GetSyringeSize(currentSyringe));

                    // Individual values are appended once per volume, so each result list holds
                    // NumberSameVolume entries per volume, in volume order.
                    foreach (double item in syringeLoad)
                    {
                        double result = item;
                        syringeTestResults.VolumeInmL.Add(result);
                    }

                    foreach (double item in systematicErrorInUnL)
                    {
                        double result = item;
                        syringeTestResults.SystematicErrorInuL.Add(result);
                    }

                    foreach (double item in systematicErrorInPercent)
                    {
                        double result = item;
                        syringeTestResults.SystematicErrorInPer.Add(result);
                    }



             
                    // Cleared so the next volume averages only its own repeats and index v again
                    // matches the list position.
                    syringeLoad.Clear();
                    systematicErrorInUnL.Clear();
                    systematicErrorInPercent.Clear();
                }

            
                //Init
                if ((_burette.GetSyringeSize(currentSyringe) == 2.5)) 
                {
                    // Limits are chosen by exact size match. The 2.5 and 5 mL syringes share one
                    // set, the 10 and 25 mL syringes share the percent limits, and any other size
                    // falls back to the 10 mL values.
                    syringeTestResults.LimitSystematicErrorInuL =  15;
                    syringeTestResults.LimitSystematicErrorInPer = 0.3;
                    syringeTestResults.LimitRandomErrorInuL = 5;
                    syringeTestResults.LimitRandomErrorInPer = 0.1;
                }
                else if ((_burette.GetSyringeSize(currentSyringe) == 5))
                {
                    syringeTestResults.LimitSystematicErrorInuL = 15;
                    syringeTestResults.LimitSystematicErrorInPer = 0.3;
                    syringeTestResults.LimitRandomErrorInuL = 5;
                    syringeTestResults.LimitRandomErrorInPer = 0.1;
                }
                else if ((_burette.GetSyringeSize(currentSyringe) == 10))
                {
                    syringeTestResults.LimitSystematicErrorInuL = max_systematic_error_10_uL;
                    syringeTestResults.LimitSystematicErrorInPer = 0.2;
                    syringeTestResults.LimitRandomErrorInuL = 7;
                    syringeTestResults.LimitRandomErrorInPer = 0.07;
                }
                else if ((_burette.GetSyringeSize(currentSyringe) == 25))
                {
                    syringeTestResults.LimitSystematicErrorInuL = max_systematic_error_25_uL;
                    syringeTestResults.LimitSystematicErrorInPer = 0.2;
                    syringeTestResults.LimitRandomErrorInuL = max_random_error_25_uL;
                    syringeTestResults.LimitRandomErrorInPer = 0.07;
                }
                else
                {
                    syringeTestResults.LimitSystematicErrorInuL = max_systematic_error_10_uL;
                    syringeTestResults.LimitSystematicErrorInPer = 0.2;
                    syringeTestResults.LimitRandomErrorInuL = 7;
                    syringeTestResults.LimitRandomErrorInPer = 0.07;
                }


                // Verify if test is passed or failed: errors must stay within the limits
                for (int index = 0; index < _parameters.NumberDifferentVolume; index++)
                {
                    // Only the percent limits decide the status: a volume fails when its average
                    // systematic or random error in percent lies outside ±limit. The µL limits are
                    // stored with the results but not compared.
                    TestStatus status = TestStatus.Passed;

                    if (syringeTestResults.AverageSystErrorInPer.ElementAt(index) > syringeTestResults.LimitSystematicErrorInPer || syringeTestResults.AverageSystErrorInPer.ElementAt(index) < -syringeTestResults.LimitSystematicErrorInPer)
                    {
                        status = TestStatus.Failed;
                    }

                    if (syringeTestResults.RandomErrorInPer.ElementAt(index) > syringeTestResults.LimitRandomErrorInPer || syringeTestResults.RandomErrorInPer.ElementAt(index) < -syringeTestResults.LimitRandomErrorInPer)
                    {
                        status = TestStatus.Failed;
                    }


                    syringeTestResults.Status.Add(status);
                }

                _buretteTestResults.SyringeTestResults.Add(syringeTestResults);

                // After the first pass, any later syringe is looked up as Syringe2 for its size.
                currentSyringe = SyringeId.Two;
            }

            // The overall status can only move to Failed here; a run with no failures keeps the
            // Passed set in the Load handler.
            foreach (SyringeTestResults syringeTestResults in _buretteTestResults.SyringeTestResults)
            {
                foreach (TestStatus result in syringeTestResults.Status)
                {
                    if (result == TestStatus.Failed)
                    {
                        _buretteTestResults.Status = TestStatus.Failed;
                    }
                }
            }
        }

        /// <summary>
        /// Sample standard deviation with divisor n - 1. For example, values 1, 2 and 3 have mean 2
        /// and squared sum 2, so the result is sqrt(2/2) = 1. An empty list returns 0, and a single
        /// value gives 0/0, which is NaN for doubles.
        /// </summary>
        private double CalculateStdDev(List<double> values)
        {
            double standardDeviation = 0;
            if (values.Count() > 0)
            {
                //Compute the Average      
                double avg = values.Average();
                //Perform the Sum of (value-avg)^2      
                double sum = values.Sum(d => Math.Pow(d - avg, 2));
                //Put it all together      
                standardDeviation = Math.Sqrt((sum) / (values.Count() - 1));
            }
            return standardDeviation;
        }

        private void syringeChart_ChartClick(object sender, Renvaren.Controls.CompactChart.ChartClickEventArgs e)
        {
            e.Series.GetValue(e.Index);
        }

        /// <summary>
        /// Disposes the designer container, if one exists, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the three status labels, the Cancel button and the timer, restyles the inherited
        /// controls, and wires the button, Load and Closed handlers. The timer is enabled only in
        /// the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBalance = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer();
            this.lblElectrode = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblBurette = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnNo
            // 
            this.btnNo.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.LightSkyBlue;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            // 
            // btnYes
            // 
            this.btnYes.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // lblText
            // 
            this.lblText.BackColor = System.Drawing.Color.LightSkyBlue;
            this.lblText.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            // 
            // lblBalance
            // 
            this.lblBalance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblBalance.Location = new System.Drawing.Point(3, 131);
            this.lblBalance.Name = "lblBalance";
            this.lblBalance.Size = new System.Drawing.Size(634, 27);
            this.lblBalance.Text = "Balance data:";
            this.lblBalance.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblElectrode
            // 
            this.lblElectrode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblElectrode.Location = new System.Drawing.Point(3, 158);
            this.lblElectrode.Name = "lblElectrode";
            this.lblElectrode.Size = new System.Drawing.Size(634, 27);
            this.lblElectrode.Text = "Electrode data:";
            this.lblElectrode.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnCancel.Location = new System.Drawing.Point(207, 377);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(225, 52);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblBurette
            // 
            this.lblBurette.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblBurette.Location = new System.Drawing.Point(3, 104);
            this.lblBurette.Name = "lblBurette";
            this.lblBurette.Size = new System.Drawing.Size(634, 27);
            this.lblBurette.Text = "Burette data:";
            this.lblBurette.Visible = false;
            // 
            // BuretteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.lblBurette);
            this.Controls.Add(this.lblElectrode);
            this.Controls.Add(this.lblBalance);
            this.Controls.Add(this.btnCancel);
            this.ForeColor = System.Drawing.SystemColors.Desktop;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BuretteForm";
            this.Text = "AT1000 - Final Test";
            this.Load += new System.EventHandler(this.BuretteForm_Load);
            this.Closed += new System.EventHandler(this.BuretteForm_Closed);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnYes, 0);
            this.Controls.SetChildIndex(this.lblBalance, 0);
            this.Controls.SetChildIndex(this.lblElectrode, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.btnNo, 0);
            this.Controls.SetChildIndex(this.lblText, 0);
            this.Controls.SetChildIndex(this.lblBurette, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
