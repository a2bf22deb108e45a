/*
 * Fills a calibration result screen for the operator. The text properties write straight into
 * designer-created labels and read back from them, so the labels hold all the state.
 * MainInformation converts one status for the whole batch of lines, appends each line to the
 * result box and starts its animation. Terminate hides the box and empties it, so lines from
 * repeated MainInformation calls build up until Terminate runs. Additional lines are joined into
 * one multiline label, and alarms go to an animated label.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// This is the concrete implementation of the calibration solution result view display using WinCE.
    /// </summary>
    public partial class CalibrationSolutionResultView : View, ICalibrationSolutionResultView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationSolutionResultView"/> class.
        /// </summary>
        /// <param name="logger">The element in charge of sending diagnostic information.</param>
        /// <param name="player">The System sound player object.</param>
        public CalibrationSolutionResultView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();
        }

        #region ICalibrationSolutionResultView Members

        /// <summary>
        /// Gets or sets the probe identification (part number and serial number).
        /// </summary>
        public string ProbeIdentification
        {
            // There is no backing field: the getter returns the label's current text, so what is
            // read back is whatever was last shown.
            set { labelProbe.Text = value; }
            get { return labelProbe.Text; }
        }
        
        /// <summary>
        /// Gets or sets the buffers type used for calibration.
        /// </summary>
        public string BuffersType
        {
            set { labelBuffersID.Text = value; }
            get { return labelBuffersID.Text; }
        }
        
        /// <summary>
        /// Gets or sets the question the User has to answer.
        /// </summary>
        public string QuestionText
        {
            set { lblQuestion.Text = value; }
            get { return lblQuestion.Text; }
        }

        /// <summary>
        /// Sets the main information for the views.
        /// </summary>
        /// <param name="lines">The multiple lines (results) that represents the context.</param>
        /// <param name="status">The status of the result (Ex. normal, warning, error)</param>
        public void MainInformation(IEnumerable<string> lines, StatusIndicator status)
        {
            // The status is converted once, before the loop, so every line added by this call
            // shares the same result status, while lines from an earlier call keep theirs.
            ResultStatus resTatus = Helpers.ToResultStatus(status);

            // An empty sequence adds no items, but the animation below is still started; a null
            // sequence throws here when foreach asks it for an enumerator.
            foreach (var line in lines)
            {
                // Items are appended to the existing list rather than replacing it; only Terminate
                // clears them.
                resultBox.Items.Add(new ResultItem() { MainResultText = line, Status = resTatus });
            }

            // Started only after the whole batch has been added, so the animation covers every new
            // line.
            resultBox.StartAnimation();
        }

        /// <summary>
        /// Sets the additional information lines.
        /// </summary>
        /// <param name="lines">The lines.</param>
        public void AdditionalInformationLine(IEnumerable<string> lines)
        {
            // The label holds a single string, so the separate lines are first combined into one
            // multiline text.
            labelAdditionalInformation.Text = StringHelper.ToMultilineText(lines);
        }

        /// <summary>
        /// Sets the alarms text shown in the animated label.
        /// </summary>
        public string Alarms
        {
            // Set-only: the alarm text can be shown but not read back through this view.
            set { lblAlarms.Text = value; }
        }

        /// <summary>
        /// Terminates this instance.
        /// </summary>
        public void Terminate()
        {
            // Leaves the box hidden and empty, so the next MainInformation call starts from an
            // empty list and restarts the animation.
            resultBox.Hide();
            resultBox.Items.Clear();
        }
        #endregion
    }
}
