/*
 * Shows one string from Items in a label and lets spin buttons or arrow keys step through the
 * list, wrapping at either end. Every selection change goes through the SelectedIndex setter,
 * which updates the label and raises SelectionChanged. Each step also raises SpinButtonClick.
 * Focus events on the inner panel set _isFocused, which decides the colours, the font and whether
 * the arrows show. The constructor must run InitializeComponent before InitializeDefaultValues,
 * because the defaults write to the child elements.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Renvaren.UIElements;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
	public class ChoiceList : UserControl
	{
	    /// <summary>
	    /// Arrows are visible only while this flag and _isFocused are both true; UpdateSpinVisible
	    /// combines them.
	    /// </summary>
	    private bool _showArrows;
		/// <summary>
		/// Set only by the inner panel's focus handlers; the Focused override reports this value.
		/// </summary>
		private bool _isFocused;
		private Color _selectedBackColor;
		public ToutatisTextAlignment TextAlignment
		{
			get
			{
				return (ToutatisTextAlignment)lblText.TextAlignment;
			}
			set
			{
				// The grid is redrawn only when the alignment actually changes.
				if ((ToutatisTextAlignment)lblText.TextAlignment != value)
				{
					lblText.TextAlignment = (Renvaren.Drawing.Alignment)value;
					this.uiGridPanel1.InvalidateContent();
				}
			}
		}
		public ItemsCollection<string> Items
		{
			get;
			private set;
		}
		/// <summary>
		/// Reads the label text, so until an item is selected it returns whatever
		/// InitializeDefaultValues put in the label.
		/// </summary>
		public string Value
		{
			get
			{
				return lblText.Text;
			}
			set
			{
				int index = 0;
				// Linear search in which the first equal string wins, so with duplicates the
				// earlier index is chosen. A value not in Items changes nothing and raises no
				// event.
				foreach (string current in Items)
				{
					if (value == current)
					{
						SelectedIndex = index;
						break;
					}
					index++;
				}
			}
		}
		public int SelectedIndex
		{
			get
			{
				return _selectedIndex;
			}
			set
			{
				// Values outside 0..Count-1, including -1, are silently ignored. Setting the
				// current index again still raises SelectionChanged.
				if ((value > -1) && (value < Items.Count))
				{
					// Read before the label changes so the event carries the old text.
					string previousText = Value;
					_selectedIndex = value;
					lblText.Text = Items[value];
					RaiseChangedEvent(previousText, Items[value]);
				}
			}
		}
		/// <summary>
		/// -1 means nothing has been selected yet.
		/// </summary>
		private int _selectedIndex = -1;
		public bool ShowArrows
		{
			get
			{
				return _showArrows;
			}
			set
			{
				if (_showArrows != value)
				{
					_showArrows = value;
					UpdateSpinVisible();
					if (ShowArrows)
					{
                        // Two 16-pixel columns hold the decrement and increment buttons; 0
                        // collapses them.
                        this.uiGridPanel1.Columns[1].Value = 16;
                        this.uiGridPanel1.Columns[2].Value = 16;
					}
					else
					{
                        this.uiGridPanel1.Columns[1].Value = 0;
                        this.uiGridPanel1.Columns[2].Value = 0;
					}
                    this.uiGridPanel1.UpdateLayout();
					// Called directly so the label width is recomputed against the new column
					// widths.
					ChoiceList_Resize(null, null);
				}
			}
		}
		public Color SelectedBackColor
		{
			get
			{
				return _selectedBackColor;
			}
			set
			{
				if (_selectedBackColor != value)
				{
					_selectedBackColor = value;
					// When unfocused the colour is only stored, and ChoiceList_GotFocus applies it
					// later.
					if (_isFocused)
					{
						this.uiElementPanelControl1.BackColor = _selectedBackColor;
					}
				}
			}
		}
		public Color TextForeColor
		{
			get
			{
				return lblText.ForeColor;
			}
			set
			{
				lblText.ForeColor = value;
			}
		}
		public Color ArrowsForeColor
		{
			get
			{
				return spbIncrement.ForeColor;
			}
			set
			{
				spbIncrement.ForeColor = value;
				spbDecrement.ForeColor = value;
			}
		}
		private Color _unSelectedBackColor;
		public Color UnSelectedBackColor
		{
			get
			{
				return _unSelectedBackColor;
			}
			set
			{
				// Guarded because the panel must already exist from InitializeComponent.
				if (this.uiElementPanelControl1 != null && _unSelectedBackColor != value)
				{
					_unSelectedBackColor = value;
					if (!_isFocused)
					{
						this.uiElementPanelControl1.BackColor = _unSelectedBackColor;
						this.uiElementPanelControl1.BorderColor = _unSelectedBackColor;
					}
				}
			}
		}
        /// <summary>
        /// True switches the control to vertical Up/Down keys and up/down arrow glyphs; false uses
        /// Left/Right.
        /// </summary>
        public bool IsSpinChanged
        {
            get;
            set;
        }
        private ToutatisFont _textFont;
        public ToutatisFont TextFont
		{
			get
			{
				return _textFont;
			}
			set
			{
				if (_textFont != value)
				{
					// The normal font shows only when unfocused; otherwise it is stored and
					// applied on LostFocus.
					if (!_isFocused)
					{
						lblText.Font = FontConfiguration.GetFont(value);
					}
					_textFont = value;
				}
			}
		}
        private ToutatisFont _selectedTextFont;

        public ToutatisFont SelectedTextFont
        {
            get { return _selectedTextFont; }
            set
            {

                if (_selectedTextFont == value)
                {
                    return;
                }

                // Mirrors TextFont: applied now only when focused, otherwise on the next GotFocus.
                if (_isFocused)
                {
                    lblText.Font = FontConfiguration.GetFont(value);
                }

                _selectedTextFont = value;
            }
        }

		public event EventHandler SelectionChanged;

		public event EventHandler SpinButtonClick;

		public ChoiceList()
		{
			this.InitializeComponent();
			this.InitializeDefaultValues();
		}
		private void Items_Updated(object sender, EventArgs e)
		{
			ItemCollectionUpdatedEventArgs<string> itemCollectionUpdatedEventArgs = (ItemCollectionUpdatedEventArgs<string>)e;
			CollectionUpdateType updateType = itemCollectionUpdatedEventArgs.UpdateType;
			switch (updateType)
			{
			default:
				return;
			case CollectionUpdateType.Add:
			case CollectionUpdateType.Insert:
			case CollectionUpdateType.RemoveAt:
			case CollectionUpdateType.Remove:
				// After an add, insert or remove, an index that is unset or past the end is
				// clamped to the last item. Example: adding "A" to an empty list moves -1 to 0.
				if (Items.Count > 0)
				{
					if (SelectedIndex >= Items.Count || SelectedIndex == -1)
					{
						SelectedIndex = Items.Count - 1;
					}
					// Re-selecting by value raises SelectionChanged and, with duplicate strings,
					// may move the index to the first equal item.
					Value = Items[SelectedIndex];
				}
				else
				{
					lblText.Text = string.Empty;
					_selectedIndex = -1;
				}
				break;
			case CollectionUpdateType.Clear:
				lblText.Text = string.Empty;
				_selectedIndex = -1;
				break;
			}
		}

        /// <summary>
        /// Wired to the inner panel's KeyDown. Keys along the inactive axis are ignored.
        /// </summary>
        public void SpinButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (IsSpinChanged)
            {
                switch (e.KeyCode)
                {
                    case Keys.Left:
                        break;
                    case Keys.Right:
                        break;
                    case Keys.Down:
                        SpinDecrement();
                        break;
                    case Keys.Up:
                        SpinIncrement();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.Left:
                        SpinDecrement();
                        break;
                    case Keys.Right:
                        SpinIncrement();
                        break;
                    case Keys.Down:
                        break;
                    case Keys.Up:
                        break;
                    default:
                        break;
                }
            }


        }

        private void RaiseSpinButton_KeyDown(Keys key)
        {
            if (SpinButtonClick != null)
            {
                // The key reports direction, Up for increment and Down for decrement, whichever
                // key or button caused the step.
                SpinEventArgs eventArgs = new SpinEventArgs(key);
                SpinButtonClick.Invoke(this, eventArgs);
            }
        }

        private void SpinIncrement()
        {
            spbIncrement_SpinChanged(null, null);
        }
        private void SpinDecrement()
        {
            spbDecrement_SpinChanged(null, null);
        }
        private void spbIncrement_SpinChanged(object sender, UISpinChangedEventArgs e)
		{
            // Wrap to the start. With 3 items at index 2, the field becomes -1 and the increment
            // lands on 0. With a single item the index becomes 1, which the setter ignores, yet
            // SpinButtonClick still fires.
            if (Items.Count > 1 && SelectedIndex >= Items.Count - 1)
            {
				// Writes the field directly so no event fires for the intermediate value.
				this._selectedIndex = -1;
			}
			this.SelectedIndex++;

            RaiseSpinButton_KeyDown(Keys.Up);
		}
		private void spbDecrement_SpinChanged(object sender, UISpinChangedEventArgs e)
		{
            if (Items.Count > 1 && SelectedIndex <= 0)
			{
				// Wrap to the end. With 3 items at index 0, the field becomes 3 and the decrement
				// lands on 2.
				this._selectedIndex = Items.Count;
			}
			this.SelectedIndex--;

            RaiseSpinButton_KeyDown(Keys.Down);
		}

        private void ChoiceList_GotFocus(object sender, EventArgs e)
        {
            this.uiElementPanelControl1.BackColor = SelectedBackColor;
            this.uiElementPanelControl1.BorderColor = SelectedBackColor;
            // White text on the highlight, except when the highlight is white or transparent,
            // where black stays readable.
            this.lblText.ForeColor = ((SelectedBackColor != Constants.GarlaviaWhite) && (SelectedBackColor != Color.Transparent) ? Constants.GarlaviaWhite : Constants.GarlaviaBlack);
            this.lblText.Font = FontConfiguration.GetFont(SelectedTextFont);
            this._isFocused = true;
            this.UpdateSpinVisible();
            base.OnGotFocus(e);
        }

        private void ChoiceList_LostFocus(object sender, EventArgs e)
        {
            this.uiElementPanelControl1.BackColor = UnSelectedBackColor; 
            this.uiElementPanelControl1.BorderColor = UnSelectedBackColor;
            this.lblText.ForeColor = Constants.GarlaviaBlack;
            this.lblText.Font = FontConfiguration.GetFont(TextFont);
            this._isFocused = false;
            this.UpdateSpinVisible();
            base.OnLostFocus(e);
        }

		private void ChoiceList_Click(object sender, UIMouseEventArgs e)
		{
			OnClick(e);
		}

		public void SetFocus()
		{
			// Focuses the inner panel, which runs ChoiceList_GotFocus.
			uiElementPanelControl1.Focus();
		}

		public override bool Focused
		{
			get
			{
				return _isFocused;
			}
		}
		private void UpdateSpinVisible()
		{
			bool arrowsVisible = ShowArrows && _isFocused;
            // Glyphs refresh only when this method runs, on a focus change or a ShowArrows change,
            // so a later change to IsSpinChanged shows up then.
            if (IsSpinChanged)
            {
                this.spbIncrement.AdornmentType = AdornmentType.UpArrow;
                this.spbDecrement.AdornmentType = AdornmentType.DownArrow;
            }
            else
            {
                this.spbIncrement.AdornmentType = AdornmentType.RightArrow;
                this.spbDecrement.AdornmentType = AdornmentType.LeftArrow;
                
            }
			spbIncrement.Visible = spbDecrement.Visible = arrowsVisible;
		}
		private void RaiseChangedEvent(string previousText, string presentText)
		{
			if (this.SelectionChanged != null)
			{
				this.SelectionChanged(this, new ChoiceListEventArgs(previousText, presentText));
			}
		}
		private void InitializeDefaultValues()
		{
			// Items must exist before the Value setter below, which iterates it.
			Items = new ItemsCollection<string>();
			// Equal to the field's default, so this leaves the layout untouched.
			ShowArrows = false;
			Value = string.Empty;
			// Subscribed after the initial values, so they raise no collection handling.
			Items.Updated += new EventHandler<ItemCollectionUpdatedEventArgs<string>>(Items_Updated);
			SelectedBackColor = Constants.GarlaviaBlue;
            TextFont = ToutatisFont.Medium;
            SelectedTextFont = ToutatisFont.MediumBold;
			// The label shows the control's Name until an item is selected.
			lblText.Text = this.Name;
			UnSelectedBackColor = Constants.GarlaviaTransparent;
		}
		private void ChoiceList_Resize(object sender, EventArgs e)
		{
			// Subtracts both arrow columns, using column 1's width for each. Example: width 161
			// with arrows gives 161 - 32 = 129.
			lblText.Size = new Size(Width - (int)(uiGridPanel1.Columns[1].Value * 2), Height);
		}

        /// <summary>
        /// Designer convention: the property is written out only when it differs from Medium, the
        /// value ResetTextFont restores.
        /// </summary>
        private bool ShouldSerializeTextFont()
        {
            return !(TextFont == ToutatisFont.Medium);
        }

        private void ResetTextFont()
        {
            TextFont = ToutatisFont.Medium;
        }

        /// <summary>
        /// Same convention for SelectedTextFont, with MediumBold as the reset value.
        /// </summary>
        private bool ShouldSerializeSelectedTextFont()
        {
            return !(SelectedTextFont == ToutatisFont.MediumBold);
        }

        private void ResetSelectedTextFont()
        {
            SelectedTextFont = ToutatisFont.MediumBold;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
		/// <summary>
		/// Builds a three-column grid: the label takes 100 percent and the two spin buttons start
		/// in 0-pixel columns, hidden. Focus and key handling attach to the inner panel, not to the
		/// UserControl.
		/// </summary>
		private void InitializeComponent()
        {
            this.lblText = new Renvaren.UIElements.UILabel();
            this.uiElementPanelControl1 = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel1 = new Renvaren.UIElements.UIGridPanel();
            this.spbDecrement = new Renvaren.UIElements.UISpinButton();
            this.spbIncrement = new Renvaren.UIElements.UISpinButton();
            this.uiElementPanelControl1.SuspendElementLayout();
            this.SuspendLayout();
            // lblText
            this.lblText.AutoSize = false;
            this.lblText.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblText.ForeColor = System.Drawing.Color.Black;
            this.lblText.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 153, 39);
            this.lblText.Name = "lblText";
            this.lblText.Padding = new Renvaren.UIElements.Thickness(6, 6, 6, 6);
            this.lblText.Text = "uiLabel1";
            this.lblText.TextAlignment = Renvaren.Drawing.Alignment.TopLeft;
            this.lblText.Click += new Renvaren.UIElements.UIMouseEventHandler(this.ChoiceList_Click);
            // uiElementPanelControl1
            this.uiElementPanelControl1.BackColor = System.Drawing.Color.Transparent;
            this.uiElementPanelControl1.Children.Add(this.uiGridPanel1);
            this.uiElementPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl1.Name = "uiElementPanelControl1";
            this.uiElementPanelControl1.Padding = new Renvaren.UIElements.Thickness(2, 2, 2, 2);
            this.uiElementPanelControl1.RoundedCornerRadius = 5;
            this.uiElementPanelControl1.Size = new System.Drawing.Size(161, 48);
            this.uiElementPanelControl1.GotFocus += new System.EventHandler(this.ChoiceList_GotFocus);
            this.uiElementPanelControl1.LostFocus += new System.EventHandler(this.ChoiceList_LostFocus);
            this.uiElementPanelControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SpinButton_KeyDown);
            // uiGridPanel1
            this.uiGridPanel1.Children.Add(this.lblText, 0, 0, 1, 3);
            this.uiGridPanel1.Children.Add(this.spbDecrement, 1, 0, 1, 3);
            this.uiGridPanel1.Children.Add(this.spbIncrement, 2, 0, 1, 3);
            this.uiGridPanel1.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percents, true));
            this.uiGridPanel1.Columns.Add(new Renvaren.UIElements.GridLinePosition(0, Renvaren.UIElements.GridLineValueType.Pixels, true));
            this.uiGridPanel1.Columns.Add(new Renvaren.UIElements.GridLinePosition(0, Renvaren.UIElements.GridLineValueType.Pixels, true));
            this.uiGridPanel1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 157, 44);
            this.uiGridPanel1.Name = "uiGridPanel1";
            this.uiGridPanel1.Padding = new Renvaren.UIElements.Thickness(2, 2, 2, 2);
            this.uiGridPanel1.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percents, true));
            this.uiGridPanel1.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percents, true));
            this.uiGridPanel1.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percents, true));
            this.uiGridPanel1.TabIndex = 3;
            this.uiGridPanel1.Click += new Renvaren.UIElements.UIMouseEventHandler(this.ChoiceList_Click);
            // spbDecrement
            this.spbDecrement.AdornmentSize = 14;
            this.spbDecrement.AdornmentType = Renvaren.UIElements.AdornmentType.LeftArrow;
            this.spbDecrement.BackColor = System.Drawing.Color.Transparent;
            this.spbDecrement.BorderColor = System.Drawing.Color.Transparent;
            this.spbDecrement.BorderThickness = 0;
            this.spbDecrement.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.spbDecrement.ForeColor = System.Drawing.Color.White;
            this.spbDecrement.IsFocusable = false;
            this.spbDecrement.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 267, 0, 16, 16);
            this.spbDecrement.Name = "spbDecrement";
            this.spbDecrement.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.spbDecrement.PressedText.ForeColor = System.Drawing.Color.Black;
            this.spbDecrement.TabIndex = 2;
            this.spbDecrement.TabStop = false;
            this.spbDecrement.Text = "uiSpinButton2";
            this.spbDecrement.Visible = false;
            this.spbDecrement.SpinChanged += new Renvaren.UIElements.UISpinChangedEventHandler(this.spbDecrement_SpinChanged);
            // spbIncrement
            this.spbIncrement.AdornmentSize = 14;
            this.spbIncrement.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Right, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 16, 16);
            this.spbIncrement.BackColor = System.Drawing.Color.Transparent;
            this.spbIncrement.BorderColor = System.Drawing.Color.Transparent;
            this.spbIncrement.BorderThickness = 0; 
            this.spbIncrement.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.spbIncrement.ForeColor = System.Drawing.Color.White;
            this.spbIncrement.IsFocusable = false;
            this.spbIncrement.Name = "spbIncrement";
            this.spbIncrement.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.spbIncrement.PressedText.ForeColor = System.Drawing.Color.Black;
            this.spbIncrement.TabIndex = 1;
            this.spbIncrement.TabStop = false;
            this.spbIncrement.Text = "uiSpinButton1";
            this.spbIncrement.Visible = false;
            this.spbIncrement.SpinChanged += new Renvaren.UIElements.UISpinChangedEventHandler(this.spbIncrement_SpinChanged);
            // ChoiceList
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.uiElementPanelControl1);
            this.Name = "ChoiceList";
            this.Size = new System.Drawing.Size(161, 48);
            this.Resize += new System.EventHandler(this.ChoiceList_Resize);
            this.uiElementPanelControl1.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
        private IContainer components;
        private UILabel lblText;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl1;
        private UISpinButton spbIncrement;
        private UISpinButton spbDecrement;
        private UIGridPanel uiGridPanel1;
	}
}
