/*
 * Event data carrying a message text and the display action to apply to it.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string message, MessageAction action)
        {
            Message = message;
            Action = action;
        }

        public enum MessageAction
        {
            Show,
            Update,
            Hide,
            ShowWithStopAndSkipButtons
        }

        /// <summary>
        /// Both values can be set only through the constructor.
        /// </summary>
        public string Message { get; private set; }
        public MessageAction Action { get; private set; }
    }
}
