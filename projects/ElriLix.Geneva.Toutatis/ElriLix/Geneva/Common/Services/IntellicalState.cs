namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// The intellical states.
    /// </summary>
    public enum IntellicalState 
    { 
        NoConnection = 0, 
        Ready = 1,
        Busy = 2,
        Error = 3
    }
}
