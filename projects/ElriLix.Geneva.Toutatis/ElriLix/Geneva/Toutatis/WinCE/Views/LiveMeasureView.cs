/*
 * Displays live results for one or two measurement channels, plus the elapsed time and a
 * stirring-speed selector. The constructor builds the controls, installs a vertical arrow-key
 * manager and fills the stirring list with the values 0 to 100. Callers create the two result
 * items of a channel once, then rewrite them in place on each update. Up and Down keys, and the
 * spin arrows of the list, become increase and decrease stirring button events. The file also maps
 * arrow keys to directions and adds a manager that moves focus across an 8 by 8 grid of controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Views.Properties;
using Label = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label;
using ResultBox = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultBox;
using ResultItem = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultItem;
using ResultStatus = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultStatus;
using ToutatisTextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment;
using ChoiceList = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList;
using ElriLix.Geneva.WinCE.Tools;
using SpinEventArgs = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.SpinEventArgs;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using System.Media;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// Live measure view
    /// </summary>
    public class LiveMeasureView : View, ILiveMeasureView
    {
        private IContainer components;
        private ResultBox resultBoxChannel1;
        private ResultBox resultBoxChannel2;
        private Label labelTime;
        private Label labelWarningChannel2;
        private Label labelWarningChannel1;
        private ChoiceList clStirring;

        /// <summary>
        /// Live measure view constructor
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="player"></param>
        public LiveMeasureView(ILogger logger, ISoundsPlayer player) : base(logger, player)
        {
            InitializeComponent();

            // With this manager installed and forwarding on, key presses reach the currently
            // selected control; ProcessKeyDown turns forwarding off for Up and Down.
            ArrowKeyManager = new VerticalListArrowKeysManager(logger);
            SendKeyDownToCurrentSelectableControl = true;
            
            // The stirring list is the one control placed for navigation, at row 0, column 0.
            DefineControlNavigation(0, 0, clStirring);

            // Clear textual information on elements
            labelWarningChannel1.Text = string.Empty;
            labelWarningChannel2.Text = string.Empty;

            // Fill on items into combo box
            for (var nfor = 0; nfor <= 100; nfor++)
            {
                // This adds 101 entries whose index equals the percent, so StirringSpeedPercent
                // can set SelectedIndex directly; for example, 35 selects the entry formatted with
                // 35.
                clStirring.Items.Add(string.Format(Resources.StirringFormat, nfor));
            }
            clStirring.SelectedIndex = 0;
            // This replaces the white arrow color set in InitializeComponent.
            clStirring.TextForeColor = Color.Black;
            clStirring.ArrowsForeColor = Color.Black;

            clStirring.IsSpinChanged = true;
            // Spin-arrow clicks are routed into ProcessKeyDown, so they act like the Up and Down
            // keys.
            clStirring.SpinButtonClick += OnStirringChanges;
        }

        /// <summary>
        /// Dual channel mode
        /// </summary>
        public bool DualChannel
        {
            // View changes to single chanel display
            set
            {
                // When true, the setter leaves the designer layout untouched. The change is one
                // way, so a later true does not bring channel 2 back.
                if (value)
                {
                    return;
                }

                resultBoxChannel2.Visible = false;
                labelWarningChannel2.Visible = false;
                int yMove;
                // The move is half the gap between the two boxes, which centres channel 1. With
                // the positions from InitializeComponent, (225 - 45) / 2 = 90, so box 1 moves to y
                // 135 and its warning label from 197 to 287.
                yMove = (resultBoxChannel2.Location.Y - resultBoxChannel1.Location.Y) / 2;
                resultBoxChannel1.Location =  new Point(resultBoxChannel1.Location.X, resultBoxChannel1.Location.Y + yMove);
                labelWarningChannel1.Location = new Point(labelWarningChannel1.Location.X, labelWarningChannel1.Location.Y + yMove);
            }
        }
        
        /// <summary>
        /// Create the result channel item
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="mainMeasure"></param>
        /// <param name="secondaryMeasure"></param>
        /// <param name="temperature"></param>
        /// <param name="probeId"></param>
        /// <param name="status"></param>
        public void CreateResultChannel(int channel, string mainMeasure, string secondaryMeasure, string temperature, string probeId, StatusIndicator status)
        {
            // Any channel number other than 1 selects the channel 2 box.
            ResultBox resultBox = channel == 1 ? resultBoxChannel1 : resultBoxChannel2;
            
            // Item 0 holds the measures and item 1 the probe line. UpdateResultChannel relies on
            // this order, so it needs this method to have run for the channel first.
            var resultItemMeasure = new ResultItem(
                Helpers.ToResultStatus(status),
                mainMeasure,
                secondaryMeasure);
            resultBox.Items.Add(resultItemMeasure);

            // The probe id and the temperature are joined with six spaces under the current
            // culture, and this item has no secondary text.
            var resultItemProbeTemperature = new ResultItem(
                Helpers.ToResultStatus(status),
                string.Format(
                    CultureInfo.CurrentCulture,
                    "{0}      {1}",
                    probeId,
                    temperature),
                null);
            resultBox.Items.Add(resultItemProbeTemperature);
        }
        
        /// <summary>
        /// Update the result channel item
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="mainMeasure"></param>
        /// <param name="secondaryMeasure"></param>
        /// <param name="temperature"></param>
        /// <param name="probeId"></param>
        /// <param name="status"></param>
        public void UpdateResultChannel(int channel, string mainMeasure, string secondaryMeasure, string temperature, string probeId, StatusIndicator status)
        {
            ResultBox resultBox = channel == 1 ? resultBoxChannel1 : resultBoxChannel2;
            UpdateResultChannel(resultBox, mainMeasure, secondaryMeasure, temperature, probeId, status);
        }

        /// <summary>
        /// Both boxes are hidden and emptied, so CreateResultChannel must run again before any
        /// update.
        /// </summary>
        public void DeleteResultChannels()
        {
            resultBoxChannel1.Hide();
            resultBoxChannel1.Items.Clear();
            resultBoxChannel2.Hide();
            resultBoxChannel2.Items.Clear();
        }

        private static void UpdateResultChannel(ResultBox resultBox, string mainMeasure, string secondaryMeasure, string temperature, string probeId, StatusIndicator status)
        {
            // Each item is read, changed and stored back at the same index. A null or empty
            // secondary measure becomes an empty string.
            var resultItemMeasure = resultBox.Items[0];
            resultItemMeasure.MainResultText = mainMeasure;
            resultItemMeasure.SecondaryResultText = string.IsNullOrEmpty(secondaryMeasure) ? string.Empty : secondaryMeasure;
            resultItemMeasure.Status = Helpers.ToResultStatus(status);
            resultBox.Items[0] = resultItemMeasure;

            var resultItemProbeTemperature = resultBox.Items[1];
            resultItemProbeTemperature.MainResultText = string.Format(
                    CultureInfo.CurrentCulture,
                    "{0}      {1}",
                    probeId,
                    temperature);
            resultItemProbeTemperature.Status = Helpers.ToResultStatus(status);
            resultBox.Items[1] = resultItemProbeTemperature;
        }

        /// <summary>
        /// Elapsed time
        /// </summary>
        public TimeSpan ElapsedTime
        {
            set
            {
                // MinValue is skipped and the previous text stays. Hours appear only from one full
                // hour: 1 h 5 min 9 s gives "01:05:09", while 4 min 7 s gives "04:07".
                if (value != TimeSpan.MinValue)
                {
                    labelTime.Text = (int)value.TotalHours > 0 ? string.Format(CultureInfo.CurrentCulture, "{0:00}:{1:00}:{2:00}", (int)value.TotalHours, value.Minutes, value.Seconds) :
                                                    string.Format(CultureInfo.CurrentCulture, "{0:00}:{1:00}", value.Minutes, value.Seconds);
                }
            }
        }
        
        /// <summary>
        /// Warning
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="value"></param>
        public void SetWarningChannel(int channel, string value)
        {
            // Any channel other than 1 writes the channel 2 warning.
            if (channel == 1)
            {
                labelWarningChannel1.Text = value;
            }
            else
            {
                labelWarningChannel2.Text = value;
            }
        }

        /// <summary>
        /// Up raises increase-stirring and Down raises decrease-stirring, and neither is passed on
        /// to the selected control. Any other key turns forwarding back on before the base view
        /// handles it.
        /// </summary>
        protected override void ProcessKeyDown(Keys key)
        {
            switch (key)
            {
                case Keys.Up:

                    OnButtonSelected(ButtonState.IncreaseStirring);
                    SendKeyDownToCurrentSelectableControl = false;
                    return;

                case Keys.Down:

                    OnButtonSelected(ButtonState.DecreaseStirring);
                    SendKeyDownToCurrentSelectableControl = false;
                    return;

                default:
                    SendKeyDownToCurrentSelectableControl = true;
                    base.ProcessKeyDown(key);
                    return;
            }
        }

        private void OnStirringChanges(object sender, EventArgs e)
        {
            // The cast expects the spin button to send SpinEventArgs; the key it carries is
            // replayed as a key press.
            var args = (SpinEventArgs)e;
            ProcessKeyDown(args.Key);
        }

        /// <summary>
        /// The value is used as a list index, so it must lie between 0 and 100.
        /// </summary>
        public int StirringSpeedPercent
        {
            set { clStirring.SelectedIndex = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each explicit Location and Size comes after ApplyResources, so it wins over the resource
        /// values. The SetChildIndex calls run in order, so clStirring ends at index 0, the front
        /// of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(LiveMeasureView));
            resultBoxChannel1 = new ResultBox();
            resultBoxChannel2 = new ResultBox();
            labelTime = new Label();
            labelWarningChannel2 = new Label();
            labelWarningChannel1 = new Label();
            clStirring = new ChoiceList();
            SuspendLayout();
            // 
            // resultBoxChannel1
            // 
            resultBoxChannel1.BackColor = Color.Transparent;
            resources.ApplyResources(resultBoxChannel1, "resultBoxChannel1");
            resultBoxChannel1.Location = new System.Drawing.Point(10, 45);
            resultBoxChannel1.Size = new System.Drawing.Size(620, 150);
            resultBoxChannel1.Name = "resultBoxChannel1";
            // 
            // resultBoxChannel2
            // 
            resultBoxChannel2.BackColor = Color.Transparent;
            resources.ApplyResources(resultBoxChannel2, "resultBoxChannel2");
            resultBoxChannel2.Location = new System.Drawing.Point(10, 225);
            resultBoxChannel2.Size = new System.Drawing.Size(620, 132);
            resultBoxChannel2.Name = "resultBoxChannel2";
            // 
            // labelTime
            // 
            labelTime.AutoSize = false;
            labelTime.BackColor = Color.Transparent;
            labelTime.BorderColor = SystemColors.WindowFrame;
            labelTime.BorderThickness = -1;
            labelTime.CornerRadius = 0;
            resources.ApplyResources(labelTime, "labelTime");
            labelTime.Location = new System.Drawing.Point(10, 405);
            labelTime.Size = new System.Drawing.Size(300, 30);
            labelTime.Name = "labelTime";
            labelTime.TextAlignment = ToutatisTextAlignment.Left;
            labelTime.TextFont = ToutatisFont.Large;
            labelTime.WordWrap = true;
            // 
            // labelWarningChannel2
            // 
            labelWarningChannel2.AutoSize = false;
            labelWarningChannel2.BackColor = Color.Transparent;
            labelWarningChannel2.BorderColor = SystemColors.WindowFrame;
            labelWarningChannel2.BorderThickness = -1;
            labelWarningChannel2.CornerRadius = 0;
            labelWarningChannel2.ForeColor = Color.Coral;
            resources.ApplyResources(labelWarningChannel2, "labelWarningChannel2");
            labelWarningChannel2.Location = new System.Drawing.Point(10, 357);
            labelWarningChannel2.Size = new System.Drawing.Size(620, 25);
            labelWarningChannel2.Name = "labelWarningChannel2";
            labelWarningChannel2.TextAlignment = ToutatisTextAlignment.Left;
            labelWarningChannel2.TextFont = ToutatisFont.Normal;
            labelWarningChannel2.WordWrap = true;
            // 
            // labelWarningChannel1
            // 
            labelWarningChannel1.AutoSize = false;
            labelWarningChannel1.BackColor = Color.Transparent;
            labelWarningChannel1.BorderColor = SystemColors.WindowFrame;
            labelWarningChannel1.BorderThickness = -1;
            labelWarningChannel1.CornerRadius = 0;
            labelWarningChannel1.ForeColor = Color.Coral;
            resources.ApplyResources(labelWarningChannel1, "labelWarningChannel1");
            labelWarningChannel1.Location = new System.Drawing.Point(10, 197);
            labelWarningChannel1.Size = new System.Drawing.Size(620, 25);
            labelWarningChannel1.Name = "labelWarningChannel1";
            labelWarningChannel1.TextAlignment = ToutatisTextAlignment.Left;
            labelWarningChannel1.TextFont = ToutatisFont.Normal;
            labelWarningChannel1.WordWrap = true;
            // 
            // clStirring
            // 
            clStirring.ArrowsForeColor = Color.White;
            clStirring.BackColor = Color.Transparent;
            clStirring.IsSpinChanged = true;
            resources.ApplyResources(clStirring, "clStirring");
            clStirring.Location = new System.Drawing.Point(380, 382); // its ExtraLarge speed whole in the 6-px padding (at 30 px high it was cut in half)
            clStirring.Size = new System.Drawing.Size(250, 59);
            clStirring.Name = "clStirring";
            clStirring.SelectedBackColor = Color.Transparent;
            clStirring.SelectedTextFont = ToutatisFont.ExtraLarge;
            clStirring.ShowArrows = true;
            clStirring.TextAlignment = ToutatisTextAlignment.Center;
            clStirring.TextFont = ToutatisFont.Normal;
            clStirring.TextForeColor = Color.Black;
            clStirring.UnSelectedBackColor = Color.Transparent;
            clStirring.Value = "ChoiceList";
            // 
            // LiveMeasureView
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            Controls.Add(clStirring);
            Controls.Add(labelWarningChannel1);
            Controls.Add(labelWarningChannel2);
            Controls.Add(labelTime);
            Controls.Add(resultBoxChannel2);
            Controls.Add(resultBoxChannel1);
            Name = "LiveMeasureView";
            Controls.SetChildIndex(resultBoxChannel1, 0);
            Controls.SetChildIndex(resultBoxChannel2, 0);
            Controls.SetChildIndex(labelTime, 0);
            Controls.SetChildIndex(labelWarningChannel2, 0);
            Controls.SetChildIndex(labelWarningChannel1, 0);
            Controls.SetChildIndex(clStirring, 0);
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Maps the four arrow keys to their Direction, and any other key to Direction.None.
    /// </summary>
    public static class KeysExtension
    {
        public static Direction GetDirection(this Keys key)
        {
            if (key == Keys.Down)
            {
                return Direction.Down;
            }

            if (key == Keys.Up)
            {
                return Direction.Up;
            }

            if (key == Keys.Left)
            {
                return Direction.Left;
            }

            if (key == Keys.Right)
            {
                return Direction.Right;
            }

            return Direction.None;
        }
    }

    /// <summary>
    /// Moves focus between controls held in an 8 by 8 grid.
    /// </summary>
    internal class TilesOnlyArrowKeysManager : BaseArrowKeysManager
    {
        private const int MaxRow = 8;
        private const int MaxCol = 8;
        private const string ClassName = "TilesOnlyArrowKeysManager";

        public TilesOnlyArrowKeysManager(ILogger logger) : base(logger)
        {
            Logger.Log(LoggerSeverity.Information, ClassName, "CTOR");
            Controls = new TwoDimensionsArray<Control>(MaxRow, MaxCol);
        }

        /// <summary>
        /// With no current control there is no target. Otherwise the grid's Next skips cells that
        /// are empty, hidden or disabled, and any control it finds is logged by its text.
        /// </summary>
        public override Control GetTargetControl(Control currentControl, Keys key)
        {
            if (currentControl == null)
            {
                return null;
            }

            Direction direction = key.GetDirection();

            Control nextControl = Controls.Next(currentControl, direction, control => control != null && control.Visible && control.Enabled);

            if (nextControl != null)
            {
                Logger.Log(LoggerSeverity.Information, "KEY", "{0}.GetTargetControl: next={1}", ClassName, nextControl.Text);
            }
            return nextControl;
        }
    }
}
