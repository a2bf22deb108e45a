using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// View to display the Information screen
    /// </summary>
    public partial class InformationView : View, IInformationView
    {
        #region Variable declarations

        private readonly StringBuilder _informationSb = new StringBuilder();
        private readonly Collection<StartAndLength> _boldSelectionCollection = new Collection<StartAndLength>();
        private bool _firstTitle = true;

        #endregion

        #region Constructor & destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InformationView"/> class.
        /// </summary>
        /// <param name="logger">Logger to use</param>
        /// <param name="player">The sounds player.</param>
        public InformationView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            this.InitializeComponent();
            this.SendKeyDownToCurrentSelectableControl = true;
            this.CurrentSelectableControl = this.scrollablePanel;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Adds the title row.
        /// </summary>
        /// <param name="title">The title.</param>
        public void AddTitle(String title)
        {
            this.AddTitle(0, title);
        }

        /// <summary>
        /// Adds the title row.
        /// </summary>
        /// <param name="level">The level of title row.</param>
        /// <param name="title">The title.</param>
        public void AddTitle(int level, String title)
        {
            String titleSb = String.Format(CultureInfo.CurrentCulture, "{0}{1}\n", this._firstTitle || level > 0 ? string.Empty : "\n",
                                            title);
            this._firstTitle = false;

            for (int i = 0; i < level; i++)
            {
                this._informationSb.Append("\t");
            }

            this._boldSelectionCollection.Add(new StartAndLength
            {
                Start = this._informationSb.Length,
                Length = titleSb.Length
            });
            this._informationSb.Append(titleSb);
        }

        /// <summary>
        /// Adds pairs of title and value in the Information view.
        /// </summary>
        /// <param name="level">Level of indentation</param>
        /// <param name="title">Title</param>
        /// <param name="value">Value of this title</param>
        public void AddPairs(int level, String title, String value)
        {
            for (int i = 0; i < level; i++)
            {
                this._informationSb.Append("\t");
            }

            this._informationSb.Append(string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}\n", title,
                                                     string.IsNullOrEmpty(title) ? string.Empty : ": ", value));
        }

        /// <summary>
        /// Adds pairs of title and value in the Information view with a warning (in bold).
        /// </summary>
        /// <param name="level">Level of indentation</param>
        /// <param name="title">Title</param>
        /// <param name="value">Value of this title</param>
        /// <param name="warning">The warning value</param>
        public void AddPairsWithWarning(int level, String title, String value, String warning)
        {
            // Check if there is no warning. If no warning, just add a normal pair and exit.
            if (warning.Length == 0)
            {
                this.AddPairs(level, title, value);
                return;
            }

            for (int i = 0; i < level; i++)
            {
                this._informationSb.Append("\t");
            }

            string titleSb = String.Format(CultureInfo.CurrentCulture, "{0}{1}{2} ", title, string.IsNullOrEmpty(title) ? string.Empty : ": ", value);
            int warningStart = titleSb.Length;
            titleSb = titleSb + warning + "\n";

            StartAndLength selection = new StartAndLength
            {
                Start = this._informationSb.Length + warningStart,
                Length = warning.Length
            };
            this._boldSelectionCollection.Add(selection);
            this._informationSb.Append(titleSb);
        }

        /// <summary>
        /// Adds value to the Information view.
        /// </summary>
        /// <param name="level">Level of indentation</param>
        /// <param name="value">Value to add in next line</param>
        public void AddValue(int level, String value)
        {
            this.AddPairs(level, string.Empty, value);
        }

        /// <summary>
        /// Adds a new line to the Information view.
        /// </summary>
        public void AddNewLine()
        {
            this.AddPairs(0, string.Empty, string.Empty);
        }

        /// <summary>
        /// Displays the information according to the required font.
        /// </summary>
        public void DisplayInformation()
        {
            this.scrollablePanel.PanelText = this._informationSb.ToString();
            string endOfLine = this.scrollablePanel.PanelText;

            // Count the lines to be displayed.
            var linesToBeDisplayed = endOfLine.Count(character => character == '\n');

            foreach (StartAndLength selection in this._boldSelectionCollection)
            {
                this.scrollablePanel.SelectionStart = selection.Start;
                this.scrollablePanel.SelectionLength = selection.Length;
                this.scrollablePanel.SelectionFont = this.scrollablePanel.TextFont == ToutatisFont.MontserratRegular10
                                                         ? ToutatisFont.MontserratBold10
                                                         : this.scrollablePanel.TextFont == ToutatisFont.MontserratRegular12
                                                               ? ToutatisFont.MontserratBold12
                                                               : this.scrollablePanel.TextFont ==
                                                                 ToutatisFont.MontserratRegular14
                                                                     ? ToutatisFont.MontserratBold14
                                                                     : ToutatisFont.MontserratBold12;

            }

            // Reset selection to start of panel to prevent keyboard arrow key from jumping down one row
            this.scrollablePanel.SelectionStart = 0;
            this.scrollablePanel.SelectionLength = 0;

            // Bold lines are smaller in height. Calculation must take this into account to determine number
            // of lines that are displayed.
            var boldLineAdjustment = 19;
            if (this.scrollablePanel.TextFont == ToutatisFont.MontserratRegular14)
            {
                boldLineAdjustment = 31;
            }
            else if (this.scrollablePanel.TextFont == ToutatisFont.MontserratRegular12)
            {
                boldLineAdjustment = 23;
            }

            int linesPerScreen = this.scrollablePanel.Size.Height / boldLineAdjustment;

            this.scrollablePanel.IsScrollable = linesToBeDisplayed > linesPerScreen;
            this.scrollablePanel.Visible = true;
        }
        #endregion
        
        #region Public accessors

        /// <summary>
        /// Gets a value indicating whether this instance has a vertical scrollbar.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is scrollable; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsScrollable
        {
            get
            {
                return this.scrollablePanel.IsScrollable;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Handles the KeyDownScrollablePanel event of the scrollablePanel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void scrollablePanel_KeyDownScrollablePanel(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }
        #endregion

    }
}
