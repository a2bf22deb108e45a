/*
 * Lets the user pick which syringes, pumps or groups of them to purge. The choice is stored in the
 * shared presenter context, and navigation then continues with the batch purge profile.
 * FillSelectionList fills the list view and _choiceList together so that each view index maps to
 * the choice at the same position. Ok relies on this by indexing _choiceList with the view's
 * selected index.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    public class PurgeSelectionPresenter : Presenter<IListBoxSelectionView>
    {
        /// <summary>
        /// This list runs parallel to the view's list: entry n is the choice shown at view index n.
        /// </summary>
        private readonly IList<PurgeSelectionChoice> _choiceList = new List<PurgeSelectionChoice>();

        private readonly IBurette _burette;
        private readonly IPumpsContainer _pumps;
        private readonly string _className;
        private readonly PresenterContext _presenterContext;

        public PurgeSelectionPresenter(IListBoxSelectionView view, PresenterContext presenterContext, ToutatisInstrument instrument)
            : base(view, instrument)
        {
            if (presenterContext == null)  { throw new System.ArgumentNullException("presenterContext", "The given shared is null"); }
            if (instrument == null) { throw new System.ArgumentNullException("instrument", "The given instrument is null"); }

            _presenterContext = presenterContext;
            _burette = instrument.Burette;
            _pumps = instrument.PumpsContainer;
            _className = GetType().Name;
        }

        protected override void InitializePresentation()
        {
            Logger.Log(LoggerSeverity.Information, "NAV", "{0}.InitializePresentation", this);
            HomeButtonState = true;
            View.Text = Resources.PurgeSelection;
            View.SetTitleIcon(TitleIcon.ReagentDescription);
            View.WarningMessage = Resources.PurgeWarningMessage;
            View.SelectionMessage = Resources.PurgeSelectionMessage;

            FillSelectionList();
        }

        protected override void UpdateButtonsState()
        {
            View.SetButtonsState(
                ButtonState.Back,
                ButtonState.UpDown,
                ButtonState.Ok);
        }

        protected override void ProcessButtonSelected(ButtonState buttonState)
        {
            switch (buttonState)
            {
                case ButtonState.Ok:
                    // The selected view index only matches the row the user saw because both lists
                    // are appended in the same order.
                    _presenterContext.PurgeSelectionChoice = _choiceList[View.ChoiceSelected];
                    OnNavigationRequested(NavigationMode.Continue, NavigationProfile.PurgeModeInBatch);
                    break;

                case ButtonState.Cancel:
                    // Cancel goes back without writing anything to the presenter context.
                    OnNavigationRequested(NavigationMode.Back);
                    break;
                default:
                    base.ProcessButtonSelected(buttonState);
                    break;
            }
        }

        
        /// <summary>
        /// Appends rows in a fixed order: each installed syringe, an all-syringes row when there is
        /// more than one syringe, each installed pump, an all-pumps row when there is more than one
        /// pump, and an all-elements row when both kinds exist. With two syringes and one pump, the
        /// rows are FirstSyringe, SecondSyringe, AllSyringes, FirstPump and AllElements at indices
        /// 0 to 4.
        /// </summary>
        private void FillSelectionList()
        {
            int index = 0;
            int idx = 0;
            
            foreach (SyringeId id in _burette.InstalledSyringes)
            {
                // Only the first installed syringe maps to FirstSyringe; every later one maps to
                // SecondSyringe.
                _choiceList.Add(idx == 0 ? PurgeSelectionChoice.FirstSyringe : PurgeSelectionChoice.SecondSyringe);
                View.AddChoice(index, id.GetDescription());
                ++idx;
                ++index;
            }

            if (_burette.SyringesCount > 1)
            {
                _choiceList.Add(PurgeSelectionChoice.AllSyringes);
                View.AddChoice(index++, Resources.AllSyringes);
            }

            // idx restarts at zero for the pumps while index keeps counting, because the view
            // positions continue after the syringe rows.
            idx = 0;
            
            foreach (PumpId id in _pumps.InstalledPumps)
            {
                // The first three installed pumps map by position to the first, second and
                // external pump choices.
                switch (idx)
                {
                    case 0:
                        _choiceList.Add(PurgeSelectionChoice.FirstPump);
                        break;
                    
                    case 1:
                        _choiceList.Add(PurgeSelectionChoice.SecondPump);
                        break;

                    case 2:
                        _choiceList.Add(PurgeSelectionChoice.ExternalPump);
                        break;
                } 
                
                View.AddChoice(index++, id.GetDescription());
                ++idx;
            }

            if (_pumps.Count > 1)
            {
                _choiceList.Add(PurgeSelectionChoice.AllPumps);
                View.AddChoice(index++, Resources.AllPumps);
            }

            if (_burette.SyringesCount > 0 && _pumps.Count > 0)
            {
                _choiceList.Add(PurgeSelectionChoice.AllElements);
                View.AddChoice(index, Resources.AllElements);
            }
        }
    }
}
