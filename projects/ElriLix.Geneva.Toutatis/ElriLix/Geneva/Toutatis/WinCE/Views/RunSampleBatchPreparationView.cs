using System;
using System.Globalization;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// View to run a section of the method
    /// </summary>
    public partial class RunSampleBatchPreparationView : View, IRunSampleBatchPreparationView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RunSampleBatchPreparationView"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="player">The player.</param>
        public RunSampleBatchPreparationView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();
            // hidden until the first sample's box is answered (ShowComponents)
            pairsSampleNo.Visible = pairsStirringSpeed.Visible = pairsStirringTime.Visible = pairsDelay.Visible = pairsPreparationTimeRemaining.Visible = resultBoxAddition.Visible = false;
        }

        #region Implementation of IRunSampleBatchPreparationView

        /// <summary>
        /// Sets the message addition.
        /// </summary>
        /// <value>The message addition.</value>
        public string MessageAddition
        {
            set
            {
                ResultItem resultItem = resultBoxAddition.Items[0];
                resultItem.MainResultText = value;
                resultBoxAddition.Items[0] = resultItem;
            }
        }

        /// <summary>
        /// Sets the remaining time to wait before the end of the addition step.
        /// </summary>
        /// <value>The duration of the addition step.</value>
        public TimeSpan AdditionTimeRemaining
        {
            set
            {
                ResultItem resultItem = resultBoxAddition.Items[1];
                resultItem.MainResultText = FormatTimeSpan(value);
                resultItem.SecondaryResultText = string.Empty;
                resultBoxAddition.Items[1] = resultItem;   
            }
        }

        /// <summary>
        /// Sets the message continue.
        /// </summary>
        /// <value>The message continue.</value>
        public string MessageContinue
        {
            set
            {
                ResultItem resultItem = resultBoxAddition.Items[1];
                resultItem.MainResultText = string.Empty;
                resultItem.SecondaryResultText = value;
                resultBoxAddition.Items[1] = resultItem;  
            }
        }

        /// <summary>
        /// Sets the state of the action.
        /// </summary>
        public SamplePreparationState ActionState
        {
            set
            {
                ResultStatus status = value == SamplePreparationState.MustWait
                                          ? ResultStatus.InProgress
                                          : ResultStatus.Part3Alert;

                // Update text and status:
                for (int i = 0; i < resultBoxAddition.Items.Count; i++)
                {
                    resultBoxAddition.Items[i].Status = status;
                    // Reassignment is needed to refresh the item
                    resultBoxAddition.Items[i] = resultBoxAddition.Items[i];
                }
            }
        }

        /// <summary>
        /// Sets the id of the sample.
        /// </summary>
        /// <value>The id of the sample.</value>
        public int SampleId { set { pairsSampleNo.NormalText = value.ToString(CultureInfo.CurrentCulture); } }

        /// <summary>
        /// Sets the speed of the stirring.
        /// </summary>
        /// <value>The speed of the stirring.</value>
        public int StirringSpeed { set { pairsStirringSpeed.NormalText = string.Format("{0}%", value); } }

        /// <summary>
        /// Sets the remaining time to wait before the end of the stirring step.
        /// </summary>
        /// <value>The remaining time to wait before the end of the stirring step.</value>
        public TimeSpan StirringTimeRemaining { set { pairsStirringTime.NormalText = FormatTimeSpan(value); } }

        /// <summary>
        /// Sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        public TimeSpan Duration { set { pairsDelay.NormalText = FormatTimeSpan(value); } }

        /// <summary>
        /// Sets the preparation time remaining.
        /// </summary>
        /// <value>The preparation time remaining.</value>
        public TimeSpan PreparationTimeRemaining
        {
            set { pairsPreparationTimeRemaining.NormalText = FormatTimeSpan(value); }
        }

        #endregion

        #region Implementation of IView

        /// <summary>
        /// Shows all components.
        /// </summary>
        public void ShowComponents()
        {
            resultBoxAddition.Visible = true;
            pairsSampleNo.Visible = true;
            pairsStirringSpeed.Visible = true;
            pairsStirringTime.Visible = true;
            pairsDelay.Visible = true;
            pairsPreparationTimeRemaining.Visible = true;
        }

        /// <summary>
        /// Terminates this instance.
        /// </summary>
        public void Terminate()
        {
            resultBoxAddition.Hide();
            resultBoxAddition.Items.Clear();
        }

        #endregion

        /// <summary>
        /// Formats the time as minutes and seconds; if the time is not positive, does not display it
        /// </summary>
        /// <param name="time">The timespan.</param>
        /// <returns>string to display</returns>
        private static string FormatTimeSpan(TimeSpan time)
        {
            return time.TotalSeconds > 0 ? string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds) : "---";
        }

    }
}
