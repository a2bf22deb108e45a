namespace ElriLix.Geneva.WinCE.Tools
{
    using System;

    /// <summary>
    /// Stores a WeakAction.
    /// </summary>
    /// <typeparam name="T">Type of WeakAction's parameter.</typeparam>
    public class WeakAction<T> : WeakAction, IExecuteWithObject
    {
        /// <summary>The <see cref="Action{T}" /> associated to this WeakAction.</summary>
        private Action<T> _staticAction;

        /// <summary>
        /// Gets the name of the method that this WeakAction represents.
        /// </summary>
        public override string MethodName
        {
            get
            {
                return _staticAction != null ? _staticAction.Method.Name : Method.Name;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the WeakAction is static or not.
        /// </summary>
        public override bool IsAlive
        {
            get
            {
                if (_staticAction == null && Reference == null)
                    return false;

                if (_staticAction != null)
                    return Reference == null || Reference.IsAlive;

                return Reference.IsAlive;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WeakAction{T}"/> class.
        /// </summary>
        /// <param name="action">The action that will be associated to this instance.</param>
        public WeakAction(Action<T> action)
            : this(action.Target, action)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WeakAction{T}"/> class.
        /// </summary>
        /// <param name="target">The action's owner.</param>
        /// <param name="action">The action that will be associated to this instance.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public WeakAction(object target, Action<T> action)
        {
            if (action.Method.IsStatic)
            {
                _staticAction = action;

                if (target != null)
                {
                    Reference = new WeakReference(target);
                }

                return;
            }

            Method = action.Method;
            ActionReference = new WeakReference(action.Target);

            Reference = new WeakReference(target);
        }

        /// <summary>
        /// Executes the action with the default value of T as parameter.
        /// </summary>
        public void Execute()
        {
            Execute(default(T));
        }

        /// <summary>
        /// Executes the action. This only works if the action's type is compatible with the
        /// <see cref="Action{T}"/> type. Invoking this method will fail if T is incompatible with 
        /// the parameter accepted by the action.
        /// </summary>
        /// <param name="parameter">A parameter that will be passed to the action.</param>
        public void Execute(T parameter)
        {
            if (_staticAction != null)
            {
                _staticAction(parameter);
                return;
            }

            if (IsAlive && Method != null && ActionReference != null)
            {
                Method.Invoke(ActionTarget, new object[] { parameter });
            }
        }

        /// <summary>
        /// Invokes the method represented by this WeakAction.
        /// </summary>
        /// <param name="parameter">Parameters that will get passed to the method.</param>
        public void ExecuteWithObject(object parameter)
        {
            var parameterCasted = (T)parameter;
            Execute(parameterCasted);
        }

        /// <summary>
        /// Mark this instance for deletion. Following a call to this method the instance can no longer be used.
        /// </summary>
        public new void MarkForDeletion()
        {
            _staticAction = null;
            base.MarkForDeletion();
        }
    }
}
