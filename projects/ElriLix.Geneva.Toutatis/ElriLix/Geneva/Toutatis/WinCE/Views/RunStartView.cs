/*
 * Shows the pre-run screen: operator, titrant, electrode and sample or calibration lines, two
 * choice lists for sample name and sample analysis type, a start tile, an advice text and a KF
 * cell standby area with stability bar, drift value and warning. Callers drive it through
 * write-only properties whose setters mostly update text and hide a control when its text is null
 * or empty. SolutionName and ReplicateNumber share two private fields, and both rebuild the
 * single-item solution list through UpdateSolutionName. Left and Right keys spin whichever choice
 * list is selected, and selection changes in the analysis type list are relayed as
 * SampleAnalysisTypeModified.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public partial class RunStartView : View, IRunStartView
    {
        #region Constructors

        public RunStartView(ILogger logger, ISoundsPlayer player)
            :base(logger, player)
        {
            // Must run before the lines below, which set properties on controls it creates.
            InitializeComponent();

            // The designer leaves both lists showing the placeholder value "ChoiceList"; these
            // lines blank them.
            choiceListSolutionName.Value = string.Empty;
            choiceListSampleAnalysisType.Value = string.Empty;
            _replicateNumber = 0;
            // With the name already empty, a later SolutionName of empty string returns early and
            // never fills the list.
            _solutionName = string.Empty;

            pairsTitrant.BoldText = Properties.Resources.Titrant;
            pairOperator.BoldText = Properties.Resources.Operator;
            ArrowKeyManager = new VerticalListArrowKeysManager(logger);
        }
        #endregion

        #region View override
        public override void DefineControlNavigation()
		{
			// Places the five selectable controls in one column, rows 0 to 4, each with the
			// navigation profile used when it is activated.
			DefineControlNavigation(0, 0, tileInformation, NavigationProfile.GoToMachineInformationViewOnSort);
			DefineControlNavigation(0, 1, tileOperator, NavigationProfile.GoToOperatorChoiceListViewOnSort);
			DefineControlNavigation(0, 2, choiceListSolutionName, NavigationProfile.GoToSameView);
			DefineControlNavigation(0, 3, choiceListSampleAnalysisType, NavigationProfile.None);
            DefineControlNavigation(0, 4, tileStart, NavigationProfile.RunStart);
				
			
			// Define last tile that won't come back
			CurrentSelectableControl = tileStart;
		}

        protected override void ProcessKeyDown(Keys key)
        {
            // Only a selected ChoiceList reacts to Left and Right; the null sender is passed
            // straight to its spin handler.
            ChoiceList choiceList = CurrentSelectableControl as ChoiceList;
            if (choiceList != null)
            {
                switch (key)
                {
                    case Keys.Left:
                        choiceList.SpinButton_KeyDown(null, new KeyEventArgs(Keys.Left));
                        break;
                    case Keys.Right:
                        choiceList.SpinButton_KeyDown(null, new KeyEventArgs(Keys.Right));
                        break;
                    default:
                        break;
                }
            }

            // Every key, Left and Right included, still reaches the base handling after any spin.
            base.ProcessKeyDown(key);
        }
        #endregion 


        #region IStartView
        public string SolutionName
        {
            set
            {
                // Skips rebuilding the list when the name is unchanged.
                if (_solutionName == value) return;

                _solutionName = value;
                UpdateSolutionName();
            }
        }

        public string Operator
        {
            set { pairOperator.NormalText = value; }
        }

        public string Blank
        {
            set { }
        }

        public string Titrant
        {
            set
            {
                pairsTitrant.NormalText = value;
                pairsTitrant.Visible = !String.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Solution and LastCalibrationTitrant write the same pair, so whichever setter runs last
        /// decides its text and visibility.
        /// </summary>
        public string Solution
        {
            set
            {
                pairsSampleStandardOrLastCalibration.NormalText = value;
                pairsSampleStandardOrLastCalibration.Visible = !String.IsNullOrEmpty(value);
            }
        }

        public string LastCalibrationTitrant
        {
            set
            {
                pairsSampleStandardOrLastCalibration.NormalText = value;
                pairsSampleStandardOrLastCalibration.Visible = !String.IsNullOrEmpty(value);
            }
        }

        public string ProbeDescription
        {
            set { pairsElectrode.NormalText = value; }
        }

        public string ProbeStatus
        {
            set
            {
                lblProbeStatus.Text = value;
                lblProbeStatus.Visible = !String.IsNullOrEmpty(value);
            }
        }

        public string TitrantStatus
        {
            set
            {
                lblTitrantStatus.Text = value;
                lblTitrantStatus.Visible = !String.IsNullOrEmpty(value);
            }
        }

        public bool HasSingleProbe
        {
            set { pairsElectrode.BoldText = value ? Properties.Resources.Probe : Properties.Resources.Probes; }
        }

        public int ReplicateNumber
        {
            set
            {
                if(_replicateNumber == value) return;

                _replicateNumber = value;
                UpdateSolutionName();
            }
        }

        public bool StartTileEnabled
        {
            get { return tileStart.Enabled; }
            set
            {
                tileStart.Enabled = value;

                labelAdvices.Enabled = value;
                    
                // Moves selection off the disabled start tile; enabling it again does not move the
                // selection back.
                if(!value)
                    CurrentSelectableControl = tileInformation;
            }
        } 
        
        public bool SampleNameEnable
        {
            set
            {
                labelSolutionName.Enabled = value;
                choiceListSolutionName.Enabled = value;

                // Re-enabling leaves the background transparent; the designer gray is not
                // restored.
                if (!value)
                    choiceListSolutionName.UnSelectedBackColor = System.Drawing.Color.Transparent;
            }
        }

        public bool SampleAnalysisTypeEnabled
        {
            set
            {
                choiceListSampleAnalysisType.Enabled = value;
                labelSampleAnalysisType.Enabled = value;

                if (!value)
                    choiceListSampleAnalysisType.UnSelectedBackColor = System.Drawing.Color.Transparent;
            }
        }

        public string StartAdvices
        {
            get { return labelAdvices.Text; }
            set { labelAdvices.Text = value; }
        }

        private void UpdateSolutionName()
        {
            // Replicate 3 with name "S1" gives "S1 (" plus the ReplicateNumber resource plus "3)";
            // a replicate of 0 or less shows the bare name.
            string sampleIdentifier = _replicateNumber > 0 ? string.Format(CultureInfo.CurrentCulture, "{0} ({1}{2})", _solutionName, Properties.Resources.ReplicateNumber, _replicateNumber) : _solutionName;

            // The list always holds exactly this one identifier, so spinning offers no other
            // value.
            choiceListSolutionName.Items.Clear();
            choiceListSolutionName.Items.Add(sampleIdentifier);
            choiceListSolutionName.Value = sampleIdentifier;
        }

        public AnalysisType AnalysisType
        {
            set
            {
                // Only TitrantCalibration changes text and layout; any other value leaves the view
                // as it is.
                if (value == AnalysisType.TitrantCalibration)
                {
                    pairsSampleStandardOrLastCalibration.BoldText = Properties.Resources.LastTitrantCalibration;
                    labelSolutionName.Text = Properties.Resources.Standard;

                    // Adjust height
                    choiceListSolutionName.Height *= 2;
                    // Centers the taller list on the label: height 30 becomes 60, so newY = 285 -
                    // 30 + 15 + 2 = 272.
                    int newY = labelSolutionName.Location.Y - (choiceListSolutionName.Height / 2) + (labelSolutionName.Height / 2) + 2;
                    choiceListSolutionName.Location = new System.Drawing.Point(choiceListSolutionName.Location.X, newY);
                }
            }
        }

        public Data.SampleAnalysisType SampleAnalysisType
        {
            // Maps the shown description back to the enum; when ParseDescription returns null,
            // Sample is used.
            get { return (Data.SampleAnalysisType)(EnumHelper.ParseDescription(Data.SampleAnalysisType.Sample, choiceListSampleAnalysisType.Value) ?? Data.SampleAnalysisType.Sample); }
            set { choiceListSampleAnalysisType.Value = EnumHelper.GetDescription(value); }
        }

        public void HideSampleAnalysisType()
        {
            labelSampleAnalysisType.Visible = false;
            choiceListSampleAnalysisType.Visible = false;

            // adjust solution name and liste
            labelSolutionName.Height *= 2;
            // Centers the doubled label on tileSample: 235 + (90 - 60) / 2 + 2 = 252, and the list
            // moves to the same Y.
            int newY = tileSample.Location.Y + (tileSample.Height - labelSolutionName.Height) / 2 + 2;
            labelSolutionName.Location = new System.Drawing.Point(labelSolutionName.Location.X, newY);
            choiceListSolutionName.Location = new System.Drawing.Point(choiceListSolutionName.Location.X, newY);
        }

        public void AddSampleAnalysisTypeChoice(string choice)
        {
            choiceListSampleAnalysisType.Items.Add(choice);
        }

        public void EmptySampleAnalysisTypeChoice()
        {
            choiceListSampleAnalysisType.Items.Clear();
        }

        public void UpdateSolutionDescription()
        {
            // Reads SampleAnalysisType from the list's current value, so call this after that
            // value changes to keep both labels in step.
            pairsSampleStandardOrLastCalibration.BoldText = string.Format(CultureInfo.CurrentCulture, "{0}:", Data.SampleAnalysisTypeExtends.ToLabel(SampleAnalysisType));
            labelSolutionName.Text = string.Format(CultureInfo.CurrentCulture, "{0} {1}:", Data.SampleAnalysisTypeExtends.ToLabel(SampleAnalysisType), Properties.Resources.Name);
        }

        public bool KFCellStandbyVisible
        {
            set
            {
                lblKFCellDriftHeader.Visible = value;
                lblKFCellDriftValue.Visible = value;
                // Stability bar and header follow the same flag, while the warning is hidden every
                // time this is set.
                KFCellStandbyStabilityVisible = value;
                lblKFWarning.Visible = false;

                // Shrinks the advice text to end 3 pixels above the bar: 385 - 330 - 3 = 52; when
                // hidden it returns to the start tile's height, 100 in the designer layout.
                if(value)
                    labelAdvices.Height = pgbCellStandby.Top - labelAdvices.Top - 3;
                else
                    labelAdvices.Height = tileStart.Height;
            }
        }

        public bool KFCellStandbyStabilityVisible
        {
            set
            {
                lblKFStabilityHeader.Visible = value;
                pgbCellStandby.Visible = value;
            }
        }

        public int KFCellStandbyStability
        {
            set { pgbCellStandby.Value = value; }
        }

        public string KFWarningMessage
        {
            set
            {
                bool showWarning = !string.IsNullOrEmpty(value);

                // Returns early when text and visibility already match, so repeated identical
                // updates change nothing.
                if (value == lblKFWarning.Text && lblKFWarning.Visible == showWarning)
                    return;
                
                lblKFWarning.Text = value;
                lblKFWarning.Visible = showWarning;
                // Warning and drift header and value are shown in turn, never together.
                lblKFCellDriftHeader.Visible = !showWarning;
                lblKFCellDriftValue.Visible = !showWarning;
            }
        }

        public string KFCellDrift
        {
            set { lblKFCellDriftValue.Text = value; }
        }

        public event EventHandler<EventArgs> SampleAnalysisTypeModified;
        #endregion

        #region Event handler
        private void choiceListAnalysisType_SelectionChanged(object sender, EventArgs e)
        {
            // Copying the delegate first keeps an unsubscribe between the null check and the call
            // from invoking null.
            EventHandler<EventArgs> handler = SampleAnalysisTypeModified;

            if(handler != null)
                handler(sender, e);
        }
        #endregion
        
        #region Fields
        /// <summary>
        /// Shared by the SolutionName and ReplicateNumber setters, which compare against them
        /// before calling UpdateSolutionName.
        /// </summary>
        private int _replicateNumber;
        private string _solutionName;
        #endregion
    }
}
