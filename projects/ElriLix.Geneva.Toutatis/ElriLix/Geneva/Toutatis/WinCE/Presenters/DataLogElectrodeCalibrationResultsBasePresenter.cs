/*
 * Shared base for the data log screens that list the calibration history of the connected smart
 * probes. On initialization it fills the probe picker with probe names, or with a placeholder when
 * no probe is connected, and loads the first probe's history. Each later pick in the view reloads
 * the history for the chosen index. Histories are read only from pH or conductivity probes. They
 * are either reversed or date-filtered according to the repository filter, and kept in
 * FilteredCalibration for derived presenters. Derived classes supply the arrow and action button
 * states, which are offered only when the selected probe has records.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ElriLix.Geneva.Common.Data;

    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
    using ElriLix.Geneva.Toutatis.WinCE.Data;
    using ElriLix.Geneva.Toutatis.WinCE.Views;
    using ElriLix.Geneva.WinCE.Tools;

    public abstract class DataLogElectrodeCalibrationResultsBasePresenter : Presenter<IDataLogElectrodeCalibrationsView>
    {
        /// <summary>
        /// Calibrations the grid shows, which derived presenters act on. With no date filter it is
        /// replaced by a new list; otherwise it is cleared and refilled.
        /// </summary>
        protected List<ElectrodeCalibrationHistory> FilteredCalibration;

        private readonly IResultsRepository _resultRepository;

        /// <summary>
        /// Gates both the button layout and button handling. It is set in InitializePresentation
        /// and GetCalibrationHistory and never cleared here.
        /// </summary>
        private bool _dataLoaded;

        /// <summary>
        /// Count of all histories for the selected probe, taken before date filtering. Buttons can
        /// therefore appear even when the filter leaves FilteredCalibration empty.
        /// </summary>
        protected int NRecords;

        protected IElectrodeDescription ElectrodeDescription;

        protected readonly ISmartProbeConnector SmartProbeConnector;

        protected DataLogElectrodeCalibrationResultsBasePresenter(IDataLogElectrodeCalibrationsView view, IResultsRepository resultsRepository, ISmartProbeConnector probeConnector, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            this._resultRepository = resultsRepository;
            this.SmartProbeConnector = probeConnector;

            // Unsubscribed in TerminatePresentation, so this presenter stops receiving probe picks
            // once it is terminated.
            this.View.NewProbeSelected += this.NewProbeSelectedHandler;
            this.FilteredCalibration = new List<ElectrodeCalibrationHistory>();
        }

        protected override void InitializePresentation()
        {
            this.Logger.Log(Geneva.WinCE.Tools.LoggerSeverity.Debug, LoggerCategory.Navigator, "{0} - InitializePresentation", this);
            this.HomeButtonState = true;
            this.View.SetTitleIcon(TitleIcon.ResultsFileIcon);

            var electrodeNames = new List<string>();
            if (this.SmartProbeConnector.Any())
            {
                foreach (var electrode in this.SmartProbeConnector)
                {
                    electrodeNames.Add(electrode.Name);
                }

                this.GetCalibrationHistory(0); // shows first electrode data
            }
            else
            {
                electrodeNames.Add(Properties.Resources.NoElectrodeConnected);
            }

            // Set even when no probe is connected. NRecords is then 0, so only Home is offered.
            this._dataLoaded = true;
            this.UpdateButtonsState();

            this.View.Filter = this._resultRepository.Filter;
            this.View.ElectrodeNames = electrodeNames;
            this.View.DisplayGrid();
            this.View.InitGraphs(0);
        }

        /// <summary>
        /// Loads the history of the probe at electrodeIndex into the view. NRecords and
        /// FilteredCalibration are reset first, so a probe of another parameter or a failed cast
        /// leaves them empty rather than holding the previous probe's data.
        /// </summary>
        private void GetCalibrationHistory(int electrodeIndex)
        {
            this.NRecords = 0;
            this.FilteredCalibration.Clear();

            // ElementAt throws when the index is out of range, so callers must pass a valid probe
            // index. The null check only covers a null entry.
            this.ElectrodeDescription = this.SmartProbeConnector.ElementAt(electrodeIndex);
            if (this.ElectrodeDescription == null)
            {
                return;
            }

            this.View.ElectrodeId = this.ElectrodeDescription.ParameterId;

            this._dataLoaded = true;

            switch (this.ElectrodeDescription.ParameterId)
            {
                case ParameterId.pH:
                    {
                        var phProbe = this.ElectrodeDescription as IpHCalibrableSmartProbe;
                        if (phProbe == null)
                        {
                            return;
                        }

                        // Reuses the sequence when it is already an array and copies it otherwise,
                        // so it is enumerated only once.
                        var cals = phProbe.CalibrationHistories as ElectrodeCalibrationHistory[] ?? phProbe.CalibrationHistories.ToArray();
                        this.NRecords = cals.Count();
                        // With no date filter the stored order is reversed, e.g. entries A, B, C
                        // show as C, B, A. Returning here skips the date sort and the button
                        // update at the end of the method.
                        if (this._resultRepository.Filter.DateFilterType == DateFilterType.All)
                        {
                            this.View.ElectrodeCalibrationResults = cals.Reverse();

                            this.FilteredCalibration = cals.Reverse().ToList();
                            return;
                        }

                        // Keeps calibrations from DateFrom inclusive up to DateTo exclusive, so
                        // one stamped exactly at DateTo is left out.
                        foreach (var calibration in cals.Where(calibration => calibration.CalibrationDate >= this._resultRepository.Filter.DateFrom && calibration.CalibrationDate < this._resultRepository.Filter.DateTo))
                        {
                            this.FilteredCalibration.Add(calibration);
                        }

                        break;
                    }

                case ParameterId.Conductivity:
                    {
                        var conductivityCalibrableSmartProbe = this.ElectrodeDescription as IConductivityCalibrableSmartProbe;
                        if (conductivityCalibrableSmartProbe == null)
                        {
                            return;
                        }

                        // Same steps as the pH branch, applied to conductivity probes.
                        var cals = conductivityCalibrableSmartProbe.CalibrationHistories as ElectrodeCalibrationHistory[] ?? conductivityCalibrableSmartProbe.CalibrationHistories.ToArray();
                        this.NRecords = cals.Count();
                        if (this._resultRepository.Filter.DateFilterType == DateFilterType.All)
                        {
                            this.View.ElectrodeCalibrationResults = cals.Reverse();

                            this.FilteredCalibration = cals.Reverse().ToList();
                            return;
                        }

                        foreach (var calibration in cals.Where(calibration => calibration.CalibrationDate >= this._resultRepository.Filter.DateFrom && calibration.CalibrationDate < this._resultRepository.Filter.DateTo))
                        {
                            this.FilteredCalibration.Add(calibration);
                        }

                        break;
                    }
            }

            // Filtered results are shown newest first. Parameter ids without a case reach this
            // line with an empty list and NRecords at 0.
            this.View.ElectrodeCalibrationResults = this.FilteredCalibration.OrderByDescending(f => f.CalibrationDate);

            this.UpdateButtonsState();
        }

        /// <summary>
        /// Reloads the history for the picked probe, then redraws the grid and the graphs for the
        /// same index.
        /// </summary>
        private void NewProbeSelectedHandler(object sender, EventArgs args)
        {
            this.GetCalibrationHistory(this.View.ElectrodeSelectedIndex);
            this.View.DisplayGrid();
            this.View.InitGraphs(this.View.ElectrodeSelectedIndex);
            this.UpdateButtonsState();
        }

        protected override void UpdateButtonsState()
        {
            // No button is offered until data is loaded.
            if (!this._dataLoaded)
            {
                this.View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
                return;
            }

            // The derived class supplies the arrow and action states, which are shown only when
            // the probe has at least one record before filtering.
            if (this.NRecords > 0)
            {
                this.View.SetButtonsState(ButtonState.ButtonHome, ArrowButtonState, ActionButonState);
            }
            else
            {
                this.View.SetButtonsState(ButtonState.ButtonHome, ButtonState.None, ButtonState.None);
            }
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            // Presses before data is loaded are ignored.
            if (!this._dataLoaded)
            {
                return;
            }
            base.ProcessButtonSelected(buttonState);
        }

        protected override void TerminatePresentation()
        {
            this.View.NewProbeSelected -= this.NewProbeSelectedHandler;
            base.TerminatePresentation();
        }

        /// <summary>
        /// Button states the derived screen shows next to Home when records exist.
        /// </summary>
        protected abstract ButtonState ActionButonState { get; }
        protected abstract ButtonState ArrowButtonState { get; }
    }
}
