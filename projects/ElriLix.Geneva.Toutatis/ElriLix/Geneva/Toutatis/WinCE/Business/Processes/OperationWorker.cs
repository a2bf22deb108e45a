using System;
using System.Runtime.CompilerServices;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
	/// <summary>
	/// Abstract class implementing base class for workers.
	/// </summary>
	public abstract class OperationWorker : IMessageProvider
	{
		#region Internal method

		/// <summary>
		/// Do the operation associated with the current state.
		/// </summary>
		/// <returns>End of operation, must be Success or Failure or StopAskedByUser when user clicked on Stop button.</returns>
		internal abstract OperationEnd DoOperation();

		/// <summary>
		/// Gets the associated state of the analysis. Overrided in all derived classes.
		/// </summary>
		internal abstract AnalysisState State { get; }

		/// <summary>
		/// Constructor initializing the worker.
		/// </summary>
		/// <param name="context"></param>
		internal OperationWorker(RunContext context)
		{
			Logger = context.Logger;
			RunContext = context;
			var classType = GetType();
			Name = classType.Name;
			StopAsked = false;

			var currentType = classType.BaseType;
			if (currentType.IsGenericType && currentType.GetGenericTypeDefinition() == typeof(ActionWorker<>) &&
				classType != typeof(InputValueWorker))
				return;

			OperationResults = new SampleOperationResults { Date = DateTime.Now };
		}

		/// <summary>
		/// Call it to process StopOperation request form user.
		/// </summary>
		internal void StopOperation()
		{
			StopAsked = true;
		}
		#endregion

		#region Protected method

		/// <summary>
		/// Call it to process SkipOperation request form user.
		/// </summary>
		protected internal virtual void SkipOperation()
		{
			SkipAsked = true;
		}
		protected internal virtual bool WillSkipNavigate => true;
		#endregion

		#region Protected properties

		/// <summary>
		/// Indicate if user has asked to stop analysis.
		/// </summary>
		protected bool StopAsked { get; private set; }

		/// <summary>
		/// Indicates if use has asked to skip the action.
		/// </summary>
		protected bool SkipAsked { get; private set; }

		/// <summary>
		/// Accessor for the logger.
		/// This property is initialize in CTOR.
		/// </summary>
		protected ILogger Logger { get; private set; }

		/// <summary>
		/// Accessor for the RunContext.
		/// This property is initialize in CTOR.
		/// </summary>
		protected RunContext RunContext { get; private set; }

		/// <summary>
		/// Accessor for the name of the class.
		/// This property is initialize in CTOR.
		/// </summary>
		protected string Name { get; private set; }
		#endregion

		#region Public Event

		/// <summary>
		/// Event receive when a measurement is received.
		/// </summary>
		public event EventHandler<MeasurementEventArgs> MeasureReceived;

		protected void OnMeasureReceived(MeasurementSet measurement)
		{
			var handler = MeasureReceived;
			if (handler != null)
				handler(this, new MeasurementEventArgs(measurement));
		}

		/// <summary>
		/// Event receive when a message must be displayed on user interface.
		/// </summary>
		public event EventHandler<MessageEventArgs> MessageRequired;

		protected void OnMessageRequired(MessageEventArgs.MessageAction action, string message)
		{
			var handler = MessageRequired;
			if (handler != null)
				handler(this, new MessageEventArgs(message, action));
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Accessor with the results of the operation.
		/// </summary>
		public SampleOperationResults OperationResults { get; private set; }

		/// <summary>
		/// If the operation end in failure, FailureMessage contains explanation about the failure.
		/// </summary>
		public string FailureMessage { get; protected set; }
		#endregion

	}
}
