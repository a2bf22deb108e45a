using System;
using System.Windows.Forms;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public partial class SyringeManualActivationView : View, ISyringeManualActivationView
    {
        #region private members

        private bool _withTwoSyringes;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="player"></param>
        public SyringeManualActivationView(ILogger logger, Common.Services.ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();
        }

        #region Overrides

        /// <summary>
        /// Process a key dwon pressed
        /// </summary>
        /// <param name="key"></param>
        protected override void ProcessKeyDown(Keys key)
        {
            switch (key)
            {
                case Keys.Up:
                    HandleStop();
                    break;
                case Keys.Right:
                    HandleEmptyToBeaker();
                    break;
                case Keys.Down:
                    HandleFill();
                    break;
                case Keys.Left:
                    HandleEmptyToBottle();
                    break;
                default:
                    base.ProcessKeyDown(key);
                    break;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the visibility of the Up Button
        /// </summary>
        public Boolean ArrowsUpVisible
        {
            get { return pctbUpArrowSelected.Visible; }
            set
            {
                pctbUpArrowSelected.Visible = value;
                pctbUpArrow.Visible = !value;
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the Right Button
        /// </summary>
        public Boolean ArrowsRightVisible
        {
            get { return pctbRightArrowSelected.Visible; }
            set
            {
                pctbRightArrowSelected.Visible = value;
                pctbRightArrow.Visible = !value;
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the Down Button
        /// </summary>
        public Boolean ArrowsDownVisible
        {
            get { return pctbDownArrowSelected.Visible; }
            set
            {
                pctbDownArrowSelected.Visible = value;
                pctbDownArrow.Visible = !value;
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the Left Button
        /// </summary>
        public Boolean ArrowsLeftVisible
        {
            get { return pctbLeftArrowSelected.Visible; }
            set
            {
                pctbLeftArrowSelected.Visible = value;
                pctbLeftArrow.Visible = !value;
            }
        }

        /// <summary>
        /// Gets all arrows visibility
        /// </summary>
        public Boolean ArrowsNoneVisible
        {
            get { return (pctbUpArrow.Visible && pctbLeftArrow.Visible && pctbRightArrow.Visible && pctbDownArrow.Visible); }
            set
            {
                pctbUpArrow.Visible = value;
                pctbLeftArrow.Visible = value;
                pctbRightArrow.Visible = value;
                pctbDownArrow.Visible = value;
            }
        }

        /// <summary>
        /// Syringe activation message
        /// </summary>
        public string ActiveMessage
        {
            get { return labelActiveSyringe.Text; }
            set { labelActiveSyringe.Text = value; }
        }

        /// <summary>
        /// WithTwoSyringes
        /// </summary>
        public Boolean WithTwoSyringes
        {
            get { return _withTwoSyringes; }
            set
            {
                _withTwoSyringes = value;
                labelActiveSyringe.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets the command associated to the current selected Syringe Activation 
        /// </summary>
        public BuretteCommand Command { get; set; }

        #endregion
 
        #region Private methods

        /// <summary>
        /// When Empty to beaker button is selected
        /// </summary>
        private void HandleEmptyToBeaker()
        {
            Command = BuretteCommand.EmptyToBeaker;
            OnButtonSelected(WinCE.ButtonState.Ok);
        }
       
        /// <summary>
        /// When Fill command is selected
        /// </summary>
        private void HandleFill()
        {
            Command = BuretteCommand.Fill;
            OnButtonSelected(WinCE.ButtonState.Ok);
        }
       
        /// <summary>
        /// When Empty to Bottle is selected
        /// </summary>
        private void HandleEmptyToBottle()
        {
            Command = BuretteCommand.EmptyToBottle;
            OnButtonSelected(WinCE.ButtonState.Ok);
        }
        
        /// <summary>
        /// When STOP button is selected
        /// </summary>
        private void HandleStop()
        {
            Command = BuretteCommand.Stop;
            OnButtonSelected(WinCE.ButtonState.Ok);
        }

        #endregion

        private void pctbUpArrow_Click(object sender, EventArgs e)
        {
            HandleStop();
        }

        private void pctbRightArrow_Click(object sender, EventArgs e)
        {
            HandleEmptyToBeaker();
        }

        private void pctbDownArrow_Click(object sender, EventArgs e)
        {
            HandleFill();
        }

        private void pctbLeftArrow_Click(object sender, EventArgs e)
        {
            HandleEmptyToBottle();
        }
    }
}
