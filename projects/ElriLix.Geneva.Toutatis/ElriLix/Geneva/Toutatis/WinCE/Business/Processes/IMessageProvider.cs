using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Worker that asks the user interface to show messages.
    /// </summary>
    public interface IMessageProvider
    {
        /// <summary>Raised when a message must be shown or hidden.</summary>
        event EventHandler<MessageEventArgs> MessageRequired;
    }
}
