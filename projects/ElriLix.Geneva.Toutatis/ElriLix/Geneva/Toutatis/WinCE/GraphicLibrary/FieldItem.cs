/*
 * Wraps an EditPropertyField, passing Name, Value and Unit straight through to it, while keeping
 * the editable flag locally and raising Updated when that flag changes.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// Represents a single field or option item in a section.
    /// </summary>
    public class FieldItem
    {
        bool _isEditable;

        public FieldItem()
        {
            Field = new EditPropertyField();
        }
        /// <summary>
        /// Hands both widths to the field unchanged.
        /// </summary>
        public FieldItem(int widthName, int widthValue)
        {
            Field = new EditPropertyField(widthName, widthValue);
        }

        internal event EventHandler Updated;
        internal EditPropertyField Field { get; private set; }
        public string Name { get { return Field.Name; } set { Field.Name = value; } }
        public string Value { get { return Field.Value; } set { Field.Value = value; } }
        public string Unit { get { return Field.Unit; } set { Field.Unit = value; } }
        public bool IsEditable
        {
            get { return _isEditable; }
            set
            {
                // Only a real change raises Updated, so setting the same value twice fires
                // nothing.
                if (value != _isEditable)
                {
                    _isEditable = value;
                    if (Updated != null)
                    {
                        // Handlers receive null instead of an EventArgs instance.
                        Updated(this, null);
                    }
                }
            }
        }
    }
}
