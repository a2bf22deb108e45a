namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// The different states of the stepper motor.
    /// </summary>
    public enum MotorState
    {
        Stopped,
        MoveDownUntilSwitchInProgress,
        MoveUpUntilUpperPositionInProgress,
        MoveUpInProgress,
        MoveDownInProgress,
        RunUpInProgress,
        RunDownInProgress
    }
}
