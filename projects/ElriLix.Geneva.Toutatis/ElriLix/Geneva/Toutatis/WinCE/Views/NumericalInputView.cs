using System.Globalization;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// NumericalInputView 
    /// </summary>
    public class NumericalInputView : InputView, INumericalInputView
    {
        #region private attributes

        private Resolution _resolution;
        private double _minimumValue;
        private double _maximumValue;

        #endregion

        #region Construction
        public NumericalInputView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            spinButton.Mode = SpinButtonMode.Decimal;
            spinButton.MinValue = -999999;
            spinButton.MaxValue = 999999;
            //defaut value
            Resolution = Resolution.OneDecimal;
        }

        #endregion

        #region INumericalInputView Members

        /// <summary>
        /// Set the User Interface resolution.
        /// </summary>
        public Resolution Resolution
        {
            set
            {
                _resolution = value;
                spinButton.NumberOfDecimals = ResolutionHelper.NumberOfDigits(value);
                UpdateMinimumValue();
                UpdateMaximumValue();
            }
        }

        /// <summary>
        /// Get or set User input value
        /// </summary>
        public new double Value
        {
            get { return spinButton.NumericalValue; } 
            set { spinButton.NumericalValue = value; }
        }

        /// <summary>
        /// Set the minimum value for the input.
        /// To show it in the InputView
        /// </summary>
        public double Minimum
        {
            set
            {
                _minimumValue = value;

                pairsMinValue.Visible = true;
                UpdateMinimumValue();

                base.spinButton.MinValue = value;
            }
        }

        /// <summary>
        /// Set the Maximum value for the input.
        /// To show it in the InputView
        /// </summary>
        public double Maximum
        {
            set
            {
                _maximumValue = value;

                pairsMaxValue.Visible = true;
                UpdateMaximumValue();

                base.spinButton.MaxValue = value;
            }
        }

        #endregion

        /// <summary>
        /// Update the minimum value in the UI.
        /// </summary>
        private void UpdateMinimumValue()
        {
            pairsMinValue.NormalText = string.Format(CultureInfo.CurrentCulture, "{0}", 
                ResolutionHelper.ToString(_minimumValue, _resolution));
        }
        /// <summary>
        /// Update the maximum value in the UI
        /// </summary>
        private void UpdateMaximumValue()
        {
            pairsMaxValue.NormalText = string.Format(CultureInfo.CurrentCulture, "{0}", 
                ResolutionHelper.ToString(_maximumValue, _resolution));
        }
		
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // NumericalInputView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Name = "NumericalInputView";
            this.ResumeLayout(false);

		}
    }
}
