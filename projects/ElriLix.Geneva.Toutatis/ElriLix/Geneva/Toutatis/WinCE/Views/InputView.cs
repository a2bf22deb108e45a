/*
 * Base numeric-entry screen that derived views build on. The designer controls are protected
 * internal, so subclasses can fill in limits and values: the name label, the minimum and maximum
 * pairs, the spin button and the description label. The constructor builds the controls, blanks
 * the unit and name, and routes key presses to the current selectable control.
 * DefineControlNavigation then registers the spin button as the only navigation entry. The setters
 * write straight into the controls, and DescriptionStatus chooses the description colour from a
 * status.
 */
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;
using Label = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// This the base class part of the object that implements the numerical input using WInCE.
    /// </summary>
    public partial class InputView : View, IInputView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InputView"/> class.
        /// </summary>
        protected InputView()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InputView"/> class.
        /// </summary>
        /// <param name="logger">The element in charge of sending diagnostic information.</param>
        /// <param name="player">The System sound player object.</param>
        protected InputView(ILogger logger, ISoundsPlayer player) : base(logger, player)
        {
            // Must run before the Unit and ValueName assignments below, because those setters
            // write into controls created here.
            InitializeComponent();

            // Replaces the designer's "unit" placeholder on the spin button with empty text until
            // a caller sets a real unit.
            this.Unit = string.Empty;

            ValueName = string.Empty;

            // The limits show once a numerical entry sets them (NumericalInputView); a text entry has none.
            pairsMinValue.Visible = pairsMaxValue.Visible = false;

            // Prepare the keyboard input for this window.
            SendKeyDownToCurrentSelectableControl = true;
        }

        /// <summary>
        /// Defines the control navigation.
        /// </summary>
        public override void DefineControlNavigation()
        {
            // The spin button is the only control registered, at 0, 0, so it is the selectable
            // control that receives forwarded key presses.
            DefineControlNavigation(0, 0, spinButton);
        }

        #region IInputView members

        /// <summary>
        /// Sets the Name of the Input value.
        /// </summary>
        public string ValueName
        {
            set { lblName.Text = value; }
        }

        /// <summary>
        /// Sets the description for the Input value.
        /// </summary>
        public string Description
        {
            set
            {
                lblDescription.Text = value;
                // Any assignment, even an empty text, makes the label visible; nothing in this
                // class hides it again.
                lblDescription.Visible = true;
            }
        }

        /// <summary>
        /// Sets the status of the description.
        /// This property will change the color of the description text based on the status.
        /// </summary>
        public StatusIndicator DescriptionStatus
        {
            set
            {
                // Only Error and Warning have their own colours. For example, Warning gives
                // ColorWarning, while every other status falls through to black.
                switch (value)
                {
                    case StatusIndicator.Error:
                        lblDescription.ForeColor = Constants.ColorError;
                        break;

                    case StatusIndicator.Warning:
                        lblDescription.ForeColor = Constants.ColorWarning;
                        break;

                    default:
                        // The default branch also resets the colour after an earlier Error or
                        // Warning, so the colour follows status changes in both directions.
                        lblDescription.ForeColor = Constants.GarlaviaBlack;
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the unit for the Input value.
        /// </summary>
        public string Unit
        {
            // The unit is drawn by the spin button itself, next to the number, rather than by a
            // separate label.
            set { spinButton.Unit = value; }
        }
        #endregion
    }
}
