/*
 * Builds the list of usable smart probes for the user to choose from, and records the one picked
 * on the run's analysis sequencer. InitializePresentation sets the title from the sequencer kind,
 * labels each probe with its COM port order, fills the local list view and sends the same choices
 * to the PC link. The index of each list entry is the probe's position in _probes, so
 * ProcessButtonSelected maps the chosen index straight back to a probe. A TrySelectChannel
 * external command sets that index remotely and goes through the same Apply path, reporting
 * failure when the index does not fit.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Business.Processes;
    using Common.Data;
    using Common.Services;
    using Data.PCCommunication;
    using Views;
    using Properties;
    using Geneva.WinCE.Tools;

    /// <summary>
    /// The ElectrodeSelection class represents the presenter of a view.
    /// User can select the electrode he wants among connected electrodes.
    /// </summary>
    public class ElectrodeSelectionPresenter : SequencablePresenter<IListBoxSelectionView>
    {
        /// <summary>
        /// Name of this class
        /// </summary>
        private const string ClassName = "ElecSelectPresenter";

        /// <summary>
        /// The analysis sequencer
        /// </summary>
        private readonly AnalysisSequencer _sequencer;

        /// <summary>
        /// The connected electrodes offered to the user
        /// </summary>
        private List<ISmartProbe> _probes;

        private RunContext _context;

        /// <summary>
        /// Initializes a new instance of the ElectrodeSelectionPresenter class.
        /// </summary>
        /// <param name="view">A reference to the ElectrodeSelectionPresenter view</param>
        /// <param name="context">The current RunContext</param>
        /// <param name="instrument">A reference to the instrument</param>
        public ElectrodeSelectionPresenter(IListBoxSelectionView view, RunContext context, ToutatisInstrument instrument)
            : base(view, context.AnalysisSequencer, instrument)
        {
            if (context == null || context.AnalysisSequencer == null)
            {
                throw new ArgumentNullException("context", "The given run context is not valid");
            }

            // The sequencer is kept for reading its UsableSmartProbes and for storing the user's
            // choice on Apply.
            this._sequencer = context.AnalysisSequencer;

            this._context = context;
        }

        /// <summary>
        /// Initializes/Setups the presenter
        /// </summary>
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);
            this.HomeButtonState = true;

            if (this._sequencer is SampleAnalysisSequencer)
            {
                this.View.Text = Resources.SampleAnalysis;
                this.View.SetTitleIcon(TitleIcon.SampleAnalysis);
            }
            else if (this._sequencer is ElectrodeCalibrationSequencer)
            {
                this.View.Text = Resources.ElectrodeCalibration;
                this.View.SetTitleIcon(TitleIcon.CalibrationElectrode);
            }
            else if (this._sequencer is TitrantCalibrationSequencer)
            {
                this.View.Text = Resources.TitrantCalibration;
                this.View.SetTitleIcon(TitleIcon.CalibrationElectrode);
            }

            // Checked after the sequencer-based titles so that a volume calibration overrides
            // whichever title was set above.
            if (this._context.VolumeCalibrationType != VolumeCalibrationType.None)
            {
                this.View.Text = Resources.VolumeCalibration;
                this.View.SetTitleIcon(TitleIcon.CalibrationElectrode);
            }

            string selectionMessage = Resources.SelectElectrodeToUse;

            this.View.WarningMessage = Resources.SeveralConnectedElectrodesCanBeUsed;
            this.View.SelectionMessage = selectionMessage;

            List<string> choicesList = new List<string>();

            // Populate the selection view with the connected electrodes
            this._probes = new List<ISmartProbe>(this._sequencer.UsableSmartProbes);
            // i is both the view's choice id and the position in _probes; both stay in step
            // because every probe adds exactly one choice.
            int i = 0;
            foreach (ISmartProbe probe in this._probes)
            {
                ComOrder order = ComOrder.Unknown;

                string currentProbeComName = probe.ComName;
                // Only the first COM port whose name equals the probe's ComName is used; if none
                // matches, order stays Unknown and the label falls to the default case.
                foreach (var port in this.Instrument.ComPorts.Where(port => currentProbeComName == port.Name))
                {
                    order = port.Order;
                    break;
                }

                string electrodeLabel;
                switch (order)
                {
                    case ComOrder.First:
                        electrodeLabel = Resources.ElectrodePort1;
                        break;
                    case ComOrder.Second:
                        electrodeLabel = Resources.ElectrodePort2;
                        break;
                    default:
                        electrodeLabel = Resources.ElectrodePortUnknown;
                        break;
                }

                // The port label is appended with no separator, for example probe Name plus
                // Resources.ElectrodePort1 for a probe on the first port.
                string probeDisplayedName = probe.Name + electrodeLabel;

                this.View.AddChoice(i, probeDisplayedName);

                // The usage id is appended after the local choice was added, so it only appears in
                // the list sent to the PC, not on the instrument's screen.
                if (this._context.Application != null)
                {
                    probeDisplayedName += "-" + ElectrodeResolver.GetUsageId(this._context.Application, probe);
                }

                choicesList.Add(probeDisplayedName);
                ++i;
            }

            this.View.HideWaitingMessageBox();
            // The PC receives the selection prompt and the choices in the same order as the view,
            // so a channel index coming back from it matches _probes.
            this.Instrument.CommunicationManager.SendChoice(selectionMessage, choicesList.ToArray());
        }

        /// <summary>
        /// Update the current buttons state of the view
        /// </summary>
        protected override void UpdateButtonsState()
        {
            this.View.SetButtonsState(ButtonState.More, ButtonState.Adjust, ButtonState.Apply);
        }

        /// <summary>
        /// Process a ToutatisView clicked button
        /// </summary>
        /// <param name="buttonState">The clicked button</param>
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Apply:
                    // ChoiceSelected indexes _probes directly; an index outside the list makes the
                    // indexer throw ArgumentOutOfRangeException, which ProcessExternalCommand
                    // catches for remote selections.
                    this._sequencer.UserSelectedSmartProbe = this._probes[this.View.ChoiceSelected];
                    this.SetUserChoice(UserChoice.Select);
                    break;
                // More is the left button on this screen and leaves the selection like Home, Stop
                // and Cancel.
                case ButtonState.More:
                case ButtonState.Home:
                case ButtonState.Stop:
                case ButtonState.Cancel:
                    this.SetUserChoice(UserChoice.Exit);
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
        /// <summary>
        /// Handles remote selection of a channel; any other command type is passed to the base
        /// presenter.
        /// </summary>
        protected override bool ProcessExternalCommand(ExternalCommand command)
        {
            switch (command.Type)
            {
                case ExternalCommandType.TrySelectChannel:
                    {
                        int channelIndex = (int) command.Parameter;
                        try
                        {
                            this.View.ChoiceSelected = channelIndex;
                            this.ProcessButtonSelected(ButtonState.Apply);
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            Instrument.CommunicationManager.SendCommandExecutionSuccess(false);
                        }

                        // The command counts as handled whether the selection succeeded or not.
                        return true;
                    }
            }

            return base.ProcessExternalCommand(command);
        }
    }
}
