using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provide services to manipulate stepper motors.
    /// </summary>
    public interface IStepperMotor
    {
        /// <summary>
        /// Gets the state of the Stepper motor.
        /// </summary>
        MotorState State { get; }

        /// <summary>
        /// Gets the minimum acceptable sepper speed.
        /// </summary>
        double MinimumSpeedAcceptable { get; }

        /// <summary>
        /// Gets the maximum acceptable sepper speed.
        /// </summary>
        double MaximumSpeedAcceptable { get; }

        /// <summary>
        /// Gets the current position of the Stepper motor.
        /// </summary>
        int CurrentPosition { get; }

        /// <summary>
        /// Occurs when motions completed.
        /// </summary>
        event EventHandler MotionCompleted;

        /// <summary>
        /// Gets the status of the stepper switch.
        /// </summary>
        bool SwitchStatus { get; }

        /// <summary>
        /// Gets or sets the upper position of the Stepper.
        /// </summary>
        int UpperPosition { get; set; }

        /// <summary>
        /// Initializes the stepper.
        /// </summary>
        /// <returns>True on success, False otherwise.</returns>
        bool Initialize();

        /// <summary>
        /// Moves the stepper down until the switch.
        /// </summary>
        /// <param name="speed">The speed.</param>
        /// <returns>True on success, False otherwise</returns>
        bool MoveDownUntilSwitch(double speed);

        /// <summary>
        /// Moves the stepper up until the upper position.
        /// </summary>
        /// <param name="speed">The speed.</param>
        /// <returns>True on success, False otherwise</returns>
        bool MoveUpUntilUpperPosition(double speed);

        /// <summary>
        /// Moves the stepper up.
        /// </summary>
        /// <param name="steps">The steps.</param>
        /// <param name="speed">The speed.</param>
        /// <returns>True on success, False otherwise</returns>
        bool MoveUp(int steps, double speed);

        /// <summary>
        /// Forcedly moves the stepper up.
        /// </summary>
        /// <param name="steps">The steps.</param>
        /// <param name="speed">The speed.</param>
        /// <returns>True on success, False otherwise</returns>
        bool ForcedMoveUp(int steps, double speed);

        /// <summary>
        /// Moves the stepper down.
        /// </summary>
        /// <param name="steps">The steps.</param>
        /// <param name="speed">The speed.</param>
        /// <returns>True on success, False otherwise</returns>
        bool MoveDown(int steps, double speed);

        /// <summary>
        /// Forcedly moves the stepper down.
        /// </summary>
        /// <param name="steps">The steps.</param>
        /// <param name="speed">The speed.</param>
        /// <returns>True on success, False otherwise</returns>
        bool ForcedMoveDown(int steps, double speed);

        /// <summary>
        /// Gets whether runup need refill or not.
        /// </summary>
        bool IsRunUpNeedRefill { get; }

        /// <summary>
        /// Runs up the stepper.
        /// </summary>
        /// <param name="speed">The speed.</param>
        /// <returns>True on success, False otherwise</returns>
        bool RunUp(double speed);

        /// <summary>
        /// Runs down the stepper.
        /// </summary>
        /// <param name="speed">The speed.</param>
        /// <returns>True on success, False otherwise</returns>
        bool RunDown(double speed);

        /// <summary>
        /// Stops the stepper in soft mode.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool StopSoft();

        /// <summary>
        /// Stops the stepper in hard mode.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool StopHard();

        /// <summary>
        /// Resets the current position.
        /// </summary>
        /// <returns>True on success, False otherwise</returns>
        bool ResetCurrentPosition();

        /// <summary>
        /// Gets the timestamped current position.
        /// </summary>
        /// <param name="currentPosition">The timestamp current step.</param>
        /// <returns>True on success, False otherwise</returns>
        bool GetTimeStampedCurrentPosition(MotorTimeStampedPosition currentPosition);
    }
}
