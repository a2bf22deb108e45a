namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using System.Windows.Forms;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Arrow keys manager of a view whose selectable controls stand in one column: Up and Down move
    /// between the visible and enabled controls; Left and Right stay with the selected control.
    /// </summary>
    internal class VerticalListArrowKeysManager : BaseArrowKeysManager
    {
        private const int MaxRow = 16;
        private const int MaxCol = 8;
        private const string ClassName = "VerticalListArrowKeysManager";

        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalListArrowKeysManager"/> class.
        /// </summary>
        /// <param name="logger">Global logger</param>
        public VerticalListArrowKeysManager(ILogger logger) : base(logger)
        {
            Controls = new TwoDimensionsArray<Control>(MaxCol, MaxRow);
        }

        /// <summary>
        /// Given the focused control and a key, returns the control to move to.
        /// </summary>
        public override Control GetTargetControl(Control currentControl, Keys key)
        {
            if (currentControl == null || (key != Keys.Up && key != Keys.Down))
            {
                return null;
            }

            Control nextControl = Controls.Next(currentControl, key.GetDirection(), control => control != null && control.Visible && control.Enabled);
            if (nextControl != null)
            {
                Logger.Log(LoggerSeverity.Information, "KEY", "{0}.GetTargetControl: next={1}", ClassName, nextControl.Name);
            }

            return nextControl;
        }
    }
}
