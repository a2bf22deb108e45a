/*
 * Presents the syringe test parameters as sections of editable properties and sends the Edit
 * button to a value editor picked by each property's modifier type. It can also print the list,
 * and it starts the test after showing the beaker volume the run needs. The property list is
 * rebuilt from the burette, the system settings and the provider settings each time the
 * presentation initializes. The selected section and item are kept in the shared editor context,
 * so the selection is still there after a trip to an editor and back. Settings are saved through
 * the provider when the presentation terminates, and also on Back, Menu or confirming the start
 * instruction if the context is marked dirty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.Printer;
using ElriLix.Geneva.Toutatis.WinCE.Business;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class BuretteTestConfigurationPresenter: Presenter<IConfigureSyringeTestParametersView>
    {
        /// <summary>
        /// Shared with the value editor screens: it carries the current property, the remembered
        /// selection, the dirty flag and the one-time expert warning flag.
        /// </summary>
        private readonly SyringeConfigurationEditorContext _editorContext;
        private readonly SystemSettings _settings;
        /// <summary>
        /// Rebuilt by DisplayApplicationProperties. Section and item indexes from the view index
        /// into it directly, so its order must match the order in which sections and items were
        /// added to the view.
        /// </summary>
        private List<PropertiesGroup> _syringeTestProperties;
        /// <summary>
        /// Property last selected in the list; while it is null, Edit does nothing.
        /// </summary>
        private EditableProperty _selectedProperty;
        private readonly IApplicationsRepository _applicationsRepository;
        private readonly ToutatisPrinter _printer;
        private readonly ISyringeTestConfigurationProvider _syringeTestConfigurationProvider;
        private readonly IBurette _burette;
        public BuretteTestConfigurationPresenter(IConfigureSyringeTestParametersView view,
                                                    IApplicationsRepository applicationRepository,
                                                    SyringeConfigurationEditorContext editorContext,
                                                    SystemSettings settings,
                                                    ToutatisInstrument instrument, ISyringeTestConfigurationProvider syringeTestConfiguration,
                                                      IBurette burette)
            : base(view, instrument)
        {
            _editorContext = editorContext;
            _settings = settings;
            _selectedProperty = null;
            _applicationsRepository = applicationRepository;
            _printer = instrument.Printer;
            _syringeTestConfigurationProvider = syringeTestConfiguration;
            // Selection changes in the view update the description, the Edit button state and the
            // remembered selection in the editor context.
            view.SelectedParameterChanged += SelectedParameterChangedHandler;
            _burette = burette;
        }
        protected override void UpdateButtonsState()
        {
            // Edit is offered by default; the selection handler changes it to Invalid when the
            // selected property is read-only.
            View.SetButtonsState(ButtonState.Start, ButtonState.Home,
                ButtonState.Edit);
        }
        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Debug, LoggerCategory.Navigator, "{0}.InitializePresentation", this);

          
            HomeButtonState = true;
            View.SetTitleIcon(TitleIcon.GoodWater);

            // Notifies the provider of its own current volume unit before the property list is
            // built from its settings.
            _syringeTestConfigurationProvider.UnitChanged(_syringeTestConfigurationProvider.CurrentSettings.VolumeUnit);
            View.Text = Resources.ConfigureSyringeTestParameters;

            DisplayApplicationProperties();

            // The expert mode warning appears only once, because the context flag is cleared after
            // the first display; returning from an editor does not show it again.
            if (_editorContext.DisplayExpertWarningMessage && _settings.OptionsExpertMode)
            {
                View.ShowUserMessageBox(Resources.ApplicationEdit_ExpertModeWarningMessage, UserMessageBoxType.Info, null);
                _editorContext.DisplayExpertWarningMessage = false;
            }
        }
        private void DisplayApplicationProperties()
        {
            _syringeTestProperties = new List<PropertiesGroup>();
            // Each group becomes a view section and each property becomes an item, and editing is
            // enabled only for properties whose modifier is not read-only.
            _syringeTestProperties = SyringeConfigurationExtractor.BuildSyringeTestConfiguration(_burette, _settings, _syringeTestConfigurationProvider.CurrentSettings).ToList();
            
            View.ClearProperties();

            int indexSection;
            foreach (var propertyGroup in _syringeTestProperties)
            {
                indexSection = View.AddSection(propertyGroup.Name, propertyGroup.Type);
                foreach (var property in propertyGroup)
                {
                    View.AddItem(indexSection, property.Name, property.Modifier.TextValue, property.Unit, !property.Modifier.IsReadOnly);
                }
            }
            // A remembered selection other than the first item of the first section is restored;
            // otherwise the first item is selected when at least one group exists. Example:
            // section 1, item 0 restores (1, 0), while section 0, item 0 goes to the else branch
            // and also selects (0, 0).
            if (_editorContext.SelectedSection > 0 || _editorContext.SelectedItem > 0)
            {
                View.SelectItem(_editorContext.SelectedSection, _editorContext.SelectedItem);
            }
            else if (_syringeTestProperties.Count > 0)
            {
                View.SelectItem(0, 0);
            }
        }
        private void SelectedParameterChangedHandler(object sender, SelectedParameterChangedEventArgs args)
        {
            var indexSection = args.SelectedSectionIndex;

            // Only sections 0 and 1 are handled; events for any higher section index are ignored
            // and leave the previous selection in place.
            if (indexSection > 1) 
                return;

            var indexProperty = args.SelectedItemIndex;
            // Item indexes outside the group, such as -1 when nothing is selected, are ignored
            // before indexing into the group.
            if (indexProperty < 0 || indexProperty >= _syringeTestProperties[indexSection].Count)
                return;

            _editorContext.SelectedSection = indexSection;
            _editorContext.SelectedItem = indexProperty;

            _selectedProperty = _syringeTestProperties[indexSection][indexProperty];

            View.Description = _selectedProperty.Description;
            // A read-only property gets an Invalid third button, so it cannot be opened in an
            // editor.
            View.SetButtonsState(ButtonState.Start,
                ButtonState.Home, _selectedProperty.Modifier.IsReadOnly ? ButtonState.Invalid : ButtonState.Edit);
        }
        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Back:
                case ButtonState.Menu:
                    // Resets the remembered selection and saves dirty settings, then clears the
                    // current property and lets the base class handle the navigation.
                    OnButtonBackPressed();
                    _editorContext.CurrentProperty = null;
                    base.ProcessButtonSelected(buttonState);
                    break;

                case ButtonState.Start:
                    // The instruction text shows the required beaker volume, and closing the box
                    // runs Action, which does not inspect which button was used.
                    View.ShowUserMessageBox(string.Format(Resources.DisplayInstruction, CalculateTheRequiredBeakerVolume()),
                                            UserMessageBoxType.Message, Action);
                        break;

                case ButtonState.Continue:
                    OnNavigationRequested(NavigationMode.Profile, NavigationProfile.SyringeTestLicenseKeyUpdateSuccessful);
                    break;

                case ButtonState.Edit:
                    if (_selectedProperty != null)
                    {
                        _editorContext.CurrentProperty = _selectedProperty;
                        // The editor profile is picked from the modifier type; a modifier of any
                        // other type still sets the current property but navigates nowhere.
                        if (_selectedProperty.Modifier is StringPropertyModifier)
                        {
                            OnNavigationRequested(NavigationMode.Profile, NavigationProfile.EditValueString);
                        }
                        else

                            if ((_selectedProperty.Modifier is DoublePropertyModifier || _selectedProperty.Modifier is IntegerPropertyModifier))
                        {

                            OnNavigationRequested(NavigationMode.Profile, NavigationProfile.EditValueNumeric);
                        }
                        else if (_selectedProperty.Modifier is EnumPropertyModifier)
                        {
                            OnNavigationRequested(NavigationMode.Profile, NavigationProfile.EditValueEnum);
                        }
                        else if (_selectedProperty.Modifier is BooleanPropertyModifier)
                        {
                            OnNavigationRequested(NavigationMode.Profile, NavigationProfile.EditValueBool);
                        }
                    }
                    break;

                case ButtonState.Print:
                    // Without an applications repository nothing is printed.
                    if (_applicationsRepository == null)
                        return;

                    var printLine = new List<ToutatisPrinter.PrintLine>();
                    if (_syringeTestProperties != null)
                    {
                        // Each group yields a header line with no value, then one line per
                        // property with the value text and unit joined by a space; for example, a
                        // value text of 5.0 with unit mL gives "5.0 mL".
                        foreach (var groupProperties in _syringeTestProperties)
                        {
                            var propertyHeader = new ToutatisPrinter.PrintLine
                            {
                                Name = groupProperties.Name,
                                Value = null,
                                Header = true,
                            };
                            printLine.Add(propertyHeader);
                            printLine.AddRange((from propertyGroup in groupProperties
                                                let entry = new ToutatisPrinter.PrintLine
                                                {
                                                    Name = propertyGroup.Name,
                                                    Value = string.Format("{0} {1}", propertyGroup.Modifier.TextValue, propertyGroup.Unit),
                                                    Header = false,
                                                }
                                                select entry));
                        }
                    }
                    // If the property list was never built, an empty list is passed to the
                    // printer.
                    _printer.PrintApplication(printLine);

                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }
        protected override void TerminatePresentation()
        {
            // Settings are saved on every termination, whether or not the context is marked dirty.
            _syringeTestConfigurationProvider.Save();
            base.TerminatePresentation();
        }

        /// <summary>
        /// Multiplies each configured volume, converted to millilitres, by the replicate count and
        /// sums the results, then adds 1.35 times the size of the selected syringe. Syringe One is
        /// used only when it is the selection, and any other value uses syringe Two. Only the first
        /// NoOfVolumes entries of Volumes are read. Example: volumes of 1 mL and 2 mL with 3
        /// replicates give 9, a syringe size of 10 adds 13.5, and the result is 22.5.
        /// </summary>
        public double CalculateTheRequiredBeakerVolume()
        {
            var syringeVolume = _syringeTestConfigurationProvider.CurrentSettings.SyringeSelected==SyringeId.One?_burette.GetSyringeSize(SyringeId.One) : _burette.GetSyringeSize(SyringeId.Two);
            double volume = 0;
            for (var number = 0; number < _syringeTestConfigurationProvider.CurrentSettings.NoOfVolumes; number++)
            {
                volume += _syringeTestConfigurationProvider.CurrentSettings.Volumes[number].TomL() * _syringeTestConfigurationProvider.CurrentSettings.NoOfReplicates;
            }
            volume = volume + (syringeVolume * 1.35);
            return volume;
        }
        private void Action(ButtonState buttonState)
        {
            // Saves pending changes and clears the remembered selection before moving on to the
            // next screen.
            OnButtonBackPressed();
            OnNavigationRequested(NavigationMode.Profile, NavigationProfile.SyringeTestLicenseKeyUpdateSuccessful);
        }

        protected virtual void OnButtonBackPressed()
        {
            // The selection is reset so the next visit starts at the first item.
            _editorContext.SelectedSection = 0;
            _editorContext.SelectedItem = 0;

            // Saving happens only when an editor marked the context dirty, and the flag is cleared
            // afterwards so this method does not save the same changes twice.
            if (_editorContext.Dirty)
            {
                _syringeTestConfigurationProvider.Save();
                _editorContext.Dirty = false;
            }
        }
    }
}
