/*
 * Lets the user pick a stirring speed from 0 to 100 percent in a spin choice list, with an
 * optional line of explanatory text. The list holds 101 formatted entries whose index equals the
 * percent, so StirringSpeedPercent selects an entry directly from the value. Up and Down keys
 * become Increase and Decrease button selections while the list is visible. They arrive either as
 * key presses or from the list's spin buttons through OnStirringChanges. Other keys go to the base
 * key handling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Views.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// Editing the speed for the stirring during manual sequence in manual instrument mode.
    /// </summary>
    public class StirringManualActivationView : View, IStirringManualActivationView
    {
        #region Constructor

        public StirringManualActivationView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();

            ArrowKeyManager = new VerticalListArrowKeysManager(logger);
            SendKeyDownToCurrentSelectableControl = true;

            // The loop includes 100, so it adds 101 items. Item i shows percent i; for example,
            // index 25 shows the format filled in with 25.
            for (int i = 0; i <= 100; i++)
            {
                clStirring.Items.Add(string.Format(Resources.StirringFormat, i));
            }

            // The view starts at 0 percent until a value is assigned through StirringSpeedPercent.
            clStirring.SelectedIndex = 0;
            DefineControlNavigation(0, 0, clStirring);
            clStirring.TextForeColor = Color.Black;
            // Black replaces the White arrow color that the designer code sets.
            clStirring.ArrowsForeColor = Color.Black;
            clStirring.IsSpinChanged = true;

            clStirring.SpinButtonClick += OnStirringChanges;

            labelAdditionalInformation.Text = string.Empty;
        }

        #endregion Constructor

        #region IStirringManualActivationView Members

        /// <summary>
        /// Supiplementary text to add for explaining manual sequence.
        /// </summary>
        public string AdditionalInformationLine
        {
            set
            {
                labelAdditionalInformation.Text = value;
                labelAdditionalInformation.Visible = true;
            }
        }

        /// <summary>
        /// Speed percent value of the stirring in manual sequence..
        /// </summary>
        public int StirringSpeedPercent
        {
            set
            {
                // The value is used directly as a list index, so it must lie between 0 and 100.
                clStirring.SelectedIndex = value;
                clStirring.Visible = true;
            }
        }

        #endregion IStirringManualActivationView Members

        #region Protected Methods

        /// <summary>
        /// Process KeyDown event.
        /// </summary>
        /// <param name="key">The key pressed.</param>
        protected override void ProcessKeyDown(Keys key)
        {
            // For Up and Down the flag is cleared, so the list does not also act on the key. Any
            // other key sets the flag again before the base handling runs.
            if (clStirring.Visible && key == Keys.Up)
            {
                OnButtonSelected(ButtonState.Increase);
                SendKeyDownToCurrentSelectableControl = false;
            }
            else if (clStirring.Visible && key == Keys.Down)
            {
                OnButtonSelected(ButtonState.Decrease);
                SendKeyDownToCurrentSelectableControl = false;
            }
            else
            {
                SendKeyDownToCurrentSelectableControl = true;
                base.ProcessKeyDown(key);
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Forwards the spin button key of the stirring list to the key handling.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Spin event argument</param>
        private void OnStirringChanges(object sender, EventArgs e)
        {
            // The cast expects SpinButtonClick to supply SpinEventArgs. The spin key then takes
            // the same path as a key pressed on the device.
            SpinEventArgs spinE = (SpinEventArgs)e;
            this.ProcessKeyDown(spinE.Key);
        }
        #endregion Event Handling

        #region Dispose
        /// <summary>
        /// Releases the designer container before the base view disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Generated Code
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(StirringManualActivationView));
            this.labelAdditionalInformation = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.clStirring = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList();
            this.SuspendLayout();
            // 
            // labelAdditionalInformation
            // 
            this.labelAdditionalInformation.AutoSize = false;
            this.labelAdditionalInformation.BackColor = System.Drawing.Color.Transparent;
            this.labelAdditionalInformation.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelAdditionalInformation.BorderThickness = -1;
            this.labelAdditionalInformation.CornerRadius = 0;
            resources.ApplyResources(this.labelAdditionalInformation, "labelAdditionalInformation");
            this.labelAdditionalInformation.Name = "labelAdditionalInformation";
            this.labelAdditionalInformation.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelAdditionalInformation.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.VerySmall;
            this.labelAdditionalInformation.WordWrap = true;
            // 
            // clStirring
            // 
            this.clStirring.ArrowsForeColor = System.Drawing.Color.White;
            this.clStirring.BackColor = System.Drawing.Color.Transparent;
            this.clStirring.IsSpinChanged = true;
            resources.ApplyResources(this.clStirring, "clStirring");
            this.clStirring.Name = "clStirring";
            this.clStirring.SelectedBackColor = System.Drawing.Color.Transparent;
            this.clStirring.SelectedTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Header18;
            this.clStirring.ShowArrows = true;
            this.clStirring.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Right;
            this.clStirring.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.clStirring.TextForeColor = System.Drawing.Color.Black;
            this.clStirring.UnSelectedBackColor = System.Drawing.Color.Transparent;
            this.clStirring.Value = "ChoiceList";
            // 
            // this
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.clStirring);
            this.Controls.Add(this.labelAdditionalInformation);
            this.Name = "StirringManualActivationView";
            this.Controls.SetChildIndex(this.labelAdditionalInformation, 0);
            this.Controls.SetChildIndex(this.clStirring, 0);
            this.ResumeLayout(false);
        }
        #endregion

        private IContainer components;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelAdditionalInformation;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList clStirring;
    }
}
