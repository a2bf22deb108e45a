/*
 * Wraps a SmartGrid in a UserControl so that screens get a table with the product's standard fonts
 * and colours and manage it through two observable collections instead of the library's own ones.
 * The constructor first builds the inner grid and its column header style, then replaces several
 * designer values with the product defaults. Changes to Columns and Rows raise Updated events, and
 * these are turned into matching insert, add, remove-at and clear calls on the inner grid's
 * collections. Most properties read and write the inner grid directly, and its selection changes
 * are raised again with this control as the sender.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Renvaren.Controls.SmartGrid;
    using ResColumn = Renvaren.Controls.SmartGrid.Column;

    /// <summary>
    /// This class represents a grid similar to the one provided by the Renvaren SmartGrid library included in this package.
    /// This class provides a friendly implementation of the SmartGrid and provides a SelectionBackColor property that is not available in the original library.
    /// </summary>
    public class Grid : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The inner grid wrapped by this control.
        /// </summary>
        private Renvaren.Controls.SmartGrid.SmartGrid sgGrid;

        /// <summary>
        /// The style applied to the column headers.
        /// </summary>
        private Renvaren.Controls.SmartGrid.Style StyleColumnHeader;

        /// <summary>
        /// Counts the columns created by all Grid components, so that each column gets a unique name.
        /// </summary>
        private static int _columnNum = 0;

        /// <summary>
        /// Maintains an index dedicated to the text font of the rows
        /// </summary>
        private ToutatisFont _font;

        /// <summary>
        /// Maintains an index dedicated to the text font of the columns header
        /// </summary>
        private ToutatisFont _headerFont;

        /// <summary>
        /// Clean up earlier resources used
        /// </summary>
        /// <param name="disposing">a flag to indicate parent resource release</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the base control always gets to release
            // its own resources.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// This method initializes the properties and events of the form components
        /// </summary>
        private void InitializeComponent()
        {
            this.sgGrid = new Renvaren.Controls.SmartGrid.SmartGrid();
            this.StyleColumnHeader = new Renvaren.Controls.SmartGrid.Style();
            this.SuspendLayout();
            // 
            // sgGrid
            // 
            this.sgGrid.AllowResize = false;
            this.sgGrid.BorderStyle = BorderStyle.None;
            this.sgGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sgGrid.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular);
            this.sgGrid.FullRowSelect = true;
            this.sgGrid.HeaderBackColor = Color.FromArgb(0, 102, 204);
            this.sgGrid.HeaderFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            this.sgGrid.HeaderForeColor = Color.White;
            this.sgGrid.Location = new Point(0, 0);
            this.sgGrid.Name = "sgGrid";
            this.sgGrid.RowHeight = 18;
            this.sgGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.sgGrid.Size = new Size(429, 150);
            this.sgGrid.Styles.Add(this.StyleColumnHeader);
            this.sgGrid.TabIndex = 0;
            this.sgGrid.Text = "smartGrid1";
            this.sgGrid.SelectionChanged += new EventHandler(this.sgGrid_SelectionChanged);
            this.sgGrid.Resize += new System.EventHandler(this.sgGrid_Resize);
            // 
            // StyleColumnHeader
            // 
            this.StyleColumnHeader.Font = new Font("Tahoma", 8F, FontStyle.Italic | FontStyle.Bold);
            this.StyleColumnHeader.Name = "StyleColumnHeader";
            // 
            // Grid
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.sgGrid);
            this.Name = "Grid";
            this.Size = new Size(429, 150);
            this.ResumeLayout(false);
        }

        #endregion
        #region Constructor
        /// <summary>
        /// Initializes the component and calls some handy routines to initialize local properties
        /// </summary>
        public Grid()
        {
            // Must run first, because InitializeDefaultValues writes to sgGrid and
            // StyleColumnHeader, which only exist once InitializeComponent has created them; the
            // other order throws a NullReferenceException.
            this.InitializeComponent();
            // Overrides some values set just above, such as the border style (None becomes
            // FixedSingle) and the header and selection colours, so the product defaults win over
            // the designer code.
            this.InitializeDefaultValues();
        }
        #endregion
        #region Events

        /// <summary>
        /// The event that notifies that the selection of cells has changed
        /// </summary>
        public event EventHandler SelectionChanged;

        #endregion

        #region Properties
        /// <summary>
        /// When designed, the grid inherits the columns handled by its parent.
        /// Once loaded, the grid can modify its columns by removing, adding and changing the properties of the columns.
        /// </summary>
        public ItemsCollection<ColumnElement> Columns { get; private set; }

        /// <summary>
        /// Maintains a collection of rows of the grid.
        /// Once loaded, the grid can modify its rows by removing, adding and changing the properties of the rows.
        /// </summary>
        public ItemsCollection<RowElement> Rows { get; private set; }

        /// <summary>
        /// A structure that handles the number of rows and the number of columns
        /// comprised into the selection area of the grid
        /// </summary>
        public Cell CellData { get; private set; }

        /// <summary>
        /// Maintains the height of the ColumnsHeader.
        /// </summary>
        public int ColumnHeaderHeight
        {
            get
            {
                // No copy is kept in this class; reading returns whatever the inner grid holds at
                // that moment.
                return this.sgGrid.ColumnHeaderHeight;
            }

            set
            {
                this.sgGrid.ColumnHeaderHeight = value;
            }
        }

        /// <summary>
        /// Maintains the visibility status of the column headers.
        /// </summary>
        public bool ColumnHeadersVisible
        {
            get
            {
                return this.sgGrid.ColumnHeadersVisible;
            }

            set
            {
                this.sgGrid.ColumnHeadersVisible = value;
            }
        }

        /// <summary>
        /// Maintains a datasource bound to this grid.
        /// </summary>
        public object DataSource
        {
            get
            {
                return this.sgGrid.DataSource;
            }

            set
            {
                // Only the inner grid is bound; the Columns and Rows collections of this class are
                // left untouched and do not reflect the bound data.
                this.sgGrid.DataSource = value;
            }
        }

        /// <summary>
        /// Maintains a flag for selecting full rows.
        /// </summary>
        public bool FullRowSelect
        {
            get
            {
                return this.sgGrid.FullRowSelect;
            }

            set
            {
                this.sgGrid.FullRowSelect = value;
            }
        }

        /// <summary>
        /// Maintains a flag for showing the grid lines.
        /// </summary>
        public bool GridLines
        {
            get
            {
                return this.sgGrid.GridLines;
            }

            set
            {
                this.sgGrid.GridLines = value;
            }
        }

        /// <summary>
        /// Maintains the index of the selected row.
        /// </summary>
        public int ActiveRowIndex
        {
            get
            {
                return this.sgGrid.ActiveRowIndex;
            }

            set
            {
                // Forwarded as is, so the range checks are those of the inner grid.
                this.sgGrid.ActiveRowIndex = value;
            }
        }

        /// <summary>
        /// Maintains the index of the selected column.
        /// </summary>
        public int ActiveColumnIndex
        {
            get
            {
                return this.sgGrid.ActiveColumnIndex;
            }

            set
            {
                this.sgGrid.ActiveColumnIndex = value;
            }
        }

        /// <summary>
        /// Maintains the top row of the grid.
        /// </summary>
        public int TopmostRowIndex
        {
            get
            {
                return this.sgGrid.TopmostRowIndex;
            }

            set
            {
                this.sgGrid.TopmostRowIndex = value;
            }
        }

        /// <summary>
        /// Maintains the background color of the selected content.
        /// </summary>
        public Color SelectionBackColor
        {
            get
            {
                return this.sgGrid.SelectionBackColor;
            }

            set
            {
                this.sgGrid.SelectionBackColor = value;
            }
        }

        /// <summary>
        /// Maintains the foreground color of the selected content.
        /// </summary>             
        public Color SelectionForeColor
        {
            get
            {
                return this.sgGrid.SelectionForeColor;
            }

            set
            {
                this.sgGrid.SelectionForeColor = value;
            }
        }

        /// <summary>
        /// Maintains the border color of the grid.
        /// </summary>
        public Color GridBorderColor
        {
            get
            {
                return this.sgGrid.BorderColor;
            }

            set
            {
                this.sgGrid.BorderColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the general font of component.
        /// </summary>
        public ToutatisFont TextFont
        {
            get
            {
                return this._font;

            }
            set
            {
                // The inner grid's font is resolved through FontConfiguration before the enum
                // value is stored, so the getter always returns the value last passed in rather
                // than the resolved Font.
                this.sgGrid.Font = FontConfiguration.GetFont(value);
                this._font = value;

                // Picks the bold variant of the same size for the column header style, so a change
                // of text size also resizes the headers; for example, Medium or MediumBold both
                // give MediumBold. Enum values not listed fall back to SmallBold.
                ToutatisFont fontBold = ToutatisFont.SmallBold;
                switch (value)
                {
                    case ToutatisFont.Small:
                    case ToutatisFont.SmallBold:
                        fontBold = ToutatisFont.SmallBold;
                        break;
                    case ToutatisFont.Medium:
                    case ToutatisFont.MediumBold:
                        fontBold = ToutatisFont.MediumBold;
                        break;
                    case ToutatisFont.Large:
                    case ToutatisFont.LargeBold:
                        fontBold = ToutatisFont.LargeBold;
                        break;
                    default:
                        fontBold = ToutatisFont.SmallBold;
                        break;
                }
                // Writes the shared header style that every column created by
                // ColumnCollection_Updated refers to by name, so all headers change at once.
                this.StyleColumnHeader.Font = FontConfiguration.GetFont(fontBold);
                this._headerFont = fontBold;
            }
        }
        /// <summary>
        /// Gets or sets the font of the headers
        /// </summary>
        public ToutatisFont HeaderFont
        {
            get
            {
                return this._headerFont;
            }
            set
            {
                // Setting the value that is already stored does nothing, and FontConfiguration is
                // not asked for the font again.
                if (this._headerFont == value)
                {
                    return;
                }
                // Changes only the shared header style; the text font of the rows is not affected.
                this.StyleColumnHeader.Font = FontConfiguration.GetFont(value);
                this._headerFont = value;
            }
        }   
        #endregion
        #region Methods
        /// <summary>
        /// This method sets the initial design of the control.
        /// </summary>
        private void InitializeDefaultValues()
        {
            // This header font is replaced again by the TextFont and HeaderFont assignments below,
            // which both end up at MediumBold.
            this.StyleColumnHeader.Font = FontConfiguration.GetFont(ToutatisFont.MediumBold);
            this.sgGrid.BorderStyle = BorderStyle.FixedSingle;
            this.sgGrid.HeaderBackColor = Constants.GarlaviaBlue;
            this.sgGrid.HeaderForeColor = Constants.GarlaviaWhite;
            // Goes through the property setter, so it also sets the header style through the
            // size-to-bold mapping, not just the row font.
            this.TextFont = ToutatisFont.Medium;
            this.HeaderFont = ToutatisFont.MediumBold;
            this.sgGrid.SelectionBackColor = Constants.GarlaviaBlue;
            this.sgGrid.SelectionForeColor = Constants.GarlaviaWhite;
            // Both collections must exist before the handlers are attached below, and before any
            // caller can reach Columns or Rows.
            this.Columns = new ItemsCollection<ColumnElement>();
            this.Rows = new ItemsCollection<RowElement>();
            // CellData keeps the inner grid so that it can report on the selection area.
            this.CellData = new Cell(this.sgGrid);
            // The handlers are attached unless the control is sited in design mode. Without them,
            // edits to Columns and Rows never reach the inner grid.
            if (this.Site == null || !this.Site.DesignMode)
            {
                this.Columns.Updated += new EventHandler<ItemCollectionUpdatedEventArgs<ColumnElement>>(this.ColumnCollection_Updated);
                this.Rows.Updated += new EventHandler<ItemCollectionUpdatedEventArgs<RowElement>>(this.RowCollection_Updated);
            }
            // Lets the selection be moved with the keys.
            this.sgGrid.KeyNavigation = true;
        }

        /// <summary>
        /// Responds to the update of this.Columns. Adds and removes new columns from sgGrid.Columns. 
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The argument for this event.</param>
        private void ColumnCollection_Updated(object sender, EventArgs e)
        {
            // Updated events whose arguments are not of the column type are ignored.
            ItemCollectionUpdatedEventArgs<ColumnElement> eventArgs = e as ItemCollectionUpdatedEventArgs<ColumnElement>;
            if (eventArgs == null)
            {
                return;
            }

            // Stays null for updates that carry no item, such as Clear; those cases never use it.
            ResColumn resColumn = null;
            if (eventArgs.Item != null)
            {
                // A new library column is built from the element's settings each time, so a later
                // change to a ColumnElement is not copied to the grid.
                resColumn = new ResColumn()
                {
                    HeaderText = eventArgs.Item.HeaderText,
                    Name = string.Format("column{0}", _columnNum++),
                    Width = eventArgs.Item.Width,
                    Alignment = (Renvaren.Drawing.Alignment)eventArgs.Item.Alignment,
                    FillWeight = eventArgs.Item.FillWeight,
                    MinimumWidth = eventArgs.Item.MinimumWidth,
                    HeaderStyle = "StyleColumnHeader"
                };
            }           

            // Index is used directly as the position in the inner grid, so the two column lists
            // must keep the same order. Only Insert, Add, RemoveAt and Clear are mirrored; Remove
            // and Update leave the inner grid unchanged.
            switch (eventArgs.UpdateType)
            {
                case CollectionUpdateType.Insert:
                    this.sgGrid.Columns.Insert(eventArgs.Index, resColumn);
                    break;
                case CollectionUpdateType.Add:
                    this.sgGrid.Columns.Add(resColumn);
                    break;
                case CollectionUpdateType.RemoveAt:
                    this.sgGrid.Columns.RemoveAt(eventArgs.Index);
                    break;
                case CollectionUpdateType.Clear:
                    this.sgGrid.Columns.Clear();
                    break;
                case CollectionUpdateType.Remove:
                case CollectionUpdateType.Update:
                default:
                    break;
            }
        }

        /// <summary>
        /// Responds to the update of this.Rows. Adds and removes new rows from sgGrid.Rows. 
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The argument for this event.</param>
        private void RowCollection_Updated(object sender, EventArgs e)
        {
            // Same translation as for the columns, but between RowElement and the library's Row.
            ItemCollectionUpdatedEventArgs<RowElement> eventArgs = e as ItemCollectionUpdatedEventArgs<RowElement>;
            if (eventArgs == null)
            {
                return;
            }

            Renvaren.Controls.SmartGrid.Row row = null;
            if (eventArgs.Item != null)
            {
                // Each row is built from the element's height and data at the time of the event;
                // later changes to the RowElement are not copied.
                row = new Renvaren.Controls.SmartGrid.Row(eventArgs.Item.Height, eventArgs.Item.Data);
            }

            // Positions are passed through unchanged, so the order of Rows and the inner grid's
            // rows must match for Insert and RemoveAt to hit the same row. Remove and Update
            // events change nothing.
            switch (eventArgs.UpdateType)
            {
                case CollectionUpdateType.Insert:
                    this.sgGrid.Rows.Insert(eventArgs.Index, row);
                    break;
                case CollectionUpdateType.Add:
                    this.sgGrid.Rows.Add(row);
                    break;
                case CollectionUpdateType.RemoveAt:
                    this.sgGrid.Rows.RemoveAt(eventArgs.Index);
                    break;
                case CollectionUpdateType.Clear:
                    this.sgGrid.Rows.Clear();
                    break;
                case CollectionUpdateType.Remove:
                case CollectionUpdateType.Update:
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the resize of the inner grid
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The arguments passed in the call of the event</param>
        private void sgGrid_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Executes the method contained in "SelectionChanged" when the inner event is raised.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The arguments passed in the call of the event</param>
        private void sgGrid_SelectionChanged(object sender, EventArgs e)
        {
            // The check avoids a NullReferenceException when nobody has subscribed.
            if (this.SelectionChanged != null)
            {
                // The sender is replaced with this control so that subscribers see the Grid rather
                // than the inner grid; the event arguments are passed on unchanged.
                this.SelectionChanged(this, e);
            }
        }

        /// <summary>
        /// Wraps the method AutoResizeColumns in the inner grid object.
        /// </summary>
        /// <param name="autoSizeColumnsMode">The mode of behaviour to automatically adjust the size of the columns</param>
        public void AutoResizeColumns(AutoSizeColumns autoSizeColumnsMode)
        {
            // Forwarded to the inner grid; the mode values are those of the SmartGrid library.
            this.sgGrid.AutoResizeColumns((Renvaren.Controls.SmartGrid.AutoSizeColumnsMode)autoSizeColumnsMode);
        }

        /// <summary>
        /// Wraps the method AutoResizeRows in the inner grid object.
        /// </summary>
        /// <param name="autoSizeRowsMode">The mode of behaviour to automatically adjust the size of the rows</param>
        public void AutoResizeRows(AutoSizeRows autoSizeRowsMode)
        {
            // Forwarded to the inner grid in the same way as AutoResizeColumns.
            this.sgGrid.AutoResizeRows((Renvaren.Controls.SmartGrid.AutoSizeRowsMode)autoSizeRowsMode);
        }
        /// <summary>
        /// Gets the value that determines if the serialization is enabled for "TextFont"
        /// </summary>
        /// <returns>True if it is diffent to the default value</returns>
        private bool ShouldSerializeTextFont()
        {
            // Found by name by the Windows Forms designer, following the ShouldSerialize pattern.
            // Medium matches the value set in InitializeDefaultValues, so the designer writes the
            // property only when it differs from that default.
            return this.TextFont != ToutatisFont.Medium;
        }

        /// <summary>
        /// Gets the value that determines if the serialization is enabled for "HeaderFont"
        /// </summary>
        /// <returns>True if it is diffent to the default value</returns>
        private bool ShouldSerializeHeaderFont()
        {
            // MediumBold matches the value set in InitializeDefaultValues, so the designer writes
            // HeaderFont only when it differs from that default.
            return this.HeaderFont != ToutatisFont.MediumBold;
        }

        /// <summary>
        /// Resets the default value of the "TextFont property"
        /// </summary>
        private void ResetTextFont()
        {
            // Goes through the setter, so resetting also restores the header style to MediumBold
            // through the size mapping.
            this.TextFont = ToutatisFont.Medium;
        }

        /// <summary>
        /// Resets the default value of the "HeaderFont property"
        /// </summary>
        private void ResetHeaderFont()
        {
            // If HeaderFont already holds MediumBold, the setter's equality check makes this call
            // do nothing.
            this.HeaderFont = ToutatisFont.MediumBold;
        }

        #endregion     
    }
}
