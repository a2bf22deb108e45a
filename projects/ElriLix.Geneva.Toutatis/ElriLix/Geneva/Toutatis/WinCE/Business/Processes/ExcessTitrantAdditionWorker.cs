/*
 * Runs the excess-titrant addition step of a back titration. The constructor picks the analysis
 * titration method whose back-titration parameters match this method's usage id. DoOperation
 * starts the stirrer and drives a SamplePreparationWorker in a loop. In automatic mode it first
 * resolves the titrant's syringe and retries the initial fill, then repeats the addition until the
 * preparation worker reports the end or a stop is asked. Preparation messages are relayed through
 * ExcessTitrantAdditionMessaging, and syringe volumes through VolumeUpdated.
 */
using System;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
	internal class ExcessTitrantAdditionWorker : ActionWorker<Volume>, IExcessTitrantAdditionWorker
	{
		private const string ClassName = "ExcessTitrantAdditionWorker";
		private readonly IStirrer _stirrer;
		private readonly IBurette _burette;
		private readonly ToutatisApplication _application;
		private BackTitrationParameters _backTitrationParameters;
		private SamplePreparationWorker _samplePreparationWorker;
		private AnalysisTitrationMethod _analysisMethod;
		private TitrationSyringe _automaticTitrantSyringe;
		private AdditionStep _additionStep;

		/// <summary>
		/// Automatic back titration starts at ExecuteInitialFill; any other type starts directly at
		/// ExecuteAddition.
		/// </summary>
		private enum AdditionStep
		{
			ExecuteInitialFill,
			ExecuteAddition,
		}

		public ExcessTitrantAdditionWorker(ActionMethod method, RunContext context, ToutatisInstrument instrument)
			: base(method, context)
		{
			if (instrument == null)
				throw new ArgumentNullException(nameof(instrument));

			_stirrer = instrument.Stirrer;
			_burette = instrument.Burette;
			_application = context.Application;

			// Volume notification is off until a caller sets NotifyOnVolumeUpdate.
			NotifyOnVolumeUpdate = false;

			_backTitrationParameters = null;
			// Each match overwrites the previous one, so the last matching method wins; with no
			// match, _backTitrationParameters stays null and DoOperation fails immediately.
			foreach (var titrationMethod in _application.Methods.OfType<AnalysisTitrationMethod>().Where(titrationMethod => titrationMethod.BackTitration != null && (titrationMethod.UsageId == Method.AnalysisTitrationMethodUsageId)))
			{
				_backTitrationParameters = titrationMethod.BackTitration;
				_analysisMethod = titrationMethod;
			}
		}

		internal override OperationEnd DoOperation()
		{
			// Each early failure sets FailureMessage, stops the stirrer and returns Failure before
			// any preparation work is created.
			if (_backTitrationParameters == null)
			{
				FailureMessage = Resources.NoTitrantInformation;
				Logger.Log(LoggerSeverity.Error, "RUN", "{0}.DoOperation: no titrant information", ClassName);
				_stirrer.StopStirring();
				return OperationEnd.Failure;
			}

			if (_backTitrationParameters.Type == BackTitrationType.Automatic)
			{
				Titrant titrant = RunContext.Application.Titrants.FirstOrDefault(item => item.UsageId == _backTitrationParameters.AutomaticTitrant);
				if (titrant == null)
				{
					FailureMessage = Resources.NoTitrantInformation;
					Logger.Log(LoggerSeverity.Error, "RUN", "{0}.DoOperation: no titrant information", ClassName);
					_stirrer.StopStirring();
					return OperationEnd.Failure;
				}

				// The syringe is resolved only in automatic mode; later syringe calls are likewise
				// guarded by the automatic type or by NotifyOnVolumeUpdate.
				_automaticTitrantSyringe = OperationWorkerFactory.GetTitrationSyringe(_burette, titrant.SyringeId);
			}

			_samplePreparationWorker = new SamplePreparationWorker(_application, _analysisMethod, OnExcessTitrantAdditionMessaging, _burette, Logger);
			_stirrer.StartStirring(Method.StirrerSpeed);
			var titrationData = new TitrationData();
			_additionStep = _backTitrationParameters.Type == BackTitrationType.Automatic ? AdditionStep.ExecuteInitialFill : AdditionStep.ExecuteAddition;
			bool excessTitrantAdditionEnded;
			do
			{
				excessTitrantAdditionEnded = false;
				switch (_additionStep)
				{
					case AdditionStep.ExecuteInitialFill:
						// A failed fill leaves the step unchanged, so the fill is retried on the
						// next pass until it succeeds or a stop is asked.
						if (_samplePreparationWorker.StandAloneInitiaFill(_automaticTitrantSyringe))
							_additionStep = AdditionStep.ExecuteAddition;
						break;
					case AdditionStep.ExecuteAddition:
						var timeStampedVolume = new TimeStampedVolume();
						// The && short-circuits, so the syringe volume is read only when
						// notification is enabled.
						if (NotifyOnVolumeUpdate && _automaticTitrantSyringe.GetTimeStampedCurrentVolume(timeStampedVolume))
						{
							OnVolumeUpdated(timeStampedVolume.Volume);
						}
						// The shared titrationData collects the stop cause and terminate request
						// used for the final result.
						excessTitrantAdditionEnded = _samplePreparationWorker.StandAloneExcessTitrantAddition(_analysisMethod, titrationData);
						break;
				}

			} while (!excessTitrantAdditionEnded && !StopAsked);

			_stirrer.StopStirring();
			// In automatic mode the syringe is stopped and refilled; a StopThenFill failure is
			// only logged and does not change the returned result.
			if (_backTitrationParameters.Type == BackTitrationType.Automatic)
			{
				var excessTitrantAdditionInvolved = _samplePreparationWorker != null && _samplePreparationWorker.IsExcessTitrantAddition;
				if (!_automaticTitrantSyringe.StopThenFill(excessTitrantAdditionInvolved))
					Logger.Log(LoggerSeverity.Error, "RUN", "{0}.DoOperation: StopThenFill Fails.", ClassName);
			}
			// FailureMessage takes the stop cause even on success.
			FailureMessage = titrationData.StopCauseDescription;
			// A user stop wins over everything; otherwise a terminate request from the preparation
			// worker turns the result into Failure.
			if (!StopAsked)
			{
				return !(titrationData.TerminateRequest) ? OperationEnd.Success : OperationEnd.Failure;
			}
			return OperationEnd.StopAskedByUser;
		}

		#region Public event

		public event EventHandler<ExcessTitrantAdditionMessagingEventArgs> ExcessTitrantAdditionMessaging;
		public event EventHandler<VolumeUpdatedEventArgs> VolumeUpdated;

		#endregion

		#region Private method

		private void OnExcessTitrantAdditionMessaging(ExcessTitrantAdditionMessage excessTitrantAdditionMessage)
		{
			EventHandler<ExcessTitrantAdditionMessagingEventArgs> handler = ExcessTitrantAdditionMessaging;
			if (handler == null)
				return;
			var eventArgs = new ExcessTitrantAdditionMessagingEventArgs(excessTitrantAdditionMessage);
			handler(this, eventArgs);
		}
		private void OnVolumeUpdated(double volume)
		{
			EventHandler<VolumeUpdatedEventArgs> handler = VolumeUpdated;
			if (handler != null)
				handler(this, new VolumeUpdatedEventArgs(volume));
		}
		#endregion

		/// <summary>
		/// Valid only after DoOperation has created the preparation worker; before that the getter
		/// and setter dereference null.
		/// </summary>
		public bool ExcessTitrantAdditionEnded
		{
			get { return _samplePreparationWorker.ExcessTitrantAdditionEnded; }
			set { _samplePreparationWorker.ExcessTitrantAdditionEnded = value; }
		}
		internal override AnalysisState State => AnalysisState.AddExcessTitrant;

		/// <summary>
		/// Yields null when the action method is not an ExcessTitrantAdditionMethod.
		/// </summary>
		public ExcessTitrantAdditionMethod Method => ActionMethod as ExcessTitrantAdditionMethod;

		public TitrationMethod TitrationMethod => _analysisMethod;

		public bool NotifyOnVolumeUpdate { get; set; }
	}
}
