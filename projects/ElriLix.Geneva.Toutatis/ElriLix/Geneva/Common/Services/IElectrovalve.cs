namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provide services dedicated to the electro-valve.
    /// </summary>
    public interface IElectrovalve
    {
        /// <summary>
        /// Gets or sets the electrovalve's position.
        /// </summary>
        ElectrovalvePosition Position { get; set; }


        /// <summary>
        /// Gets or sets the electrovalve's location.
        /// </summary>
        ElectrovalveLocation Location { get; set; }
    }
}
