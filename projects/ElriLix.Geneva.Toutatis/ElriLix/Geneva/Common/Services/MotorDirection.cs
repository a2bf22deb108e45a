namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// The stepper's directions.
    /// </summary>
    public enum MotorDirection { Up, Down }
}
