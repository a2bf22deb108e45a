namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// The electro-valve's location.
    /// </summary>
    public enum ElectrovalveLocation 
    { 
        Left, 
        Right 
    }
}
