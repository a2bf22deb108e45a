/*
 * Shows the properties of the application held in the shared ApplicationEditorContext as a
 * sectioned list, and lets the user pick one to edit, print the whole list, or leave the screen.
 * On initialization it builds the property groups with ApplicationPropertiesExtractor, fills the
 * view and restores the section and item stored in the context, so coming back from an editor
 * screen reselects the same row. Selection events from the view update both the context indices
 * and the selected property. Edit stores that property as the context's CurrentProperty and
 * navigates to an editor screen chosen by its modifier type. Leaving the screen saves a dirty
 * application, writes concentrations for titrants whose usage ids are in the extractor's static
 * TitrantIds list, and then clears that list.
 */
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.Printer;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Application Edit presenter for the Application Edit view
    /// </summary>
    public class ApplicationEditorPresenter : Presenter<IApplicationEditorView>
    {
        /// <summary>
        /// Shared with the property editor screens: it carries the current application, the stored
        /// selection indices, the dirty and modified flags and the property being edited.
        /// </summary>
        private readonly ApplicationEditorContext _editorContext;
        private readonly SystemSettings _settings;
        /// <summary>
        /// Rebuilt on each initialization, indexed as [section][item] in the same order the
        /// sections and items are added to the view, so the view's indices can be used on it
        /// directly.
        /// </summary>
        private List<PropertiesGroup> _applicationProperties;
        /// <summary>
        /// Stays null until the view reports an in-range selection, and while it is null Edit does
        /// nothing.
        /// </summary>
        private EditableProperty _selectedProperty;
        private readonly IApplicationsRepository _applicationsRepository;
        private readonly IResultsRepository _resultsRepository;
        private readonly ToutatisPrinter _printer;
        private readonly IModelParameters _modelParameters;

        public ApplicationEditorPresenter(IApplicationEditorView view, IApplicationsRepository applicationRepository, IResultsRepository resultsRepository,
            ApplicationEditorContext editorContext, SystemSettings settings, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            _resultsRepository = resultsRepository;
            _editorContext = editorContext;
            _settings = settings;
            _selectedProperty = null;

            _applicationsRepository = applicationRepository;
            _printer = instrument.Printer;
            _modelParameters = instrument.ModelParameters;

            view.SelectedParameterChanged += SelectedParameterChangedHandler;
        }

        #region Overrides of Presenter ----------------------------------------

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);
            HomeButtonState = true;
            View.Text = Resources.ApplicationSettingsEdit + " " + _editorContext.CurrentApplication.Name;
            View.SetTitleIcon(TitleIcon.Settings);

            DisplayApplicationProperties();
            // The warning appears only once per context: the flag is cleared after the box is
            // shown, so returning from an editor does not show it again.
            if (_editorContext.DisplayExpertWarningMessage && _settings.OptionsExpertMode)
            {
                View.ShowUserMessageBox(Resources.ApplicationEdit_ExpertModeWarningMessage, UserMessageBoxType.Ok, null);
                _editorContext.DisplayExpertWarningMessage = false;
            }
        }

        /// <summary>
        /// Rejects out-of-range indices without changing any state. For example, with two groups a
        /// section index of 2 fails the first check and returns, leaving the previous selection and
        /// buttons as they were.
        /// </summary>
        private void SelectedParameterChangedHandler(object sender, SelectedParameterChangedEventArgs args)
        {
            var sectionIdx = args.SelectedSectionIndex;
            if (sectionIdx < 0 || sectionIdx >= _applicationProperties.Count)
            {
                return;
            }
            var itemIdx = args.SelectedItemIndex;
            if (itemIdx < 0 || itemIdx >= _applicationProperties[sectionIdx].Count)
            {
                return;
            }
            // Stored in the context so that DisplayApplicationProperties can restore this row when
            // the screen is shown again.
            _editorContext.SelectedSection = sectionIdx;
            _editorContext.SelectedItem = itemIdx;

            _selectedProperty = _applicationProperties[sectionIdx][itemIdx];

            View.Description = _selectedProperty.Description;
            // The third button becomes NoButton for read-only properties, so Edit cannot be
            // offered for them.
            View.SetButtonsState(ButtonState.Back, ButtonState.Print,
                _selectedProperty.Modifier.IsReadOnly ? ButtonState.NoButton : ButtonState.Edit);
        }

        protected override void UpdateButtonsState()
        {
            // Default layout before any selection; the selection handler then drops Edit for
            // read-only rows.
            View.SetButtonsState(ButtonState.Back, ButtonState.Print, ButtonState.Edit);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.ApplicationEditorView:
                case ButtonState.Back:
                case ButtonState.Save:
                    // Saving happens only when the context is dirty; ModifiedStatus also clears
                    // IsOriginal on the application before the update is sent.
                    if (_editorContext.Dirty)
                    {
                        if (_editorContext.ModifiedStatus)
                        {
                            _editorContext.CurrentApplication.IsOriginal = false;
                        }
                        var updateSucceeded = _applicationsRepository.Update(_editorContext.CurrentApplication);
                        if (updateSucceeded)
                        {
                            // A successful save flags the communication manager that the stored
                            // applications changed. A failed save only shows an error box, and
                            // navigation still goes ahead afterwards.
                            Instrument.CommunicationManager.ApplicationsModified = true;
                        }
                        else
                        {                            
                            View.ShowUserMessageBox(Resources.ApplicationEditorPresenterFailToSaveTheModificationOfTheApplication, UserMessageBoxType.Error, null);
                        }
                    }

                    // For each titrant whose UsageId appears in TitrantIds, the titer value is
                    // recorded as a concentration using the nominal concentration unit and the
                    // titer resolution. This is attributed to the selected user and the
                    // application name. The list is cleared afterwards so the next exit does not
                    // record them again.
                    if (ApplicationPropertiesExtractor.TitrantIds.Count > 0)
                    {
                        var titrants = _editorContext.CurrentApplication.Titrants;
                        var titrantManager = new TitrantConcentrationManager(_resultsRepository, titrants);
                        var currentUser = _settings.SelectedUser;

                        foreach (var titrant in titrants)
                        {
                            // A usage id listed twice in TitrantIds sets that titrant's
                            // concentration twice.
                            foreach (var titrantId in ApplicationPropertiesExtractor.TitrantIds)
                            {
                                if (titrant.UsageId == titrantId)
                                {
                                    var concentration = new TitrantConcentration(titrant.Titer.Value,
                                        titrant.NominalConcentration.Unit,
                                        titrant.Titer.Resolution);
                                    titrantManager.SetConcentration(concentration, titrant.UsageId, currentUser,
                                        _editorContext.CurrentApplication.Name);
                                }
                            }
                        }
                        ApplicationPropertiesExtractor.TitrantIds.Clear();
                    }
                    // Cleared before navigating away so a later editor screen does not pick up a
                    // stale property.
                    _editorContext.CurrentProperty = null;
                    base.ProcessButtonSelected(buttonState);
                    break;
                case ButtonState.Edit:
                    if (_selectedProperty == null)
                    {
                        break;
                    }
                    // Set before navigating because the editor screen reads the property from the
                    // shared context.
                    _editorContext.CurrentProperty = _selectedProperty;
                    // A modifier matching none of these types leaves CurrentProperty set but
                    // navigates nowhere.
                    if (_selectedProperty.Modifier is StringPropertyModifier)
                    {
                        OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationSettingsPropertyStringEditor);
                    }
                    else if (_selectedProperty.Modifier is DoublePropertyModifier ||
                        _selectedProperty.Modifier is IntegerPropertyModifier)
                    {
                        OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationSettingsPropertyNumericEditor);
                    }
                    else if (_selectedProperty.Modifier is EnumPropertyModifier)
                    {
                        OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationSettingsPropertyEnumEditor);
                    }
                    else if (_selectedProperty.Modifier is BooleanPropertyModifier)
                    {
                        OnNavigationRequested(NavigationMode.Forward, NavigationProfile.ApplicationSettingsPropertyBooleanEditor);
                    }
                    break;
                case ButtonState.Print:
                    if (_applicationsRepository == null)
                    {
                        break;
                    }
                    // Each group yields a header line with a null value, then one line per
                    // property formatted as "value unit". For example, text "0.1" with unit
                    // "mol/L" gives "0.1 mol/L".
                    var printLines = new List<ToutatisPrinter.PrintLine>();
                    if (_applicationProperties != null)
                    {
                        foreach (var propertyGroup in _applicationProperties)
                        {
                            printLines.Add(new ToutatisPrinter.PrintLine { Name = propertyGroup.Name, Value = null, Header = true });
                            printLines.AddRange(propertyGroup.Select(propertyGroup1 => new ToutatisPrinter.PrintLine { 
                                                   Name = propertyGroup1.Name, 
                                                   Value = string.Format("{0} {1}", propertyGroup1.Modifier.TextValue, propertyGroup1.Unit),
                                                   Header = false }));
                        }
                    }
                    // Printed even when the list is empty because no properties were built.
                    _printer.PrintApplication((printLines));
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Fill the display list with application properties
        /// </summary>
        private void DisplayApplicationProperties()
        {
            // ToList fixes the groups once, so the indices used by the view and by the selection
            // handler refer to the same items.
            _applicationProperties = ApplicationPropertiesExtractor.BuildApplicationProperties(_editorContext.CurrentApplication, _modelParameters, _resultsRepository, _settings).ToList();

            // Existing rows are cleared first because this runs on every initialization.
            View.ClearProperties();
            foreach (var group in _applicationProperties)
            {
                var sectionIdx = View.AddSection(group.Name, group.Type);
                foreach (var prop in group)
                {
                    View.AddItem(sectionIdx, prop.Name, prop.Modifier.TextValue, prop.Unit, !prop.Modifier.IsReadOnly);
                }
            }
            // Any nonzero stored index restores that row; a stored (1,3), for example, selects
            // section 1, item 3. A stored (0,0) falls to the else branch, which selects the first
            // row only when at least one group exists.
            if (_editorContext.SelectedSection > 0 || _editorContext.SelectedItem > 0)
            {
                View.SelectItem(_editorContext.SelectedSection, _editorContext.SelectedItem);
            }
            else if (_applicationProperties.Count > 0)
            {
                View.SelectItem(0, 0);
            }
        }
    }
}
