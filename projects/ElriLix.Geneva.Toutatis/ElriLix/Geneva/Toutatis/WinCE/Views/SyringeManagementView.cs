/*
 * Shows up to three blinking syringe warnings on top of a list-selection screen. Each warning
 * property stores its text in its own animated label and derives visibility and animation from
 * that text. A non-empty text shows the label and starts blinking, while null or empty hides it
 * and stops blinking. The three setters are independent, so any combination of warnings can be
 * active at once, and the getters read the label text back.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// User control, that implements the syringe management interface.
    /// </summary>
    public partial class SyringeManagementView : ListBoxSelectionView, ISyringeManagementView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SyringeManagementView"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="player">The player.</param>
        public SyringeManagementView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the warning 1.
        /// </summary>
        /// <value>The warning 1.</value>
        public string AnimatedWarning1
        {
            get { return animatedWarning1.Text; }
            set
            {
                animatedWarning1.Text = value;
                // Visibility follows the new text: null and "" both hide the label, but a text of
                // only spaces counts as non-empty and is shown and animated.
                animatedWarning1.Visible = !string.IsNullOrEmpty(value);
                // The branch tests the Visible value just set, which keeps animation in step with
                // visibility: a shown warning always has StartAnimation called, and a hidden one
                // always has StopAnimation called.
                if (animatedWarning1.Visible)
                {
                    animatedWarning1.StartAnimation();
                }
                else
                {
                    // Called every time the text becomes empty, including when no animation was
                    // started before, so clearing an already empty warning still calls
                    // StopAnimation.
                    animatedWarning1.StopAnimation();
                }
            }
        }

        /// <summary>
        /// Gets or sets the warning 2.
        /// </summary>
        /// <value>The warning 2.</value>
        public string AnimatedWarning2
        {
            get { return animatedWarning2.Text; }
            set
            {
                animatedWarning2.Text = value;
                // Same rule as the first warning: visible and animated only for a non-empty text.
                animatedWarning2.Visible = !string.IsNullOrEmpty(value);
                if (animatedWarning2.Visible)
                {
                    animatedWarning2.StartAnimation();
                }
                else
                {
                    animatedWarning2.StopAnimation();
                }
            }
        }

        /// <summary>
        /// Gets or sets the warning 3.
        /// </summary>
        /// <value>The warning 3.</value>
        public string AnimatedWarning3
        {
            get { return animatedWarning3.Text; }
            set
            {
                animatedWarning3.Text = value;
                // Same rule as the first warning: visible and animated only for a non-empty text.
                animatedWarning3.Visible = !string.IsNullOrEmpty(value);
                if (animatedWarning3.Visible)
                {
                    animatedWarning3.StartAnimation();
                }
                else
                {
                    animatedWarning3.StopAnimation();
                }
            }
        }
    }
}
