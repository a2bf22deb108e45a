/*
 * Shows the same maintenance task sections as the schedule screen, but each row gives the days
 * remaining instead of the period, and the description box is hidden. The list is built by the
 * inherited PrepareViewAndLinearList through the overridden section and row methods. Delete asks
 * for confirmation, then restarts the selected task's period from now and rebuilds the list. Keys
 * not handled here pass to the schedule presenter, so Print and Check behave as they do there, and
 * leaving the screen saves any reset.
 */
using System;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

using RunContext = ElriLix.Geneva.Toutatis.WinCE.Business.Processes.RunContext;
using Resources = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources;
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class MaintenanceSummaryPresenter : MaintenanceSchedulePresenter
    {
        public MaintenanceSummaryPresenter(IMaintananceTasksEditorView view, RunContext context,
                                           ISmartProbeConnector probeConnector,
                                           IMaintenanceScheduleProvider maintenanceSchedule,
                                           MaintenanceTaskEditorContext maintenanceTaskEditorContext,
                                           ToutatisInstrument instrument)
            : base(view, context, probeConnector, maintenanceSchedule, maintenanceTaskEditorContext, instrument)
        {
        }

        /// <summary>
        /// Same filtering and ordering as the base version, but no section name is recorded for
        /// burette sections.
        /// </summary>
        protected override void MaintenanceBurettes()
        {
            foreach (var maintenanceBurette in MaintenanceSchedule.CurrentMaintenanceSchedule.MaintenanceBuretteGroups)
            {
                if (maintenanceBurette.SyringeId == SyringeId.One
                    || (maintenanceBurette.SyringeId == SyringeId.Two && Instrument.ModelParameters.NumberOfSyringes > 1))
                {
                    var description = maintenanceBurette.SyringeId.GetDescription();
                    var typeTaskGroup = maintenanceBurette.SyringeId == SyringeId.One
                                            ? TypeOfTaskGroup.Burette
                                            : TypeOfTaskGroup.Burette2;
                    int sectionIndex = View.AddSection(description, typeTaskGroup);
                    var countTask = 0;
                    foreach (var maintenanceTask in maintenanceBurette.MaintenanceTasks)
                    {
                        MaintenanceTaskEditorContext.MaintenanceTasks.Add(maintenanceTask);
                        AddItem(sectionIndex, maintenanceTask);
                        countTask++;
                    }
                    MaintenanceTaskEditorContext.TableIndexSections[sectionIndex] = countTask;
                }
            }
        }

        /// <summary>
        /// Same as the base pump listing, again without recording section names.
        /// </summary>
        protected override void MaintenancePumps()
        {
            foreach (var maintenancePump in MaintenanceSchedule.CurrentMaintenanceSchedule.MaintenancePumpGroups)
            {
                if ((maintenancePump.PumpId == PumpId.One && Instrument.ModelParameters.PumpsParameters.NumberOneInstalled)
                    || (maintenancePump.PumpId == PumpId.Two && Instrument.ModelParameters.PumpsParameters.NumberTwoInstalled)
                    || (maintenancePump.PumpId == PumpId.External && Instrument.ModelParameters.PumpsParameters.ExternalInstalled))
                {
                    var description = maintenancePump.PumpId.GetDescription();
                    var typeTaskGroup = maintenancePump.PumpId == PumpId.One
                                            ? TypeOfTaskGroup.Pump1
                                            : maintenancePump.PumpId == PumpId.Two
                                                  ? TypeOfTaskGroup.Pump2
                                                  : TypeOfTaskGroup.PumpExternal;
                    int sectionIndex = View.AddSection(description, typeTaskGroup);
                    var countTask = 0;
                    foreach (var maintenanceTask in maintenancePump.MaintenanceTasks)
                    {
                        MaintenanceTaskEditorContext.MaintenanceTasks.Add(maintenanceTask);
                        AddItem(sectionIndex, maintenanceTask);
                        countTask++;
                    }
                    MaintenanceTaskEditorContext.TableIndexSections[sectionIndex] = countTask;
                }
            }
        }

        protected override void AddItem(int sectionIndex, MaintenanceTask maintenanceTask)
        {
            View.AddItem(sectionIndex,
                         maintenanceTask.SummaryDescription,
                         maintenanceTask.Periodicity.DaysRemaining().ToString(CultureInfo.CurrentCulture),
                         Resources.Maintenance_Days,
                         true);
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0} - InitializePresentation", this);
            HomeButtonState = true;
            PrintButtonState = true;
            
            View.Text = Resources.MaintenanceSummary;
            View.SetTitleIcon(TitleIcon.Review);

            // Unlike the schedule screen, the description box stays hidden even though selection
            // changes still update its text.
            View.DescriptionVisible = false;

            PrepareViewAndLinearList();
        }

        protected override void UpdateButtonsState()
        {
            // Delete takes the place of the schedule screen's Check key.
            View.SetButtonsState(ButtonState.LeftArrow, ButtonState.UpDownArrows, ButtonState.Delete);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Delete:
                    // The reset runs in the dialog callback, and only when the answer is Yes and a
                    // task is selected.
                    View.ShowUserMessageBox(
                       Resources.MaintenanceSummary_ResetConfirm, UserMessageBoxType.YesNo, ( state => {
                            if (state == ButtonState.DialogBoxYes && MaintenanceTaskEditorContext.SelectedTask != null)
                            {
                                // Setting the date to now restarts the period, so the days
                                // remaining become the full period.
                                MaintenanceTaskEditorContext.SelectedTask.Periodicity.Date = DateTime.Now;
                                // The change is saved later, when the user leaves the screen.
                                MaintenanceTaskEditorContext.Dirty = true;
                                // The list is rebuilt so that the new days remaining appear; the
                                // saved selection indices are kept, so the same row is selected
                                // again.
                                PrepareViewAndLinearList();
                            }
                        }));
                    break;
                case ButtonState.LeftArrow:
                case ButtonState.LeftPrint:
                    // The schedule presenter's own switch also runs OnButtonBackPressed for this
                    // key; because Dirty is already cleared, the schedule is saved only once.
                    OnButtonBackPressed();
                    base.ProcessButtonSelected(buttonState);
                    break;

                case ButtonState.PrintReport:
                    break;

                default:
                    // Print and Check reach the schedule presenter's handling from here.
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
    }
}
