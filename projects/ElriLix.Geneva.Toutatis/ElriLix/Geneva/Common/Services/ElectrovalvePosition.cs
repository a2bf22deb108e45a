namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// The electrovalve's position.
    /// </summary>
    public enum ElectrovalvePosition 
    { 
        ToBeaker, 
        ToBottle 
    }
}
