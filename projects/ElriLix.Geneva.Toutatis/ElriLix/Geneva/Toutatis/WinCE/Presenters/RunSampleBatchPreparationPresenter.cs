namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Threading;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    #endregion

    /// <summary>
    /// RunSampleBatchPreparationPresenter class
    /// </summary>
    public class RunSampleBatchPreparationPresenter : Presenter<IRunSampleBatchPreparationView>
    {
        /// <summary>
        /// The _time span 1 s
        /// </summary>
        private readonly TimeSpan _oneSecond = new TimeSpan(0, 0, 1);

        /// <summary>
        /// The _samplePreparationMethod.
        /// </summary>
        private readonly SampleBatchPreparationMethod _samplePreparationMethod;

        /// <summary>
        /// The _levelingMethod.
        /// </summary>
        private readonly LevelingMethod _levelingMethod;

        /// <summary>
        /// The _pump container.
        /// </summary>
        private readonly IPumpsContainer _pumpContainer;

        /// <summary>
        /// The _instrument.
        /// </summary>
        private ToutatisInstrument _instrument;

        /// <summary>
        /// The _timer.
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// The _end of preparation message has been displayed.
        /// </summary>
        private bool _endOfPreparationMessageHasBeenDisplayed;

        /// <summary>
        /// The _preparation time remaining.
        /// </summary>
        private TimeSpan _preparationTimeRemaining;

        /// <summary>
        /// The _addition time remaining.
        /// </summary>
        private TimeSpan _additionTimeRemaining;

        /// <summary>
        /// The _stirring time remaining.
        /// </summary>
        private TimeSpan _stirringTimeRemaining;

        /// <summary>
        /// The _noSample.
        /// </summary>
        private int _noSample = 1;

        /// <summary>
        /// The _time from start.
        /// </summary>
        private TimeSpan _timeFromStart;

        /// <summary>
        /// Gets or sets a value indicating whether the _end of beaker filling message has been send.
        /// </summary>
        private bool _endOfBeakerFillingMessageHasBeenSent;

        /// <summary>
        /// Checks whether the leveling method is running.
        /// </summary>
        private bool _isLevelingRunning;

        /// <summary>
        /// Checks whether the user requested leveling to stop.
        /// </summary>
        private bool _stopLeveling;

        /// <summary>
        /// Checks if the view has been terminated.
        /// </summary>
        private bool _isViewTerminated;

        /// <summary>
        /// The _context.
        /// </summary>
        private readonly RunContext _context;

        /// <summary>
        /// Initializes a new instance of the <see cref="RunSampleBatchPreparationPresenter" /> class.
        /// </summary>
        /// <param name="view">
        /// The view.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="pumpContainer">
        /// The pump container which contains the pump which is required to fill the beaker.
        /// </param>
        /// <param name="instrument">
        /// The instrument which is used.
        /// </param>
        public RunSampleBatchPreparationPresenter(IRunSampleBatchPreparationView view, RunContext context, IPumpsContainer pumpContainer, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            var samplePreparation = context.Application.Methods.Where(m => m is SampleBatchPreparationMethod).ToList();
            this._samplePreparationMethod = samplePreparation.First() as SampleBatchPreparationMethod;

            var levelingMethod = context.Application.Methods.Where(m => m is LevelingMethod).ToList();
            if (levelingMethod.Any() && levelingMethod.First().ActiveOnSampleAnalysis)
            {
                this._levelingMethod = levelingMethod.First() as LevelingMethod;
            }

            this._pumpContainer = pumpContainer;
            this._instrument = instrument;
            this._context = context;
            this._isLevelingRunning = false;
            this._stopLeveling = false;
        }

        /// <summary>
        /// The initialize presentation.
        /// </summary>
        protected override void InitializePresentation()
        {
            this.HomeButtonState = true;
            this._isViewTerminated = false;
            if (this._context.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                this.View.Text = Resources.VolumeCalibration;
                this.View.SetTitleIcon(TitleIcon.VolumeCalibration);
            }
            else
            {
                this.View.Text = this._samplePreparationMethod.Name;
            }

            string message = Resources.SamplePreparation_MessageForFirstSample;
            this.Instrument.CommunicationManager.SendMessage(message);
            this.View.ShowUserMessageBox(
                message, 
                UserMessageBoxType.Information, 
                bs => {
                    this._preparationTimeRemaining = new TimeSpan(0, 0, this._samplePreparationMethod.PreparationDuration);
                    this._timeFromStart = default(TimeSpan);
                    this.View.SampleId = this._noSample++;

                    this.View.ShowComponents();

                    if (this._levelingMethod != null)
                    {
                        // PerformLeveling is a lenghty process. Executing it in the view thread would lock it.
                        ThreadPool.QueueUserWorkItem(this.PerformLeveling);
                    }
                    else
                    {
                        this.ResetParameters();
                        this._timer = new Timer(this.UpdateTimes, null, 0, 1000);
                    }
                });
        }

        /// <summary>
        /// The refresh.
        /// </summary>
        private void Refresh()
        {
            string messageAddition = string.Format(
                this._additionTimeRemaining.TotalSeconds <= 0d ? Resources.SamplePreparation_AdditionCompleted : Resources.SamplePreparation_AdditionInprogress, 
                this._samplePreparationMethod.ReagentName);

            View.SynchronizationContext.Post(
                () => {
                    if (this._isViewTerminated)
                    {
                        // The view is no more active. We only need to send End of Beaker Filling.
                        if (this._additionTimeRemaining.TotalSeconds <= 0d && this._stirringTimeRemaining.TotalSeconds <= 0d && !this._endOfBeakerFillingMessageHasBeenSent)
                        {
                            this.Instrument.CommunicationManager.SendEndOfFilling();
                            this._endOfBeakerFillingMessageHasBeenSent = true;
                        }
                    }
                    else
                    {
                        if (this._additionTimeRemaining.TotalSeconds <= 0d)
                        {
                            this._pumpContainer.StopPump(this._samplePreparationMethod.PumpId);
                        }

                        if (this._stirringTimeRemaining.TotalSeconds <= 0d && this._instrument.Stirrer.Enabled)
                        {
                            this._instrument.Stirrer.StopStirring();
                        }

                        if (this._additionTimeRemaining.TotalSeconds <= 0d && this._stirringTimeRemaining.TotalSeconds <= 0d)
                        {
                            View.ActionState = SamplePreparationState.End;
                            View.MessageContinue = Resources.SamplePreparation_MessageForNextSample;

                            if (!this._endOfBeakerFillingMessageHasBeenSent)
                            {
                                Instrument.CommunicationManager.SendEndOfFilling();
                                this._endOfBeakerFillingMessageHasBeenSent = true;
                            }

                            View.SetButtonsState(ButtonState.Stop, ButtonState.None, ButtonState.Next);
                        }
                        else
                        {
                            View.ActionState = SamplePreparationState.Running;
                            View.AdditionTimeRemaining = this._additionTimeRemaining;
                        }

                        View.MessageAddition = messageAddition;
                        View.PreparationTimeRemaining = this._preparationTimeRemaining;
                        View.StirringTimeRemaining = this._stirringTimeRemaining;
                        View.Duration = this._timeFromStart;
                    }});

            SampleBatchMeasurementSet state = new SampleBatchMeasurementSet
                {
                    AdditionTimeRemaining = this._additionTimeRemaining.Ticks, 
                    Duration = this._timeFromStart.Ticks, 
                    MessageAddition = messageAddition, 
                    PreparationTimeRemaining = this._preparationTimeRemaining.Ticks, 
                    SampleId = this._noSample - 1, 
                    StirringSpeed = this._samplePreparationMethod.StirrerSpeed, 
                    StirringTimeRemaining = this._stirringTimeRemaining.Ticks
                };

            this.Instrument.CommunicationManager.SendSampleBatchPreparationMeasurement(state);
        }

        /// <summary>
        /// The update times.
        /// </summary>
        /// <param name="state">
        /// The state.
        /// </param>
        private void UpdateTimes(object state)
        {
            // Substract one second from the remaining preparation time.
            this._preparationTimeRemaining = this._preparationTimeRemaining.Subtract(this._oneSecond);

            // Substract one second from the remaining stirring time if it is not NULL.
            if (this._stirringTimeRemaining.TotalSeconds > 0d)
            {
                this._stirringTimeRemaining = this._stirringTimeRemaining.Subtract(this._oneSecond);
            }

            // Add one second to the time from start.
            this._timeFromStart = this._timeFromStart.Add(this._oneSecond);

            // Substract one second from the remaining addition time if it is not NULL.
            if (this._additionTimeRemaining.TotalSeconds > 0d)
            {
                this._additionTimeRemaining = this._additionTimeRemaining.Subtract(this._oneSecond);
            }

            // Refresh the display on the handheld if there is no leveling (leveling has its own refresh update thread).
            if (!this._isLevelingRunning)
            {
                this.Refresh();
            }

            if (this._preparationTimeRemaining.TotalSeconds <= 0d
                && !this._endOfPreparationMessageHasBeenDisplayed)
            {
                View.SynchronizationContext.Post(
                    () =>
                        {
                            this.View.ShowUserMessageBox(
                                Resources.SamplePreparation_DelayFirstSampleIsAchieved + Environment.NewLine + Resources.SamplePreparation_ActionFirstSampleAchieved, 
                                UserMessageBoxType.Information, 
                                (buttonState) => { });
                            this.Instrument.CommunicationManager.SendMessage("SampleBatchPreparationTimeElapsed");
                            this._endOfPreparationMessageHasBeenDisplayed = true;
                        });
            }
        }

        /// <summary>
        /// The terminate presentation.
        /// </summary>
        protected override void TerminatePresentation()
        {
            // Stop the timer.
            if (this._timer != null)
            {
                this._timer.Dispose();
            }

            // Stop the pump.
            this._pumpContainer.StopPump(this._samplePreparationMethod.PumpId);

            // Stop the stirrer. 
            if (this._instrument.Stirrer.Enabled)
            {
                this._instrument.Stirrer.StopStirring();
            }

            this._isViewTerminated = true;
            this.View.Terminate();
        }

        /// <summary>
        /// The update buttons state.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.Stop, ButtonState.None, ButtonState.None);
        }

        /// <summary>
        /// The process button selected.
        /// </summary>
        /// <param name="buttonState">
        /// The button state.
        /// </param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Stop:
                    if (this._isLevelingRunning)
                    {
                        this._stopLeveling = true;
                    }

                    this._pumpContainer.StopAllPumps();
                    base.ProcessButtonSelected(buttonState);
                    break;
                case ButtonState.Next:
                    // Stop addition.
                    this._pumpContainer.StopPump(this._samplePreparationMethod.PumpId);

                    // Stop stirring.
                    if (this._instrument.Stirrer.Enabled)
                    {
                        this._instrument.Stirrer.StopStirring();
                    }

                    // Update the noSample;
                    this.View.SampleId = this._noSample++;

                    if (this._levelingMethod != null)
                    {
                        // PerformLeveling is a lenghty process. Executing it in the view thread would lock it.
                        ThreadPool.QueueUserWorkItem(this.PerformLeveling);
                    }
                    else
                    {
                        this.ResetParameters();
                    }

                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>
        /// The process external command.
        /// </summary>
        /// <param name="command">
        /// The command.
        /// </param>
        /// <returns>
        /// true if the external command has been processed.
        /// </returns>
        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                case ExternalCommandType.CloseMessageBox:
                    this.View.HideUserMessageBox();
                    return true;
                case ExternalCommandType.Next:
                    this.ProcessButtonSelected(ButtonState.Next);
                    return true;
                case ExternalCommandType.Start:
                    this.ProcessButtonSelected(ButtonState.Stop);
                    return true;
                default:
                    return base.ProcessExternalCommand(command);
            }
        }

        /// <summary>
        /// The reset parameters.
        /// </summary>
        private void ResetParameters()
        {
            // Reset addition and stirring time remaining. Do not touch PreparationTimeRemaining.
            this._additionTimeRemaining = new TimeSpan(0, 0, this._samplePreparationMethod.AdditionDuration);
            this._stirringTimeRemaining = new TimeSpan(0, 0, this._samplePreparationMethod.StirrerDuration);
            View.ActionState = SamplePreparationState.Running;

            this.View.SetButtonsState(ButtonState.Stop, ButtonState.None, ButtonState.None);

            // Start pumping.
            this._pumpContainer.StartPump(this._samplePreparationMethod.PumpId);
            this.View.StirringSpeed = this._samplePreparationMethod.StirrerSpeed;

            // Start stirring.
            if (this._instrument.Stirrer.Enabled)
            {
                this._instrument.Stirrer.StartStirring(this._samplePreparationMethod.StirrerSpeed);
            }

            this._endOfBeakerFillingMessageHasBeenSent = false;

            this.Refresh();
        }

        /// <summary>
        /// The perform leveling.
        /// </summary>
        private void PerformLeveling(object o)
        {
            if (this._stopLeveling)
            {
                return;
            }

            this._isLevelingRunning = true;
            View.SynchronizationContext.Post(
                () =>
                    {
                        this.View.SetButtonsState(ButtonState.Stop, ButtonState.None, ButtonState.None);
                        this.View.MessageAddition = Resources.CellLevelingOption;
                        this.View.StirringSpeed = this._levelingMethod.StirrerSpeed;
                        this.View.StirringTimeRemaining = new TimeSpan(0);
                        this.View.AdditionTimeRemaining = new TimeSpan(0);
                        this.View.ActionState = SamplePreparationState.Running;
                    });

            int count = 0;

            DateTime finalTime = DateTime.Now.AddSeconds(this._levelingMethod.Time.ToSeconds());

            this._pumpContainer.StartPump(this._levelingMethod.PumpId);

            // Start stirring.
            if (this._instrument.Stirrer.Enabled)
            {
                this._instrument.Stirrer.StartStirring(this._levelingMethod.StirrerSpeed);
            }

            do
            {
                count++;
                Thread.Sleep(100);

                if (this._stopLeveling)
                {
                    return;
                }

                if (count % 10 == 0)
                {
                    this.View.SynchronizationContext.Post(
                        () =>
                            {
                                // Display the preparation times if the timer is running.
                                if (this._timer != null)
                                {
                                    this.View.Duration = this._timeFromStart;
                                    this.View.PreparationTimeRemaining = this._preparationTimeRemaining;
                                }

                                this.View.AdditionTimeRemaining = finalTime - DateTime.Now;

                                TimeSpan currentTime = finalTime - DateTime.Now;

                                SampleBatchMeasurementSet state = new SampleBatchMeasurementSet
                                    {
                                        MessageAddition = Resources.CellLevelingOption, 
                                        AdditionTimeRemaining = currentTime.Ticks, 
                                        SampleId = this._noSample - 1, 
                                        StirringSpeed = this._levelingMethod.StirrerSpeed, 
                                        PreparationTimeRemaining = this._preparationTimeRemaining.Ticks,
                                        Duration = this._timeFromStart.Ticks
                                    };

                                Instrument.CommunicationManager.SendSampleBatchPreparationMeasurement(state);
                            });
                }
            }
            while (finalTime.CompareTo(DateTime.Now) >= 0);

            this._pumpContainer.StopPump(this._levelingMethod.PumpId);

            if (this._instrument.Stirrer.Enabled)
            {
                this._instrument.Stirrer.StopStirring();
            }

            this._isLevelingRunning = false;

            if (this._isViewTerminated)
            {
                return;
            }

            this.View.SynchronizationContext.Post(this.ResetParameters);
 
            if (this._timer == null)
            {
                this._timer = new Timer(this.UpdateTimes, null, 0, 1000);
            }
        }
    }
}
