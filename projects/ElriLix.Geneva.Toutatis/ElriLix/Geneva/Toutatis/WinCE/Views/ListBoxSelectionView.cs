/*
 * Shows a list of choices with an optional selection heading above it and an optional warning
 * below it, and stretches the list over whichever label is hidden. The constructor records the
 * list's designer height and top edge, and each message setter rebuilds the layout from those
 * fixed values. Adding choices can preselect one, and each selection change is reported through
 * OnControlItemSelected.
 */
using System;
using System.Drawing;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.WinCE.Tools;

// ReSharper disable once CheckNamespace
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public partial class ListBoxSelectionView : View, IListBoxSelectionView
    {
        /// <summary>
        /// Read after InitializeComponent so that UpdateLayout always starts from the designer size
        /// rather than stacking adjustments on each call.
        /// </summary>
        private readonly int _listBoxInitialHeight;
        private readonly int _listBoxInitialOrdinate;

        private string _warningMessage;
        private string _selectionMessage;

        #region constructors

        protected ListBoxSelectionView()
        {
            InitializeComponent();
        }

        public ListBoxSelectionView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();

            SendKeyDownToCurrentSelectableControl = true;

            _listBoxInitialHeight = listBoxDisplayed.Height;
            _listBoxInitialOrdinate = listBoxDisplayed.Location.Y;

            labelSelection.TextFont = ToutatisFont.GENERIC_TEXT_BOLD;
            // This setter also runs UpdateLayout; _selectionMessage is still null here, so both
            // labels start hidden and the list fills their space.
            WarningMessage = string.Empty;

            // Each selection change reports the newly selected id together with
            // NavigationProfile.GoToPreviousView.
            listBoxDisplayed.SelectedIndexChanged += (s, e) => OnControlItemSelected(NavigationProfile.GoToPreviousView, listBoxDisplayed.SelectedListId);
        }
        #endregion

        private void UpdateLayout()
        {
            // The warning branch sets the height outright and the selection branch then adds to
            // it, so this order matters. With the designer values (list 300 high at Y 78, warning
            // 52, selection 30) and both messages empty, the height becomes 300+52+30=382 and Y
            // becomes 78-30=48.
            if (String.IsNullOrEmpty(_warningMessage))
            {
                labelWarning.Visible = false;
                listBoxDisplayed.Height = _listBoxInitialHeight + labelWarning.Height;
            }
            else
            {
                labelWarning.Visible = true;
                labelWarning.Text = _warningMessage;
                listBoxDisplayed.Height = _listBoxInitialHeight;
            }

            if (String.IsNullOrEmpty(_selectionMessage))
            {
                labelSelection.Visible = false;
                listBoxDisplayed.Height += labelSelection.Height;
                listBoxDisplayed.Location = new Point(listBoxDisplayed.Location.X, _listBoxInitialOrdinate - labelSelection.Height);
            }
            else
            {
                labelSelection.Visible = true;
                labelSelection.Text = _selectionMessage;
                listBoxDisplayed.Location = new Point(listBoxDisplayed.Location.X, _listBoxInitialOrdinate);
            }
        }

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
            DefineControlNavigation(0, 0, listBoxDisplayed);
        }

        public void AddChoice(int choiceId, string choice)
        {
            AddChoice(choiceId, choice, ChoiceAppearence.Normal);
        }

        public void AddChoice(int choiceId, string choice, ChoiceAppearence appearance)
        {
            listBoxDisplayed.AddItem(choiceId, choice, appearance == ChoiceAppearence.Normal);
            // A value of -1 means nothing is selected, so the first Normal choice becomes the
            // selection and later ones leave it alone.
            if ((appearance == ChoiceAppearence.Normal) && (listBoxDisplayed.SelectedListId == -1))
                listBoxDisplayed.SelectedListId = choiceId;
        }

        public int ChoiceSelected
        {
            get { return listBoxDisplayed.SelectedListId; }
            set { listBoxDisplayed.SelectedListId = value; }
        }

        private void listBoxDisplayed_ListItemClick(object sender, EventArgs e)
        {
            ControlItemClickHandler(sender, e);
        }
   }
}
