/*
 * A series backed by its own array of doubles, used either as a plain array set through Values or
 * as a fixed-size ring buffer fed by AddNext. _first marks the oldest stored value, _count the
 * number of filled slots and _capacity the buffer size. Logical index i is stored at (_first + i)
 * % _capacity, and once the buffer is full each new value overwrites the oldest.
 */
using System;
using System.Drawing;

namespace Renvaren.Controls.CompactChart
{
    /// <summary>
    /// Represents a collection of values to be given to a chart for visualization.
    /// </summary>
    public class SeriesByData : Series
    {
        int _count, _first, _capacity;
        double[] _values = new double[0];

        /// <summary>
        /// Constructor.
        /// </summary>
        public SeriesByData()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="color">Series color.</param>
        /// <param name="name">Series name.</param>
        /// <param name="values">Values in series.</param>
        public SeriesByData(Color color, string name, double[] values)
            : base(color, name)
        {
            // Goes through the property, so the whole array counts as filled.
            Values = values;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="color">Series color.</param>
        /// <param name="name">Series name.</param>
        /// <param name="capacity">Number of values the series can hold.</param>
        public SeriesByData(Color color, string name, int capacity)
            : base(color, name)
        {
            _count = 0;
            _first = 0;
            _capacity = capacity;
            _values = new double[capacity];
        }

        /// <summary>
        /// Gets or sets values of series.
        /// </summary>
        public double[] Values
        {
            get
            {
                return _values;
            }
            set
            {
                // The caller's array is kept, not copied, so later writes to it show through; a
                // null array throws at value.Length.
                _values = value;
                _count = value.Length;
                _capacity = value.Length;
                _first = 0;
                OnChanged(EventArgs.Empty);
            }
        }

        public int Capacity
        {
            get
            {
                return _capacity;
            }
            set
            {
                // Values are copied in logical order so the new buffer starts at slot 0, and
                // shrinking keeps the oldest: a full buffer a, b, c, d cut to 2 keeps a and b. No
                // Changed event is raised.
                int oldCapacity = _values.Length;
                double[] newArray = new double[value];
                if (_count > value)
                    _count = value;

                for (int i = 0; i < _count; i++)
                    newArray[i] = _values[(_first + i) % oldCapacity];
                
                _values = newArray;
                _first = 0;                
                _capacity = value;
            }

        }
        /// <summary>
        /// Gets the total count of values in series.
        /// </summary>
        public override int Count
        {
            get
            {
                // Reports the array length, so in a partly filled buffer the indices from the
                // filled count upward read through the base indexer.
                return _values.Length;
            }
        }

        public void AddNext(double value)
        {
            if (_count < _capacity)
            {
                // With capacity 3, adding 1, 2 and 3 fills the buffer with _first at 0. Adding 4
                // then overwrites slot 0 and moves _first to 1, so indices 0 to 2 read 2, 3 and 4.
                _values[(_first + _count) % _capacity] = value;
                _count++;
            }
            else // we have to rotate values
            {
                _values[_first] = value;
                _first = (int)((_first + 1) % _capacity);
            }
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Gets or sets value at specified index.
        /// </summary>
        /// <exception cref="FormatException">Values must be convertible to double.</exception>
        /// <devdoc>
        /// Values must be numeric and convertible to double.
        /// </devdoc>
        public override object this[int index]
        {
            get
            {
                // A negative index reads the oldest value.
                if (index < 0) index = 0;
                // Positions not yet filled return the base placeholder index + 1.
                if (index >= _count)
                    return base[(int)index];

                return _values[(_first + index) % _capacity];
            }
            set
            {
                // Writes use the same ring offset as reads and leave the filled count unchanged;
                // Changed fires only when the stored value differs.
                double doubleValue = Convert.ToDouble(value);
                int i = (int)((_first + index) % _capacity);
                if (_values[i] != doubleValue)
                {
                    _values[i] = doubleValue;
                    OnChanged(EventArgs.Empty);
                }
            }
        }
    }
}
