/*
 * Keeps a list of registrations and delivers each sent message to the ones that match it. Each
 * registration holds a message type, an optional token, a derived-type flag and a WeakAction that
 * wraps the recipient's handler. All Register overloads go through one private method, and all
 * Unregister overloads go through another; both, and Send, use the same lock on the list. Send
 * first removes registrations whose owner is gone, then copies the list under the lock and runs
 * the handlers outside it. A static Default instance is created on first use, and Reset drops it.
 */
namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Delivers messages to the recipients that registered for their type, without keeping the recipients alive.
    /// </summary>
    public class Messenger : IMessenger
    {
        /// <summary>
        /// Guards only the creation and reset of the shared instance; the registration list has its
        /// own lock.
        /// </summary>
        private static readonly object CreationLock = new object();
        private static Messenger _default;
        private readonly List<Registration> _registrations = new List<Registration>();

        /// <summary>
        /// Gets the messenger shared by the whole program.
        /// </summary>
        public static Messenger Default
        {
            get
            {
                lock (CreationLock)
                {
                    // The first read after start or after Reset creates a new messenger; callers
                    // that still hold the old instance keep its registrations.
                    return _default ?? (_default = new Messenger());
                }
            }
        }

        /// <summary>
        /// Drops the shared messenger with all its registrations.
        /// </summary>
        public static void Reset()
        {
            lock (CreationLock)
            {
                _default = null;
            }
        }

        /// <inheritdoc />
        public void Register<TMessage>(object recipient, Action<TMessage> action)
        {
            // Registers with a null token for the exact message type only; a message sent with a
            // non-null token does not reach it, because Send compares tokens with Equals.
            Register(recipient, null, false, action);
        }

        /// <inheritdoc />
        public void Register<TMessage>(object recipient, object token, Action<TMessage> action)
        {
            Register(recipient, token, false, action);
        }

        /// <inheritdoc />
        public void Register<TMessage>(object recipient, bool receiveDerivedMessagesToo, Action<TMessage> action)
        {
            Register(recipient, null, receiveDerivedMessagesToo, action);
        }

        /// <inheritdoc />
        public void Register<TMessage>(object recipient, object token, bool receiveDerivedMessagesToo, Action<TMessage> action)
        {
            // The list doubles as the lock object, also taken by Unregister and Send.
            lock (_registrations)
            {
                // Duplicates are not checked, so registering the same recipient and handler twice
                // adds two entries, and the handler runs twice per message.
                _registrations.Add(new Registration(typeof(TMessage), token, receiveDerivedMessagesToo, new WeakAction<TMessage>(recipient, action)));
            }
        }

        /// <inheritdoc />
        public void Send<TMessage>(TMessage message)
        {
            Send(message, typeof(TMessage), null, null);
        }

        /// <inheritdoc />
        public void Send<TMessage, TTarget>(TMessage message)
        {
            // Only registrations whose owner is an instance of TTarget receive the message.
            Send(message, typeof(TMessage), typeof(TTarget), null);
        }

        /// <inheritdoc />
        public void Send<TMessage>(TMessage message, object token)
        {
            Send(message, typeof(TMessage), null, token);
        }

        /// <inheritdoc />
        public void Unregister(object recipient)
        {
            Unregister(r => r.Action.Target == recipient);
        }

        /// <inheritdoc />
        public void Unregister<TMessage>(object recipient)
        {
            Unregister(r => r.Action.Target == recipient && r.MessageType == typeof(TMessage));
        }

        /// <inheritdoc />
        public void Unregister<TMessage>(object recipient, object token)
        {
            Unregister(r => r.Action.Target == recipient && r.MessageType == typeof(TMessage) && Equals(r.Token, token));
        }

        /// <inheritdoc />
        public void Unregister<TMessage>(object recipient, Action<TMessage> action)
        {
            // Matches by method name alone, so every handler of this recipient and type that has
            // the same name is removed.
            Unregister(r => r.Action.Target == recipient && r.MessageType == typeof(TMessage) && r.Action.MethodName == action.Method.Name);
        }

        /// <inheritdoc />
        public void Unregister<TMessage>(object recipient, object token, Action<TMessage> action)
        {
            Unregister(r => r.Action.Target == recipient && r.MessageType == typeof(TMessage) && Equals(r.Token, token) && r.Action.MethodName == action.Method.Name);
        }

        /// <summary>
        /// Marks the matching actions for deletion before removing them, so the actions drop their
        /// owner and method even in an array copy that a Send on another thread is already walking.
        /// </summary>
        private void Unregister(Predicate<Registration> match)
        {
            lock (_registrations)
            {
                // The foreach ends before RemoveAll runs, so the list is not changed while it is
                // being enumerated.
                foreach (var registration in _registrations.Where(r => match(r)))
                {
                    registration.Action.MarkForDeletion();
                }

                _registrations.RemoveAll(match);
            }
        }

        /// <summary>
        /// A null targetType means no filter on the recipient, and a null token matches only
        /// registrations with a null token.
        /// </summary>
        private void Send(object message, Type messageType, Type targetType, object token)
        {
            Registration[] registrations;
            lock (_registrations)
            {
                // Registrations whose owner was collected are removed only here, on each Send.
                _registrations.RemoveAll(r => !r.Action.IsAlive);
                registrations = _registrations.ToArray();
            }

            foreach (var registration in registrations)
            {
                // messageType is the static type given to Send. An object of a derived type sent
                // as its base type matches registrations for the base type. A registration for a
                // base type receives derived types only when its flag is set.
                bool typeMatches = registration.MessageType == messageType
                                   || (registration.ReceiveDerivedMessages && registration.MessageType.IsAssignableFrom(messageType));
                // A collected owner gives a null Target, and IsInstanceOfType(null) is false, so a
                // target-typed send skips it.
                if (typeMatches && Equals(registration.Token, token)
                    && (targetType == null || targetType.IsInstanceOfType(registration.Action.Target)))
                {
                    ((IExecuteWithObject)registration.Action).ExecuteWithObject(message);
                }
            }
        }

        /// <summary>
        /// One recipient's registration for one message type.
        /// </summary>
        private class Registration
        {
            public Registration(Type messageType, object token, bool receiveDerivedMessages, WeakAction action)
            {
                MessageType = messageType;
                Token = token;
                ReceiveDerivedMessages = receiveDerivedMessages;
                Action = action;
            }

            public Type MessageType { get; private set; }

            public object Token { get; private set; }

            public bool ReceiveDerivedMessages { get; private set; }

            /// <summary>
            /// Send casts this to IExecuteWithObject, so every stored action must implement that
            /// interface.
            /// </summary>
            public WeakAction Action { get; private set; }
        }
    }
}
