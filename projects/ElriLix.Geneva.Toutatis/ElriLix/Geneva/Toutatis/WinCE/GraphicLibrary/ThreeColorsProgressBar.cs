/*
 * A progress bar of 0 to 100 drawn as a rounded, framed track with a rounded bar inside. The bar
 * takes one of three colours after the value: the first (red) in the lower third, Color2 in the
 * middle third and the third (green) in the upper third. Values outside 0..100 are held at the
 * nearest end.
 */
#region Usings
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
#endregion Usings

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// Progress bar whose colour shows the reached third.
    /// </summary>
    public class ThreeColorsProgressBar : UserControl
    {
        #region Attributes

        private const int MaximumValue = 100;
        private const int TrackPadding = 2;

        private int _value;
        private Color _color2;
        private UIPanel uiTrack;
        private UIPanel uiProgress;
        private UIElementPanelControl uiElementPanelControl;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ThreeColorsProgressBar()
        {
            InitializeComponent();
            _color2 = Constants.ColorWarning;
            UpdateProgress();
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets the progress, from 0 to 100.
        /// </summary>
        public int Value
        {
            get { return _value; }
            set
            {
                _value = Math.Max(0, Math.Min(MaximumValue, value));
                UpdateProgress();
            }
        }

        /// <summary>
        /// Gets or sets the colour of the bar in the middle third.
        /// </summary>
        public Color Color2
        {
            get { return _color2; }
            set
            {
                _color2 = value;
                UpdateProgress();
            }
        }

        /// <summary>
        /// Gets or sets the radius of the corners of the track.
        /// </summary>
        public int RoundedCornerRadius
        {
            get { return uiTrack.RoundedCornerRadius; }
            set { uiTrack.RoundedCornerRadius = value; }
        }

        /// <summary>
        /// Gets or sets the radius of the corners of the bar.
        /// </summary>
        public int ProgressCornerRadius
        {
            get { return uiProgress.RoundedCornerRadius; }
            set { uiProgress.RoundedCornerRadius = value; }
        }

        #endregion Public Properties

        #region Private Methods

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateProgress();
        }

        /// <summary>
        /// Sizes the bar to the value and colours it after the reached third.
        /// </summary>
        private void UpdateProgress()
        {
            if (uiProgress == null)
            {
                return;
            }

            int innerWidth = Math.Max(0, Width - 2 * (TrackPadding + uiTrack.BorderThickness));
            int innerHeight = Math.Max(0, Height - 2 * (TrackPadding + uiTrack.BorderThickness));
            uiProgress.Layout = new ElementLayout(HAlignment.Left, VAlignment.Stretch, 0, 0, 0, 0, innerWidth * _value / MaximumValue, innerHeight);
            uiProgress.Visible = _value > 0;
            if (_value * 3 < MaximumValue)
            {
                uiProgress.BackColor = Constants.ColorError;
            }
            else if (_value * 3 < 2 * MaximumValue)
            {
                uiProgress.BackColor = _color2;
            }
            else
            {
                uiProgress.BackColor = Constants.ColorOk;
            }

            uiElementPanelControl.Refresh();
        }

        #endregion Private Methods

        #region Component Designer generated code

        /// <summary>
        /// Initialize components
        /// </summary>
        private void InitializeComponent()
        {
            uiTrack = new UIPanel();
            uiProgress = new UIPanel();
            uiElementPanelControl = new UIElementPanelControl();
            uiElementPanelControl.SuspendElementLayout();
            SuspendLayout();
            // 
            // uiProgress
            // 
            uiProgress.Name = "uiProgress";
            uiProgress.BackColor = Constants.ColorError;
            // 
            // uiTrack
            // 
            uiTrack.BackColor = Constants.GarlaviaWhite;
            uiTrack.BorderColor = Constants.GarlaviaGray2;
            uiTrack.BorderThickness = 1;
            uiTrack.Children.Add(uiProgress);
            uiTrack.EnableScroll = false;
            uiTrack.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 150, 25);
            uiTrack.Name = "uiTrack";
            uiTrack.Padding = new Thickness(TrackPadding);
            // 
            // uiElementPanelControl
            // 
            uiElementPanelControl.BackColor = Color.Transparent;
            uiElementPanelControl.Children.Add(uiTrack);
            uiElementPanelControl.Dock = DockStyle.Fill;
            uiElementPanelControl.Name = "uiElementPanelControl";
            uiElementPanelControl.Size = new Size(150, 25);
            // 
            // ThreeColorsProgressBar
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Transparent;
            Controls.Add(uiElementPanelControl);
            Name = "ThreeColorsProgressBar";
            Size = new Size(150, 25);
            uiElementPanelControl.ResumeElementLayout(false);
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
