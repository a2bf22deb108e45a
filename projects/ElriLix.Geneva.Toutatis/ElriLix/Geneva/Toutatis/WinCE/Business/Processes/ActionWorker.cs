using System;
using System.Globalization;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
	/// <summary>
	/// Abstract class implementing base class for workers.
	/// </summary>
	/// <typeparam name="T">Type of value to notify.</typeparam>
	internal abstract class ActionWorker<T> : OperationWorker
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="method"></param>
		/// <param name="context"></param>
		protected ActionWorker(ActionMethod method, RunContext context) : base(context)
		{
			if (method == null)
				throw new ArgumentNullException(nameof(method));
			ActionMethod = method;
			Logger.Log(LoggerSeverity.Information, "CTOR", "{0}", this);
		}

		/// <summary>
		/// Assign a delegate before calling DoOperation. A call back called with a value of type T is called when the action worker
		/// needs to update a UI value.
		/// </summary>
		/// <param name="callback"></param>
		public void RegisterForUpdate(Action<T> callback)
		{
			UpdateNotifier = callback;
		}

		/// <summary>
		/// Accessor for the ActionMethod.
		/// This property is initialize in CTOR.
		/// </summary>
		protected ActionMethod ActionMethod { get; private set; }

		/// <summary>
		/// Accessor for ActionMethod.Name.
		/// </summary>
		public string MethodName => ActionMethod.Name;

		/// <summary>
		/// Accessor for ActionMethod.Message.
		/// </summary>
		public string Message => ActionMethod.Message;

		protected Action<T> UpdateNotifier { get; private set; }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}[{1}]", Name, ActionMethod == null ? "null" : ActionMethod.Name);
		}
	}
}
