/*
 * Drives the moisture-removal (cell conditioning) screen shown while a titration worker conditions
 * the cell, for either a sample analysis or a titrant calibration. The constructor takes the
 * sequencer's current worker. InitializePresentation fills the static view fields and subscribes
 * to the worker's regulation updates. Each update is marshalled onto the view's synchronization
 * context, which refreshes drift, duration, temperature and stability and toggles the Skip button.
 * TerminatePresentation unsubscribes and removes the cell drawing. Button presses are forwarded to
 * the sequencer or the worker.
 */
using System;
using System.Globalization;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class CellConditioningPresenter : Presenter<ICellConditioningView>
    {
        private readonly RunContext _context;
        private readonly string _currentUser;
        /// <summary>
        /// Taken from the sequencer's current operation when the presenter is built, so the
        /// presenter is bound to that one operation's worker.
        /// </summary>
        private readonly ITitrationWorker _worker;

        /// <summary>
        /// These readonly objects are reused across updates: their Value is overwritten on each
        /// regulation event and only then formatted.
        /// </summary>
        private readonly Duration _duration;
        private readonly Celsius _temperature;
        private readonly TemperatureUnit _temperatureUnit;
        /// <summary>
        /// Last CanSkip value applied to the buttons; it starts false, so the Skip button is hidden
        /// until the worker first reports that skipping is allowed.
        /// </summary>
        private bool _canSkip;

        public CellConditioningPresenter(ICellConditioningView view, RunContext context, SystemSettings settings, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _context = context;
            // The cast throws InvalidCastException if the current worker is not an
            // ITitrationWorker; only a null worker reaches the explicit check below.
            _worker = (ITitrationWorker)context.AnalysisSequencer.CurrentOperationWorker;
            if (_worker == null)
            {
                throw new InvalidOperationException("Context's Current Operation Worker is a null reference");
            }
            _currentUser = settings.SelectedUser.ToString();
            _duration = new Duration(0.0, DurationUnit.s);
            _temperatureUnit = settings.TemperatureUnit;
            _temperature = new Celsius(0.0);
            _canSkip = false;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, "NAV", "{0}.InitializePresentation", this);

            HomeButtonState = false;

            // Only these two sequencer kinds set a title and icon; any other sequencer leaves the
            // view's title untouched.
            if (_context.AnalysisSequencer is SampleAnalysisSequencer)
            {
                View.SetTitleIcon(TitleIcon.Sample);
                View.Text = _context.Application.Name;
            }
            else if (_context.AnalysisSequencer is TitrantCalibrationSequencer)
            {
                View.Text = Resources.TitrantCalibration;
                View.SetTitleIcon(TitleIcon.Titration);
            }
            View.Action = Resources.KfMoistureRemoval;
            View.Operator = _currentUser;

            // When a final result exists, the replicate shown is the count plus one, with a floor
            // of two: 0 replicates displays 2, and 3 replicates displays 4.
            if (_context.AnalysisSequencer.Result.AnalysisResults.Final != null)
            {
                int replicateCount = _context.AnalysisSequencer.Result.AnalysisResults.Replicates.Count();
                if (replicateCount == 0) 
                    replicateCount = 1;
                View.ReplicateNumber = replicateCount + 1;
            }
            View.SampleAnalysisType = _context.SampleAnalysisType;
            // A null solution shows empty text, and a DefineBlank run casts the solution to Sample
            // so it is shown in its blank form.
            View.Solution = _context.Solution == null ? string.Empty :
                                _context.SampleAnalysisType == SampleAnalysisType.DefineBlank ? 
                                    ((Sample)_context.Solution).ToStringAsBlank() :
                                    _context.Solution.ToString();

            View.CellDriftThreshold = string.Format(CultureInfo.CurrentCulture, "{0} {1}",
                                                   ((KFAdditionParameters)_worker.Method.Addition).DriftThreshold,
                                                   "µg/min");
            
            // NaN makes the drift read as the please-wait text until the first regulation update
            // arrives.
            View.CreateCellRepresentation(string.Empty, GetDriftRepresentation(double.NaN));
            View.Temperature = string.Empty;
            View.StirringSpeedPercent = _worker.Method.StirrerSpeed;

            // Subscribed last, so every view field is initialized before any update can be posted.
            _worker.KFRegulationUpdated += KFRegulationUpdateHandler;
        }

        protected override void TerminatePresentation()
        {
            Instrument.RawDataFile.Write(string.Format("RawDataCmd-VariablePartOfName:{0}", "titration"));
            
            // Unsubscribing stops new posts, but callbacks already queued can still run after the
            // view is torn down; the handler's ObjectDisposedException catch covers those.
            _worker.KFRegulationUpdated -= KFRegulationUpdateHandler;
            View.DeleteCellRepresentation();
            
            base.TerminatePresentation();
        }

        void KFRegulationUpdateHandler(object sender, KFRegulationUpdatedEventArgs eventArgs)
        {
            // Regulation events may arrive off the UI thread, so the work is posted to the view's
            // context with the event args passed as state.
            View.SynchronizationContext.Post(o =>
                                                 {
                                                     var updatedEventArgs = (KFRegulationUpdatedEventArgs) o;
                                                     KFRegulationInformation regulationInformation = updatedEventArgs.RegulationInformation;
                                                     _duration.Value = regulationInformation.Time;
                                                     _temperature.Value = regulationInformation.Temperature;

                                                     try
                                                     {
                                                         string conditioningMessage;
                                                         // Excess of water takes precedence when both excess
                                                         // flags are set.
                                                         if (regulationInformation.ExcessOfWater)
                                                         {
                                                             conditioningMessage = Resources.ExcessOfWater;
                                                         }
                                                         else if (regulationInformation.ExcessOfTitrant)
                                                         {
                                                             conditioningMessage = Resources.ExcessOfTitrant;
                                                         }
                                                         else
                                                         {
                                                             conditioningMessage = string.Empty;
                                                         }

                                                         View.UpdateCellRepresentation(conditioningMessage, GetDriftRepresentation(regulationInformation.CellDrift));
                                                         View.Duration = _duration.ToHourMinSecond();
                                                         View.Temperature = _temperature.ToString(_temperatureUnit);
                                                         // The stability bar is hidden while titrant is in
                                                         // excess.
                                                         View.HideStabilityProgress = regulationInformation.ExcessOfTitrant;
                                                         View.StabilityProgress = Convert.ToInt32(regulationInformation.StabilityIndicator);

                                                         // Buttons are refreshed only when CanSkip changes,
                                                         // not on every update.
                                                         if (regulationInformation.CanSkip == _canSkip)
                                                             return;
                                                         _canSkip = regulationInformation.CanSkip;
                                                         UpdateButtonsState();
                                                     }
                                                     catch (ObjectDisposedException)
                                                     {
                                                         // ignore errors due to request posted to the sync context but processed when
                                                         // the presenter is not valid anymore
                                                     }

                                                 }, 
            eventArgs);
        }

        protected override void UpdateButtonsState()
        {
            // Abort and stirring speed are always offered; Skip appears only while the worker
            // allows it.
            View.SetButtonsState(ButtonState.Abort, ButtonState.StirringSpeed, _canSkip ? ButtonState.Skip : ButtonState.None);
        }

        static string GetDriftRepresentation(double cellDrift)
        {
            // Drift is rounded to a whole number, so 12.6 displays as "13 µg/min".
            return double.IsNaN(cellDrift) ? Resources.PleaseWait :
                                string.Format(CultureInfo.CurrentCulture, "{0:0} {1}", cellDrift,
                                              "µg/min");
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Abort:
                    _context.AnalysisSequencer.StopCurrentOperation();
                    break;
                // Any other button is ignored by this switch.
                case ButtonState.Skip:
                    _context.AnalysisSequencer.SkipCurrentOperation();
                    break;
                case ButtonState.StirringUp:
                case ButtonState.StirringDown:
                    // Each press moves the stirrer one step up or down, and the view shows the
                    // speed returned by the worker.
                    View.StirringSpeedPercent = _worker.AdjustStirrerSpeed(buttonState == ButtonState.StirringUp ? 1 : -1);
                    break;
            }
        }
    }
}
