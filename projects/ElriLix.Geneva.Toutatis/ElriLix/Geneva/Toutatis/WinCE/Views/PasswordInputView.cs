namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Represents a window that accepts an integer input.
    /// </summary>
    public class PasswordInputView : InputView, IPasswordInputView
    {
        private Resolution _resolution;

        /// <summary>
        /// Initializes a new instance of the PasswordInputView class.
        /// </summary>
        /// <param name="logger">The component responsible of tracing event and logging error messages.</param>
        /// <param name="player">Service used to play sounds.</param>
        public PasswordInputView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            this.spinButton.Mode = GraphicLibrary.SpinButtonMode.Integer;
            this.spinButton.MinValue = 0;
            this.spinButton.MaxValue = 9999;
            this.Resolution = Resolution.Integer;
        }

        #region IPasswordInputView Members

        /// <summary>
        /// Sets the resolution of the numeric input.
        /// </summary>
        public Resolution Resolution
        {
            set
            {
                this._resolution = value;
                this.spinButton.NumberOfDecimals = ResolutionHelper.NumberOfDigits(value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the currently selected item.
        /// </summary>
        public double Value
        {
            get
            {
                return this.spinButton.NumericalValue;
            }

            set
            {
                this.spinButton.NumericalValue = value;
            }
        }
        #endregion
    }

    internal struct StartAndLength
    {
        public int Start { get; set; }

        public int Length { get; set; }

    }
}
