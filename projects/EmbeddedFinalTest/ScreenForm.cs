/*
 * Runs a timed backlight sequence on the display and then asks the operator to judge it. Loading
 * the form fills in the result names, hides the labels and buttons, shows the full-screen picture
 * and starts the timer. Each tick then steps the backlight down through evenly spaced levels, and
 * after that flashes it off and on twice. The last tick hides the picture, shows the labels and
 * buttons again and stops the timer, so an answer can only be given once the sequence is over. The
 * Yes and No handlers set the result status and close the form, and the caller reads the outcome
 * through testResults.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;

namespace Embedded_FinalTest
{
    /// <summary>
    /// Displays a test screen, asking a question with two operator answers
    /// If the operator answers "yes" then the test will exit successfully
    /// If the operator answers "no" then the test will terminate and fail
    /// </summary>
    public class ScreenForm : TestForm
    {
        /// <summary>
        /// This enum is used to determine which stage the test is in. The test starts at the
        /// default value of BacklightLevel and finishes at BacklightState.
        /// </summary>
        enum ScreenTestStep { BacklightLevel, BacklightState };

        /// <summary>
        /// Supplies the names, the number of dimming steps and the tick interval; the step count is
        /// read on load and again in every dimming tick.
        /// </summary>
        private ScreenTestParameters _parameters;
        /// <summary>
        /// Created in the constructor and given its names on load; its status is set only by the
        /// Yes or No handler.
        /// </summary>
        private TestResults _testResults;

        /// <summary>
        /// Instantiates Brightness class in ToutatisWinCeHardware that contains methods to control the level or state of the backlight
        /// </summary>
        private Brightness _brightness;
        /// <summary>
        /// Count determines how long the method timer_Tick will run in milliseconds. The formula for the how long timer_Tick will run is
        /// _parameters.IntervalInMs * _count. Count gets initialized in ScreenForm_Load.
        /// </summary>
        private double _count;
        /// <summary>
        /// Keeps track of which stage _brightness is in (this enum can be found above). Begins at default value BacklightLevel.
        /// </summary>
        private ScreenTestStep _testStep;

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenForm));
      this.pbPattern = new System.Windows.Forms.PictureBox();
      this.timer1 = new System.Windows.Forms.Timer();

      this.SuspendLayout();

      // btnNo
      this.btnNo.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
      this.btnNo.Click += new System.EventHandler(this.btnNo_Click);

      // lblTitle
      this.lblTitle.BackColor = System.Drawing.Color.LightSkyBlue;
      this.lblTitle.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);

      // btnYes
      this.btnYes.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
      this.btnYes.Click += new System.EventHandler(this.btnYes_Click);

      // lblText
      this.lblText.BackColor = System.Drawing.Color.LightSkyBlue;
      this.lblText.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);

      // pbPattern
      this.pbPattern.Image = ((System.Drawing.Image)(resources.GetObject("pbPattern.Image")));
      this.pbPattern.Location = new System.Drawing.Point(0, 0);
      this.pbPattern.Name = "pbPattern";
      this.pbPattern.Size = new System.Drawing.Size(185, 117);
      this.pbPattern.Visible = false;

      // timer1
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);

      // ScreenForm
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.LightSkyBlue;
      this.ClientSize = new System.Drawing.Size(640, 480);
      this.Controls.Add(this.pbPattern);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "ScreenForm";
      this.Text = "PatternForm";
      this.Load += new System.EventHandler(this.ScreenForm_Load);
      this.Controls.SetChildIndex(this.pbPattern, 0);
      this.Controls.SetChildIndex(this.lblTitle, 0);
      this.Controls.SetChildIndex(this.btnYes, 0);
      this.Controls.SetChildIndex(this.btnNo, 0);
      this.Controls.SetChildIndex(this.lblText, 0);
      this.ResumeLayout(false);
    }
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Sized to the full 640 by 480 client area on load and hidden again in the final flash tick.
    /// </summary>
    private PictureBox pbPattern;
    /// <summary>
    /// Drives the whole sequence: one tick is one dimming step or one flash phase.
    /// </summary>
    private Timer timer1;
    #endregion

        /// <summary>
        /// Returns the same object the form writes into, so the caller sees the status set by the
        /// button handlers.
        /// </summary>
        public TestResults testResults
        {
            get { return _testResults; }
        }

        /// <summary>
        /// Initializes the ScreenForm Class
        /// </summary>
        /// <param name="parameters"></param>
        public ScreenForm(ScreenTestParameters parameters)
        {
            InitializeComponent();
            _testResults = new TestResults();
            _brightness = new Brightness(new BasicLogger());
            _parameters = parameters;
        }

        /// <summary>
        /// Sets values and dimensions for PictureBox 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScreenForm_Load(object sender, EventArgs e)
        {
            // The names are copied before the sequence starts, so the result carries them
            // whichever answer is given.
            testResults.TestName = _parameters.TestName;
            testResults.EnglishName = _parameters.EnglishName;
            testResults.GermanName = _parameters.GermanName;
            testResults.FrenchName = _parameters.FrenchName;

      lblTitle.Text = _parameters.TestName;

            // Starts one below the step count, so the first tick is already dimmer than full. With
            // BacklightLevelNumber 5 the ticks set 80, 60, 40, 20 and then 0, and the tick that
            // reaches 0 moves on to the flash stage.
            _count = (double)_parameters.BacklightLevelNumber - 1;

            lblText.Text = Embedded_FinalTest.Properties.Resources.ScreenInitText;

            // Each tick is one step, so N levels take N dimming ticks plus 4 flash ticks; with 5
            // levels the sequence lasts nine intervals.
            timer1.Interval = _parameters.IntervalInMs;

            pbPattern.Width = 640;
            pbPattern.Height = 480;
            pbPattern.Visible = true;

      _testStep = ScreenTestStep.BacklightLevel;
      // Hides the question and both answer buttons so they cannot be pressed until the sequence
      // finishes.
      ControlVisible(false);
            timer1.Enabled = true;
            // Starts from full brightness; the first tick then lowers it to the first dimmed
            // level.
            _brightness.SetBrightness(100);
        }

        /// <summary>
        /// This method timer_Tick adjusts the brightness of the LCD screen.
        /// It dims the LCD screen and transitions between the default and none brightness levels. The first stage of the test
        /// is dimming the backlight, and the second stage is transitioning between the default level and no brightness.
        /// This if statement accomplishes setting the default backlight brightness and transitioning to state 
        /// (SETTING LEVEL/SETTING STATE), by using the enum ScreentTestStep
        /// setting it to _testStep = ScreenTestStep.BacklightState;
        /// The second if statement in the first stage dims the backlight by cycling through the dimming default backlight brightness level,
        /// after which it turns off the backlight. This creates an effect that the LCD screen is dimming and then fading out.
        ///
        /// This else if statement transition between the default backlight brightness level and no backlight brightness level. When _count is equal to 3,
        /// this method calls _brightness.BrightnessOff to fade out the backlight. The backlight remains off between _count values
        /// 3 and 2, until _count is equal to 2 in which _brightness.BrightnessOn ontinues the process of flashing the backlight.
        /// When _count is equal to 0, it stops the flashing backlight effect and renders the LCD screen visible.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs args)
        {
            if (_testStep == (ScreenTestStep.BacklightLevel))
            {
                // _count is a double, so this division keeps its fraction, and the int cast then
                // truncates. With 3 levels the ticks set 66, 33 and 0.
                int level = (int)((_count / _parameters.BacklightLevelNumber) * 100);
                _brightness.SetBrightness(level);
                // On the last step, level 0 is replaced by full brightness within the same tick,
                // so the flash stage always starts from full.
                if (_count == 0)
                {
                    _brightness.SetBrightness(100);
                    _testStep = ScreenTestStep.BacklightState;
                    // Set to 4 rather than 3 because the decrement below still runs in this tick,
                    // leaving 3 for the first flash tick.
                    _count = 4;
                }
                _count--;
            }
            else if (_testStep == ScreenTestStep.BacklightState)
            {
                // Counts 3, 2, 1 and 0 give off, on, off and on, one per tick, so the backlight
                // always ends switched on.
                if (_count == 3)
                {
                    _brightness.BrightnessOff();
                }
                else if (_count == 2)
                {
                    _brightness.BrightnessOn();
                }
                else if (_count == 1)
                {
                    _brightness.BrightnessOff();
                }
                else if (_count == 0)
                {
                    _brightness.BrightnessOn();
                    pbPattern.Visible = false;
                    // The question and buttons appear only now, after the operator has seen the
                    // full sequence.
                    ControlVisible(true);
                    // Stopping the timer here ends the sequence; without it, later ticks would
                    // match no branch and only keep decrementing.
                    timer1.Enabled = false;
                }
                _count--;
            }
        }

        /// <summary>
        /// Sets the TestStatus is Passed and closes the form
        /// </summary>
        /// <param name="sender">Object that fired the event</param>
        /// <param name="e">Arguements for the event</param>
        public void btnYes_Click(object sender, EventArgs e)
        {
            // Closing right after setting the status means only one answer is recorded per run.
            _testResults.Status = TestStatus.Passed;
            this.Close();
        }

        /// <summary>
        /// Sets the TestStatus to Failed and closes the form
        /// </summary>
        /// <param name="sender">Object that fired the event</param>
        /// <param name="e">Arguements for the event</param>
        public void btnNo_Click(object sender, EventArgs e)
        {
            // Mirrors btnYes_Click with the failed status; both buttons are only visible after the
            // final tick.
            _testResults.Status = TestStatus.Failed;
            this.Close();
        }

        /// <summary>
        /// Hides objects on the screen so that the LCD will flash.
        /// </summary>
        /// <param name="state"></param>
        private void ControlVisible(bool state)
        {
            // Toggles the four controls inherited from TestForm together; the picture box is
            // handled separately by the load and by the final tick.
            lblTitle.Visible = state;
            lblText.Visible = state;
            btnYes.Visible = state;
            btnNo.Visible = state;
        }
    }
}
