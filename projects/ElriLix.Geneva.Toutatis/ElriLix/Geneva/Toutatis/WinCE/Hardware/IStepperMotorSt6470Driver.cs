/*
 * Contract for the stepper motor driver, where Open and Close wrap the native driver and commands
 * go out through any of three SendCommand forms. The shorter forms default the argument to 0 and
 * drop the answer. A true result means the command was sent, not that the motor acted.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// IStepperMotorSt6470Driver.
    /// </summary>
    public interface IStepperMotorSt6470Driver
    {
        /// <summary>
        /// Settable after construction; the implementation checks for null only in its constructor.
        /// </summary>
        ILogger Logger { get; set; }

        /// <summary>
        /// Open motor driver.
        /// </summary>
        void Open();

        /// <summary>
        /// Close motor driver.
        /// </summary>
        void Close();

        /// <summary>
        /// Send a command to the motor driver.
        /// </summary>
        /// <param name="command">command.</param>
        /// <returns>true if command has been sent.</returns>
        bool SendCommand(byte command);

        /// <summary>
        /// Send a command to the motor driver.
        /// </summary>
        /// <param name="command">command.</param>
        /// <param name="arg">argument of the command.</param>
        /// <returns>true if command has been sent.</returns>
        bool SendCommand(byte command, int arg);

        /// <summary>
        /// Send a command to the motor driver.
        /// </summary>
        /// <param name="command">command.</param>
        /// <param name="arg">argument of the command.</param>
        /// <param name="answer">answer from the driver.</param>
        /// <returns>true if command has been sent.</returns>
        bool SendCommand(byte command, int arg, out int answer);
    }
}
