/*
 * Shows a list of checkable choices, with an optional selection caption above it and an optional
 * warning below it, and reports check and cursor changes to listeners. Setting either message runs
 * UpdateLayout, which hides a label whose text is empty and stretches the list into that label's
 * space. Each check change first recomputes the action button state and then raises
 * CheckedChanged, while cursor moves raise SelectedItemChanged. Choices are added one at a time,
 * and each addition puts the cursor back on the first row.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;
using System.Drawing;
using System.Linq;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public partial class CheckBoxSelectionView : View, ICheckBoxSelectionView
    {
        /// <summary>
        /// Height and top edge of the list as placed by InitializeComponent; UpdateLayout always
        /// measures from these, so repeated relayouts do not drift.
        /// </summary>
        private readonly int _checkBoxListInitialHeight;
        private readonly int _checkBoxListInitialOrdinate;
        private string _warningMessage;
        private string _selectionMessage;

        public CheckBoxSelectionView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();

            SendKeyDownToCurrentSelectableControl = true;

            ActionButtonState = ButtonState.None;
            // With persistence on and the state None, UpdateButtonState applies None whatever is
            // checked, until a caller changes these properties.
            ActionButtonStatePersistant = true;

            _checkBoxListInitialHeight = checkBoxList.Height;
            _checkBoxListInitialOrdinate = checkBoxList.Location.Y;

            // Both setters run UpdateLayout, so the list starts stretched over the space of both
            // labels.
            WarningMessage = string.Empty;
            SelectionMessage = string.Empty;

            checkBoxList.SelectedIndexChanged += SelectedIndexChangedEventHandler;

            labelSelection.TextFont = ToutatisFont.Medium;
        }

        private void UpdateLayout()
        {
            // The warning branch sets the height absolutely and the selection branch only adds to
            // it, so this block must run first; if the blocks were swapped, each call would grow
            // the list further. With the designer sizes (list 300 high at y 78, warning 52,
            // selection 30) and both messages empty, the list ends 382 high at y 48.
            if (string.IsNullOrEmpty(_warningMessage))
            {
                labelWarning.Visible = false;
                checkBoxList.Height = _checkBoxListInitialHeight + labelWarning.Height;
            }
            else
            {
                labelWarning.Visible = true;
                labelWarning.Text = _warningMessage;
                checkBoxList.Height = _checkBoxListInitialHeight;
            }

            if (string.IsNullOrEmpty(_selectionMessage))
            {
                labelSelection.Visible = false;
                checkBoxList.Height = checkBoxList.Height + labelSelection.Height;
                // Moving the list up by the caption's height while growing it by the same amount
                // keeps its bottom edge where it was.
                checkBoxList.Location = new Point(checkBoxList.Location.X, _checkBoxListInitialOrdinate - labelSelection.Height);
            }
            else
            {
                labelSelection.Visible = true;
                labelSelection.Text = _selectionMessage;
                checkBoxList.Location = new Point(checkBoxList.Location.X, _checkBoxListInitialOrdinate);
            }
        }

        #region ICheckBoxSelectionView Members

        public string WarningMessage
        {
            set
            {
                _warningMessage = value;
                UpdateLayout();
            }
        }

        public string SelectionMessage
        {
            set
            {
                _selectionMessage = value;
                UpdateLayout();
            }
        }

        /// <summary>The list takes the arrow keys.</summary>
        public override void DefineControlNavigation()
        {
            DefineControlNavigation(0, 0, checkBoxList);
        }

        public void AddChoice(int choiceId, string choice)
        {
            AddChoice(choiceId, choice, ChoiceAppearence.WithoutArrows);
        }

        public void AddChoice(int choiceId, string choice, ChoiceAppearence appearance)
        {
            AddChoice(choiceId, choice, appearance, false);
        }

        public void AddChoice(int choiceId, string choice, ChoiceAppearence appearance, bool checkedValue)
        {
            // The last argument is true only for WithoutArrows. Resetting SelectedIndex to 0 after
            // every add leaves the cursor on the first row however many choices are added.
            checkBoxList.AddItem(choiceId, choice, checkedValue, appearance == ChoiceAppearence.WithoutArrows);
            checkBoxList.SelectedIndex = 0;
        }

        public int SelectedIndex
        {
            get { return checkBoxList.SelectedIndex; }
            set { checkBoxList.SelectedIndex = value; }
        }

        public IList<int> ChoicesSelected
        {
            get
            {
                return checkBoxList.CheckedIds;
            }
        }

        /// <summary>
        /// Only UpdateButtonState reads these.
        /// </summary>
        public ButtonState ActionButtonState { private get; set; }
        public bool ActionButtonStatePersistant { private get; set; }

        public event EventHandler<CheckedOrSelectedItemChangedEventArgs> CheckedChanged;
        public event EventHandler<CheckedOrSelectedItemChangedEventArgs> SelectedItemChanged;

        private void checkBoxList_CheckedChanged(object sender, EventArgs e)
        {
            // The button state already reflects the new checks when CheckedChanged handlers run.
            UpdateButtonState();
            // The event carries the list's current SelectedIndex, read after the check change.
            OnCheckedChangedEvent(checkBoxList.SelectedIndex);
        }

        #endregion

        private void CheckBoxSelectionView_Load(object sender, EventArgs e)
        {
            // Applies the starting button state once the view loads, before any box has been
            // toggled.
            UpdateButtonState();
        }

        private void UpdateButtonState()
        {
            // si le state est persistant, on l'applique quoi qu'il arrive, même si c'est none
            var buttonState = (ActionButtonStatePersistant || ChoicesSelected.Any()) ? ActionButtonState : ButtonState.None;

            // Example: with persistence off and nothing checked this applies None, and checking
            // one box makes the next call apply ActionButtonState.
            SetButtonsState(ButtonState.Cancel, ButtonState.UpDown, buttonState);
        }

        private void OnCheckedChangedEvent(int selectedIndex)
        {
            // Copying the delegate first means a listener removed between the null test and the
            // call cannot cause a null invocation.
            var handler = CheckedChanged;
            if (handler == null) return;
            handler(this, new CheckedOrSelectedItemChangedEventArgs(selectedIndex));
        }

        private void SelectedIndexChangedEventHandler(object sender, EventArgs e)
        {
            var handler = SelectedItemChanged;
            if (handler == null) return;
            handler(this, new CheckedOrSelectedItemChangedEventArgs(checkBoxList.SelectedIndex));
        }
    }
}
