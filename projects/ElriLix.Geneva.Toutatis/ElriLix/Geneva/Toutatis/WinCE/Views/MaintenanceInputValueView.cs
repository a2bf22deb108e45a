/*
 * Maintenance variant of the numeric entry screen, with its own spin button, message label and
 * limit pairs. SetValueInformation configures all of them from one resolution, unit and acceptance
 * range. Decimals, bounds and the minimum and maximum texts all come from the same resolution, so
 * the shown limits match the entry format. Value reads and writes the spin button's number
 * directly. The base constructor runs first, then this class's controls are created and the spin
 * button is the selected control (the base's unused one hidden).
 */
using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// This the base class part of the object that implements the numerical input using WInCE.
    /// </summary>
    public partial class MaintenanceInputValueView : InputView, IMaintenanceInputValueView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MaintenanceInputValueView"/> class.
        /// </summary>
        /// <param name="logger">The element in charge of sending diagnostic information.</param>
        /// <param name="player">The System sound player object.</param>
        public MaintenanceInputValueView(ILogger logger, ISoundsPlayer player) : base(logger, player)
        {
            // Runs after the base constructor, and must come before spinValue is selected.
            InitializeComponent();

            // This view's own entry takes the keys, the base's is not shown.
            spinButton.Visible = false;
            CurrentSelectableControl = spinValue; // focused when the view is first shown (a control not yet shown takes no focus)
        }

        /// <summary>
        /// Gets or sets the progress message.
        /// </summary>
        public string ProgressMessage { private get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public double Value
        {
            // No value is stored separately; reading returns whatever number the spin button
            // currently holds.
            get { return spinValue.NumericalValue; }
            set { spinValue.NumericalValue = value; }
        }

        /// <summary>
        /// Sets the the information of the measure.
        /// </summary>
        /// <param name="message">The title of the measure.</param>
        /// <param name="resolution">The resolution of the measure.</param>
        /// <param name="unit">The unit of the measure.</param>
        /// <param name="acceptanceLimit">The acceptance limit of the measure.</param>
        public void SetValueInformation(string message, Resolution resolution, string unit, Range acceptanceLimit)
        {
            lblMessage.Text = message;
            // The decimal count is derived from the resolution, and the same resolution formats
            // the limit texts below, so entry precision and the shown limits agree.
            spinValue.NumberOfDecimals = ResolutionHelper.NumberOfDigits(resolution);
            spinValue.Unit = unit;

            // Set the bounds of the value.
            spinValue.MinValue = acceptanceLimit.Minimum;
            // The bounds come straight from the acceptance range; this view performs no range
            // check of its own and leaves any limiting to the spin button.
            spinValue.MaxValue = acceptanceLimit.Maximum;

            // Set the Min and Max value text.
            pairsMinValue.NormalText = ResolutionHelper.ToString(acceptanceLimit.Minimum, resolution);
            // Formatted with the same resolution as the entry, these texts replace the designer's
            // placeholder texts in both pairs.
            pairsMaxValue.NormalText = ResolutionHelper.ToString(acceptanceLimit.Maximum, resolution);
        }
    }
}
