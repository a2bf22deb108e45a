/*
 * Wraps the native motor driver in an open, send and close interface, and publishes the command
 * bytes and register codes callers pass to SendCommand. All three SendCommand overloads end in the
 * same native call; the shorter ones fill arg with 0 and throw away the answer. The class keeps no
 * open or closed state, so the order of Open, commands and Close is left to the caller and the
 * native side.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using System;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Stepper Motor St6470 Driver
    /// </summary>
    public class StepperMotorSt6470Driver : IStepperMotorSt6470Driver
    {
        private const int SPI_STEPPER_MOTOR_CMD = 0x0804;

        #region St6470 commands

        /// <summary>
        /// Public so that callers can pass them as the command byte; this class forwards them to
        /// the native side unchanged.
        /// </summary>
        public const byte SPI_MOTOR_GETPARAM_CMD = 0x20;
        public const byte SPI_MOTOR_SETPARAM_CMD = 0x00;

        public const byte ABS_POS = 0x01;
        public const byte EL_POS = 0x02;
        public const byte MARK = 0x03;
        public const byte SPEED = 0x04;
        public const byte ACC = 0x05;
        public const byte DEC = 0x06;
        public const byte MAX_SPEED = 0x07;
        public const byte MIN_SPEED = 0x08;
        public const byte FS_SPD = 0x15;
        public const byte KVAL_HOLD = 0x09;
        public const byte KVAL_RUN = 0x0A;
        public const byte KVAL_ACC = 0x0B;
        public const byte KVAL_DEC = 0x0C;
        public const byte INT_SPEED = 0x0D;
        public const byte ST_SLP = 0x0E;
        public const byte FNSLP_ACC = 0x0F;
        public const byte FNSLP_DEC = 0x10;
        public const byte K_THERM = 0x11;
        public const byte ADC_OUT = 0x12;
        public const byte OCD_TH = 0x13;
        public const byte STALL_TH = 0x14;
        public const byte STEP_MODE = 0x16;
        public const byte STATUS = 0x19;

        public const byte SPI_MOTOR_RUN_FWD_CMD = 0x50;
        public const byte SPI_MOTOR_RUN_REV_CMD = 0x51;
        public const byte SPI_MOTOR_HARD_HIZ = 0xA8;
        public const byte SPI_MOTOR_SOFT = 0xB0;
        public const byte SPI_MOTOR_RESETPOS_CMD = 0xD8;
        public const byte SPI_MOTOR_GOTO_CMD = 0x60;
        public const byte SPI_MOTOR_MOVE_FWD_CMD = 0x40;
        public const byte SPI_MOTOR_MOVE_REV_CMD = 0x41;
        public const byte SPI_MOTOR_RELEASESW_CMD = 0x93;
        public const byte SPI_MOTOR_GOHOME_CMD = 0x70;
        public const byte SPI_MOTOR_GOUNTIL_CMD = 0x8B;
        public const byte SPI_MOTOR_GETSTATUS_CMD = 0xD0;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="StepperMotorSt6470Driver"/> class
        /// </summary>
        /// <param name="logger">logger</param>
        public StepperMotorSt6470Driver(ILogger logger)
        {
            // Null is rejected only here; the public Logger setter accepts any value.
            if (logger == null)
            {
                throw new ArgumentNullException("logger", "The logger is null");
            }

            Logger = logger;
        }

        // logger
        public ILogger Logger { get; set; }

        // open interface with the native code
        public void Open()
        {
            // A false result from the native open becomes a NativeHardwareException, so callers
            // cannot carry on with an unopened driver without noticing.
            if (NativeMethods.OpenMotorDriver() == false)
            {
                throw new NativeHardwareException("Problem opening stepper motor driver");
            }
        }
        
        // close interface with the native code
        public void Close()
        {
            // Returns nothing, so a failed close is not reported.
            NativeMethods.CloseMotorDriver();
        }

        public bool SendCommand(byte command)
        {
            int answer;
            // Same as SendCommand(command, 0, out answer) with the answer discarded, for commands
            // that need no argument and give nothing to read.
            return this.SendCommand(command, 0, out answer);
        }

        public bool SendCommand(byte command, int arg)
        {
            int answer;
            return this.SendCommand(command, arg, out answer);
        }
        
        public bool SendCommand(byte command, int arg, out int answer)
        {
            // True means only that the command reached the driver, not that the motor has acted.
            // The answer is whatever the native side writes.
            return NativeMethods.SendCommandToMotor(command, arg, out answer);
        }
    }
}
