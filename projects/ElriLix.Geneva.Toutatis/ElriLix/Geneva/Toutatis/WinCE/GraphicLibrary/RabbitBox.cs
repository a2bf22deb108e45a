/*
 * A row of equal cells, each showing one short text (the live values of a titration: measure,
 * volume, duration, temperature). CellCount sets the number of cells, CellText all the texts and
 * the indexer one of them; the texts are kept when the number of cells changes. The cells are
 * framed labels in the columns of a grid panel of the element library.
 */
#region Usings
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
#endregion Usings

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// Row of cells showing texts.
    /// </summary>
    public class RabbitBox : UserControl
    {
        #region Attributes

        private const int CellSpacing = 4;

        private string[] _texts = new string[0];
        private ToutatisFont _font;
        private UIGridPanel uiGridPanel;
        private UIElementPanelControl uiElementPanelControl;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public RabbitBox()
        {
            InitializeComponent();
            _font = ToutatisFont.Small;
            CellCount = Constants.RabbitBoxDefaultCellCount;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets the number of cells.
        /// </summary>
        public int CellCount
        {
            get { return _texts.Length; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", value, Constants.InvalidArgument);
                }

                Array.Resize(ref _texts, value);
                uiElementPanelControl.SuspendElementLayout();
                uiGridPanel.Children.Clear();
                uiGridPanel.Columns.Clear();
                for (int i = 0; i < value; i++)
                {
                    uiGridPanel.Columns.Add(new GridLinePosition(1, GridLineValueType.Proportional));
                    var cell = new UILabel
                    {
                        AutoSize = false,
                        BorderColor = Constants.GarlaviaBlue,
                        BorderThickness = 1,
                        Font = FontConfiguration.GetFont(_font),
                        Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, i == 0 ? 0 : CellSpacing / 2, 0, i == value - 1 ? 0 : CellSpacing / 2, 0, 0, 0),
                        RoundedCornerRadius = Constants.ListElementCornerRadius / 2,
                        Text = _texts[i] ?? string.Empty,
                        TextAlignment = Alignment.MiddleCenter
                    };
                    uiGridPanel.Children.Add(cell, i, 0);
                }

                uiElementPanelControl.ResumeElementLayout(true);
            }
        }

        /// <summary>
        /// Gets or sets the texts of all cells; extra texts are dropped, missing ones are empty.
        /// </summary>
        public string[] CellText
        {
            get { return (string[])_texts.Clone(); }
            set
            {
                for (int i = 0; i < _texts.Length; i++)
                {
                    this[i] = value != null && i < value.Length ? value[i] : string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets the text of one cell.
        /// </summary>
        public string this[int index]
        {
            get { return _texts[index]; }
            set
            {
                _texts[index] = value;
                ((UILabel)uiGridPanel.Children[index]).Text = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the font of the texts.
        /// </summary>
        public ToutatisFont TextFont
        {
            get { return _font; }
            set
            {
                _font = value;
                for (int i = 0; i < uiGridPanel.Children.Count; i++)
                {
                    ((UILabel)uiGridPanel.Children[i]).Font = FontConfiguration.GetFont(value);
                }
            }
        }

        #endregion Public Properties

        #region Component Designer generated code

        /// <summary>
        /// Initialize components
        /// </summary>
        private void InitializeComponent()
        {
            uiGridPanel = new UIGridPanel();
            uiElementPanelControl = new UIElementPanelControl();
            uiElementPanelControl.SuspendElementLayout();
            SuspendLayout();
            // 
            // uiGridPanel
            // 
            uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 600, 24);
            uiGridPanel.Name = "uiGridPanel";
            uiGridPanel.Rows.Add(new GridLinePosition(1, GridLineValueType.Proportional));
            // 
            // uiElementPanelControl
            // 
            uiElementPanelControl.BackColor = Color.Transparent;
            uiElementPanelControl.Children.Add(uiGridPanel);
            uiElementPanelControl.Dock = DockStyle.Fill;
            uiElementPanelControl.Name = "uiElementPanelControl";
            uiElementPanelControl.Size = new Size(600, 24);
            // 
            // RabbitBox
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Transparent;
            Controls.Add(uiElementPanelControl);
            Name = "RabbitBox";
            Size = new Size(600, 24);
            uiElementPanelControl.ResumeElementLayout(false);
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
