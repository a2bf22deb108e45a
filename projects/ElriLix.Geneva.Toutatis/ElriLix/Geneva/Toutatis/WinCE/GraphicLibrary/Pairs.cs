/*
 * Shows a caption and a value side by side, as two labels in the two columns of a one-row grid
 * inside an element panel. The designer code builds the panel, grid and labels. The constructor
 * then sets default fonts and a 50 percent split. Setting the bold text, resizing the control or
 * changing the split percent recomputes the column widths and redoes the grid layout. Colours,
 * alignments and the value text go straight through to the labels. The ShouldSerialize and Reset
 * methods give the designer default fonts and alignments.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    public class Pairs : UserControl
    {
        #region Controls

        /// <summary>
        /// Components container that Dispose releases, if one exists.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Hosts the element tree; its width is the basis for every column-width calculation below.
        /// </summary>
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        /// <summary>
        /// Single-row, two-column grid: column 0 holds lblBold and column 1 holds lblNormal.
        /// </summary>
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UILabel lblBold;
        private Renvaren.UIElements.UILabel lblNormal;

        #endregion Controls

        #region Constructor and Destructor

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">bool</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose, not when the finalizer runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Initialize Component

        /// <summary>
        /// Initialize components
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(Pairs));
            uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            lblBold = new Renvaren.UIElements.UILabel();
            lblNormal = new Renvaren.UIElements.UILabel();
            uiElementPanelControl.SuspendElementLayout();
            SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            uiElementPanelControl.BackColor = Color.Transparent;
            uiElementPanelControl.Children.Add(uiGridPanel);
            resources.ApplyResources(uiElementPanelControl, "uiElementPanelControl");
            uiElementPanelControl.Dock = DockStyle.Fill;
            uiElementPanelControl.Size = new Size(400, 25);
            uiElementPanelControl.Name = "uiElementPanelControl";
            // 
            // uiGridPanel
            // 
            uiGridPanel.Children.Add(lblBold, 0, 0);
            uiGridPanel.Children.Add(lblNormal, 1, 0);
            uiGridPanel.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percents));
            uiGridPanel.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percents));
            uiGridPanel.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0, 0, 0, 0, 400, 25);
            uiGridPanel.Name = "uiGridPanel";
            uiGridPanel.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percents));
            // 
            // lblBold
            // 
            lblBold.AutoSize = false;
            resources.ApplyResources(lblBold, "lblBold");
            lblBold.ForeColor = Color.Black;
            lblBold.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 200, 25);
            lblBold.Name = "lblBold";
            lblBold.Padding = new Thickness(5, 0, 5, 0);
            lblBold.TabIndex = 1;
            lblBold.TextAlignment = Renvaren.Drawing.Alignment.TopRight;
            // 
            // lblNormal
            // 
            lblNormal.AutoSize = false;
            resources.ApplyResources(lblNormal, "lblNormal");
            lblNormal.ForeColor = Color.Black;
            lblNormal.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 200, 25);
            lblNormal.Name = "lblNormal";
            lblNormal.Padding = new Thickness(5, 0, 5, 0);
            lblNormal.TextAlignment = Renvaren.Drawing.Alignment.TopRight;
            // 
            // Pairs
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Transparent;
            Controls.Add(uiElementPanelControl);
            Name = "Pairs";
            resources.ApplyResources(this, "$this");
            Resize += new EventHandler(Pairs_Resize);
            uiElementPanelControl.ResumeElementLayout(false);
            ResumeLayout(false);
        }
        #endregion
        #endregion Constructor and Destructor
        #region Private Attributes
        /// <summary>
        /// Attribute of the font of the text in the left label.
        /// </summary>
        private ToutatisFont _boldFont;
        /// <summary>
        /// Last font applied to lblNormal, kept so the setter can skip work when the value has not
        /// changed.
        /// </summary>
        private ToutatisFont _regularFont;
        /// <summary>
        /// Attribute of the split percent.
        /// </summary>
        private double _boldSplitPercent;
        #endregion Private Attributes
        /// <summary>
        /// Constructor defined
        /// </summary>
        public Pairs()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Runs after InitializeComponent, so the labels and grid already exist when the font
            // setters reach them.
            DefaultValues();
        }

        /// <summary>
        /// Value of the left label.
        /// </summary>
        public override string Text
        {
            get
            {
                // Shares lblBold with BoldText, but setting it here leaves the column widths
                // unchanged.
                return lblBold.Text;
            }
            set
            {
                lblBold.Text = value;
            }
        }

        /// <summary>
        /// Value of the bold label.
        /// </summary>
        public string BoldText
        {
            get
            {
                return lblBold.Text;
            }
            set
            {
                // Layout is suspended so the text change and the width recalculation take effect
                // in one pass.
                SuspendLayout();
                lblBold.Text = value;
                // The grid is recomputed after every caption change, so lblNormal keeps the width
                // left over by lblBold.
                AdjustGridSize();
                ResumeLayout();
            }
        }

        /// <summary>
        /// Color of the font color of the left label.
        /// </summary>
        public Color BoldLabelColor
        {
            get
            {
                return lblBold.ForeColor;
            }
            set
            {
                lblBold.ForeColor = value;
            }
        }

        /// <summary>
        /// Value of the right label.
        /// </summary>
        public string NormalText
        {
            get
            {
                return lblNormal.Text;
            }
            set
            {
                lblNormal.Text = value;
            }
        }

        /// <summary>
        /// Color of the font color of the right label.
        /// </summary>
        public Color NormalLabelColor
        {
            get
            {
                return lblNormal.ForeColor;
            }
            set
            {
                lblNormal.ForeColor = value;
            }
        }

        /// <summary>
        /// Value of the font of the text in the Bold label.
        /// </summary>
        public ToutatisFont BoldTextFont
        {
            get
            {
                return _boldFont;
            }
            set
            {
                // Updates the label font only when the value changes. Setting the same font twice
                // does nothing.
                if (_boldFont != value)
                {
                    // The enum value is turned into a real font by FontConfiguration, and that
                    // font is what the label draws with.
                    lblBold.Font = FontConfiguration.GetFont(value);
                    _boldFont = value;
                }
            }
        }

        /// <summary>
        /// Font used for the value label, stored as an enum so the designer can serialize and reset
        /// it.
        /// </summary>
        public ToutatisFont RegularTextFont
        {
            get
            {
                return _regularFont;
            }
            set
            {
                if (_regularFont != value)
                {
                    // Same change check as BoldTextFont, applied to lblNormal.
                    lblNormal.Font = FontConfiguration.GetFont(value);
                    _regularFont = value;
                }
            }
        }

        /// <summary>
        /// Value of the text aligment in the right label.
        /// </summary>
        public ToutatisTextAlignment NormalTextAlignment
        {
            get
            {
                return (ToutatisTextAlignment)lblNormal.TextAlignment;
            }
            set
            {
                lblNormal.TextAlignment = (Renvaren.Drawing.Alignment)value;
            }
        }

        /// <summary>
        /// Value of the text aligment ini the left label.
        /// </summary>
        public ToutatisTextAlignment BoldTextAlignment
        {
            get
            {
                return (ToutatisTextAlignment)lblBold.TextAlignment;
            }
            set
            {
                lblBold.TextAlignment = (Renvaren.Drawing.Alignment)value;
            }
        }

        /// <summary>
        /// Percent of space that the left label should hold.
        /// </summary>
        public double BoldSplitPercent
        {
            get
            {
                return _boldSplitPercent;
            }
            set
            {
                // SplitPercent runs only when the stored percent changes. The constructor stores
                // 50 directly, so setting 50 afterwards leaves the columns untouched.
                if (_boldSplitPercent != value)
                {
                    _boldSplitPercent = value;
                    SplitPercent(value);
                }
            }
        }

        /// <summary>
        /// Change the grid size when the user changes the Size of the control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Pairs_Resize(object sender, EventArgs e)
        {
            // Skips the work when the grid already matches the control size, for example on a
            // Resize event that leaves the size the same.
            if (!uiGridPanel.Size.Equals(Size))
            {
                // Element layout is suspended while the size and columns change, then resumed with
                // false so no layout is forced at once.
                uiElementPanelControl.SuspendElementLayout();
                uiGridPanel.Size = Size;
                AdjustGridSize();
                uiElementPanelControl.ResumeElementLayout(false);
            }
        }

        /// <summary>
        /// Load of the default values.
        /// </summary>
        private void DefaultValues()
        {
            uiElementPanelControl.SuspendElementLayout();
            // Stored in the field directly, without going through BoldSplitPercent, so
            // SplitPercent does not run during construction.
            _boldSplitPercent = 50D;
            BoldTextFont = ToutatisFont.MediumBold;
            RegularTextFont = ToutatisFont.Medium;
            // Resumed with false, so the font changes do not force an immediate layout pass.
            uiElementPanelControl.ResumeElementLayout(false);
        }

        /// <summary>
        /// When the user changes the split percent of the control, split again the space of the grid.
        /// </summary>
        /// <param name="value">value of the percent</param>
        private void SplitPercent(double value)
        {
            // Only the upper bound is capped. With a value of 150, column 0 gets the full width
            // and column 1 gets zero.
            if (value > 100)
            {
                value = 100;
            }
            // Converts the percent into a share of the panel width. For example, 30 percent of a
            // 400-pixel panel gives column 0 a value of 120 and column 1 a value of 280.
            uiGridPanel.Columns[0].Value = (value / 100) * uiElementPanelControl.Width;
            uiGridPanel.Columns[1].Value = ((100 - value) / 100) * uiElementPanelControl.Width;
            uiGridPanel.UpdateLayout();
        }

        /// <summary>
        /// Update the grid size
        /// </summary>
        private void AdjustGridSize()
        {
            // Runs only when the control has a width and the grid has both columns, so the
            // indexing below cannot fail.
            if ((Width > 0) && (uiGridPanel.Columns != null) && (uiGridPanel.Columns.Count > 1))
            {
                // Reads column 0's current share of the panel as a percent and writes the same
                // share back. For example, 120 on a 400-pixel panel gives 30, which becomes 120
                // again.
                var percent = (uiGridPanel.Columns[0].Value / uiElementPanelControl.Width) * 100;
                uiGridPanel.Columns[0].Value = (percent/100)*uiElementPanelControl.Width;
                // lblNormal gets whatever width lblBold leaves. For example, on a 400-pixel panel
                // with a 160-pixel lblBold, lblNormal becomes 240.
                lblNormal.Width = uiElementPanelControl.Width - lblBold.Width;
                uiGridPanel.UpdateLayout();
            }
        }

        /// <summary>
        /// When the NormalTextAlignment change, should serialize.
        /// </summary>
        /// <returns>
        /// True: When the NormalTextAlignment is different to the default value
        /// False: When the NormalTextAlignment is equal to the default value
        /// </returns>
        private bool ShouldSerializeNormalTextAlignment()
        {
            // The designer writes this property only when it differs from Left, and
            // ResetNormalTextAlignment restores Left.
            return (NormalTextAlignment != ToutatisTextAlignment.Left);
        }

        /// <summary>
        /// When the NormalTextAlignment change, Reset the value
        /// </summary>
        private void ResetNormalTextAlignment()
        {
            NormalTextAlignment = ToutatisTextAlignment.Left;
        }

        /// <summary>
        /// When the BoldTextAlignment change, should serialize.
        /// </summary>
        /// <returns>
        /// True: When the BoldTextAlignment is different to the default value
        /// False: When the BoldTextAlignment is equal to the default value
        /// </returns>
        private bool ShouldSerializeBoldTextAlignment()
        {
            // Same rule as for the value label: only a value other than Left is written out.
            return (BoldTextAlignment != ToutatisTextAlignment.Left);
        }

        /// <summary>
        /// When the BoldTextAlignment change, Reset the value.
        /// </summary>
        private void ResetBoldTextAlignment()
        {
            BoldTextAlignment = ToutatisTextAlignment.Left;
        }

        /// <summary>
        /// The designer writes RegularTextFont only when it is not Medium, the value DefaultValues
        /// sets.
        /// </summary>
        private bool ShouldSerializeRegularTextFont()
        {
            return RegularTextFont != ToutatisFont.Medium;
        }

        private void ResetRegularTextFont()
        {
            RegularTextFont = ToutatisFont.Medium;
        }

        /// <summary>
        /// The designer writes BoldTextFont only when it is not MediumBold, the value DefaultValues
        /// sets.
        /// </summary>
        private bool ShouldSerializeBoldTextFont()
        {
            return BoldTextFont != ToutatisFont.MediumBold;
        }

        private void ResetBoldTextFont()
        {
            BoldTextFont = ToutatisFont.MediumBold;
        }

    }
}
