/*
 * Base screen for running a method. It shows the current action, the operator or titrant, the
 * sample or standard name with its replicate number, an optional blank value and a stirring speed
 * spin list running from 0% to 100%. The interface setters write straight into these controls.
 * Solution and ReplicateNumber share one stored state and rebuild a single line together. While
 * the stirrer is enabled, the Up and Down keys and the spin arrows all pass through ProcessKeyDown
 * and become stirring button selections instead of reaching the focused control. Derived views
 * call PlaceRunLines to put these lines above their own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Views.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public class RunMethodBaseView : View, IRunMethodBaseView
    {
        #region Private members

        private System.ComponentModel.IContainer components;
        protected global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelAction;
        protected global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultBox resultBoxInformation;
        protected global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsSolution;
        protected global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsOperator;
        protected global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList clStirring;
        protected global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs pairsBlank;
        private int _replicateNumber;
        private string _solutionName;
        #endregion

        #region Operations

        #region Constructor / Destructor
        /// <summary>
        /// Fields are reset before InitializeComponent, and InitializeStirringComponent must come
        /// after it because it fills the clStirring instance created there.
        /// </summary>
        protected RunMethodBaseView()
        {
            _replicateNumber = 0;
            _solutionName = string.Empty;

            InitializeComponent();
            InitializeStirringComponent();
        }

        protected RunMethodBaseView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            _replicateNumber = 0;
            _solutionName = string.Empty;
            InitializeComponent();
            // Key forwarding starts enabled; ProcessKeyDown switches it off and on for each key
            // afterwards.
            SendKeyDownToCurrentSelectableControl = true;
            InitializeStirringComponent();
        }

        /// <summary>
        /// Initialize Stirring initialize component data of the clStirring Spin list.
        /// </summary>
        private void InitializeStirringComponent()
        {
            // Add value in stirring spin list.
            for (int cpt = STIRRING_MIN; cpt <= STIRRING_MAX; cpt++)
            {
                // Adds 101 entries. Because STIRRING_MIN is 0, the entry at index i is the
                // formatted text for i percent, so index 35 shows the StirringFormat text built
                // with 35.
                clStirring.Items.Add(string.Format(Resources.StirringFormat, cpt));
            }
            // Display default stirring.
            clStirring.SelectedIndex = STIRRING_DEFAULT;
            clStirring.IsSpinChanged = true;
            // This sets the field directly rather than the property, so clStirring.Visible is left
            // as the designer set it.
            _stirrerEnable = true;
        }
        #endregion

        #region IRunMethodBaseView Members
        /// <summary>
        /// Set the message on the label.
        /// </summary>
        public string ProgressMessage { set { labelAction.Text = value; } }

        /// <summary>
        /// Set Analysis type
        /// </summary>
        public AnalysisType AnalysisType
        {
            set
            {
                // Calibration and Validation label the pairs Standard and Titrant; every other
                // analysis type gets Sample and Operator.
                if (value == AnalysisType.Calibration || value == AnalysisType.Validation)
                {
                    pairsSolution.BoldText = global::ElriLix.Geneva.Toutatis.WinCE.Views.Properties.Resources.Standard;
                    pairsOperator.BoldText = global::ElriLix.Geneva.Toutatis.WinCE.Views.Properties.Resources.Titrant;
                }
                else
                {
                    pairsSolution.BoldText = global::ElriLix.Geneva.Toutatis.WinCE.Views.Properties.Resources.Sample;
                    pairsOperator.BoldText = global::ElriLix.Geneva.Toutatis.WinCE.Views.Properties.Resources.Operator;
                }
            }
        }

        public SampleAnalysisType SampleAnalysisType
        {
            set
            {
                // This replaces whatever label AnalysisType set for the solution line, using the
                // type's own label plus a colon, and resets the operator label.
                pairsSolution.BoldText = value.ToLabel() + ":";
                pairsOperator.BoldText = global::ElriLix.Geneva.Toutatis.WinCE.Views.Properties.Resources.Operator;
            }
        }
        /// <summary>
        /// Set blank value.
        /// </summary>
        public string Blank
        {
            set
            {
                pairsBlank.NormalText = value;
                // pairsBlank starts hidden in InitializeComponent, and this is the only place in
                // this class that shows it; nothing here hides it again.
                pairsBlank.Visible = true;
            }
        }

        /// <summary>
        /// Set solution value.
        /// </summary>
        public string Solution
        {
            set
            {
                // Unchanged values skip the rebuild. Because the field starts as string.Empty,
                // setting an empty name first leaves the designer text "!Solution!" in place.
                if (_solutionName == value)
                {
                    return;
                }

                _solutionName = value;
                UpdateSolutionName();
            }
        }

        /// <summary>
        /// Set titrant value.
        /// </summary>
        public string Titrant
        {
            set
            {
                // Titrant and Operator write the same text field, so the last one set is the one
                // displayed.
                pairsOperator.NormalText = value;
            }
        }

        /// <summary>
        /// Set replicate number.
        /// </summary>
        public int ReplicateNumber
        {
            set
            {
                if (_replicateNumber == value)
                {
                    return;
                }

                _replicateNumber = value;
                // For example, solution "S1" with replicate 2 becomes "S1 (" + the ReplicateNumber
                // resource text + "2)". A value of 0 or less shows the bare name. Starting at 0,
                // setting 0 returns early and changes nothing.
                UpdateSolutionName();
            }
        }

        /// <summary>
        /// Set operator name value.
        /// </summary>
        public string Operator
        {
            set { pairsOperator.NormalText = value; }
        }

        private bool _stirrerEnable;
        protected bool StirrerEnable
        {
            // The getter is private, so only ProcessKeyDown in this class reads the flag. The
            // setter also shows or hides the spin list.
            private get { return _stirrerEnable; }
            set
            {
                _stirrerEnable = value;
                clStirring.Visible = value;
            }
        }

        /// <summary>
        /// Set the stirring speed.
        /// </summary>
        public int StirringSpeedPercent { set { clStirring.SelectedIndex = value; } }
        #endregion

        /// <summary>
        /// Process keyDown event.
        /// </summary>
        /// <param name="key">Event key.</param>
        protected override void ProcessKeyDown(Keys key)
        {
            // Enable Stirrer ?
            if (StirrerEnable)
            {
                // Define what kkey was pressed and spin the control
                if (key == Keys.Up)
                {
                    // Forwarding is turned off so the focused control does not also handle the
                    // same Up key.
                    OnButtonSelected(ButtonState.StirringUp);
                    SendKeyDownToCurrentSelectableControl = false;
                    return;
                }
                if (key == Keys.Down)
                {
                    OnButtonSelected(ButtonState.StirringDown);
                    SendKeyDownToCurrentSelectableControl = false;
                    return;
                }
            }
            // Any other key, or any key while the stirrer is disabled, restores forwarding before
            // the base class handles it.
            SendKeyDownToCurrentSelectableControl = true;
            base.ProcessKeyDown(key);
        }

        /// <summary>
        /// Select button stirring up or stirring down with spinbutton.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">event.</param>
        private void OnStirringChanges(object sender, EventArgs e)
        {
            // The key is recovered from the spin event so that arrow clicks follow the same
            // stirrer check and button mapping as the hardware keys.
            SpinEventArgs spinEventArgs = (SpinEventArgs)e;
            ProcessKeyDown(spinEventArgs.Key);
        }

        /// <summary>
        /// Places the run's lines above a step's own ones (the form resources place none): the action, operator,
        /// sample, blank and the stirring choice at the ChoiceList's own 48-px height; a step's lines start at 180.
        /// </summary>
        protected void PlaceRunLines()
        {
            labelAction.Bounds = new Rectangle(10, 45, 620, 21);
            pairsOperator.Bounds = new Rectangle(10, 66, 620, 30);
            pairsSolution.Bounds = new Rectangle(10, 96, 620, 30);
            // The blank and the stirring list share the row at y 126. The blank spans x 10 to 310
            // and the list spans 389 to 630, so they do not overlap.
            pairsBlank.Bounds = new Rectangle(10, 126, 300, 30);
            clStirring.Bounds = new Rectangle(389, 126, 241, 48);
        }

        /// <summary>
        /// Update solution name.
        /// </summary>
        private void UpdateSolutionName()
        {
            // If replicate number = 0, replicate number is not displayed.
            pairsSolution.NormalText = _replicateNumber > 0 ? string.Format(CultureInfo.CurrentCulture, "{0} ({1}{2})", _solutionName, global::ElriLix.Geneva.Toutatis.WinCE.Views.Properties.Resources.ReplicateNumber, _replicateNumber) : _solutionName;
        }
        #endregion
        
        #region IDisposable
        /// <summary>
        /// Disposes of the resources (other than memory) used by this Form. 
        /// </summary>
        /// <param name="disposing">
        /// <b>True</b> to release both managed and unmanaged resources; 
        /// <b>false</b> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // If disposing equals true, dispose all managed and unmanaged resources.
            if (disposing && (components != null))
            {
                // Components are released only on explicit disposal; base.Dispose runs in both
                // cases.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Each control's remaining layout comes from ApplyResources. The SpinButtonClick handler
        /// is attached here, so the constructors must call this method first. Each SetChildIndex
        /// call moves its control to index 0, which leaves pairsBlank, the last one moved, at the
        /// front.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunMethodBaseView));
            this.labelAction = new global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.resultBoxInformation = new global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultBox();
            this.pairsSolution = new global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsOperator = new global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.clStirring = new global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList();
            this.pairsBlank = new global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.SuspendLayout();
            //
            // labelAction
            //
            this.labelAction.AutoSize = false;
            this.labelAction.BackColor = System.Drawing.Color.Transparent;
            this.labelAction.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelAction.BorderThickness = -1;
            this.labelAction.CornerRadius = 0;
            resources.ApplyResources(this.labelAction, "labelAction");
            this.labelAction.Name = "labelAction";
            this.labelAction.TextAlignment = global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.MiddleLeft;
            this.labelAction.TextFont = global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold9;
            this.labelAction.WordWrap = true;
            //
            // resultBoxInformation
            //
            this.resultBoxInformation.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.resultBoxInformation, "resultBoxInformation");
            this.resultBoxInformation.Name = "resultBoxInformation";
            //
            // pairsSolution
            //
            this.pairsSolution.BackColor = System.Drawing.Color.Transparent;
            this.pairsSolution.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsSolution.BoldSplitPercent = 20;
            this.pairsSolution.BoldText = "!Solution Desc!:";
            this.pairsSolution.BoldTextFont = global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.BoldLarge;
            resources.ApplyResources(this.pairsSolution, "pairsSolution");
            this.pairsSolution.Name = "pairsSolution";
            this.pairsSolution.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsSolution.NormalText = "!Solution!";
            this.pairsSolution.RegularTextFont = global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            //
            // pairsOperator
            //
            this.pairsOperator.BackColor = System.Drawing.Color.Transparent;
            this.pairsOperator.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsOperator.BoldSplitPercent = 40;
            this.pairsOperator.BoldText = "Operator:";
            this.pairsOperator.BoldTextFont = global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.BoldLarge;
            resources.ApplyResources(this.pairsOperator, "pairsOperator");
            this.pairsOperator.Name = "pairsOperator";
            this.pairsOperator.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsOperator.NormalText = "!Operator!";
            this.pairsOperator.RegularTextFont = global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            //
            // clStirring
            //
            this.clStirring.ArrowsForeColor = System.Drawing.Color.Black;
            this.clStirring.BackColor = System.Drawing.Color.Transparent;
            this.clStirring.IsSpinChanged = true;
            resources.ApplyResources(this.clStirring, "clStirring");
            this.clStirring.Name = "clStirring";
            this.clStirring.SelectedBackColor = System.Drawing.Color.Transparent;
            this.clStirring.SelectedTextFont = global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.BoldLarge;
            this.clStirring.ShowArrows = true;
            this.clStirring.TextAlignment = global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.MiddleCenter;
            this.clStirring.TextFont = global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.BoldLarge;
            this.clStirring.TextForeColor = System.Drawing.Color.Black;
            this.clStirring.UnSelectedBackColor = System.Drawing.Color.Transparent;
            this.clStirring.Value = "ChoiceList";
            this.clStirring.SpinButtonClick += OnStirringChanges;
            //
            // pairsBlank
            //
            this.pairsBlank.BackColor = System.Drawing.Color.Transparent;
            this.pairsBlank.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsBlank.BoldSplitPercent = 30;
            this.pairsBlank.BoldText = "Blank:";
            this.pairsBlank.BoldTextFont = global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.BoldLarge;
            resources.ApplyResources(this.pairsBlank, "pairsBlank");
            this.pairsBlank.Name = "pairsBlank";
            this.pairsBlank.Visible = false;
            this.pairsBlank.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsBlank.NormalText = "!Blank!";
            this.pairsBlank.RegularTextFont = global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            //
            // RunMethodBaseView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pairsBlank);
            this.Controls.Add(this.clStirring);
            this.Controls.Add(this.pairsSolution);
            this.Controls.Add(this.pairsOperator);
            this.Controls.Add(this.resultBoxInformation);
            this.Controls.Add(this.labelAction);
            this.Name = "RunMethodBaseView";
            this.Controls.SetChildIndex(this.labelAction, 0);
            this.Controls.SetChildIndex(this.resultBoxInformation, 0);
            this.Controls.SetChildIndex(this.pairsOperator, 0);
            this.Controls.SetChildIndex(this.pairsSolution, 0);
            this.Controls.SetChildIndex(this.clStirring, 0);
            this.Controls.SetChildIndex(this.pairsBlank, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Minimum stirring value.
        /// </summary>
        private const int STIRRING_MIN = 0;

        /// <summary>
        /// Maximum stirring value.
        /// </summary>
        private const int STIRRING_MAX = 100;

        /// <summary>
        /// Default stirring value.
        /// </summary>
        private const int STIRRING_DEFAULT = 0;
        #endregion

    }
}
