/*
 * Carries one ExcessTitrantAdditionMessage as event data; it is set at construction and cannot be
 * replaced by subscribers.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public class ExcessTitrantAdditionMessagingEventArgs : EventArgs
    {
        public ExcessTitrantAdditionMessagingEventArgs(ExcessTitrantAdditionMessage additionMessage)
        {
            AdditionMessage = additionMessage;
        }

        public ExcessTitrantAdditionMessage AdditionMessage { get; private set; }
    }
}
