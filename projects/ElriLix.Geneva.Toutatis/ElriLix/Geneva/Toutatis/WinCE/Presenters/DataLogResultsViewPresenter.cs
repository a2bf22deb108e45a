/*
 * Shows stored results as a table screen followed by one graph screen per result, and drives the
 * buttons for moving between screens, opening details and printing. When it initializes, it loads
 * the filtered application and collects one acceptance limit per result, in the order of that
 * application's methods or titrants. The graph screen at position n (counting from 1) plots result
 * n-1 using GetCurveData and prints it with the limit at the same index. The selected result id
 * goes into whichever repository matches the filter's result type before navigating to details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.Printer;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
	public class DataLogResultsViewPresenter : DataLogResultsBasePresenter
	{
		/// <summary>
		/// The instrument's printer, used for the table and graph printouts on the Zero button.
		/// </summary>
		private readonly ToutatisPrinter _printer;
		private readonly SystemSettings _settings;
		private readonly IApplicationsRepository _applicationsRepository;
		private ToutatisApplication _application;
		/// <summary>
		/// Holds one entry per plotted result; ProcessButtonSelected reads it by the same index as
		/// the graph screen (ActiveScreen - 1).
		/// </summary>
		private readonly List<AcceptanceLimit> _acceptanceLimits;
		/// <summary>
		/// Distinct titrant calibration result names in first-seen order, built on the first
		/// GetCurveData call and reused afterwards.
		/// </summary>
		List<string> _titrantCalibrationResultNames;
		private readonly IBurette _burette;

		public DataLogResultsViewPresenter(IDataLogResultsView view, IResultsRepository resultsRepository, IApplicationsRepository applicationsRepository, ToutatisInstrument instrument, IBurette burette, SystemSettings settings, ISyringeVerificationResultsRepository syringeVerificationResultsRepository)
			: base(view, resultsRepository, instrument, syringeVerificationResultsRepository)
		{
			_printer = instrument.Printer;
			_settings = settings;
			_burette = burette;
			_applicationsRepository = applicationsRepository;
			_acceptanceLimits = new List<AcceptanceLimit>();
		}

		protected override void InitializePresentation()
		{
			View.TemperatureUnit = _settings.TemperatureUnit;
			View.GridType = DataLogResultsGridType.DataLog;
			View.Text = Resources.DataLogViewTitle;
			View.IsVirtualScreenIndicatorVisible = true;

			// If no application matches the filter name, the list stays empty, so the view and
			// printed graphs get no limits.
			_application = _applicationsRepository.GetApplicationByName(ResultsRepository.Filter.ApplicationName);
			if (_application != null)
			{
				GetAcceptanceLimitValues();
			}

			View.SetAcceptanceLimits(_acceptanceLimits);
			base.InitializePresentation();
		}

		/// <summary>
		/// Titrant calibration logs take their limits from each titrant's calibration results, and
		/// titrants without a calibration method are skipped. Other logs use methods active on
		/// sample analysis: titration results come first and then equations, a measurement adds one
		/// result, and an input value adds its limit marked active.
		/// </summary>
		private void GetAcceptanceLimitValues()
		{
			if (ResultsRepository.Filter.ResultType == ResultType.TitrantCalibration)
			{
				foreach (Titrant titrant in _application.Titrants)
				{
					TitrantCalibrationMethod titrantCalibrationMethod = titrant.CalibrationMethod;
					if(titrantCalibrationMethod == null)
					{
						continue;
					}

					foreach (TitrationResultParameters result in titrantCalibrationMethod.Calculation.Results)
					{
						BuildAcceptanceLimits(result.SampleAcceptanceLimit);
					}
				}
			}
			else
			{
				foreach (Method method in _application.Methods)
				{
					var titrationMethod = method as TitrationMethod;
					if (titrationMethod != null && titrationMethod.ActiveOnSampleAnalysis)
					{
						foreach (TitrationResultParameters result in titrationMethod.Calculation.Results)
						{
							BuildAcceptanceLimits(result.SampleAcceptanceLimit);
						}

						foreach (TitrationEquationParameters equation in titrationMethod.Calculation.Equations)
						{
							BuildAcceptanceLimits(equation.SampleAcceptanceLimit);
						}
					}
					else
					{
						var measurementMethod = method as MeasurementMethod;
						if (measurementMethod != null && measurementMethod.ActiveOnSampleAnalysis)
						{
							BuildAcceptanceLimits(measurementMethod.Result.SampleAcceptanceLimit);
						}
						else
						{
							var inputValueMethod = method as InputValueMethod;
							if (inputValueMethod != null && inputValueMethod.ActiveOnSampleAnalysis)
							{
								// The input value limit has no Active flag of its own here, so the
								// copy is always marked active.
								var acceptanceLimit = new AcceptanceLimit
								{
									Maximum = inputValueMethod.AcceptanceLimit.Maximum,
									Minimum = inputValueMethod.AcceptanceLimit.Minimum,
									Active = true
								};
								BuildAcceptanceLimits(acceptanceLimit);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds a new copy rather than the source object, so the list holds Maximum, Minimum and
		/// Active as they were when it was built.
		/// </summary>
		private void BuildAcceptanceLimits(AcceptanceLimit sampleAcceptanceLimit)
		{
			var acceptanceLimit = new AcceptanceLimit
			{
				Maximum = sampleAcceptanceLimit.Maximum,
				Minimum = sampleAcceptanceLimit.Minimum,
				Active = sampleAcceptanceLimit.Active
			};
			_acceptanceLimits.Add(acceptanceLimit);
		}

		protected override ButtonState ActionButonState
		{
			get
			{
				// Details is offered only on the table screen (screen 0); graph screens have no
				// action button.
				if (View.ActiveScreen != 0)
					return ButtonState.None;
				return ButtonState.Details;
			}
		}

		protected override ButtonState ArrowButtonState
		{
			get
			{
				//No graph
				if (View.NumberOfScreens == 1)
				{
					return ButtonState.FastForward;
				}

				if (View.ActiveScreen != 0)
				{
					return ButtonState.Next;
				}

				return ButtonState.Arrows;
			}
		}

		/// <summary>
		/// Fills x and y with the values of the result at index pos, taken from every loaded
		/// result. Titrant calibration picks the operation result whose name equals the pos-th
		/// distinct name, so pos must be below that name count. Its x value counts only matches, so
		/// two results each holding "Titer" give x = 1, 2. Otherwise pos counts operation results
		/// across all Final sets within each loaded result, and x is the 1-based index of that
		/// loaded result even when it has no match. For example, with three loaded results and pos
		/// = 1, each one's second value is plotted at x = 1, 2, 3.
		/// </summary>
		void GetCurveData(ICollection<double> x, List<double> y, int pos, out string yUnit, out string xUnit, out string resultName)
		{
			xUnit = string.Empty;
			yUnit = string.Empty;
			resultName = string.Empty;
			if(ToutatisLightResults == null)
			{
				return;
			}

			int i = 1;
			if (ToutatisLightResults.Any() && ToutatisLightResults.First().Type == ResultType.TitrantCalibration)
			{
				if(_titrantCalibrationResultNames == null)
				{
					_titrantCalibrationResultNames = new List<string>();
					foreach (var analysisResult in ToutatisLightResults)
					{
						foreach (SampleOperationResults sor in analysisResult.AnalysisResults.Final)
						{
							foreach (OperationResult operationResult in sor.Where(operationResult => !_titrantCalibrationResultNames.Contains(operationResult.Name)))
							{
								_titrantCalibrationResultNames.Add(operationResult.Name);
							}
						}
					}
				}

				foreach (var analysisResult in ToutatisLightResults)
				{
					foreach (SampleOperationResults sor in analysisResult.AnalysisResults.Final)
					{
						foreach (OperationResult operationResult in sor.Where(operationResult => operationResult.Name == _titrantCalibrationResultNames[pos]))
						{
							resultName = operationResult.Name;
							yUnit = operationResult.Result.UnitDescription;
							xUnit = Resources.DataLogDetailId;
							x.Add(i++);
							y.Add(operationResult.Result.Value);
						}
					}
				}
			}
			else
			{
				foreach (var analysisResult in ToutatisLightResults)
				{
					var j = 0;
					foreach (SampleOperationResults sor in analysisResult.AnalysisResults.Final)
					{
						foreach (OperationResult operationResult in sor)
						{
							if (j == pos)
							{
								resultName = operationResult.Name;
								yUnit = operationResult.Result.UnitDescription;
								xUnit = Resources.DataLogDetailId;
								x.Add(i);
								y.Add(operationResult.Result.Value);
							}
							j++;
						}
					}
					i++;
				}
			}

			// Only y is reversed; x keeps the ascending order in which it was filled.
			y.Reverse();
		}

		protected override void ProcessButtonSelected(ButtonState buttonState)
		{
			switch (buttonState)
			{
				case ButtonState.Details:
					// Clears all three buttons before navigating away.
					View.SetButtonsState(ButtonState.None, ButtonState.None, ButtonState.None);
					if (ResultsRepository.Filter.ResultType == ResultType.SyringeVerification)
					{
						SyringeVerificationResultsRepository.SelectedResultId = View.SelectedResultId;
					}
					else
					{
						ResultsRepository.SelectedResultId = View.SelectedResultId;
					}
					OnNavigationRequested(NavigationMode.Forward, NavigationProfile.DataLogResults);
					break;

				case ButtonState.Zero:
					if (ResultsRepository.Filter.ResultType == ResultType.SyringeVerification)
					{
						string dateFilter = ResultsRepository.Filter.DateFilterType.GetDescription();
						// An empty operator name prints as the "All" resource text.
						string operatorFilter = ResultsRepository.Filter.OperatorName == string.Empty ? Resources.All : ResultsRepository.Filter.OperatorName;
						ToutatisPrinter.PrintState printerState = _printer.PrintTableResultsForSyringe(results, dateFilter, operatorFilter, _burette);
						if (printerState == ToutatisPrinter.PrintState.PrintError)
						{
							View.ShowUserMessageBox(Resources.PrinterError, UserMessageBoxType.OkOnly, null);
						}
					}
					else
					{
						string appFilter = ResultsRepository.Filter.ApplicationName == string.Empty ? Resources.All : ResultsRepository.Filter.ApplicationName;
						string dateFilter = ResultsRepository.Filter.DateFilterType.GetDescription();
						string operatorFilter = ResultsRepository.Filter.OperatorName == string.Empty ? Resources.All : ResultsRepository.Filter.OperatorName;

						IEnumerable<ToutatisResult> results = ToutatisLightResults;
						// Screen 0 prints the result table; any other screen prints the graph for
						// result ActiveScreen - 1.
						if (View.ActiveScreen == 0)
						{
							ToutatisPrinter.PrintState printerState = _printer.PrintDataLogTableResults(results, appFilter, dateFilter, operatorFilter);
							if (printerState == ToutatisPrinter.PrintState.PrintError)
							{
								View.ShowUserMessageBox(Resources.PrinterError, UserMessageBoxType.OkOnly, null);
							}
						}
						else
						{
							List<double> x = new List<double>();
							List<double> y = new List<double>();
							int pos = View.ActiveScreen - 1;
							GetCurveData(x, y, pos, out string yUnit, out string xUnit, out string resultName);
							double max = 0.0;
							double min = 0.0;
							var active = false;
							// When fewer limits than graph screens were collected, the graph
							// prints with zero bounds and an inactive limit.
							if (_acceptanceLimits.Count > pos)
							{
								max = _acceptanceLimits[pos].Maximum;
								min = _acceptanceLimits[pos].Minimum;
								active = _acceptanceLimits[pos].Active;
							}
								
							_printer.PrintGraph(x, y, yUnit, xUnit, resultName, appFilter, dateFilter, operatorFilter, max, min, active);
						}
					}
					break;

				case ButtonState.PreviousTab:
					// Returning to the tabs restores Previous together with the arrow and action
					// states worked out from the current screen.
					View.SetButtonsState(ButtonState.Previous, ArrowButtonState, ActionButonState);
					break;

				default:
					base.ProcessButtonSelected(buttonState);
					break;
			}
		}
	}
}
