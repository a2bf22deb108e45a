/*
 * A series that reads one row of the owning chart's bound list across its columns, so each column
 * gives one value. It reaches the data only through Parent: GetDescriptor finds the column,
 * GetListItem finds the row object, and the descriptor reads the cell. An unbound series, or a
 * column or row that cannot be found, falls back to the base placeholder values, and writes always
 * throw.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Renvaren.Controls.CompactChart
{
    /// <summary>
    /// Represents values located in a row of a data source.
    /// </summary>
    public class SeriesByRow : Series
    {
        private int _rowIndex;
        private string[] _columnNames;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SeriesByRow()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="color">Series color.</param>
        /// <param name="name">Series name.</param>
        /// <param name="rowIndex">Row index.</param>
        public SeriesByRow(Color color, string name, int rowIndex)
            : base(color, name)
        {
            RowIndex = rowIndex;
        }

        /// <summary>
        /// Gets or sets a row index.
        /// </summary>
        public int RowIndex
        {
            get
            {
                return _rowIndex;
            }
            set
            {
                // Negative rows throw, while a row past the end is not checked here and reads as
                // placeholders whenever GetListItem returns null.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", "Must be positive or zero.");
                }
                if (_rowIndex != value)
                {
                    _rowIndex = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets a column names.
        /// </summary>
        public string[] ColumnNames
        {
            get
            {
                return _columnNames;
            }
            set
            {
                // Replacing the column list raises no Changed event, unlike RowIndex.
                _columnNames = value;
            }
        }

        /// <summary>
        /// Gets the total count of values in series.
        /// </summary>
        public override int Count
        {
            get
            {
                // Count comes from the explicit column names first, then from all columns of the
                // bound source, then from the base count of 256.
                if (_columnNames != null)
                {
                    return _columnNames.Length;
                }
                if (Parent != null)
                {
                    return Parent.ColumnCount;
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
                // A negative index reads the first column.
                if (index < 0) index = 0;
                PropertyDescriptor descriptor;
                if (_columnNames != null)
                {
                    // With ColumnNames set, index picks a name from that array, so an index past
                    // its end throws from the array access.
                    descriptor = Parent.GetDescriptor(_columnNames[index]);
                }
                else
                {
                    // Otherwise index is the column's position in the source.
                    descriptor = Parent.GetDescriptor(index);
                }
                if (descriptor == null)
                    return base[index];
                object item = Parent.GetListItem(_rowIndex);
                if (item == null)
                    return base[index];
                return descriptor.GetValue(item);
            }
            set
            {
                // Bound data is read-only through the series.
                throw new InvalidOperationException("Cannot change bound datasource");
            }
        }
    }
}
