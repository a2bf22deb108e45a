/*
 * Shows sections of property fields as one flat vertical stack and keeps that stack in step with a
 * nested collection: Items holds SectionItems, each with its own FieldItems collection, and the
 * Updated events of both levels are handled by mirroring each change into the stack panel. The
 * panel's children are laid out as each section's header element followed directly by its field
 * elements, and every index calculation here relies on that order. Selection is held as a section
 * index plus a field index. It is changed by arrow and page keys through SelectNextItem, by a
 * field click, or by setting the properties, and each change raises SelectedIndexChanged. Color
 * and font properties are pushed to every existing header and field when changed, and
 * ApplySettings applies the colors to items as they are added.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary {
    /// <summary>
    /// A value of -1 in both selection indices means nothing is selected. This is the state after
    /// construction, and after RefreshList finds the panel empty or the selected field gone.
    /// </summary>
    public class EditProperty : UserControl {
        private IContainer components;
        /// <summary>
        /// Hosts the stack panel; its KeyDown event drives keyboard navigation.
        /// </summary>
        private UIElementPanelControl uiElementPanelControl;
        /// <summary>
        /// Holds headers and fields in one flat list. For sections with 2 and 3 fields, the header
        /// of section 0 is at 0 and its fields at 1 and 2; the header of section 1 is at 3 and its
        /// fields at 4 to 6.
        /// </summary>
        private UIStackPanel uiStackPanel;
        /// <summary>
        /// Attached to the stack panel as its vertical scroller; AdjustScrollBar resets its value
        /// to the top.
        /// </summary>
        private UIScrollBar uiScrollBar;
        /// <summary>
        /// Index of the selected field inside the selected section, or -1.
        /// </summary>
        private int _selectedIndex;
        /// <summary>
        /// Index of the selected section in Items, or -1. The SelectedSectionIndex setter changes
        /// it without raising the event.
        /// </summary>
        private int _selectedSectionIndex;
        private Color _selectedEditableBackColor;
        private Color _selectedReadOnlyBackColor;
        private Color _selectedTextColor;
        private Color _textColor;
        /// <summary>
        /// Field that last received the selection through SelectedIndex or a click. RefreshList
        /// drops the selection when this field is no longer in the panel.
        /// </summary>
        private EditPropertyField _selectedElement;
        /// <summary>
        /// Section of the selection last applied. SelectedIndex compares it with
        /// SelectedSectionIndex, so moving to another section with the same field index still
        /// counts as a change and focuses the new field.
        /// </summary>
        private int _sectionIndex;
        private ToutatisFont _nameTextFont;
        private ToutatisFont _valueTextFont;
        private ToutatisFont _titleTextFont;

        /// <summary>
        /// Tells UpdateColor which color property changed, so only that one is rewritten on every
        /// field.
        /// </summary>
        private enum ColorType {
            SelectedEditableBackColor,
            SelectedReadOnlyBackColor,
            SelectedTextColor,
            TextColor
        }

        /// <summary>
        /// Occurs when the selected index changes.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditProperty" /> class.
        /// </summary>
        public EditProperty() {
            InitializeComponent();

            // Runs after InitializeComponent. The font setters it calls iterate Items, which it
            // creates first.
            DefaultValues();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the element tree: the scroll bar is attached to the stack panel, which sits
        /// inside the panel control that fills this control. Layout is suspended while properties
        /// are set and resumed without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent() {
            uiStackPanel = new UIStackPanel();
            uiScrollBar = new UIScrollBar();
            uiElementPanelControl = new UIElementPanelControl();
            uiElementPanelControl.SuspendElementLayout();
            SuspendLayout();
            // 
            // uiStackPanel
            // 
            uiStackPanel.AllowedScrollDirection = ScrollDirection.Vertical;
            uiStackPanel.ChildrenSpacing = new Size(0, 10);
            uiStackPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 620, 300);
            uiStackPanel.Name = "uiStackPanel";
            uiStackPanel.ScrollBarsMode = ScrollBarsMode.Overlay;
            uiStackPanel.ScrollBarsVisibility = ScrollBars.Vertical;
            uiStackPanel.VerticalScroller = uiScrollBar;
            // 
            // uiScrollBar
            // 
            uiScrollBar.Name = "uiScrollBar";
            uiScrollBar.Orientation = Orientation.Vertical;
            // 
            // uiElementPanelControl
            // 
            uiElementPanelControl.BackColor = Color.Transparent;
            uiElementPanelControl.Children.Add(uiStackPanel);
            uiElementPanelControl.Dock = DockStyle.Fill;
            uiElementPanelControl.Name = "uiElementPanelControl";
            uiElementPanelControl.Size = new Size(620, 300);
            uiElementPanelControl.KeyDown += new KeyEventHandler(uiElementPanelControl_KeyDown);
            // 
            // EditProperty
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.Transparent;
            Controls.Add(uiElementPanelControl);
            Name = "EditProperty";
            Size = new Size(620, 300);
            uiElementPanelControl.ResumeElementLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Gets the <see cref="SectionItem" /> in the <see cref="EditProperty" /> control
        /// </summary>
        public ItemsCollection<SectionItem> Items { get; private set; }

        /// <summary>
        /// Gets or sets the selected editable background color.
        /// </summary>
        public Color SelectedEditableBackColor {
            get { return _selectedEditableBackColor; }
            set {
                // Skips the pass over all fields when the value is unchanged.
                if (!_selectedEditableBackColor.Equals(value)) {
                    _selectedEditableBackColor = value;
                    UpdateColor(ColorType.SelectedEditableBackColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected read only back color.
        /// </summary>
        public Color SelectedReadOnlyBackColor {
            get { return _selectedReadOnlyBackColor; }
            set {
                if (!_selectedReadOnlyBackColor.Equals(value)) {
                    _selectedReadOnlyBackColor = value;
                    UpdateColor(ColorType.SelectedReadOnlyBackColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the font for name text.
        /// </summary>
        /// <value>
        /// The name text font.
        /// </value>
        public ToutatisFont NameTextFont {
            get { return _nameTextFont; }
            set {
                // The font is written only to fields already in Items. ApplySettings does not set
                // fonts on fields added later.
                if (!_nameTextFont.Equals(value)) {
                    _nameTextFont = value;
                    foreach (SectionItem item in Items) {
                        foreach (FieldItem fieldItem in item.FieldItems) {
                            fieldItem.Field.NameTextFont = _nameTextFont;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the font for value text.
        /// </summary>
        /// <value>
        /// The value text font.
        /// </value>
        public ToutatisFont ValueTextFont {
            get { return _valueTextFont; }
            set {
                if (!_valueTextFont.Equals(value)) {
                    _valueTextFont = value;
                    foreach (SectionItem item in Items) {
                        foreach (FieldItem fieldItem in item.FieldItems) {
                            fieldItem.Field.ValueTextFont = _valueTextFont;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the font for title text.
        /// </summary>
        /// <value>
        /// The title text font.
        /// </value>
        public ToutatisFont TitleTextFont {
            get { return _titleTextFont; }
            set {
                if (!_titleTextFont.Equals(value)) {
                    _titleTextFont = value;
                    foreach (SectionItem item in Items) {
                        // Only section headers carry the title font.
                        item.Section.TitleTextFont = _titleTextFont;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected text color.
        /// </summary>
        public Color SelectedTextColor {
            get { return _selectedTextColor; }
            set {
                if (!_selectedTextColor.Equals(value)) {
                    _selectedTextColor = value;
                    UpdateColor(ColorType.SelectedTextColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        public Color TextColor {
            get { return _textColor; }
            set {
                if (!_textColor.Equals(value)) {
                    _textColor = value;
                    UpdateColor(ColorType.TextColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected index of the current section.
        /// </summary>
        public int SelectedIndex {
            get { return _selectedIndex; }
            set {
                // An index below -1, or past the end of the current section's fields, moves the
                // selection to the first field of the first section instead. Example: with 3
                // fields in the current section, setting 3 selects section 0, field 0.
                if (-1 > value || Items[SelectedSectionIndex].FieldItems.Count <= value) {
                    value = 0;
                    _selectedSectionIndex = 0;
                }

                // Also proceeds when only the section changed since the last selection, because
                // setting SelectedSectionIndex alone neither refocuses nor raises the event.
                if (_selectedIndex != value ||
                    _sectionIndex != SelectedSectionIndex) {
                    _selectedIndex = value;
                    _sectionIndex = SelectedSectionIndex;
                    _selectedElement = Items[SelectedSectionIndex].FieldItems[_selectedIndex].Field;
                    // Focus moves to the new field before listeners are notified.
                    _selectedElement.SetFocus();
                    UpdateSelectedEvent();
                }
            }
        }

        /// <summary>
        /// Gets the current selected item.
        /// </summary>
        public FieldItem SelectedItem {
            get {
                // Either index at -1 or below means no selection and yields null.
                if (-1 >= SelectedSectionIndex ||
                    -1 >= SelectedIndex) {
                    return null;
                }
                return Items[SelectedSectionIndex].FieldItems[SelectedIndex];
            }
        }

        /// <summary>
        /// Gets or sets the selected index of the current item.
        /// </summary>
        public int SelectedSectionIndex {
            get { return _selectedSectionIndex; }
            set {
                // Out-of-range values pick section 0 and also reset the field index to 0. This
                // setter raises no event and moves no focus; setting SelectedIndex afterwards does
                // both.
                if (-1 > value || Items.Count <= value) {
                    value = 0;
                    _selectedIndex = 0;
                }

                if (_selectedSectionIndex != value) {
                    _selectedSectionIndex = value;
                }
            }
        }

        /// <summary>
        /// Gets the current selected item.
        /// </summary>
        public SectionItem SelectedSectionItem {
            get {
                if (-1 >= SelectedSectionIndex) {
                    return null;
                }
                return Items[SelectedSectionIndex];
            }
        }

        /// <summary>
        /// Initializes default values.
        /// </summary>
        private void DefaultValues() {
            // Items must exist before the font setters below run, since they iterate it. The
            // handler makes the panel follow every section change.
            Items = new ItemsCollection<SectionItem>();
            Items.Updated += Section_Updated;

            _selectedIndex = -1;
            _selectedSectionIndex = -1;
            _sectionIndex = -1;
            // Colors are assigned to the backing fields, bypassing the setters, because there are
            // no items yet to recolor. The ShouldSerialize and Reset methods treat these same
            // values as the defaults.
            _selectedEditableBackColor = Constants.GarlaviaBlue;
            _selectedReadOnlyBackColor = Constants.GarlaviaGray2;
            _selectedTextColor = Constants.GarlaviaWhite;
            _textColor = Constants.GarlaviaBlack;
            // Fonts go through the setters; with Items still empty, the setters only store the
            // value.
            NameTextFont = ToutatisFont.Medium;
            ValueTextFont = ToutatisFont.MediumBold;
            TitleTextFont = ToutatisFont.Large;
        }

        /// <summary>
        /// Adds the <see cref="SectionItem" />s to the <see cref="EditProperty" /> stackpanel.
        /// </summary>
        /// <param name="item"><see cref="SectionItem" /> to add.</param>
        private void AddSection(SectionItem item) {
            // Besides setting colors, this subscribes the section's field collection, so later
            // field changes reach Field_Updated.
            ApplySettings(item);
            // Appends the header and then its fields, keeping the header-then-fields order.
            uiStackPanel.Children.Add(item.Section);
            foreach (FieldItem fieldItem in item.FieldItems) {
                ApplySettings(fieldItem);
                uiStackPanel.Children.Add(fieldItem.Field);
            }
        }

        /// <summary>
        /// Clears all fields.
        /// </summary>
        private void Clear() {
            uiStackPanel.Children.Clear();
        }

        /// <summary>
        /// Inserts the <see cref="SectionItem" />s to the <see cref="EditProperty" /> stackpanel.
        /// </summary>
        /// <param name="index">Index to insert at.</param>
        /// <param name="item"><see cref="SectionItem" /> to insert.</param>
        private void InsertSection(int index, SectionItem item) {
            // Finds the panel position of the new header: each earlier section takes its field
            // count plus one for its header. Example: inserting at 2 after sections of 2 and 0
            // fields gives 3 + 1 = 4.
            int uiIndex = 0;
            for (int i = 0; i < index; i++) {
                uiIndex += Items[i].FieldItems.Count + 1;
            }

            ApplySettings(item);
            uiStackPanel.Children.Insert(uiIndex, item.Section);
            // Fields go directly after the header, in order.
            uiIndex++;
            foreach (FieldItem fieldItem in item.FieldItems) {
                ApplySettings(fieldItem);
                uiStackPanel.Children.Insert(uiIndex++, fieldItem.Field);
            }
        }

        /// <summary>
        /// Removes the <see cref="SectionItem" />s to the <see cref="EditProperty" /> stackpanel.
        /// </summary>
        /// <param name="item"><see cref="SectionItem" /> to remove.</param>
        private void RemoveSection(SectionItem item) {
            int index = uiStackPanel.Children.IndexOf(item.Section);
            ClearFields(index);
            // The header is removed after the field elements that follow it.
            uiStackPanel.Children.Remove(item.Section);
        }

        /// <summary>
        /// Removes the <see cref="SectionItem" />s to the <see cref="EditProperty" /> stackpanel.
        /// </summary>
        /// <param name="secIndex">Index of the <see cref="SectionItem" /> to remove.</param>
        private void RemoveSectionAt(int secIndex) {
            // Sums the earlier sections to find this header's panel position.
            int index = 0;
            for (int i = 0; i < secIndex; i++) {
                index += Items[i].FieldItems.Count + 1;
            }

            // Fields are removed first, so the header still sits at index and is removed from
            // there.
            ClearFields(secIndex);
            uiStackPanel.Children.RemoveAt(index);
        }

        /// <summary>
        /// Updates the <see cref="SectionItem" />s to the <see cref="EditProperty" /> stackpanel.
        /// </summary>
        /// <param name="index">Index of the <see cref="SectionItem" /> to update.</param>
        /// <param name="item"><see cref="SectionItem" /> to update.</param>
        private void UpdateSection(int index, SectionItem item) {
            // The new section is inserted in front of the old one. The old one is pushed to index
            // + 1 and then removed, so the replacement ends up in the same position.
            InsertSection(index, item);
            RemoveSectionAt(index + 1);
        }

        /// <summary>
        /// Applys the section settings to the <see cref="EditProperty" />.
        /// </summary>
        /// <param name="item">Section to apply to.</param>
        private void ApplySettings(SectionItem item) {
            // Headers get only the text color and alignment; their title font comes from
            // TitleTextFont.
            item.Section.TextColor = TextColor;
            item.Section.HorizontalAlignment = HAlignment.Left;
            item.FieldItems.Updated += Field_Updated;
        }

        /// <summary>
        /// Adds the <see cref="FieldItem" />s to the <see cref="EditProperty" />.
        /// </summary>
        /// <param name="secIndex">Section index in which the field to add</param>
        /// <param name="item"><see cref="FieldItem" /> to add.</param>
        private void AddField(int secIndex, FieldItem item) {
            // Sums headers and fields of every section up to and including secIndex. This makes
            // index - 1 the slot after that section's last field when its count already includes
            // the new field. Example: with sections of 2 and 3 fields, adding to section 1 gives 3
            // + 4 = 7, so the field is inserted at 6.
            int index = 0;
            for (int i = 0; i <= secIndex; i++) {
                index += Items[i].FieldItems.Count + 1;
            }
            ApplySettings(item);
            uiStackPanel.Children.Insert(index - 1, item.Field);
        }

        /// <summary>
        /// Clears the fields for the new <see cref="SectionItem" /> For the <see cref="EditProperty" />.
        /// </summary>
        /// <param name="secIndex">Section Index to clear the fields from.</param>
        private void ClearFields(int secIndex) {
            // Starts just after the section's header and removes consecutive field elements until
            // the next header or the end of the panel. This section's own field count is therefore
            // not needed.
            int index = 0;
            for (var i = 0; i < secIndex; i++) {
                index += Items[i].FieldItems.Count + 1;
            }
            index += 1;

            while (index < uiStackPanel.Children.Count &&
                   uiStackPanel.Children[index] is EditPropertyField) {
                uiStackPanel.Children.RemoveAt(index);
            }
        }

        /// <summary>
        /// Inserts the <see cref="FieldItem" />s to the <see cref="EditProperty" />.
        /// </summary>
        /// <param name="secIndex">Section index in which the field to insert</param>
        /// <param name="fieldIndex">Field index to insert</param>
        /// <param name="item"><see cref="FieldItem" /> to insert.</param>
        private void InsertField(int secIndex, int fieldIndex, FieldItem item) {
            // Adds fieldIndex + 1 to the header position, because the header sits before field 0.
            // Example: a header at 3 with fieldIndex 1 gives 5.
            int index = 0;
            for (int i = 0; i < secIndex; i++) {
                index += Items[i].FieldItems.Count + 1;
            }
            ApplySettings(item);
            index += fieldIndex + 1;
            uiStackPanel.Children.Insert(index, item.Field);
        }

        /// <summary>
        /// Remove the <see cref="FieldItem" />s to the <see cref="EditProperty" />.
        /// </summary>
        /// <param name="secIndex">Section index in which the field to remove</param>
        /// <param name="item"><see cref="FieldItem" /> to remove.</param>
        private void RemoveField(int secIndex, FieldItem item) {
            // IndexOf gives -1 when the field is not in the panel, which fails the range check
            // below.
            int index = uiStackPanel.Children.IndexOf(item.Field);
            int sectionIndex = 0;
            for (int i = 0; i < secIndex; i++) {
                sectionIndex += Items[i].FieldItems.Count + 1;
            }
            // Removes the element only when it lies after this section's header and within its
            // field span, so a field shown under another section is left alone.
            if (sectionIndex < index &&
                index <= sectionIndex + Items[secIndex].FieldItems.Count + 1) {
                uiStackPanel.Children.Remove(item.Field);
            }
        }

        /// <summary>
        /// Removes the <see cref="FieldItem" />s to the <see cref="EditProperty" />.
        /// </summary>
        /// <param name="secIndex">Section index in which the field to remove</param>
        /// <param name="fieldIndex">Field index to remove at.</param>
        private void RemoveFieldAt(int secIndex, int fieldIndex) {
            int index = 0;
            for (int i = 0; i < secIndex; i++) {
                index += Items[i].FieldItems.Count + 1;
            }
            // The + 1 skips the section header.
            uiStackPanel.Children.RemoveAt(index + fieldIndex + 1);
        }

        /// <summary>
        /// Updates the <see cref="FieldItem" />s to the <see cref="EditProperty" />.
        /// </summary>
        /// <param name="secIndex">Section index in which the field to update</param>
        /// <param name="index">Index of the <see cref="FieldItem" /> to update.</param>
        /// <param name="item"><see cref="FieldItem" /> to update.</param>
        private void UpdateField(int secIndex, int index, FieldItem item) {
            // Inserting first pushes the old field to index + 1, where it is then removed.
            InsertField(secIndex, index, item);
            RemoveFieldAt(secIndex, index + 1);
        }

        /// <summary>
        /// Applies the <see cref="FieldItem" /> settings to the <see cref="EditProperty" />.
        /// </summary>
        /// <param name="item">Section to apply to.</param>
        private void ApplySettings(FieldItem item) {
            // The highlight color depends on whether the field is editable; FieldItem_Updated
            // recomputes it when the item changes.
            item.Field.SelectedBackColor = item.IsEditable ? SelectedEditableBackColor : SelectedReadOnlyBackColor;
            item.Field.TextColor = TextColor;
            item.Field.SelectedTextColor = SelectedTextColor;
            item.Field.HorizontalAlignment = HAlignment.Left;
            // With TabStop off, fields are not reached by tabbing; keyboard moves go through
            // SelectNextItem instead.
            item.Field.TabStop = false;
            // Clicks and item changes are routed back here, to update the selection and the
            // highlight color.
            item.Field.FieldClicked += Field_Clicked;
            item.Updated += FieldItem_Updated;
        }

        /// <summary>
        /// Updates the selected event.
        /// </summary>
        private void UpdateSelectedEvent() {
            // Raised only when at least one listener is attached.
            if (SelectedIndexChanged != null) {
                SelectedIndexChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Selects the next item.
        /// </summary>
        /// <param name="key">Key select information.</param>
        private void SelectNextItem(Keys key) {
            // Searches in up to two passes. The first pass runs from the current position toward
            // the end (Down, Right, PageDown) or toward the start (Up, Left, PageUp). If nothing
            // is found, didReset starts a second pass that wraps from the other end up to, but not
            // including, the current section. SelectedSectionIndex is set before SelectedIndex, so
            // the field is resolved in the right section. Other keys do nothing.
            bool didSelect = false;
            bool didReset = false;
            while (true) {
                int i, startNumRow, limitNumRow;
                bool isBackward;

                switch (key) {
                // Down tries the next field in the current section, otherwise the first field of a
                // later section. With nothing selected, SelectedIndex + 1 is 0, so the first field
                // of section 0 is tried first.
                case Keys.Down:
                    isBackward = false;
                    if (!didReset) {
                        i = SelectedSectionIndex < 0 ? 0 : SelectedSectionIndex;
                        limitNumRow = Items.Count;
                        startNumRow = SelectedIndex + 1;
                    }
                    else {
                        i = 0;
                        limitNumRow = SelectedSectionIndex;
                        startNumRow = 0;
                    }
                    break;
                case Keys.PageDown:
                // Right and PageDown jump to field 0 of the next section that has fields. The wrap
                // pass stops before the current section.
                case Keys.Right: {
                        isBackward = false;
                        startNumRow = 0;
                        if (!didReset) {
                            i = (SelectedSectionIndex < 0 ? 0 : SelectedSectionIndex) + 1;
                            limitNumRow = Items.Count;
                        }
                        else {
                            i = 0;
                            limitNumRow = SelectedSectionIndex;
                        }
                    }
                    break;
                // Up tries the previous field in the current section, otherwise the last field of
                // an earlier section. The wrap pass starts at the last field of the last section;
                // with nothing selected, this is where the selection lands.
                case Keys.Up:
                    isBackward = true;
                    if (!didReset) {
                        i = SelectedSectionIndex < 0 ? 0 : SelectedSectionIndex;
                        limitNumRow = -1;
                        startNumRow = SelectedIndex - 1;
                    }
                    else {
                        i = Items.Count - 1;
                        limitNumRow = SelectedSectionIndex;
                        startNumRow = Items[i].FieldItems.Count - 1;
                    }
                    break;
                case Keys.PageUp:
                // Left and PageUp take field 0 of the section before the current one. When there
                // is none, the wrap pass takes field 0 of the last section.
                case Keys.Left:
                    isBackward = true;
                    startNumRow = 0;
                    if (!didReset) {
                        i = (SelectedSectionIndex < 0 ? 0 : SelectedSectionIndex) - 1;
                        limitNumRow = -1;
                    }
                    else {
                        i = Items.Count - 1;
                        limitNumRow = SelectedSectionIndex;
                    }
                    break;
                default:
                    return;
                }

                if (isBackward) {
                    // Walking backward, every section after the first one visited is entered at
                    // its last field. A section with no fields is skipped.
                    for (int j = i; j > limitNumRow; j--) {
                        if (j != i) {
                            startNumRow = Items[j].FieldItems.Count - 1;
                        }
                        if (startNumRow > -1 && startNumRow < Items[j].FieldItems.Count) {
                            AdjustScrollBar(j, startNumRow);
                            SelectedSectionIndex = j;
                            SelectedIndex = startNumRow;
                            didSelect = true;
                            break;
                        }
                    }
                }
                else {
                    // Example: sections of 2, 0 and 1 fields, field 1 of section 0 selected, Down
                    // pressed. Start 2 fails in section 0, start 0 fails in the empty section 1,
                    // and section 2, field 0 is selected.
                    for (int j = i; j < limitNumRow; j++) {
                        if (startNumRow < Items[j].FieldItems.Count) {
                            AdjustScrollBar(j, startNumRow);
                            SelectedSectionIndex = j;
                            SelectedIndex = startNumRow;
                            didSelect = true;
                            break;
                        }
                        // Sections after the first one visited start at field 0.
                        startNumRow = 0;
                    }
                }

                if (didSelect) {
                    break;
                }
                // The second pass also found nothing, so the selection stays as it was. Example:
                // at the last field of the only section with fields, Down finds nothing in either
                // pass.
                if (didReset) {
                    return;
                }
                didReset = true;
            }
        }

        /// <summary>
        /// Updates the Color of the items.
        /// </summary>
        /// <param name="type">Color type.</param>
        private void UpdateColor(ColorType type) {
            // Only the property named by type is rewritten. Both back color kinds recompute the
            // editable or read-only choice for each field.
            foreach (SectionItem item in Items) {
                foreach (FieldItem fieldItem in item.FieldItems) {
                    switch (type) {
                    case ColorType.SelectedEditableBackColor:
                    case ColorType.SelectedReadOnlyBackColor:
                        fieldItem.Field.SelectedBackColor = fieldItem.IsEditable ? SelectedEditableBackColor : SelectedReadOnlyBackColor;
                        break;
                    case ColorType.SelectedTextColor:
                        fieldItem.Field.SelectedTextColor = SelectedTextColor;
                        break;
                    case ColorType.TextColor:
                        fieldItem.Field.TextColor = TextColor;
                        break;
                    }
                }
                // Section headers carry only the text color.
                if (type.Equals(ColorType.TextColor)) {
                    item.Section.TextColor = TextColor;
                }
            }
        }

        /// <summary>
        /// Updates all property indexes
        /// </summary>
        /// <param name="fieldItem">Selected Edit Field</param>
        private void UpdateIndex(EditPropertyField fieldItem) {
            // Finds the clicked field in Items and stores its position directly in the fields, so
            // unlike the SelectedIndex setter no SetFocus call is made. The event is raised only
            // when the position differs.
            bool done = false;

            foreach (SectionItem item in Items) {
                foreach (FieldItem mfieldItem in item.FieldItems) {
                    if (mfieldItem.Field.Equals(fieldItem)) {
                        int secIndex = Items.IndexOf(item);
                        int index = item.FieldItems.IndexOf(mfieldItem);
                        if (index != SelectedIndex ||
                            secIndex != SelectedSectionIndex) {
                            _selectedIndex = index;
                            _selectedSectionIndex = secIndex;
                            _sectionIndex = _selectedSectionIndex;
                            UpdateSelectedEvent();
                        }
                        done = true;
                        break;
                    }
                    if (done) {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adjusts the scroll bar.
        /// </summary>
        /// <param name="secIndex">Section Index where scrollbar refresh should occur.</param>
        /// <param name="fieldIndex">Field Index where scrollbar refresh should occur.</param>
        private void AdjustScrollBar(int secIndex, int fieldIndex) {
            // Acts only when moving to field 0. It finds the first field element in the whole
            // panel and scrolls to the top only if that is the target field, that is, when moving
            // to the first field of the list; otherwise the scroll position is left alone.
            if (secIndex > -1 && fieldIndex == 0) {
                foreach (Object child in uiStackPanel.Children) {
                    if (child is EditPropertyField) {
                        if (!Items[secIndex].FieldItems[fieldIndex].Field.Equals(child)) {
                            break;
                        }
                        uiScrollBar.Value = 0;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Check to see if Selected Editable BackColor is default.
        /// </summary>
        /// <returns>Bool.</returns>
        private bool ShouldSerializeSelectedEditableBackColor() {
            // ShouldSerializeX and ResetX follow the Windows Forms designer naming pattern for a
            // property X. The designer writes X only when ShouldSerialize returns true and uses
            // Reset to restore it. Each pair uses the same default as DefaultValues.
            return SelectedEditableBackColor != Constants.GarlaviaBlue;
        }

        /// <summary>
        /// Resets the Selected Editable BackColor to default.
        /// </summary>
        private void ResetSelectedEditableBackColor() {
            // Goes through the setter, so every current field is recolored.
            SelectedEditableBackColor = Constants.GarlaviaBlue;
        }

        /// <summary>
        /// Checks to see if selected read only back color is default.
        /// </summary>
        /// <returns>Bool.</returns>
        private bool ShouldSerializeSelectedReadOnlyBackColor() {
            return SelectedReadOnlyBackColor != Constants.GarlaviaGray2;
        }

        /// <summary>
        /// Resets the selected read only back color to default.
        /// </summary>
        private void ResetSelectedReadOnlyBackColor() {
            // Goes through the setter, so every current field is recolored.
            SelectedReadOnlyBackColor = Constants.GarlaviaGray2;
        }

        /// <summary>
        /// Checks to see if the text color is default.
        /// </summary>
        /// <returns>Bool.</returns>
        private bool ShouldSerializeTextColor() {
            return TextColor != Constants.GarlaviaBlack;
        }

        /// <summary>
        /// Resets the text color to default.
        /// </summary>
        private void ResetTextColor() {
            // Goes through the setter, so headers as well as fields get the color.
            TextColor = Constants.GarlaviaBlack;
        }

        /// <summary>
        /// Checks to see if the selected text color is default.
        /// </summary>
        /// <returns>Bool.</returns>
        private bool ShouldSerializeSelectedTextColor() {
            return SelectedTextColor != Constants.GarlaviaWhite;
        }

        /// <summary>
        /// Resets the selected text color to default.
        /// </summary>
        private void ResetSelectedTextColor() {
            // Goes through the setter, so every current field is recolored.
            SelectedTextColor = Constants.GarlaviaWhite;
        }

        /// <summary>
        /// Checks to see if the name text font is default.
        /// </summary>
        /// <returns>Bool.</returns>
        private bool ShouldSerializeNameTextFont() {
            return NameTextFont != ToutatisFont.Medium;
        }

        /// <summary>
        /// Resets the name text font to default.
        /// </summary>
        private void ResetNameTextFont() {
            // Setting through the property pushes the font to all current fields.
            NameTextFont = ToutatisFont.Medium;
        }

        /// <summary>
        /// Checks to see if the value text font is default.
        /// </summary>
        /// <returns>Bool.</returns>
        private bool ShouldSerializeValueTextFont() {
            return ValueTextFont != ToutatisFont.MediumBold;
        }

        /// <summary>
        /// Resets the value text font to default.
        /// </summary>
        private void ResetValueTextFont() {
            // Setting through the property pushes the font to all current fields.
            ValueTextFont = ToutatisFont.MediumBold;
        }

        /// <summary>
        /// Checks to see if the title text font is default.
        /// </summary>
        /// <returns>Bool.</returns>
        private bool ShouldSerializeTitleTextFont() {
            return TitleTextFont != ToutatisFont.Large;
        }

        /// <summary>
        /// Resets the title text font to default.
        /// </summary>
        private void ResetTitleTextFont() {
            // Setting through the property pushes the font to all current section headers.
            TitleTextFont = ToutatisFont.Large;
        }

        /// <summary>
        /// Event occurs when a field has been added, inserted, removed, updated or cleared.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e"><see cref="EventArgs" />.</param>
        private void Field_Updated(object sender, EventArgs e) {
            // Handles changes to any section's field collection, since ApplySettings subscribes
            // each one. EventArgs of any other type are ignored.
            ItemCollectionUpdatedEventArgs<FieldItem> args = e as ItemCollectionUpdatedEventArgs<FieldItem>;
            if (args != null) {
                CollectionUpdateType type = args.UpdateType;
                ItemsCollection<FieldItem> items = sender as ItemsCollection<FieldItem>;
                // Finds the owning section by comparing collections. First throws
                // InvalidOperationException if no section in Items owns the sender.
                int index = Items.IndexOf(Items.First(section => section.FieldItems.Equals(items)));
                switch (type) {
                case CollectionUpdateType.Add:
                    AddField(index, args.Item);
                    break;
                case CollectionUpdateType.Clear:
                    ClearFields(index);
                    break;
                case CollectionUpdateType.Insert:
                    InsertField(index, args.Index, args.Item);
                    break;
                case CollectionUpdateType.Remove:
                    RemoveField(index, args.Item);
                    break;
                case CollectionUpdateType.RemoveAt:
                    RemoveFieldAt(index, args.Index);
                    break;
                case CollectionUpdateType.Update:
                    UpdateField(index, args.Index, args.Item);
                    break;
                }

                // After every change, the selection is dropped if its field has left the panel.
                RefreshList();
            }
        }

        /// <summary>
        /// Event occurs when a section has been added, inserted, removed, updated or cleared.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e"><see cref="EventArgs" />.</param>
        private void Section_Updated(object sender, EventArgs e) {
            // Maps each change to Items onto the panel, then rechecks the selection.
            ItemCollectionUpdatedEventArgs<SectionItem> args = e as ItemCollectionUpdatedEventArgs<SectionItem>;
            if (args != null) {
                CollectionUpdateType type = args.UpdateType;
                switch (type) {
                case CollectionUpdateType.Add:
                    AddSection(args.Item);
                    break;
                case CollectionUpdateType.Clear:
                    Clear();
                    break;
                case CollectionUpdateType.Insert:
                    InsertSection(args.Index, args.Item);
                    break;
                case CollectionUpdateType.Remove:
                    RemoveSection(args.Item);
                    break;
                case CollectionUpdateType.RemoveAt:
                    RemoveSectionAt(args.Index);
                    break;
                case CollectionUpdateType.Update:
                    UpdateSection(args.Index, args.Item);
                    break;
                }

                RefreshList();
            }
        }

        /// <summary>
        /// Refresh list.
        /// </summary>
        private void RefreshList() {
            // An empty panel means no selection.
            if (uiStackPanel.Children.Count == 0) {
                _selectedIndex = -1;
                _selectedSectionIndex = -1;
                return;
            }

            // The selected field was removed, so the selection resets to none and SelectedItem
            // returns null.
            if (_selectedElement != null &&
                uiStackPanel.Children.IndexOf(_selectedElement) < 0) {
                _selectedIndex = -1;
                _selectedSectionIndex = -1;
                _sectionIndex = -1;
            }
        }

        /// <summary>
        /// Key down event handler.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e"><see cref="KeyEventArgs" />.</param>
        private void uiElementPanelControl_KeyDown(object sender, KeyEventArgs e) {
            // All keys go to SelectNextItem, which ignores everything except the arrows and
            // PageUp/PageDown.
            SelectNextItem(e.KeyCode);
        }

        /// <summary>
        /// Edit property clicked event handler.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e"><see cref="EventArgs" />.</param>
        private void Field_Clicked(object sender, EventArgs e) {
            EditPropertyField elementPropertyField = sender as EditPropertyField;
            // Stored before UpdateIndex, so RefreshList can later tell whether this field is still
            // shown.
            _selectedElement = elementPropertyField;
            UpdateIndex(elementPropertyField);
        }

        /// <summary>
        /// Event occurs when a Field has been updated.
        /// </summary>
        /// <param name="sender">Setting of FieldItem.</param>
        /// <param name="e"><see cref="EventArgs" />.</param>
        private void FieldItem_Updated(object sender, EventArgs e) {
            // Recomputes only the highlight color, choosing editable or read-only by the item's
            // current IsEditable.
            FieldItem fieldItem = sender as FieldItem;
            if (fieldItem != null) {
                fieldItem.Field.SelectedBackColor = fieldItem.IsEditable ? SelectedEditableBackColor : SelectedReadOnlyBackColor;
            }
        }
    }
}
