namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Message for the Channel of burettes
    /// </summary>
    public class BuretteMessage
    {
        public BuretteMessageOperation Operation { get; set; }
    }
}
