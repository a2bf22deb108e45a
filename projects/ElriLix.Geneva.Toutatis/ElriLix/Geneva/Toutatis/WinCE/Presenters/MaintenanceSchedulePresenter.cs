/*
 * Lists the instrument's maintenance tasks in sections: one per burette and per installed pump,
 * followed by groups for pumps, conductivity probes and KF accessories. The shared
 * MaintenanceTaskEditorContext collects every task in one flat list in display order and records
 * each section's task count, its name and the current selection. PrepareViewAndLinearList rebuilds
 * the view and that list together and then restores the selection. A changed selection updates the
 * description box. Check opens the task editor, Print prints days remaining, and leaving the
 * screen saves the schedule if it was changed.
 */
using System;
using System.Globalization;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.Printer;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

using RunContext = ElriLix.Geneva.Toutatis.WinCE.Business.Processes.RunContext;
using Resources = ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources;
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class MaintenanceSchedulePresenter : Presenter<IMaintananceTasksEditorView>
    {
        #region Attributes

        /// <summary>
        /// Stored but not read anywhere in this class.
        /// </summary>
        private readonly RunContext _context;
        /// <summary>
        /// Enumerated by MaintenanceMtc695Probe to find the connected probes.
        /// </summary>
        private readonly ISmartProbeConnector _probeConnector;


        #endregion
        public MaintenanceSchedulePresenter(IMaintananceTasksEditorView view, RunContext context,
                                            ISmartProbeConnector probeConnector, IMaintenanceScheduleProvider maintenanceSchedule, MaintenanceTaskEditorContext maintenanceTaskEditorContext,
                                            ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _context = context;
            _probeConnector = probeConnector;
            MaintenanceSchedule = maintenanceSchedule;
            MaintenanceTaskEditorContext = maintenanceTaskEditorContext;
            // Subscribed here, so the description is updated for every selection the view reports,
            // including the one made while the list is built.
            view.SelectedTaskChanged += SelectedTaskChangedHandler;
        }

        #region Properties
        /// <summary>
        /// Source of the current schedule whose groups and tasks are listed; also saved by
        /// OnButtonBackPressed.
        /// </summary>
        protected readonly IMaintenanceScheduleProvider MaintenanceSchedule;
        /// <summary>
        /// Context shared with the task editor screen, so the selection and the Dirty flag survive
        /// the move to the editor and back.
        /// </summary>
        protected readonly MaintenanceTaskEditorContext MaintenanceTaskEditorContext;
        #endregion
        #region TasksSections

        /// <summary>
        /// Virtual so the summary screen can list the same burettes without recording section
        /// names.
        /// </summary>
        protected virtual void MaintenanceBurettes()
        {
            foreach (var maintenanceBurette in MaintenanceSchedule.CurrentMaintenanceSchedule.MaintenanceBuretteGroups)
            {
                // Syringe one is always listed; syringe two only on models with more than one
                // syringe.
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
                        // Tasks are appended in the same order as the view rows, keeping the flat
                        // list aligned with the sections.
                        MaintenanceTaskEditorContext.MaintenanceTasks.Add(maintenanceTask);
                        AddItem(sectionIndex, maintenanceTask);
                        countTask++;
                    }
                    // Each section's task count is stored under the index the view returned; for
                    // example a burette with 3 tasks in section 0 stores 0 → 3.
                    MaintenanceTaskEditorContext.TableIndexSections[sectionIndex] = countTask;
                    MaintenanceTaskEditorContext.AddNameSection(sectionIndex, description);
                }
            }
        }

        protected virtual void MaintenancePumps()
        {
            foreach (var maintenancePump in MaintenanceSchedule.CurrentMaintenanceSchedule.MaintenancePumpGroups)
            {
                // A pump group is listed only if that pump is installed on this model; groups for
                // other pump ids never match.
                if ((maintenancePump.PumpId == PumpId.One && Instrument.ModelParameters.PumpsParameters.NumberOneInstalled)
                    || (maintenancePump.PumpId == PumpId.Two && Instrument.ModelParameters.PumpsParameters.NumberTwoInstalled)
                    || (maintenancePump.PumpId == PumpId.External && Instrument.ModelParameters.PumpsParameters.ExternalInstalled))
                {
                    var description = maintenancePump.PumpId.GetDescription();
                    // Pump one and two get their own icons; any other matching id, which can only
                    // be External here, gets the external icon.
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
                    MaintenanceTaskEditorContext.AddNameSection(sectionIndex, description);
                }
            }
        }

        /// <summary>
        /// Adds the Probes group once for each connected probe that measures conductivity; other
        /// probe types add nothing.
        /// </summary>
        protected void MaintenanceMtc695Probe()
        {
            foreach (var probe in _probeConnector)
            {
                if (probe.ParameterId == ParameterId.Conductivity)
                {
                    AddMaintenanceGroup(MaintenanceGroupType.Probes, TypeOfTaskGroup.Mtc695Probe);
                }
            }
        }

        protected void MaintenanceKfAccesory()
        {
            // The KF accessory group appears only on KF instruments.
            if (Instrument.ModelParameters.InstrumentType == InstrumentType.KF)
            {
                AddMaintenanceGroup(MaintenanceGroupType.Kf, TypeOfTaskGroup.KFAccessory);
            }
        }

        #endregion

        protected virtual void AddItem(int sectionIndex, MaintenanceTask maintenanceTask)
        {
            // The row shows the schedule text, the period value formatted for the current culture
            // and the unit's description.
            View.AddItem(sectionIndex,
                  maintenanceTask.ScheduleDescription,
                      maintenanceTask.Periodicity.Value.ToString(CultureInfo.CurrentCulture),
                      maintenanceTask.Periodicity.Unit.GetDescription(),
                  true);
        }

        /// <summary>
        /// The icon argument picks the section image, while typeTaskGroup picks the group from the
        /// schedule.
        /// </summary>
        private void AddMaintenanceGroup(MaintenanceGroupType typeTaskGroup, TypeOfTaskGroup icon)
        {
            var maintenanceGroup = MaintenanceSchedule.CurrentMaintenanceSchedule.MaintenanceGroups.Find(x => x.Type == typeTaskGroup);
            if (maintenanceGroup == null)
            {
                // A group type missing from the schedule adds no section and no tasks.
                return;
            }
            var description = maintenanceGroup.Description;
            int sectionIndex = View.AddSection(description, icon);
            // Here the name is recorded before the tasks are added, unlike the burette and pump
            // sections.
            MaintenanceTaskEditorContext.AddNameSection(sectionIndex, description);
            int countTask = 0;
            foreach (var maintenanceTask in maintenanceGroup.MaintenanceTasks)
            {
                MaintenanceTaskEditorContext.MaintenanceTasks.Add(maintenanceTask);
                AddItem(sectionIndex, maintenanceTask);
                countTask++;
            }
            MaintenanceTaskEditorContext.TableIndexSections[sectionIndex] = countTask;
        }

        protected void PrepareViewAndLinearList()
        {
            // The view rows and the flat task list are cleared together so that section and item
            // indices keep matching the list.
            View.ClearProperties();
            MaintenanceTaskEditorContext.MaintenanceTasks.Clear();
            MaintenanceBurettes();
            MaintenancePumps();
            // The Pumps maintenance group follows the per-pump sections, which fixes the section
            // order.
            AddMaintenanceGroup(MaintenanceGroupType.Pumps, TypeOfTaskGroup.PeristalticPump);
            MaintenanceMtc695Probe();
            MaintenanceKfAccesory();

            // Restores the saved selection if either index is non-zero; section 0 item 0 cannot be
            // told apart from no selection and falls through to the else branch, which selects the
            // same row.
            if (MaintenanceTaskEditorContext.SelectedSection > 0 || MaintenanceTaskEditorContext.SelectedItem > 0)
            {
                View.SelectItem(MaintenanceTaskEditorContext.SelectedSection, MaintenanceTaskEditorContext.SelectedItem);
            }
            else
            {
                // An empty schedule selects nothing, so SelectedTask stays as the context left it.
                if (MaintenanceTaskEditorContext.MaintenanceTasks.Count > 0)
                {
                    View.SelectItem(0, 0);
                }
            }

        }
        #region Presenter

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0} - InitializePresentation", this);
            // Home and Print keys are enabled before the list is built.
            HomeButtonState = true;
            PrintButtonState = true;
            
            View.Text = Resources.MaintenanceSchedule;
            View.SetTitleIcon(TitleIcon.Review);

            // The schedule screen shows the selected task's description; the summary screen hides
            // it.
            View.DescriptionVisible = true;

            PrepareViewAndLinearList();
        }

        void SelectedTaskChangedHandler(object sender, SelectedTaskChangedEventArgs args)
        {
            var sectIndex = args.SelectedSectionIndex;
            // Negative indices mean nothing is selected and leave the context unchanged.
            if (sectIndex < 0)
            {
                return;
            }

            var itemIndex = args.SelectedItemIndex;
            // The item index is checked only against the size of the whole flat list, not against
            // the count of its section.
            if (itemIndex < 0 ||
                itemIndex >= MaintenanceTaskEditorContext.MaintenanceTasks.Count)
            {
                return;
            }

            MaintenanceTaskEditorContext.SelectTask(sectIndex, itemIndex);

            // The context has now resolved the section and item pair to a task.
            View.Description = MaintenanceTaskEditorContext.SelectedTask.Description;
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(ButtonState.LeftArrow, ButtonState.UpDownArrows, ButtonState.Check);
        }

        protected virtual void OnButtonBackPressed()
        {
            // The selection is reset when leaving, so the next entry starts at the first row.
            MaintenanceTaskEditorContext.SelectedSection = 0;
            MaintenanceTaskEditorContext.SelectedItem = 0;
            // Changes made in the editor or by a reset are written only here, once per change,
            // after which Dirty is cleared.
            if (MaintenanceTaskEditorContext.Dirty)
            {
                MaintenanceSchedule.Save();
                MaintenanceTaskEditorContext.Dirty = false;
            }
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Check:
                    // Without a selected task Check does nothing.
                    if (MaintenanceTaskEditorContext.SelectedTask != null)
                    {
                        // Continues to the task editor, which reads the selected task from the
                        // shared context.
                        OnNavigationRequested(NavigationMode.Continue, NavigationProfile.MaintenanceEditorTask);
                        break;
                    }
                    else break;

                case ButtonState.LeftArrow:
                case ButtonState.LeftPrint:
                    // Saving happens before the base handler moves back to the previous screen.
                    OnButtonBackPressed();
                    base.ProcessButtonSelected(buttonState);
                    break;

                case ButtonState.Print:
                    PrintMaintenanceSchedule();
                    break;

                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        /// <summary>Prints the days left before the next maintenance and the first syringe and pump replacements shown (the summary hands its print key here too).</summary>
        private void PrintMaintenanceSchedule()
        {
            // Only the first replace-syringe and first replace-cassette tasks in display order
            // count; a missing task prints as 0 days.
            MaintenanceTask syringe = MaintenanceTaskEditorContext.MaintenanceTasks.FirstOrDefault(task => task.Type == MaintenanceTaskType.ReplaceSyringe);
            MaintenanceTask pump = MaintenanceTaskEditorContext.MaintenanceTasks.FirstOrDefault(task => task.Type == MaintenanceTaskType.ReplaceCassette);
            var periodicity = new MaintenancePeriodicity
            {
                NextMaintenance = MaintenanceSchedule.CurrentMaintenanceSchedule.MaintenanceService.Periodicity.DaysRemaining(),
                ReplaceSyringe = syringe == null ? 0 : syringe.Periodicity.DaysRemaining(),
                ReplacePump = pump == null ? 0 : pump.Periodicity.DaysRemaining()
            };
            Instrument.Printer.PrintMaintenanceSchedule(periodicity);
        }

        #endregion

    }
}
