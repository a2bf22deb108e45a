/*
 * A series that reads one column of the owning chart's bound list, one value per row, so index i
 * is the cell in row i. The column is chosen by ColumnIndex when it is zero or more and by
 * ColumnName otherwise, and setting a name resets the index to -1 so the name takes over. Values
 * come from a property descriptor applied to the row object supplied by Parent. The base
 * placeholders are used when the series is unbound or its column or row is missing.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Renvaren.Controls.CompactChart
{
    /// <summary>
    /// Represents values located in a column of a data source.
    /// </summary>
    public class SeriesByColumn : Series
    {
        private string _columnName = "";
        /// <summary>
        /// -1 means the column is chosen by name.
        /// </summary>
        private int _columnIndex = -1;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SeriesByColumn()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="color">Series color.</param>
        /// <param name="name">Series name.</param>
        /// <param name="columnName">Column name.</param>
        public SeriesByColumn(Color color, string name, string columnName)
            : base(color, name)
        {
            ColumnName = columnName;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="color">Series color.</param>
        /// <param name="name">Series name.</param>
        /// <param name="columnIndex">Column index.</param>
        public SeriesByColumn(Color color, string name, int columnIndex)
            : base(color, name)
        {
            ColumnIndex = columnIndex;
        }

        /// <summary>
        /// Gets or sets a column name.
        /// </summary>
        public string ColumnName
        {
            get
            {
                return _columnName;
            }
            set
            {
                if (value == null)
                {
                    value = "";
                }
                if (_columnName != value)
                {
                    _columnName = value;
                    // Without this reset, an index set earlier would keep overriding the new name.
                    _columnIndex = -1;
                    OnChanged(EventArgs.Empty);
                }
            }
        }

        private bool ShouldSerializeColumnName()
        {
            return _columnName.Length > 0;
        }

        /// <summary>
        /// Gets or sets a column index.
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return _columnIndex;
            }
            set
            {
                // The stored name is left in place: the index wins while it is zero or more, and
                // setting -1 returns to the name.
                if (_columnIndex != value)
                {
                    _columnIndex = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Designer hook, so name and index are each serialized only when set.
        /// </summary>
        private bool ShouldSerializeColumnIndex()
        {
            return _columnIndex >= 0;
        }

        /// <summary>
        /// Gets the total count of values in series.
        /// </summary>
        public override int Count
        {
            get
            {
                if (Parent != null)
                {
                    // Follows the number of rows in the bound data, not anything stored in the
                    // series.
                    return Parent.DataCount;
                }
                return base.Count;
            }
        }

        /// <summary>
        /// Gets the value at specified index.
        /// </summary>
        /// <exception cref="InvalidOperationException">Is not bound to datasource.</exception>
        public override object this[int index]
        {
            get
            {
                if (Parent == null)
                    return base[index];
                PropertyDescriptor descriptor;
                if (_columnIndex >= 0)
                {
                    descriptor = Parent.GetDescriptor(_columnIndex);
                }
                else
                {
                    descriptor = Parent.GetDescriptor(_columnName);
                }
                // A column that cannot be resolved yields placeholders, index + 1.
                if (descriptor == null)
                    return base[index];
                // The index is passed on unchanged, with no clamping of negative values.
                object item = Parent.GetListItem(index);
                if (item == null)
                    return base[index];
                return descriptor.GetValue(item);
            }
            set
            {
                // Data must be changed in the bound source; a write through the series always
                // throws.
                throw new InvalidOperationException("Cannot change bound datasource");
            }
        }
    }
}
