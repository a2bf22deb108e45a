/*
 * Turns a Renvaren stack panel of labels into a list where one item can be selected. AddItem puts
 * entries into the Items collection, and its Updated event drives Items_Updated, which builds,
 * inserts, renames or removes labels and then calls RefreshList to work out the selected index
 * again. Selection always moves through focus. The SelectedIndex setter and the arrow keys focus a
 * label, and GettingFocus paints that label in the selected colours and raises a flag. The label
 * losing focus returns to plain colours only while that flag is up, and GotFocus records the new
 * label, gives it the selected font and raises SelectedIndexChanged. A parallel EnableItem
 * collection holds one enabled flag per index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using System.Windows.Forms;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
	public partial class ListBox : UserControl
	{
		//	Variables
		private int _selectedIndex;
		/// <summary>
		/// Static, so every ListBox shares it; it only serves to give labels unique names in
		/// CreateControl.
		/// </summary>
		private static int _listControlCount;
		private Color _textColor;
		private Color _selectedBackColor;
		private Color _selectedTextColor;
		private ToutatisFont _textFont;
		private ToutatisFont _selectedTextFont;
		/// <summary>
		/// Set by GettingFocus on the label taking focus and cleared by GotFocus; LostFocus
		/// restores plain styling only while it is set.
		/// </summary>
		private bool _listItemGettingFoucs;
		/// <summary>
		/// The last label that received focus; RefreshList uses its position to work out
		/// _selectedIndex again after the children change.
		/// </summary>
		private UILabel _selectedElement;

		//	Events
		public event EventHandler SelectedIndexChanged;
		/// <summary>
		/// Raised when any item label is clicked, with this control as sender and the label's event
		/// arguments passed on.
		/// </summary>
		public event EventHandler ListItemClick;

		//	Methods
		public ListBox()
		{
			//	This call is mandatory to Windows Forms designer support.
			InitializeComponent();

			DefaultValues();
		}

		//	Properties
		private ItemsCollection<ListItems> Items { get; set; }

		/// <summary>
		/// Enabled flags kept by index alongside the labels; only Update entries have an effect,
		/// through EnableItem_Updated.
		/// </summary>
		private ItemsCollection<bool> EnableItem { get; set; }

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
					UpdateSelectedBackColor();
				}
			}
		}

		public Color SelectedTextColor
		{
			get
			{
				return _selectedTextColor;
			}
			set
			{
				if (_selectedTextColor != value)
				{
					_selectedTextColor = value;
					UpdateSelectedTextColor();
				}
			}
		}

		public Color TextColor
		{
			get
			{
				return _textColor;
			}
			set
			{
				if (_textColor != value)
				{
					_textColor = value;
					UpdateTextColor();
				}
			}
		}

		private int SelectedIndex
		{
			get
			{
				return _selectedIndex;
			}
			set
			{
				// -1 is accepted and means no selection; any value at or past Items.Count throws.
				if (-1 > value || Items.Count <= value)
				{
					throw new ArgumentOutOfRangeException("SelectedIndex");
				}

				// Assigning the current value does nothing: focus does not change and no event is
				// raised.
				if (_selectedIndex != value)
				{
					_selectedIndex = value;
					FocusSelectedItem();
					UpdateSelectedEvent();
				}
			}
		}

		public int SelectedListId
		{
			get
			{
				//	Check if the selectedlistitemid is set.
				if (SelectedIndex == -1)
				{
					return -1;
				}

				// Each label's Tag holds the item id set in CreateControl, so the id is read from
				// the label at the selected position.
				return Convert.ToInt16(uiStackPanel.Children[SelectedIndex].Tag);
			}
			set
			{
				// Stays -1 when no label carries the id, so setting an unknown id clears the
				// selection; for example, tags 5, 7, 9 and value 7 give index 1.
				int listIndex = -1;

				for (int x = 0; x < uiStackPanel.Children.Count; x++)
				{
					if ((int)uiStackPanel.Children[x].Tag == value)
					{
						listIndex = x;
						break;
					}
				}

				SelectedIndex = listIndex;
			}
		}

		public ToutatisFont TextFont
		{
			get
			{
				return _textFont;
			}
			set
			{
				if (_textFont == value)
				{
					return;
				}

				//	Redraw the Font for non select items.
				UILabel item;
				// The font is resolved once and shared by all labels that are not selected; the
				// selected label keeps SelectedTextFont.
				Font font = FontConfiguration.GetFont(value);

				for (int x = 0; x < uiStackPanel.Children.Count; x++)
				{
					item = uiStackPanel.Children[x] as UILabel;

					if (item != null && SelectedIndex != x)
					{
						item.Font = font;
					}
				}

				_textFont = value;
			}
		}

		public ToutatisFont SelectedTextFont
		{
			get
			{
				return _selectedTextFont;
			}
			set
			{
				if (_selectedTextFont == value)
				{
					return;
				}

				//	Redraw the Selected Font
				UILabel item = uiStackPanel.Children[SelectedIndex] as UILabel;

				if (item != null)
				{
					item.Font = FontConfiguration.GetFont(value);
				}

				_selectedTextFont = value;
			}
		}

		//	Event handle
		private void UserListBox_Resize(object sender, EventArgs e)
		{
			//	Stack panel control resize.
			uiStackPanel.SuspendLayout();

			uiStackPanel.Width = Width;
			// The height leaves out the panel's top and bottom margins so the panel fits inside
			// the control; the width is the full control width.
			uiStackPanel.Height = Height - uiStackPanel.Margin.Top - uiStackPanel.Margin.Bottom;
			ResizeListItem();
			uiStackPanel.ResumeLayout();
		}

		private void ListItem_GettingFocus(object sender, CancelEventArgs e)
		{
			UILabel elementSender = (UILabel)sender;
			// Paints the label taking focus in the selected colours for its focused, disabled and
			// normal states.
			elementSender.FocusedBackground.BackColor = SelectedBackColor;
			elementSender.FocusedText.ForeColor = SelectedTextColor;
			elementSender.DisabledBackground.BackColor = SelectedBackColor;
			elementSender.BackColor = SelectedBackColor;
			elementSender.ForeColor = SelectedTextColor;
			// Tells the label about to lose focus that it should drop its highlight.
			_listItemGettingFoucs = true;
		}

		private void ListItem_Click(object sender, EventArgs e)
		{
			if (ListItemClick != null)
			{
				ListItemClick(this, e);
			}
		}

		private void ListItem_GotFocus(object sender, EventArgs e)
		{
			//	Update the Selected index
			_selectedElement = (UILabel)sender;

			// Focus can reach a label without going through the SelectedIndex setter, so the index
			// is taken from the label's position and the event is raised here when it differs.
			int index = uiStackPanel.Children.IndexOf(_selectedElement);

			if (index != SelectedIndex)
			{
				_selectedIndex = index;
				UpdateSelectedEvent();
			}

			_selectedElement.Font = FontConfiguration.GetFont(SelectedTextFont);
			_listItemGettingFoucs = false;
		}

		void ListItem_LostFocus(object sender, EventArgs e)
		{
			UILabel elementSender = (UILabel)sender;

			// Only when another item is getting focus does the label return to plain colours and
			// TextFont; otherwise it keeps its selected look.
			if (_listItemGettingFoucs)
			{
				elementSender.FocusedBackground.BackColor = Constants.GarlaviaTransparent;
				elementSender.FocusedText.ForeColor = TextColor;
				elementSender.DisabledBackground.BackColor = BackColor;
				elementSender.BackColor = Constants.GarlaviaTransparent;
				elementSender.ForeColor = TextColor;
				_listItemGettingFoucs = false;
				elementSender.Font = FontConfiguration.GetFont(TextFont);
			}
		}

		private void ScrollBar_VisibleChanged(object sender, EventArgs e)
		{
			//	Rescale content
			uiStackPanel.SuspendLayout();
			// Showing or hiding the scroll bar changes the width left for labels, so their widths
			// are recomputed.
			ResizeListItem();
			uiStackPanel.ResumeLayout();
		}

		private void Items_Updated(object sender, EventArgs e)
		{
			// The cast holds because DefaultValues subscribes this handler only to Items.
			ItemCollectionUpdatedEventArgs<ListItems> args = (ItemCollectionUpdatedEventArgs<ListItems>)e;

			switch (args.UpdateType)
			{
				case CollectionUpdateType.Add:
					Add(args.Item);
					break;

				case CollectionUpdateType.Clear:
					Clear();
					break;

				case CollectionUpdateType.Insert:
					Insert(args.Index, args.Item);
					break;

				case CollectionUpdateType.Remove:
					// Removes the first label whose Text matches the name, so with duplicate names
					// only the first one goes.
					Remove(args.Item.Name);
					break;

				case CollectionUpdateType.RemoveAt:
					RemoveAt(args.Index);
					break;

				case CollectionUpdateType.Update:
					Updated(args.Index, args.Item.Name);
					break;
			}

			// Every change is followed by RefreshList so that _selectedIndex follows the selected
			// label to its new position.
			RefreshList();
		}

		private void uiElementPanelControl_KeyDown(object sender, KeyEventArgs e)
		{
			int index;

			// The wraparound index arithmetic below assumes at least one item.
			if (0 == Items.Count)
			{
				return;
			}

			switch (e.KeyCode)
			{
				case Keys.Up:
					// Moves up one place and wraps from the first item to the last; for example,
					// with 3 items index 0 becomes 2. The pre-decrement already goes through the
					// setter, which focuses the item and raises SelectedIndexChanged.
					SelectedIndex = (0 < SelectedIndex) ? --SelectedIndex : (Items.Count - 1);

					if (uiStackPanel.Children[SelectedIndex].Enabled)
					{
						uiStackPanel.Children[SelectedIndex].Focus();
						break;
					}

					// Takes at most one step per item, so when every item is disabled the search
					// ends instead of cycling forever.
					for (index = 0; index < uiStackPanel.Children.Count; index++)
					{
						// Find the next item not disabled
						if (uiStackPanel.Children[SelectedIndex].Enabled)
						{
							break;
						}

						//	If not found continue with the next item
						SelectedIndex = (0 < SelectedIndex) ? --SelectedIndex : (Items.Count - 1);
					}

					uiStackPanel.Children[SelectedIndex].Focus();

					break;

				case Keys.Down:
					//	Check the index change for other List
					SelectedIndex = (Items.Count - 1 != SelectedIndex) ? ++SelectedIndex : 0;

					if (uiStackPanel.Children[SelectedIndex].Enabled)
					{
						uiStackPanel.Children[SelectedIndex].Focus();
					}

					for (index = 0; index < uiStackPanel.Children.Count; index++)
					{
						// Find the next item not disabled
						if (uiStackPanel.Children[SelectedIndex].Enabled)
						{
							break;
						}

						//	If not found continue with the next item
						SelectedIndex = (Items.Count - 1 != SelectedIndex) ? ++SelectedIndex : 0;
					}

					uiStackPanel.Children[SelectedIndex].Focus();

					break;

				// Right and Enter leave the selection as it is; other keys return without action.
				case Keys.Right:
					break;

				// Selection is done automatically when GotFocus
				case Keys.Enter:
					break;

				default:
					return;
			}
		}
		// End private methods

		//	Private and helper methods
		private void DefaultValues()
		{
			// Puts 18 pixels of vertical space between labels.
			uiStackPanel.ChildrenSpacing = new Size(0, 18);
			Items = new ItemsCollection<ListItems>();
			EnableItem = new ItemsCollection<bool>();
			TextFont = ToutatisFont.Medium;
			SelectedTextFont = ToutatisFont.MediumBold;
			_selectedBackColor = Constants.GarlaviaBlue;
			_textColor = Constants.GarlaviaBlack;
			_selectedTextColor = Constants.GarlaviaWhite;
			// -1 marks that nothing is selected until an item is focused or chosen.
			_selectedIndex = -1;
			// From here on, every change to Items or EnableItem is mirrored onto the stack panel
			// labels.
			Items.Updated += new EventHandler<ItemCollectionUpdatedEventArgs<ListItems>>(Items_Updated);
			EnableItem.Updated += new EventHandler<ItemCollectionUpdatedEventArgs<bool>>(EnableItem_Updated);
		}

		private void EnableItem_Updated(object sender, EventArgs e)
		{
			// The handler is detached while it runs and attached again at the end, so an Updated
			// raised during handling is not handled again.
			EnableItem.Updated -= new EventHandler<ItemCollectionUpdatedEventArgs<bool>>(EnableItem_Updated);
			ItemCollectionUpdatedEventArgs<bool> args = (ItemCollectionUpdatedEventArgs<bool>)e;

			switch (args.UpdateType)
			{
				case CollectionUpdateType.Update:
					// Flags match labels by index, so the label at args.Index is enabled or
					// disabled.
					UILabel element = uiStackPanel.Children[args.Index] as UILabel;

					if (element != null)
					{
						element.Enabled = args.Item;
					}
					break;
			}
			EnableItem.Updated += new EventHandler<ItemCollectionUpdatedEventArgs<bool>>(EnableItem_Updated);
		}

		private void RefreshList()
		{
			//	Selected Index updated
			if (0 == uiStackPanel.Children.Count)
			{
				// An empty list has no selection.
				_selectedIndex = -1;
				return;
			}

			if (_selectedElement != null)
			{
				_selectedIndex = uiStackPanel.Children.IndexOf(_selectedElement);
			}
		}

		private void UpdateSelectedBackColor()
		{
			if (-1 < SelectedIndex)
			{
				// Only the selected label is recoloured; other labels never show the selected
				// background.
				uiStackPanel.Children[SelectedIndex].FocusedBackground.BackColor = _selectedBackColor;
				uiStackPanel.Children[SelectedIndex].BackColor = _selectedBackColor;
			}
		}

		private void UpdateSelectedTextColor()
		{
			if (-1 < SelectedIndex)
			{
				UIElement.UIElementCollection tt = uiStackPanel.Children;
				((UILabel)tt[SelectedIndex]).FocusedText.ForeColor = _selectedTextColor;
				((UILabel)tt[SelectedIndex]).ForeColor = _selectedTextColor;
			}
		}

		private void UpdateTextColor()
		{
			uiStackPanel.SuspendLayout();

			foreach (UILabel item in uiStackPanel.Children)
			{
				// The selected label keeps its selected text colour.
				if (uiStackPanel.Children.IndexOf(item) != SelectedIndex)
				{
					item.ForeColor = TextColor;
				}
			}

			uiStackPanel.ResumeLayout();
		}

		private void FocusSelectedItem()
		{
			//	Set the focus for the selected item
			if (-1 < SelectedIndex)
			{
				// Focusing triggers ListItem_GettingFocus and ListItem_GotFocus, which paint the
				// label and set its font.
				uiStackPanel.Children[SelectedIndex].Focus();
			}
		}

		private void UpdateSelectedEvent()
		{
			//	Update the Event
			if (SelectedIndexChanged != null)
			{
				SelectedIndexChanged(this, new EventArgs());
			}
		}

		private void Add(ListItems listItems)
		{
			UILabel item = CreateControl(listItems);
			uiStackPanel.Children.Add(item);
			// A flag is added for each new label so that EnableItem indexes keep matching the
			// children.
			EnableItem.Add(true);
		}

		public void AddItem(int choiceIndex, string text, bool enabled)
		{
			// The label is not created here; Items raises Updated, and Items_Updated calls Add.
			Items.Add(new ListItems() { Id = choiceIndex, Name = text, EnableItem = enabled });
		}

		private void Insert(int index, ListItems listItems)
		{
			UILabel item = CreateControl(listItems);
			// The label and its enabled flag go in at the same index so both lists stay aligned.
			uiStackPanel.Children.Insert(index, item);
			EnableItem.Insert(index, listItems.EnableItem);
		}

		private void RemoveAt(int index)
		{
			uiStackPanel.Children.RemoveAt(index);
		}

		private void Clear()
		{
			uiStackPanel.Children.Clear();
		}

		private void Remove(string text)
		{
			UIElement.UIElementCollection items = uiStackPanel.Children;

			foreach (UILabel item in items)
			{
				// String.Compare without options is case-sensitive and culture-aware.
				if (0 == String.Compare(item.Text, text))
				{
					uiStackPanel.Children.Remove(item);
					break;
				}
			}
		}

		private void Updated(int index, string text)
		{
			((UILabel)uiStackPanel.Children[index]).Text = text;
		}

		private UILabel CreateControl(ListItems listItems)
		{
			UILabel element = new UILabel();
			element.AutoSize = false;

			//	Set displayed width with real size
			int controlWidth = uiStackPanel.Width - uiStackPanel.Padding.Left - uiStackPanel.Padding.Right;
			// Example: a 540 wide panel with no padding and a visible 20 wide scroll bar gives 520
			// wide labels.
			controlWidth = (uiScrollBar.Visible) ? (controlWidth - uiScrollBar.Width) : controlWidth;

			//	Designer operation
			element.Font = FontConfiguration.GetFont(TextFont);
			element.ForeColor = TextColor;
			element.FocusedText.ForeColor = SelectedTextColor;
			element.FocusedBackground.BackColor = SelectedBackColor;
			element.FocusedBackground.BorderColor = Constants.GarlaviaBlue;
			element.FocusedBackground.BorderThickness = 0;
			element.Layout = new ElementLayout(HAlignment.Center, VAlignment.Center, 0, 0, 0, 0, controlWidth, 36);
			// The counter is static, so names stay distinct across all ListBox instances.
			element.Name = string.Format(CultureInfo.InvariantCulture, "uiListItemName{0}", _listControlCount++);
			element.RoundedCornerRadius = 10;
			element.TabStop = false;
			element.TextPadding = new Thickness(10, 0, 0, 0);
			// A disabled item can be neither focused nor used.
			element.IsFocusable = listItems.EnableItem;
			element.Enabled = listItems.EnableItem;
			element.IsHitTestVisible = true;
			// Rows are 36 high, the same as the layout height above.
			element.Location = new Point(0, Items.Count * 36);
			element.TextAlignment = Renvaren.Drawing.Alignment.Left;
			// The Tag stores the id that SelectedListId reads back.
			element.Tag = listItems.Id;
			element.Text = listItems.Name;
			element.BorderColor = Constants.GarlaviaBlue;
			element.GettingFocus += new CancelEventHandler(ListItem_GettingFocus);
			element.LostFocus += new EventHandler(ListItem_LostFocus);
			element.GotFocus += new EventHandler(ListItem_GotFocus);
			element.Click += new UIMouseEventHandler(ListItem_Click);

			return element;
		}

		private void ResizeListItem()
		{
			// The usable width is the panel width minus its left and right padding, less the
			// scroll bar width when the bar is shown.
			int controlWidth = uiStackPanel.Width - uiStackPanel.Padding.Left - uiStackPanel.Padding.Right;

			if (uiScrollBar.Visible)
			{
				controlWidth -= uiScrollBar.Width;
				foreach (UILabel item in uiStackPanel.Children)
				{
					item.Width = controlWidth;
				}
			}
			else
			{
				foreach (UILabel item in uiStackPanel.Children)
				{
					item.Width = controlWidth;
				}
			}
		}

		#region Designer display
		/// <summary>
		/// The Windows Forms designer finds these ShouldSerialize and Reset methods by name: a
		/// property is written to designer code only when it differs from the value given here, and
		/// Reset restores that value.
		/// </summary>
		private bool ShouldSerializeSelectedBackColor()
		{
			return SelectedBackColor != Constants.GarlaviaBlue;
		}

		private void ResetSelectedBackColor()
		{
			SelectedBackColor = Constants.GarlaviaBlue;
		}

		private bool ShouldSerializeTextColor()
		{
			return TextColor != Constants.GarlaviaBlack;
		}

		private void ResetTextColor()
		{
			TextColor = Constants.GarlaviaBlack;
		}

		private bool ShouldSerializeSelectedTextColor()
		{
			return SelectedTextColor != Constants.GarlaviaWhite;
		}

		private void ResetSelectedTextColor()
		{
			SelectedTextColor = Constants.GarlaviaWhite;
		}

		private bool ShouldSerializeTextFont()
		{
			return (TextFont != ToutatisFont.Medium);
		}

		private void ResetTextFont()
		{
			TextFont = ToutatisFont.Medium;
		}

		private bool ShouldSerializeSelectedTextFont()
		{
			return (SelectedTextFont != ToutatisFont.MediumBold);
		}

		private void ResetSelectedTextFont()
		{
			SelectedTextFont = ToutatisFont.MediumBold;
		}
		#endregion
	}
}
