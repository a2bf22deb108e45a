namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Holds a method and its owner without keeping the owner alive: base of <see cref="WeakAction{T}"/>.
    /// </summary>
    public class WeakAction
    {
        /// <summary>Gets or sets the method that this WeakAction represents.</summary>
        protected MethodInfo Method { get; set; }

        /// <summary>Gets or sets a weak reference to the object on which the method is invoked.</summary>
        protected WeakReference ActionReference { get; set; }

        /// <summary>Gets or sets a weak reference to the action's owner.</summary>
        protected WeakReference Reference { get; set; }

        /// <summary>Gets the name of the method that this WeakAction represents.</summary>
        public virtual string MethodName
        {
            get { return Method.Name; }
        }

        /// <summary>Gets a value indicating whether the action's owner is still alive.</summary>
        public virtual bool IsAlive
        {
            get { return Reference != null && Reference.IsAlive; }
        }

        /// <summary>Gets the action's owner.</summary>
        public object Target
        {
            get { return Reference == null ? null : Reference.Target; }
        }

        /// <summary>Gets the object on which the method is invoked.</summary>
        protected object ActionTarget
        {
            get { return ActionReference == null ? null : ActionReference.Target; }
        }

        /// <summary>
        /// Mark this instance for deletion. Following a call to this method the instance can no longer be used.
        /// </summary>
        public void MarkForDeletion()
        {
            Reference = null;
            ActionReference = null;
            Method = null;
        }
    }
}
