using System;

namespace ElriLix.Geneva.WinCE.Tools
{
    public interface IMessenger
    {
        /// <summary>
        /// Registers the recipient instance.
        /// </summary>
        /// <typeparam name="TMessage">The message type.</typeparam>
        /// <param name="recipient">The recipient instance.</param>
        /// <param name="action">The action.</param>
        void Register<TMessage>(object recipient, Action<TMessage> action);

        /// <summary>
        /// Registers the recipient with an messaging object.
        /// </summary>
        /// <typeparam name="TMessage">The message type.</typeparam>
        /// <param name="recipient">The recipient.</param>
        /// <param name="token">The token.</param>
        /// <param name="action">The action.</param>
        void Register<TMessage>(object recipient, object token, Action<TMessage> action);

        /// <summary>
        /// Registers the recipient.
        /// </summary>
        /// <typeparam name="TMessage">The message type.</typeparam>
        /// <param name="recipient">The recipient.</param>
        /// <param name="token">The token.</param>
        /// <param name="receiveDerivedMessagesToo">Should also receive derived message instantiations.</param>
        /// <param name="action">The action.</param>
        void Register<TMessage>(object recipient, object token, bool receiveDerivedMessagesToo, Action<TMessage> action);

        /// <summary>
        /// Registers the recipient.
        /// </summary>
        /// <typeparam name="TMessage">The message type.</typeparam>
        /// <param name="recipient">The recipient.</param>
        /// <param name="receiveDerivedMessagesToo">Should also receive derived message instantiations.</param>
        /// <param name="action">The action.</param>
        void Register<TMessage>(object recipient, bool receiveDerivedMessagesToo, Action<TMessage> action);

        /// <summary>
        /// Sends the message to all registered recipients.
        /// </summary>
        /// <typeparam name="TMessage">The message type.</typeparam>
        /// <param name="message">The message.</param>
        void Send<TMessage>(TMessage message);

        /// <summary>
        /// Sends a message to registered recipients. The message will
        /// reach only recipients that registered for this message using
        /// the <see cref="Register{TMessage}(object, Action{TMessage})" /> version that does not take a messaging token.
        /// </summary>
        /// <typeparam name="TMessage">The type of the message that will be sent.</typeparam>
        /// <typeparam name="TTarget">The type of the recipients that the message should be sent to.</typeparam>
        /// <param name="message">The message to send to the recipients.</param>
        void Send<TMessage, TTarget>(TMessage message);

        /// <summary>
        /// Sends the specified message to all registered recipients.
        /// </summary>
        /// <typeparam name="TMessage">The message type.</typeparam>
        /// <param name="message">The message.</param>
        /// <param name="token">The token.</param>
        void Send<TMessage>(TMessage message, object token);

        /// <summary>
        /// Unregisters the specified recipient.
        /// </summary>
        /// <param name="recipient">The recipient.</param>
        void Unregister(object recipient);

        /// <summary>
        /// Unregisters the specified recipient.
        /// </summary>
        /// <typeparam name="TMessage">The message type.</typeparam>
        /// <param name="recipient">The recipient.</param>
        void Unregister<TMessage>(object recipient);

        /// <summary>
        /// Unregisters this recipient.
        /// </summary>
        /// <typeparam name="TMessage">The message type.</typeparam>
        /// <param name="recipient">The recipient.</param>
        /// <param name="token">The token.</param>
        void Unregister<TMessage>(object recipient, object token);

        /// <summary>
        /// Unregisters this recipient.
        /// </summary>
        /// <typeparam name="TMessage">The message type.</typeparam>
        /// <param name="recipient">The recipient.</param>
        /// <param name="action">The action.</param>
        void Unregister<TMessage>(object recipient, Action<TMessage> action);

        /// <summary>
        /// Unregisters this recipient.
        /// </summary>
        /// <typeparam name="TMessage">The message type.</typeparam>
        /// <param name="recipient">The recipient.</param>
        /// <param name="token">The token.</param>
        /// <param name="action">The action.</param>
        void Unregister<TMessage>(object recipient, object token, Action<TMessage> action);
    }
}
