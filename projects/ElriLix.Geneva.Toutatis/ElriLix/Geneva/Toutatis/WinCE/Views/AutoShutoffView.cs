/*
 * Shows an auto-shutoff time of day as two spin lists, an hour list above a minute list, under a
 * help message. Setting TimeOfDay stores the value and rebuilds both lists for the current
 * culture. The hour list is 12-hour with AM/PM when the short time pattern uses "tt", and 24-hour
 * otherwise. Reading TimeOfDay rebuilds a TimeSpan from the two selected indices, so each list's
 * item order must match its hour or minute number.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using System;
    using System.Globalization;
    using Common.Services;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// The AutoShutoff MVP View
    /// </summary>
    public class AutoShutoffView : View, ISystemAutoShutoffView
    {
        /// <summary>
        /// Required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Once filled, index i of this list stands for hour i of the day in both the 12-hour and
        /// the 24-hour layout.
        /// </summary>
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList hourUpDown;
        /// <summary>
        /// Once filled, index i of this list is minute i, from 0 to 59.
        /// </summary>
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList minutesUpDown;
        /// <summary>
        /// Shows the text written through HelpMessage.
        /// </summary>
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelTitle;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelHourTitle;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelMinuteTitle;

        /// <summary>
        /// The current autoshutoff current time of day
        /// </summary>
        private TimeSpan _timeOfDay;

        /// <summary>
        /// General Dispose call
        /// </summary>
        /// <param name="disposing">Release managed components</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method initialize all children custom components
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoShutoffView));
            this.hourUpDown = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList();
            this.minutesUpDown = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList();
            this.labelTitle = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelHourTitle = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelMinuteTitle = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // hourUpDown
            // 
            this.hourUpDown.BackColor = System.Drawing.Color.Transparent;
            this.hourUpDown.IsSpinChanged = false;
            this.hourUpDown.Items.Add("00 AM");
            resources.ApplyResources(this.hourUpDown, "hourUpDown");
            this.hourUpDown.Name = "hourUpDown";
            this.hourUpDown.SelectedBackColor = System.Drawing.Color.FromArgb(0, 102, 204);
            this.hourUpDown.SelectedTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontE;
            this.hourUpDown.ShowArrows = true;
            this.hourUpDown.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.hourUpDown.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontC;
            this.hourUpDown.Value = "00 AM";
            // 
            // minutesUpDown
            // 
            this.minutesUpDown.BackColor = System.Drawing.Color.Transparent;
            this.minutesUpDown.IsSpinChanged = false;
            this.minutesUpDown.Items.Add("00");
            resources.ApplyResources(this.minutesUpDown, "minutesUpDown");
            this.minutesUpDown.Name = "minutesUpDown";
            this.minutesUpDown.SelectedBackColor = System.Drawing.Color.FromArgb(0, 102, 204);
            this.minutesUpDown.SelectedTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontE;
            this.minutesUpDown.ShowArrows = true;
            this.minutesUpDown.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.minutesUpDown.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontC;
            this.minutesUpDown.Value = "00";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = false;
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelTitle.BorderThickness = -1;
            this.labelTitle.CornerRadius = 0;
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelTitle.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontA;
            this.labelTitle.WordWrap = true;
            // 
            // labelHourTitle
            // 
            this.labelHourTitle.AutoSize = false;
            this.labelHourTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelHourTitle.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelHourTitle.BorderThickness = -1;
            this.labelHourTitle.CornerRadius = 0;
            resources.ApplyResources(this.labelHourTitle, "labelHourTitle");
            this.labelHourTitle.Name = "labelHourTitle";
            this.labelHourTitle.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.labelHourTitle.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontC;
            this.labelHourTitle.WordWrap = true;
            // 
            // labelMinuteTitle
            // 
            this.labelMinuteTitle.AutoSize = false;
            this.labelMinuteTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelMinuteTitle.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelMinuteTitle.BorderThickness = -1;
            this.labelMinuteTitle.CornerRadius = 0;
            resources.ApplyResources(this.labelMinuteTitle, "labelMinuteTitle");
            this.labelMinuteTitle.Name = "labelMinuteTitle";
            this.labelMinuteTitle.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.labelMinuteTitle.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.FontC;
            this.labelMinuteTitle.WordWrap = true;
            // 
            // AutoShutoffView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelMinuteTitle);
            this.Controls.Add(this.labelHourTitle);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.minutesUpDown);
            this.Controls.Add(this.hourUpDown);
            this.Name = "AutoShutoffView";
            this.Controls.SetChildIndex(this.hourUpDown, 0);
            this.Controls.SetChildIndex(this.minutesUpDown, 0);
            this.Controls.SetChildIndex(this.labelTitle, 0);
            this.Controls.SetChildIndex(this.labelHourTitle, 0);
            this.Controls.SetChildIndex(this.labelMinuteTitle, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="logger">Global logger</param>
        /// <param name="player">Default sounds player</param>
        public AutoShutoffView(ILogger logger, ISoundsPlayer player) : base(logger, player)
        {
            // This must run first because it creates the labels whose text is set below.
            this.InitializeComponent();
            // A vertical arrow-key manager suits the layout, with hour in row 0 and minutes in row
            // 1.
            ArrowKeyManager = new VerticalListArrowKeysManager(logger);
            SendKeyDownToCurrentSelectableControl = true;
            // The colon is appended here in code, not taken from the resource string.
            this.labelHourTitle.Text = ElriLix.Geneva.Toutatis.WinCE.Views.Properties.Resources.SystemHour + ":";
            this.labelMinuteTitle.Text = ElriLix.Geneva.Toutatis.WinCE.Views.Properties.Resources.SystemMinute + ":";
        }

        /// <summary>
        /// Defines the navigation between the hour and minute choices
        /// </summary>
        public override void DefineControlNavigation()
        {
            DefineControlNavigation(0, 0, this.hourUpDown);
            DefineControlNavigation(0, 1, this.minutesUpDown);
        }

        /// <summary>
        /// IHM Help Message for User
        /// </summary>
        public string HelpMessage
        { 
            // Write-only: the text goes straight to the title label and is not kept anywhere else.
            set { this.labelTitle.Text = value; } 
        }

        /// <summary>
        /// Current time of day (from 00:00:00 to 23:59:59)
        /// </summary>
        public TimeSpan TimeOfDay
        {
            // Uses indices rather than item text, so 12-hour and 24-hour display give the same
            // result and seconds are always 0; e.g. "01 PM" at index 13 with minute 45 gives
            // 13:45:00.
            get 
            {
                // Build the current elapsed time
                return new TimeSpan(this.hourUpDown.SelectedIndex, this.minutesUpDown.SelectedIndex, 0);
            }

            set
            {
                // Kept so TimeOfDayToShow can select the matching items after it rebuilds the
                // lists.
                _timeOfDay = value;
                // The lists are rebuilt on every set, so a culture change since the last set shows
                // up here.
                TimeOfDayToShow();
            }
        }

        private void TimeOfDayToShow()
        {
            // The clock counts as 24-hour when the culture's short time pattern has no "tt" AM/PM
            // designator.
            bool hour24 = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.IndexOf("tt", StringComparison.Ordinal) < 0;

            // Hours choice - add a space to add a gap between the field value and arrows
            this.hourUpDown.Items.Clear();

            if (hour24 == false)
            {
                // "12 AM" sits at index 0 so that midnight, hour 0, keeps the index-equals-hour
                // rule.
                this.hourUpDown.Items.Add("12 AM");
                for (int i = 1; i < 12; i++)
                {
                    this.hourUpDown.Items.Add(string.Format("{0:00} AM", i));
                }

                // Noon takes index 12, so 13:00 lands on index 13, "01 PM".
                this.hourUpDown.Items.Add("12 PM");
                for (int i = 1; i < 12; i++)
                {
                    this.hourUpDown.Items.Add(string.Format("{0:00} PM", i));
                }
            }
            else
            {
                for (int i = 0; i < 24; i++)
                {
                    // "{0:00}" pads to two digits, so 7 becomes "07 ".
                    this.hourUpDown.Items.Add(string.Format("{0:00} ", i));
                }
            }

            // TimeSpan.Hours excludes whole days, so one day 02:30 selects index 2; the list must
            // already be filled before this assignment.
            this.hourUpDown.SelectedIndex = this._timeOfDay.Hours;

            // Minutes choice - value from 0 to 59 - add a space to add a gap between the field value and arrows
            this.minutesUpDown.Items.Clear();
            for (int i = 0; i < 60; i++)
            {
                this.minutesUpDown.Items.Add(string.Format("{0:00} ", i));
            }

            // Seconds of _timeOfDay are not shown, so 08:15:40 reads back from TimeOfDay as
            // 08:15:00.
            this.minutesUpDown.SelectedIndex = this._timeOfDay.Minutes;
        }
    }
}
