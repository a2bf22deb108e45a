/*
 * Shows a fixed dialog with instructions and a text box prefilled with a starting weight,
 * displayed next to a "g" label. On OK it parses the text into balanceValue and closes, and the
 * caller reads balanceValue afterwards.
 */
using System;
using System.Windows.Forms;

namespace Embedded_FinalTest
{
    /// <summary>
    /// BalanceValueForm
    /// </summary>
    public partial class BalanceValueForm : Form
    {
        #region Attributes

        private double _balanceValue;

        #endregion

        #region Public Properties

        /// <summary>
        /// _balanceValue
        /// </summary>
        public double balanceValue
        {
            get
            {
                return _balanceValue;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// BalanceValueForm
        /// </summary>
        /// <param name="initValue">balance value inited</param>
        public BalanceValueForm(double initValue)
        {
            this.InitializeComponent();
            // The initial value is written with the current culture, and the same culture parses
            // it back on OK.
            this.tbBalanceValue.Text = initValue.ToString();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// btnOK_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The text is parsed as a float and then widened to double. Text that does not parse
            // (empty, not a number) is not taken: Close is not reached and the dialog stays open.
            float value;
            if (float.TryParse(this.tbBalanceValue.Text, out value))
            {
                _balanceValue = value;
                Close();
            }
        }

        #endregion
    }
}
