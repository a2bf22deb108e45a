/*
 * Implements the stepper motor driver interface with no device behind it: opening and closing do
 * nothing, and every SendCommand overload returns false.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using ElriLix.Geneva.WinCE.Tools;

    public class FakeStepperMotorSt6470Driver : IStepperMotorSt6470Driver
    {
        /// <summary>
        /// The logger is only stored; no method here writes to it.
        /// </summary>
        public FakeStepperMotorSt6470Driver(ILogger logger)
        {
            Logger = logger;
        }

        public ILogger Logger { get; set; }

        #region IStepperMotorSt6470Driver Members

        public void Open()
        {
        }

        public void Close()
        {
        }

        public bool SendCommand(byte command)
        {
            return false;
        }

        public bool SendCommand(byte command, int arg)
        {
            return false;
        }

        /// <summary>
        /// Out parameters must be assigned before returning, so answer is set to zero; callers
        /// should ignore it when the result is false.
        /// </summary>
        public bool SendCommand(byte command, int arg, out int answer)
        {
            answer = 0;
            return false;
        }

        #endregion
    }
}
