/*
 * Edits the periodicity value of the maintenance task selected in the shared editor context, using
 * a numeric input limited to whole numbers. The task's limit supplies the bounds. Ok checks the
 * entered value against those bounds, writes it back to the task, marks the context dirty and
 * returns to the maintenance schedule. Cancel returns there without changes.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
	public class MaintenanceTaskEditorInputPresenter : Presenter<INumericalInputView>
	{
		private readonly MaintenanceTaskEditorContext _maintenanceTaskEditorContext;

		public MaintenanceTaskEditorInputPresenter(INumericalInputView view, MaintenanceTaskEditorContext maintenanceTaskEditorContext, ToutatisInstrument instrument)
			: base(view, instrument)
		{
			_maintenanceTaskEditorContext = maintenanceTaskEditorContext;
		}

		protected override void InitializePresentation()
		{
			HomeButtonState = true;
			View.SetTitleIcon(TitleIcon.NumericalInformation);
			MaintenanceTask task = _maintenanceTaskEditorContext.SelectedTask;
			// The label combines the current section name with the task's schedule description,
			// e.g. "Daily: Clean electrode".
			View.ValueName = string.Format("{0}: {1}", _maintenanceTaskEditorContext.CurrentSectionName, task.ScheduleDescription);
			View.Description = task.Description;
			View.Unit = task.Periodicity.Unit.GetDescription();
			View.Value = task.Periodicity.Value;
			View.Minimum = task.Periodicity.Limit.Minimum;
			View.Maximum = task.Periodicity.Limit.Maximum;
			View.Resolution = Resolution.Integer;
		}

		protected override void UpdateButtonsState()
		{
			View.SetButtonsState(ButtonState.Cancel, ButtonState.Arrows, ButtonState.Ok);
		}

		protected override void ProcessButtonSelected(ButtonState buttonState)
		{
			switch (buttonState)
			{
				case ButtonState.Cancel:
					OnNavigationRequested(NavigationMode.Continue, NavigationProfile.MaintenanceSchedule);
					break;
				case ButtonState.Ok:
					MaintenanceTask task = _maintenanceTaskEditorContext.SelectedTask;
					// Both bounds are inclusive: with a limit of 1 to 12, 12 is accepted and 13
					// shows the out-of-range message, and the user stays on this screen.
					bool valueOutOfRange = View.Value > task.Periodicity.Limit.Maximum || View.Value < task.Periodicity.Limit.Minimum;
					if (valueOutOfRange)
					{
						View.ShowUserMessageBox(Resources.ApplicationEditorStringInputPresenterValueOutOfRange, Views.UserMessageBoxType.OkOnly, null);
					}
					else
					{
						// The cast drops any fractional part; the view is set to integer
						// resolution during initialization.
						_maintenanceTaskEditorContext.SelectedTask.Periodicity.Value = (int)View.Value;
						// Marking the context dirty tells the editor that the schedule has unsaved
						// changes.
						_maintenanceTaskEditorContext.Dirty = true;
						OnNavigationRequested(NavigationMode.Continue, NavigationProfile.MaintenanceSchedule);
					}
					break;
				default:
					base.ProcessButtonSelected(buttonState);
					break;
			}
		}
	}
}
