/*
 * Keeps an observable list of item descriptions in _items and mirrors every change into
 * uiStackPanel, where each item becomes a horizontal row panel holding a checkbox followed by a
 * right and a left arrow button. AddItem only adds to _items, and the collection's Updated event
 * drives ItemsUpdated, which builds or edits rows and then lets RefreshList recompute the selected
 * index. Selection is an index into the row panels; it is moved by arrow keys, clicks and focus
 * events, and each move runs colour helpers that paint the selected row differently from the
 * others. A parallel _enabledItems collection enables or disables a row when one of its entries is
 * updated. The fields _stackPanelItem and _checkBoxItem are scratch slots shared by all handlers
 * and are overwritten on every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Renvaren.UIElements;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
  public class CheckBoxList
    : System.Windows.Forms.UserControl
  {
    #region class private properties
    /// <summary>
    /// Property that holds all the list items
    /// </summary>
    private ItemsCollection<ListItems> _items;
    /// <summary>
    /// Property that hold the selected index information
    /// </summary>
    private int _selectedIndex;
    /// <summary>
    /// Property that hold the selected item information
    /// </summary>
    private UIStackPanel _selectedElement;
    /// <summary>
    /// Property that hold the stack panel of an item
    /// </summary>
    private UIStackPanel _stackPanelItem;
    /// <summary>
    /// Property that hold the check box of an item
    /// </summary>
    private UICheckBox _checkBoxItem;
    /// <summary>
    /// Property that hold the list of enabled items
    /// </summary>
    private ItemsCollection<bool> _enabledItems;
    /// <summary>
    /// Property that hold the list object that have been created
    /// </summary>
    private static int _listControlCount;
    /// <summary>
    /// Property that hold if the arrow should be show or not
    /// </summary>
    private bool _showArrows;
    /// <summary>
    /// Property that hold the color of the text
    /// </summary>
    private Color _textColor;
    /// <summary>
    /// Property that hold the selected back color
    /// </summary>
    private Color _selectedBackColor;
    /// <summary>
    /// Property that hold the selected text color
    /// </summary>
    private Color _selectedTextColor;
    /// <summary>
    /// Property that hold the font size
    /// </summary>
    private ToutatisFont _textFont;
    /// <summary>
    /// Property that hold the font selected size
    /// </summary>
    private ToutatisFont _selectedTextFont;
    #endregion

    #region Event Handler
    /// <summary>
    /// Event handler to update the selected state of an item
    /// </summary>
    public event EventHandler SelectedIndexChanged;
    /// <summary>
    /// Event handler to update the checked state of an item
    /// </summary>
    public event EventHandler CheckedChanged;
    #endregion

    #region Default Constructor
    /// <summary>
    /// Initializes a new instance of the CheckBoxList class
    /// </summary>
    public CheckBoxList()
    {
      // InitializeComponent must run before DefaultValues, because the font setters called there
      // walk uiStackPanel.Children.
      InitializeComponent();
      DefaultValues();
    }
    #endregion

    #region Class Public Properties
    /// <summary>
    /// Gets or sets the text color for items
    /// </summary>
    public Color TextColor
    {
      get
      {
        return _textColor;
      }
      set
      {
        // An equal colour returns early, so setting the same value does not repaint the rows.
        if (_textColor == value)
        {
          return;
        }

        _textColor = value;
        // UpdateTextColor repaints every row except the selected one, which keeps
        // SelectedTextColor.
        UpdateTextColor();
      }
    }
    /// <summary>
    /// Gets of sets the back color for the selected item
    /// </summary>
    public Color SelectedBackColor
    {
      get
      {
        return _selectedBackColor;
      }
      set
      {
        if (_selectedBackColor == value)
        {
          return;
        }

        _selectedBackColor = value;
        // Only the selected row's focused background changes here; other rows keep the colour
        // given in CreateControl until they become selected and this helper runs again.
        UpdateSelectedBackColor();
      }
    }
    /// <summary> 
    /// Gets or sets the text color for the selected item
    /// </summary> 
    public Color SelectedTextColor
    {
      get
      {
        return _selectedTextColor;
      }
      set
      {
        if (_selectedTextColor == value)
        {
          return;
        }

        _selectedTextColor = value;
        // Only the selected checkbox is recoloured; the others keep the FocusedText colour set in
        // CreateControl until they are selected.
        UpdateSelectedTextColor();
      }
    }
    /// <summary>
    /// Gets or sets the currently selected index
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">ArgumentOutOfRangeException (value cannot be less than -1 or greather than the number of items</exception>
    public int SelectedIndex
    {
      get
      {
        return _selectedIndex;
      }
      set
      {
        // -1 is accepted as "nothing selected". With three items the valid range is -1 to 2, and
        // with no items only -1 is valid.
        if (value < -1 || value >= _items.Count)
        {
          throw new ArgumentOutOfRangeException("SelectedIndex");
        }

        // SelectedIndexChanged is raised only when the index actually changes.
        if (_selectedIndex != value)
        {
          _selectedIndex = value;
          UpdateSelectedEvent();
        }

        // Focus is requested even for an unchanged index, so assigning the current index returns
        // focus to that row; for -1 FocusSelectedItem does nothing.
        FocusSelectedItem();
      }
    }
    /// <summary>
    /// Gets a indicator for the arrow visibility
    /// </summary>
    public bool ShowArrows
    {
      get
      {
        return _showArrows;
      }
      set
      {
        if (_showArrows == value)
        {
          return;
        }

        _showArrows = value;
        // ResizeListItem both shows or hides the arrow buttons and recomputes each checkbox width,
        // which depends on whether the arrows are visible.
        ResizeListItem();
      }
    }
    /// <summary>
    /// Gets the list of checked id
    /// </summary>
    public IList<int> CheckedIds
    {
      get
      {
        var checkedIds = new List<int>();

        // Walks the visual rows rather than _items, so the result reflects the current check
        // states in display order; each id comes from the checkbox Tag set by CreateControl or
        // Update.
        for (var index = 0; index < uiStackPanel.Children.Count; index++)
        {
          var item = uiStackPanel.Children[index] as UIStackPanel;
          // Relies on the checkbox being child 0 of each row; a child that is not a UIStackPanel
          // is skipped.
          if (item != null && ((UICheckBox)item.Children[0]).Checked)
          {
            checkedIds.Add(Convert.ToInt32(item.Children[0].Tag));
          }
        }

        return checkedIds;
      }
    }
    /// <summary>
    /// Gets or sets the text font 
    /// </summary>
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

        // The font is resolved once and shared by all rows.
        var newFont = FontConfiguration.GetFont(value);

        for (var index = 0; index < uiStackPanel.Children.Count; index++)
        {
          var item = uiStackPanel.Children[index] as UIStackPanel;
          // The selected row is skipped because it shows SelectedTextFont; it takes the new font
          // from ListItem_LostFocus when it loses focus, which reads the field stored below.
          if (item != null && SelectedIndex != index)
          {
            ((UICheckBox)item.Children[0]).Font = newFont;
          }
        }

        // The field is stored last; with no rows the loop does nothing and only this value
        // changes.
        _textFont = value;
      }
    }
    /// <summary>
    /// Gets or sets the selected text font
    /// </summary>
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

        // The index is used directly, so SelectedIndex must point at an existing row when this
        // font is set.
        var item = uiStackPanel.Children[SelectedIndex] as UIStackPanel;
        if (item != null)
        {
          ((UICheckBox)item.Children[0]).Font = FontConfiguration.GetFont(value);
        }

        _selectedTextFont = value;
      }
    }
    #endregion

    #region Class Events
    /// <summary>
    /// Event that occurs when resizing check box list
    /// </summary>
    /// <param name="sender">The object sending the message</param>
    /// <param name="e">EventArgs object that contains the event data</param>
    private void UserCheckBoxList_Resize(object sender, EventArgs e)
    {
      //Suspend element layout to decrease number of layout animations (for better performance)
      uiStackPanel.SuspendLayout();

      // The stack panel fills the control's width, and its height leaves room for its own top and
      // bottom margins: a height of 250 with margins 5 and 5 gives 240.
      uiStackPanel.Width = Width;
      uiStackPanel.Height = Height - uiStackPanel.Margin.Top - uiStackPanel.Margin.Bottom;

      //Resize the item based on the list size
      ResizeListItem();

      //Resume element layout
      uiStackPanel.ResumeLayout();
    }
    /// <summary>
    /// Event that occurs when key up or key down arrow key is pressed
    /// </summary>
    /// <param name="sender">The object sending the message</param>
    /// <param name="e">KeyEventArgs contains the event data</param>
    private void uiElementPanelControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
        /// <param name="up key">updates the highlighted item in the checkbox list</param>
        case System.Windows.Forms.Keys.Up:
          // When no row is enabled the handler leaves at once, so the selection and the colours
          // stay unchanged.
          if (!uiStackPanel.Children.Cast<UIElement>().Any(child => child.Enabled))
          {
            return;
          }

          // Steps back one row and wraps from the first to the last: with three rows, index 0
          // becomes 2 and -1 also becomes 2. The inner compound assignment already stores the new
          // value through the setter and raises SelectedIndexChanged there; the outer assignment
          // only refocuses.
          SelectedIndex = SelectedIndex > 0 ? SelectedIndex -= 1 : _items.Count - 1;

          // A disabled target is skipped by stepping further back. The foreach only limits the
          // steps to the number of rows, and its variable is not read. With rows 2 and 1 disabled
          // and a start at 0, the walk goes 2, 1, then stops on 0.
          if (!uiStackPanel.Children[SelectedIndex].Enabled)
          {
            foreach (UIElement item in uiStackPanel.Children)
            {
              if (uiStackPanel.Children[SelectedIndex].Enabled)
              {
                break;
              }

              SelectedIndex = 0 < SelectedIndex ? SelectedIndex -= 1 : _items.Count - 1;
            }
          }

          //Focus the selected area
          uiStackPanel.Children[SelectedIndex].Focus();
          break;
        /// <param name="Down key">updates the highlighted item in the checkbox list</param>
        case System.Windows.Forms.Keys.Down:
          if (!uiStackPanel.Children.Cast<UIElement>().Any(child => child.Enabled))
          {
            return;
          }
          // Steps forward one row and wraps from the last to the first: with three rows, index 2
          // becomes 0 and -1 becomes 0.
          SelectedIndex = SelectedIndex != _items.Count - 1 ? SelectedIndex += 1 : 0;

          // Disabled rows are skipped forward in the same bounded way as for the Up key.
          if (!uiStackPanel.Children[SelectedIndex].Enabled)
          {
            foreach (UIElement item in uiStackPanel.Children)
            {
              if (uiStackPanel.Children[SelectedIndex].Enabled)
              {
                break;
              }

              SelectedIndex = _items.Count - 1 != SelectedIndex ? SelectedIndex += 1 : 0;
            }
          }

          //Focus the selected area
          uiStackPanel.Children[SelectedIndex].Focus();
          break;
        /// <param name="left or right key">updates the state of the item  (checked or unchecked)</param>
        case System.Windows.Forms.Keys.Left:
        case System.Windows.Forms.Keys.Right:
          //Changes the state of the item
          if (SelectedIndex == -1)
          {
            return;
          }
          // Left and Right both toggle the selected row's checkbox, and only when that checkbox is
          // enabled.
          _stackPanelItem = uiStackPanel.Children[SelectedIndex] as UIStackPanel;
          if (_stackPanelItem != null)
          {
            _checkBoxItem = _stackPanelItem.Children[0] as UICheckBox;
            if (_checkBoxItem != null)
              if (_checkBoxItem.Enabled)
              {
                _checkBoxItem.Checked = !_checkBoxItem.Checked;
              }
          }
          break;
      }

      //Update StackPanelItem
      UpdateSelectedBackColor();
      // After any key, including keys not handled above, the selected row gets the selected
      // colours and every other row gets TextColor. The early returns above skip this repaint.
      UpdateSelectedTextColor();
      UpdateTextColor();
    }
    /// <summary>
    /// Event that occur when scroll bar visibility changed
    /// </summary>
    /// <param name="sender">The object sending the event</param>
    /// <param name="e">Event data</param>
    private void ScrollBar_VisibleChanged(object sender, EventArgs e)
    {
      //Suspend element layout to decrease number of layout animations (for better performance)
      uiStackPanel.SuspendLayout();

      //Resize the item based on the list size
      ResizeListItem();

      //Resume element layout
      uiStackPanel.ResumeLayout();
    }
    /// <summary>
    /// Method that occurs when we do a modification in the list of item.
    /// </summary>
    /// <param name="sender">The object sending the message</param>
    /// <param name="e">Event arg that contains the list update type</param>
    private void ItemsUpdated(object sender, EventArgs e)
    {
      // The cast assumes the sender is _items, which DefaultValues subscribes; any other EventArgs
      // type throws InvalidCastException.
      var eventArgs = (ItemCollectionUpdatedEventArgs<ListItems>)e;

      //Get which type of update
      switch (eventArgs.UpdateType)
      {
        case CollectionUpdateType.Add:
          Add(eventArgs.Item);
          break;
        case CollectionUpdateType.Clear:
          Clear();
          break;
        case CollectionUpdateType.Insert:
          Insert(eventArgs.Index, eventArgs.Item);
          break;
        case CollectionUpdateType.Remove:
          // Rows are matched by displayed text, so the first row whose checkbox text equals the
          // item's Name is removed.
          Remove(eventArgs.Item.Name);
          break;
        case CollectionUpdateType.RemoveAt:
          RemoveAt(eventArgs.Index);
          break;
        case CollectionUpdateType.Update:
          Update(eventArgs.Index, eventArgs.Item);
          break;
      }

      // Runs after every kind of change, so the selected index follows the last focused row and
      // the rows are laid out again.
      RefreshList();
    }
    /// <summary>
    /// Event raised when window of item is got focus
    /// </summary>
    /// <param name="sender">The object sending the event</param>
    /// <param name="e">Event data</param>
    private void ListItem_GotFocus(object sender, EventArgs e)
    {
      // The focused row is remembered so that RefreshList can find its new index after inserts or
      // removals.
      _selectedElement = (UIStackPanel)sender;
      _checkBoxItem = _selectedElement.Children[0] as UICheckBox;
      if (_checkBoxItem == null)
      {
        return;
      }

      // The focused row is drawn in SelectedTextColor with SelectedTextFont.
      _checkBoxItem.ForeColor = SelectedTextColor;
      _checkBoxItem.Font = FontConfiguration.GetFont(SelectedTextFont);
    }
    /// <summary>
    /// Event raised when the window of item lose it focus
    /// </summary>
    /// <param name="sender">The object sending the message</param>
    /// <param name="e">Event data</param>
    private void ListItem_LostFocus(object sender, EventArgs e)
    {
      _stackPanelItem = (UIStackPanel)sender;
      _checkBoxItem = _stackPanelItem.Children[0] as UICheckBox;
      if (_checkBoxItem == null)
      {
        return;
      }

      // Losing focus restores TextColor and TextFont.
      _checkBoxItem.ForeColor = TextColor;
      _checkBoxItem.Font = FontConfiguration.GetFont(TextFont);
    }
    /// <summary>
    /// Event that occurs when we click on an item
    /// </summary>
    /// <param name="sender">The object sending the event</param>
    /// <param name="e">Event argument that contains information on the event</param>
    private void ListItem_Click(object sender, EventArgs e)
    {
      //Get the item
      _stackPanelItem = (UIStackPanel)sender;
      // Going through the setter raises SelectedIndexChanged when the index changes and focuses
      // the row.
      SelectedIndex = uiStackPanel.Children.IndexOf(_stackPanelItem);

      _stackPanelItem.Focus();

      _checkBoxItem = _stackPanelItem.Children[0] as UICheckBox;
      if (_checkBoxItem != null)
      {
        // A click anywhere on the row toggles its checkbox.
        _checkBoxItem.Checked = !_checkBoxItem.Checked;
      }
    }
    /// <summary>
    /// Event that occurs when a checkbox item checked property is changed
    /// </summary>
    /// <param name="sender">The object sending the event</param>
    /// <param name="e">Event data</param>
    private void CheckBoxListItem_CheckedChanged(object sender, EventArgs e)
    {
      if (CheckedChanged != null)
      {
        // Every row's change is forwarded as one event, with this control as sender and the
        // original event data; handlers read CheckedIds to learn which items are checked.
        CheckedChanged(this, e);
      }
    }
    /// <summary>
    /// Event that occurs when we press a check box control
    /// </summary>
    /// <param name="sender">The object sending the event</param>
    /// <param name="e">Event data</param>
    private void CheckBoxListItem_Click(object sender, EventArgs e)
    {
      //Get object information
      _checkBoxItem = (UICheckBox)sender;
      _stackPanelItem = _checkBoxItem.Parent as UIStackPanel;
      SelectedIndex = uiStackPanel.Children.IndexOf(_stackPanelItem);

      if (_stackPanelItem == null)
      {
        return;
      }

      // Focusing the row moves the highlight to it, and the colour helpers then repaint the new
      // selection and every other row.
      _stackPanelItem.Focus();

      //Shows a highlighted item for the selected items
      UpdateSelectedBackColor();
      UpdateSelectedTextColor();
      UpdateTextColor();
    }
    /// <summary>
    /// Event that occurs when the spin button item is clicked
    /// </summary>
    /// <param name="sender">The object sending the method</param>
    /// <param name="e">Event data</param>
    private void SpinButtonListItem_Click(object sender, EventArgs e)
    {
      var uiSpinButton = (UISpinButton)sender;
      _stackPanelItem = uiSpinButton.Parent as UIStackPanel;
      // Clicking an arrow selects and highlights its row, as clicking the checkbox does; the
      // toggle happens in SpinButton_SpinChanged.
      SelectedIndex = uiStackPanel.Children.IndexOf(_stackPanelItem);

      if (_stackPanelItem == null)
      {
        return;
      }

      _checkBoxItem = (UICheckBox)_stackPanelItem.Children[0];

      if (_stackPanelItem == null)
      {
        return;
      }

      _stackPanelItem.Focus();

      //Shows a highlighted item for the selected items
      UpdateSelectedBackColor();
      UpdateSelectedTextColor();
      UpdateTextColor();
    }
    /// <summary>
    /// Event that occur when a spin value is changed
    /// </summary>
    /// <param name="sender">The object sending the event</param>
    /// <param name="e">Event data</param>
    private void SpinButton_SpinChanged(object sender, UISpinChangedEventArgs e)
    {
      var uiSpinButton = (UISpinButton)sender;
      _stackPanelItem = uiSpinButton.Parent as UIStackPanel;
      if (_stackPanelItem == null)
      {
        return;
      }

      _stackPanelItem.Focus();

      _checkBoxItem = _stackPanelItem.Children[0] as UICheckBox;
      if (_checkBoxItem == null)
      {
        return;
      }

      // A spin change on either arrow toggles the row's checkbox, so the arrows act like the Left
      // and Right keys.
      _checkBoxItem.Checked = !_checkBoxItem.Checked;
    }

    #endregion

    #region Class Private Methods

    private void DefaultValues()
    {
      //Initialization
      _items = new ItemsCollection<ListItems>();
      _enabledItems = new ItemsCollection<bool>();

      // Colours are written to the fields directly, so no repaint helper runs while the list is
      // still empty.
      _selectedBackColor = Constants.GarlaviaBlue;
      _textColor = Constants.GarlaviaBlack;
      _selectedTextColor = Constants.GarlaviaWhite;
      // The index starts at 0 although there are no rows; RefreshList replaces it with -1 whenever
      // an update of _items leaves no rows.
      _selectedIndex = 0; //when there are no indexes, -1

      // This subscription links the item collection to the visual list; without it AddItem would
      // change only _items.
      _items.Updated += ItemsUpdated;
      _enabledItems.Updated += EnabledItemsUpdated;

      // Fonts go through their setters, which compare against the current value and update any
      // existing rows.
      TextFont = ToutatisFont.Medium;
      SelectedTextFont = ToutatisFont.MediumBold;
    }
    /// <summary>
    /// Method that enable or disable a list item
    /// </summary>
    /// <param name="sender">The object sending the message</param>
    /// <param name="e">Event args that contains event data</param>
    private void EnabledItemsUpdated(object sender, EventArgs e)
    {
      // The handler unsubscribes while it works and subscribes again at the end, so an update of
      // _enabledItems made during it does not re-enter this method.
      _enabledItems.Updated -= EnabledItemsUpdated;

      var eventArgs = (ItemCollectionUpdatedEventArgs<bool>)e;

      switch (eventArgs.UpdateType)
      {
        // Only Update is acted on. The Add and Insert calls made by Add and Insert keep the
        // collection the same length as the row list but change no row. Entry i refers to row i,
        // and false disables both the row and its checkbox.
        case CollectionUpdateType.Update:
          var stackPanel = uiStackPanel.Children[eventArgs.Index] as UIStackPanel;
          if (stackPanel != null)
          {
            stackPanel.Enabled = eventArgs.Item;
            stackPanel.Children[0].Enabled = eventArgs.Item;
          }
          break;
      }

      _enabledItems.Updated += EnabledItemsUpdated;
    }
    /// <summary>
    /// Method that rearrange the list
    /// </summary>
    private void RefreshList()
    {
      // An empty row list means there is no selection.
      if (uiStackPanel.Children.Count == 0)
      {
        _selectedIndex = -1;
      }
      else if (_selectedElement != null)
      {
        // Otherwise the index is looked up from the last focused row, so it follows that row when
        // earlier rows are inserted or removed. If no row has had focus yet, the old index is
        // kept.
        _selectedIndex = uiStackPanel.Children.IndexOf(_selectedElement);
      }

      uiStackPanel.Rearrange();
    }
    /// <summary>
    /// Method that update the selected stackpanel background color
    /// </summary>
    private void UpdateSelectedBackColor()
    {
      // With no selection there is nothing to paint.
      if (SelectedIndex < 0)
      {
        return;
      }

      // The selection colour goes on the focused background and the normal background is made
      // transparent, so the colour shows only while the row has focus.
      uiStackPanel.Children[SelectedIndex].FocusedBackground.BackColor = _selectedBackColor;
      uiStackPanel.Children[SelectedIndex].BackColor = Constants.GarlaviaTransparent;
    }
    /// <summary>
    /// Method that updates the selected text color
    /// </summary>
    private void UpdateSelectedTextColor()
    {
      if (SelectedIndex < 0)
      {
        return;
      }

      // The checkbox is expected as child 0 of the row; any other layout leaves the colours
      // unchanged.
      _stackPanelItem = uiStackPanel.Children[SelectedIndex] as UIStackPanel;
      if (_stackPanelItem == null)
      {
        return;
      }
      _checkBoxItem = _stackPanelItem.Children[0] as UICheckBox;
      if (_checkBoxItem == null)
      {
        return;
      }

      // Both the focused and the normal text colour are set, so the selected row keeps
      // SelectedTextColor whether or not it has focus.
      _checkBoxItem.FocusedText.ForeColor = _selectedTextColor;
      _checkBoxItem.ForeColor = _selectedTextColor;
    }
    /// <summary>
    /// Method that changes the color of text based on the selected state
    /// </summary>
    private void UpdateTextColor()
    {
      // Layout is suspended so that recolouring many rows needs only one layout pass.
      uiStackPanel.SuspendLayout();
      // Every child is cast to UIStackPanel, as CreateControl builds them. The selected row is
      // skipped so it keeps SelectedTextColor. Calling IndexOf inside the loop makes the work
      // quadratic in the number of rows.
      foreach (UIStackPanel item in uiStackPanel.Children)
      {
        if (uiStackPanel.Children.IndexOf(item) != SelectedIndex)
        {
          _checkBoxItem = item.Children[0] as UICheckBox;
          if (_checkBoxItem != null)
          {
            _checkBoxItem.ForeColor = TextColor;
          }
        }
      }
      uiStackPanel.ResumeLayout();
    }
    /// <summary>
    /// Method that focus on the selected item
    /// </summary>
    private void FocusSelectedItem()
    {
      // -1 means no selection, so no row gets focus.
      if (SelectedIndex > -1)
      {
        uiStackPanel.Children[SelectedIndex].Focus();
      }
    }
    /// <summary>
    /// Method that raise the event that an index have been changed
    /// </summary>
    private void UpdateSelectedEvent()
    {
      if (SelectedIndexChanged != null)
      {
        SelectedIndexChanged(this, new EventArgs());
      }
    }
    /// <summary>
    /// Method that inset a new item to the list
    /// </summary>
    /// <param name="listItem">The list item that need to be add in the list</param>
    private void Add(ListItems listItem)
    {
      //preparing to add the item
      var stackPanel = CreateControl(listItem);

      //Add the item
      uiStackPanel.Children.Add(stackPanel);

      //Add the item to the list of enabled item
      _enabledItems.Add(true);
    }
    /// <summary>
    /// Initializes list control and appends an item to back of list
    /// </summary>
    /// <param name="choiceId">integer to assign to tag property</param>
    /// <param name="text">string to append name text display</param>
    /// <param name="initialCheckedState">initial state of the item</param>
    /// <param name="enabled">enable state of the item</param>
    public void AddItem(int choiceId, string text, bool initialCheckedState, bool enabled)
    {
      //Add the item to the list of item
      _items.Add(
        new ListItems
          {
            Id = choiceId,
            Name = text,
            InitialCheckedState = initialCheckedState,
            EnableItem = enabled
          });
    }
    /// <summary>
    /// Method that inset an item to the list at a specific index
    /// </summary>
    /// <param name="index">The index where to add the item to</param>
    /// <param name="listItem">The item to add to the list</param>
    private void Insert(int index, ListItems listItem)
    {
      //preparing to add the item
      var stackPanel = CreateControl(listItem);

      //Add the item
      uiStackPanel.Children.Insert(index, stackPanel);

      //Add/Insert the item to the list of enables item
      _enabledItems.Insert(index, listItem.EnableItem);
    }
    /// <summary>
    /// Method that remove an item at the specific index
    /// </summary>
    /// <param name="index">The index of the element to remove</param>
    private void RemoveAt(int index)
    {
      // Only the row is removed; RefreshList recomputes the selected index afterwards.
      uiStackPanel.Children.RemoveAt(index);
    }
    /// <summary>
    /// Method that clear the stack panel
    /// </summary>
    private void Clear()
    {
      // Removing every row makes RefreshList set the selected index to -1.
      uiStackPanel.Children.Clear();
    }
    /// <summary>
    /// Method that remove an element based on it text
    /// </summary>
    /// <param name="text">The text of the item to remove</param>
    private void Remove(string text)
    {
      var itemList = uiStackPanel.Children;
      foreach (UIStackPanel item in itemList)
      {
        // Only the first matching row is removed, and returning at once also ends the foreach
        // before it continues over the changed collection.
        if (text == ((UICheckBox)item.Children[0]).Text)
        {
          uiStackPanel.Children.Remove(item);
          return;
        }
      }
    }
    /// <summary>
    /// Method that update an item based on the information that have been used to add it
    /// </summary>
    /// <param name="index">The item index</param>
    /// <param name="listItem">The item to update</param>
    private void Update(int index, ListItems listItem)
    {
      _stackPanelItem = uiStackPanel.Children[index] as UIStackPanel;
      if (_stackPanelItem == null)
      {
        return;
      }

      _checkBoxItem = _stackPanelItem.Children[0] as UICheckBox;
      if (_checkBoxItem == null)
      {
        return;
      }

      // Only the text and the id change; the check state, enabled state and selection stay as they
      // were.
      _checkBoxItem.Text = listItem.Name;
      _checkBoxItem.Tag = listItem.Id;
    }
    /// <summary>
    /// Method that create an control
    /// </summary>
    /// <param name="listItem">The item to create</param>
    /// <returns>The UIStackPanel that contains the item data</returns>
    private UIStackPanel CreateControl(ListItems listItem)
    {
      //create sub element
      var imageRightSpinButton = CreateSpinButton(AdornmentType.RightArrow);
      // The right arrow is created first and becomes child 1, the left arrow becomes child 2;
      // ResizeListItem reads them in that order.
      var imageLeftSpinButton = CreateSpinButton(AdornmentType.LeftArrow);

      //load all the images for the checkbox
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckBox));

      //Create the width of the control
      var itemWidth = uiStackPanel.Width;

      //Readjust the control size if the vertical scroll visible is variable
      int controlWidth;
      if (uiScrollBar.Visible)
      {
        // The width is the stack panel width minus its padding, both 20-pixel arrows and 55 more,
        // and minus the scroll bar when it is shown. With width 540, no padding and a 20-pixel bar
        // this gives 540 - 40 - 55 - 20 = 425, or 445 without the bar.
        controlWidth = itemWidth - uiStackPanel.Padding.Left - uiStackPanel.Padding.Right - imageRightSpinButton.Width - imageLeftSpinButton.Width - 55 /*component*/ - uiScrollBar.Width;
      }
      else
      {
        controlWidth = itemWidth - uiStackPanel.Padding.Left - uiStackPanel.Padding.Right - imageRightSpinButton.Width - imageLeftSpinButton.Width - 55;
      }

      //Create Checkbox
      var checkboxItem = new UICheckBox
      {
        IsFocusable = listItem.EnableItem,
        Enabled = listItem.EnableItem,
        Checked = listItem.InitialCheckedState,
        AutoSize = false,
        BorderColor = System.Drawing.Color.Transparent,
        CheckedBoxImage = (System.Drawing.Bitmap)resources.GetObject("uiCheckBox.CheckedBoxImage"),
        Font = FontConfiguration.GetFont(TextFont),
        ForeColor = TextColor,
        FocusedText = { ForeColor = SelectedTextColor },
        IndeterminatedCheckBoxImage = (System.Drawing.Bitmap)resources.GetObject("uiCheckBox.IndeterminatedCheckBoxImage"),
        Name = string.Format(System.Globalization.CultureInfo.InvariantCulture, "uiListItemName{0}", _listControlCount++),
        Padding = new Thickness(8),
        UncheckedBoxImage = (System.Drawing.Bitmap)resources.GetObject("uiCheckBox.UncheckedBoxImage"),
        WordWrap = false,
        TabStop = false,
        TextPadding = new Thickness(10, 0, 0, 0),
        IsHitTestVisible = true,
        Location = new System.Drawing.Point(0, 0),
        TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft,
        Text = listItem.Name,
        Tag = listItem.Id,
        VerticalAlignment = VAlignment.Middle,
        Size = new System.Drawing.Size(controlWidth, 46),
        RoundedCornerRadius = 10,
        DisabledCheckBoxImage = (System.Drawing.Bitmap)resources.GetObject("uiCheckBox.DisabledCheckBoxImage")
      };
      //set the focus properties
      checkboxItem.FocusedBackground.BackColor = SelectedBackColor;
      // A transparent, zero-width border keeps the focused checkbox from outlining itself inside
      // the row's own highlight.
      checkboxItem.FocusedBackground.BorderColor = System.Drawing.Color.Transparent;
      checkboxItem.FocusedBackground.BorderThickness = 0;

      //set the events
      checkboxItem.CheckedChanged += CheckBoxListItem_CheckedChanged;
      // A click on the checkbox selects its row, and check changes are forwarded through
      // CheckedChanged.
      checkboxItem.Click += CheckBoxListItem_Click;

      /* Caculate the width of the stackPanelList
      * The stackpanel width is equal to the ElementUI(UIControl) control width, minus the scroll area width 
      * minus the left and right padding.*/
      var stackPanelWidth = uiElementPanelControl.Width - uiScrollBar.Width - uiStackPanel.Padding.Left - uiStackPanel.Padding.Right;

      //create the StackPanelItem
      var stackPanelItem = new UIStackPanel
      {
        Enabled = listItem.EnableItem,
        Orientation = System.Windows.Forms.Orientation.Horizontal,
        Size = new System.Drawing.Size(stackPanelWidth, 46),
        BackColor = Constants.GarlaviaTransparent,
        RoundedCornerRadius = 10,
        ChildrenSpacing = new System.Drawing.Size(0, 0),
        IsFocusable = true,
        Location = new System.Drawing.Point(0, (_items.Count - 1) * 46),
        EnableScroll = false
      };

      // Rows get the selection colour that is current when they are created;
      // UpdateSelectedBackColor later refreshes only the selected row.
      stackPanelItem.FocusedBackground.BackColor = SelectedBackColor;
      stackPanelItem.FocusedBackground.BorderColor = Constants.GarlaviaBlue;

      // The child order is fixed: checkbox at 0, right arrow at 1, left arrow at 2. CheckedIds,
      // the colour and font code, ResizeListItem and the focus and click handlers all index
      // children by these positions.
      stackPanelItem.Children.Add(checkboxItem);
      stackPanelItem.Children.Add(imageRightSpinButton);
      stackPanelItem.Children.Add(imageLeftSpinButton);
      stackPanelItem.LostFocus += ListItem_LostFocus;
      stackPanelItem.GotFocus += ListItem_GotFocus;
      // Focus events keep the row's font and text colour in step with its focus, and a click
      // selects the row and toggles it.
      stackPanelItem.Click += ListItem_Click;

      return stackPanelItem;
    }
    /// <summary>
    /// Method that create a spin button based on a specific adorment
    /// </summary>
    /// <param name="adornmentType">The adornment type to create</param>
    /// <returns>An UISpinButton with the specific adornment</returns>
    private UISpinButton CreateSpinButton(AdornmentType adornmentType)
    {
      //declaration
      UISpinButton spinButton;

      //initialization
      var spinImage = new UISpinButton
      {
        AdornmentType = adornmentType,
        AdornmentSize = 14,
        BackColor = System.Drawing.Color.Transparent,
        BorderColor = System.Drawing.Color.Transparent,
        BorderThickness = 0,
        DisabledText = { ForeColor = System.Drawing.SystemColors.Window },
        ForeColor = System.Drawing.SystemColors.Window,
        IsFocusable = false,
        VerticalAlignment = VAlignment.Middle,
        Size = new System.Drawing.Size(20, 36),
        PressedText = { ForeColor = System.Drawing.Color.Black },
        Visible = _showArrows
      };

      // Visibility follows ShowArrows at creation; ResizeListItem changes it later, for example
      // hiding the arrows on narrow rows.
      spinButton = spinImage;
      spinButton.DisabledBackground.BorderColor = System.Drawing.SystemColors.Window;
      spinButton.PressedBackground.BackColor = System.Drawing.Color.Transparent;
      spinButton.DisabledText.ForeColor = System.Drawing.SystemColors.Window;

      spinButton.SpinChanged += SpinButton_SpinChanged;
      // Both events lead back to the row: SpinChanged toggles its checkbox and Click selects it.
      spinButton.Click += SpinButtonListItem_Click;

      return spinButton;
    }
    /// <summary>
    /// Method that resize all the list items
    /// </summary>
    private void ResizeListItem()
    {
      //Resume element layout
      uiStackPanel.ResumeLayout();

      //Calcule the control size
      var controlWidth = uiStackPanel.Width - uiStackPanel.Padding.Left - uiStackPanel.Padding.Right;
      // Rows lose the scroll bar width when the bar is shown: a 540-pixel panel with no padding
      // and a 20-pixel bar gives rows 520 pixels wide.
      var itemScrollWidth = controlWidth - uiScrollBar.Width;
      //Resize all the alement
      foreach (UIStackPanel item in uiStackPanel.Children)
      {
        // Arrows are looked up by their fixed child positions; a row without both arrows keeps its
        // visibility and checkbox width.
        var spinButtonRight = item.Children[1] as UISpinButton;
        var spinButtonLeft = item.Children[2] as UISpinButton;
        if (spinButtonLeft != null && spinButtonRight != null)
        {
          // The width tested is the row's width before this pass changes it; a row narrower than
          // 115 pixels hides its arrows whatever ShowArrows says.
          if (item.Width < 115 /*arbitraitry value*/)
          {
            spinButtonLeft.Visible = spinButtonRight.Visible = false;
          }
          else
          {
            spinButtonLeft.Visible = spinButtonRight.Visible = ShowArrows;
          }
        }

        if (uiScrollBar.Visible)
        {
          item.Width = itemScrollWidth;
          if (spinButtonLeft != null && spinButtonRight != null)
          {
            if (!spinButtonLeft.Visible && !spinButtonRight.Visible)
            {
              // Without arrows the checkbox leaves 10 pixels of the row free, and with arrows it
              // leaves 55, enough for the two 20-pixel arrows. A 520-pixel row gives a checkbox of
              // 510 or 465.
              item.Children[0].Width = itemScrollWidth - 10;
            }
            else
            {
              item.Children[0].Width = itemScrollWidth - 55 /*arbitraitry value*/;
            }
          }
        }
        else
        {
          item.Width = controlWidth;
          if (spinButtonLeft != null && spinButtonRight != null)
          {
            if (!spinButtonLeft.Visible && !spinButtonRight.Visible)
            {
              item.Children[0].Width = controlWidth - 10;
            }
            else
            {
              item.Children[0].Width = controlWidth - 55;
            }
          }
        }
      }

      // Rearrange lays the rows out again after their widths change.
      uiStackPanel.Rearrange();
    }

    #endregion

    #region Designer Properties Methods
    /// <summary>
    /// The Windows Forms designer finds these ShouldSerialize and Reset pairs by name. A property
    /// is written to designer code only when it differs from the constant here, and Reset assigns
    /// that constant through the setter so the rows are repainted.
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
      // The designer treats Large and LargeBold as the font defaults, so the Medium fonts set in
      // DefaultValues count as changed and are serialized.
      return !(TextFont == ToutatisFont.Large);
    }

    private void ResetTextFont()
    {
      TextFont = ToutatisFont.Large;
    }

    private bool ShouldSerializeSelectedTextFont()
    {
      return !(SelectedTextFont == ToutatisFont.LargeBold);
    }

    private void ResetSelectedTextFont()
    {
      SelectedTextFont = ToutatisFont.LargeBold;
    }

    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required designer variable
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Stack panel that holds all the list items
    /// </summary>
    private UIStackPanel uiStackPanel;
    /// <summary>
    /// Panel control that hosts the stack panel
    /// </summary>
    private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
    /// <summary>
    /// Vertical scroll bar of the list
    /// </summary>
    private UIScrollBar uiScrollBar;

    /// <summary>
    /// Clean up any resources being used
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
    protected override void Dispose(bool disposing)
    {
      // Components are disposed only on an explicit dispose and not during finalization; the base
      // class then releases the control itself.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support
    /// </summary>
    private void InitializeComponent()
    {
      uiStackPanel = new UIStackPanel();
      uiScrollBar = new UIScrollBar();
      uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
      uiElementPanelControl.SuspendElementLayout();
      SuspendLayout();
      // 
      // uiStackPanel
      // 
      uiStackPanel.AllowedScrollDirection = ScrollDirection.Vertical;
      uiStackPanel.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0, 0, 0, 0, 540, 250);
      uiStackPanel.Name = "uiStackPanel";
      uiStackPanel.ScrollBarsMode = ScrollBarsMode.Standard;
      uiStackPanel.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
      uiStackPanel.VerticalScrollBarSize = 20;
      uiStackPanel.VerticalScroller = uiScrollBar;
      // 
      // uiScrollBar
      // 
      uiScrollBar.Name = "uiScrollBar";
      uiScrollBar.Orientation = System.Windows.Forms.Orientation.Vertical;
      uiScrollBar.VisibleChanged += ScrollBar_VisibleChanged;
      // 
      // uiElementPanelControl
      // 
      uiElementPanelControl.AllowedScrollDirection = ScrollDirection.None;
      uiElementPanelControl.BackColor = System.Drawing.Color.Transparent;
      uiElementPanelControl.Children.Add(uiStackPanel);
      uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
      uiElementPanelControl.Name = "uiElementPanelControl";
      uiElementPanelControl.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.None;
      uiElementPanelControl.Size = new System.Drawing.Size(540, 250);
      uiElementPanelControl.KeyDown += uiElementPanelControl_KeyDown;
      // 
      // CheckBoxList
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      BackColor = System.Drawing.Color.Transparent;
      Controls.Add(uiElementPanelControl);
      Name = "CheckBoxList";
      Size = new System.Drawing.Size(540, 250);
      Resize += UserCheckBoxList_Resize;
      uiElementPanelControl.ResumeElementLayout(false);
      ResumeLayout(false);
    }

    #endregion
  }
}
