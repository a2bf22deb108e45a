/*
 * St6470 command bytes and register codes as StepperMotorSt6470 composes them: a command is ORed
 * with a register (SetParam | MaxSpeed) or with a direction (Move | Up). The values are those that
 * StepperMotorSt6470Driver publishes, Up being its forward bit and Down its reverse bit.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    /// <summary>
    /// Commands and registers of the St6470 stepper motor driver.
    /// </summary>
    internal static class Command
    {
        /// <summary>Write a register.</summary>
        public const byte SetParam = StepperMotorSt6470Driver.SPI_MOTOR_SETPARAM_CMD;

        /// <summary>Read a register.</summary>
        public const byte GetParam = StepperMotorSt6470Driver.SPI_MOTOR_GETPARAM_CMD;

        /// <summary>Move a number of steps (with Up or Down).</summary>
        public const byte Move = StepperMotorSt6470Driver.SPI_MOTOR_MOVE_FWD_CMD;

        /// <summary>Run at a constant speed (with Up or Down).</summary>
        public const byte Run = StepperMotorSt6470Driver.SPI_MOTOR_RUN_FWD_CMD;

        /// <summary>Run until the switch is reached (with Up or Down).</summary>
        public const byte RunUntil = StepperMotorSt6470Driver.SPI_MOTOR_GOUNTIL_CMD & 0xFE;

        /// <summary>Direction bit for going up.</summary>
        public const byte Up = StepperMotorSt6470Driver.SPI_MOTOR_MOVE_FWD_CMD - Move;

        /// <summary>Direction bit for going down.</summary>
        public const byte Down = StepperMotorSt6470Driver.SPI_MOTOR_MOVE_REV_CMD - Move;

        /// <summary>Stop at once and release the bridges.</summary>
        public const byte HardHiz = StepperMotorSt6470Driver.SPI_MOTOR_HARD_HIZ;

        /// <summary>Stop with deceleration.</summary>
        public const byte SoftHiz = StepperMotorSt6470Driver.SPI_MOTOR_SOFT;

        /// <summary>Set the absolute position to zero.</summary>
        public const byte ResetPos = StepperMotorSt6470Driver.SPI_MOTOR_RESETPOS_CMD;

        /// <summary>Read and clear the status register.</summary>
        public const byte GetStatus = StepperMotorSt6470Driver.SPI_MOTOR_GETSTATUS_CMD;

        /// <summary>Absolute position register.</summary>
        public const byte AbsolutePosition = StepperMotorSt6470Driver.ABS_POS;

        /// <summary>Acceleration register.</summary>
        public const byte AccelerationRate = StepperMotorSt6470Driver.ACC;

        /// <summary>Deceleration register.</summary>
        public const byte DecelerationRate = StepperMotorSt6470Driver.DEC;

        /// <summary>Maximum speed register.</summary>
        public const byte MaxSpeed = StepperMotorSt6470Driver.MAX_SPEED;

        /// <summary>Minimum speed register.</summary>
        public const byte MinSpeed = StepperMotorSt6470Driver.MIN_SPEED;

        /// <summary>Full step speed register.</summary>
        public const byte FullStepMaxAccelerationSpeed = StepperMotorSt6470Driver.FS_SPD;

        /// <summary>Holding K value register.</summary>
        public const byte ConstantHoldTorque = StepperMotorSt6470Driver.KVAL_HOLD;

        /// <summary>Constant speed K value register.</summary>
        public const byte KValueRunMode = StepperMotorSt6470Driver.KVAL_RUN;

        /// <summary>Acceleration K value register.</summary>
        public const byte KValueAccelerationMode = StepperMotorSt6470Driver.KVAL_ACC;

        /// <summary>Deceleration K value register.</summary>
        public const byte KValueDecelerationMode = StepperMotorSt6470Driver.KVAL_DEC;

        /// <summary>Intersect speed of the back-EMF compensation.</summary>
        public const byte BEMFCompensationSettings = StepperMotorSt6470Driver.INT_SPEED;

        /// <summary>Start slope register.</summary>
        public const byte StartingLowSpeed = StepperMotorSt6470Driver.ST_SLP;

        /// <summary>Thermal compensation register.</summary>
        public const byte TimingConfiguration = StepperMotorSt6470Driver.K_THERM;

        /// <summary>Overcurrent threshold register.</summary>
        public const byte Overcurrent_Threshold = StepperMotorSt6470Driver.OCD_TH;

        /// <summary>Step mode register.</summary>
        public const byte StepMode = StepperMotorSt6470Driver.STEP_MODE;

        /// <summary>Alarm enable register.</summary>
        public const byte AlarmEnable = 0x17;

        /// <summary>Configuration register.</summary>
        public const byte ConfigurationRegister = 0x18;

        /// <summary>Status register.</summary>
        public const byte Status = StepperMotorSt6470Driver.STATUS;
    }
}
