/*
 * Base type for every data series. It holds the display settings (display type, colours, name,
 * format, selection) and raises Changed when one of them changes, which the owning
 * SeriesCollection turns into chart invalidation. Values are read through the virtual indexer and
 * Count, whose base versions give index + 1 for 256 positions, so an unbound series still has
 * values to show. CacheValues copies a range of values into an array and records its minimum and
 * maximum for axis scaling. A colour left unset falls back to a shared 48-entry palette chosen by
 * VisibleIndex.
 */
using System;
using System.Drawing;

namespace Renvaren.Controls.CompactChart
{
    /// <summary>
    /// Base class representing an ordered dataset for a <see cref="Chart"/>.
    /// </summary>
    public class Series
    {
        /// <summary>
        /// Number of placeholder values the base Count reports.
        /// </summary>
        private const int MaxCount = 256;

        /// <summary>
        /// 48 colours, built once in the static constructor.
        /// </summary>
        private static Color[] DefaultColors;

        protected internal CompactChart Parent;
        /// <summary>
        /// Position among the visible series, used to pick default colours; at -1 an unset colour
        /// stays Color.Empty.
        /// </summary>
        internal int VisibleIndex = -1;

        private Color _color = Color.Empty;
        private Color _selectedColor = Color.Empty;
        private SeriesDisplay _displayType;
        private int _selectedIndex = -1;
        private string _name = "";
        private string _formatString = null;

        /// <summary>
        /// Source index that cached element 0 was read from.
        /// </summary>
        private int _cacheIndex;
        private double[] _cachedData;
        /// <summary>
        /// Both stay 0 until CacheValues runs on a non-empty range.
        /// </summary>
        private double _cacheMinimum = 0;
        private double _cacheMaximum = 0;

        static Series()
        {
            // Eight groups of six colours: each group computes three component values from the low
            // bits of i and places them into red, green and blue in six arrangements.
            DefaultColors = new Color[8 * 6];
            for (int i = 0; i < 8; i++)
            {
                int iR = ((i & 2) == 2 ? 0xC0 : 0x100);
                int iG = ((i & 4) == 4 ? 0xC0 : 0x100);
                int iDiv2 = ((i & 1) == 1 ? (iG >> 1) : 0x00);
                int s1 = iR * (0x100 - iG) >> 8;
                int s2 = iR * (0x100 - iDiv2) >> 8;
                int s3 = iR * (0x100 - iG + iDiv2) >> 8;
                // A product can reach 0x100, which Color.FromArgb rejects, so it is clamped to
                // 255. For i = 0, s1 and s3 are 0 while iR and s2 become 255, so the first six
                // colours use only 0 and 255.
                if (iR == 0x100) iR = 255;
                if (s1 == 0x100) s1 = 255;
                if (s2 == 0x100) s2 = 255;
                if (s3 == 0x100) s3 = 255;
                DefaultColors[6 * i + 0] = Color.FromArgb(iR, s3, s1);
                DefaultColors[6 * i + 1] = Color.FromArgb(s2, iR, s1);
                DefaultColors[6 * i + 2] = Color.FromArgb(s3, s1, iR);
                DefaultColors[6 * i + 3] = Color.FromArgb(s1, iR, s3);
                DefaultColors[6 * i + 4] = Color.FromArgb(iR, s1, s2);
                DefaultColors[6 * i + 5] = Color.FromArgb(s1, s2, iR);
            } //end for
        }

        internal static int GetDefaultColorLength()
        {
            return DefaultColors.Length;
        }

        internal static Color GetColor(int index)
        {
            // Wraps around, so index 50 gives the same colour as index 2.
            return DefaultColors[index % DefaultColors.Length];
        }

        private static Series __DefaultSeries;
        //default series is used for designtime
        public static Series Default
        {
            get
            {
                // Created lazily on first access, and its indexer yields index + 1.
                if (__DefaultSeries == null)
                {
                    __DefaultSeries = new Series();
                }
                return __DefaultSeries;
            }
        }


        protected internal Series()
        {
        }
        protected Series(Color color, string name)
        {
            _color = color;
            // Set through the property so that null becomes an empty string; the Changed it raises
            // reaches no handler, because none can be attached yet.
            Name = name;
        }

        protected Series(Color color, Color selectedColor, string name)
        {
            _color = color;
            _selectedColor = selectedColor;
            Name = name;
        }

        #region Properties

        /// <summary>
        /// Gets or sets how the series will displayed
        /// </summary>
        public SeriesDisplay DisplayType
        {
            get
            {
                return _displayType;
            }
            set
            {
                if (_displayType != value)
                {
                    _displayType = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Designer serialization hook that treats Primary as the default.
        /// </summary>
        private bool ShouldSerializeDisplayType()
        {
            return _displayType != SeriesDisplay.Primary;
        }

        /// <summary>
        /// Gets value indicating that the series uses Secondary axis for display.
        /// </summary>
        /// <devdoc>
        /// Internal use only
        /// </devdoc>
        public bool IsSecondary
        {
            get
            {
                return _displayType == SeriesDisplay.Secondary;
            }
        }

        /// <summary>
        /// Gets or sets the color of the series.
        /// </summary>
        public Color Color
        {
            get
            {
                // An explicit colour always wins; otherwise VisibleIndex 2, for example, gives
                // palette entry 2.
                if (_color == Color.Empty && VisibleIndex > -1)
                {
                    return GetColor(VisibleIndex);
                }
                return _color;
            }
            set
            {
                if (!_color.Equals(value))
                {
                    _color = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }

        private bool ShouldSerializeColor()
        {
            return _color != Color.Empty;
        }

        /// <summary>
        /// Gets or sets the highlight color of the series.
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                if (_selectedColor == Color.Empty && VisibleIndex > -1)
                {
                    // Takes the default highlight from the opposite end of the palette:
                    // VisibleIndex 0 gives entry 47, and VisibleIndex 50 gives 50 % 48 = 2, so
                    // entry 45.
                    return GetColor(DefaultColors.Length - (VisibleIndex % DefaultColors.Length) - 1);
                }
                return _selectedColor;
            }
            set
            {
                if (!_selectedColor.Equals(value))
                {
                    _selectedColor = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }

        private bool ShouldSerializeSelectedColor()
        {
            return _selectedColor != Color.Empty;
        }

        /// <summary>
        /// Gets or sets the selected index.
        /// If the selected index is set, the series values will highlighted.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">value is incorrect</exception>
        /// <devdoc> 
        /// If the selected index is negative, no series value will be highlighted.
        /// If the selected index is greater than or equal to Count, 
        /// the ArgumentOutOfRangeException exception will be thrown.
        /// </devdoc>
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                // Validation runs only on a change, so assigning the current value never throws.
                if (!_selectedIndex.Equals(value))
                {
                    // Valid values run from -1 (no highlight) to Count - 1, and because Count is
                    // virtual the upper limit depends on the series type.
                    if (value < -1 || value >= Count)
                    {
                        throw new ArgumentOutOfRangeException("Value must be between -1 and Count.");
                    }
                    _selectedIndex = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets name of the series.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (value == null)
                {
                    value = "";
                }
                // Changed fires only when the name really differs; the collection's name indexer
                // matches against this value.
                if (_name != value)
                {
                    _name = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }

        private bool ShouldSerializeName()
        {
            return _name.Length > 0;
        }

        /// <summary>
        /// Gets value indicating whether the series is displayed on the primary or secondary axis.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                // With any other DisplayType the series stays in the collection but is left out of
                // VisibleCount and of XYChart's axis loops.
                return _displayType == SeriesDisplay.Primary || _displayType == SeriesDisplay.Secondary;
            }
        }

        /// <summary>
        /// Gets or sets format string for value conversion.
        /// </summary>
        /// <value>
        /// Default value is null.
        /// </value>
        /// <exception cref="FormatException">Invalid format string</exception>
        /// <seealso cref="Enum.Format">Enum.Format</seealso>
        /// <devdoc>
        /// If default value is set to FormatString, the standard .NET formatting will be used.
        /// </devdoc>
        public string FormatString
        {
            get
            {
                if (_formatString != null)
                {
                    return _formatString;
                }
                else
                {
                    return "{0}";
                }
            }
            set
            {
                // "{0}" is stored as null, so it counts as the default: it is neither raised as a
                // change nor serialized.
                if ("{0}" == value)
                {
                    value = null;
                }
                if (value != _formatString)
                {
                    _formatString = value;
                    OnChanged(EventArgs.Empty);
                }
            }
        }

        private bool ShouldSerializeFormatString()
        {
            return _formatString != null;
        }

        #endregion

        #region Gets value

        /// <summary>
        /// Gets or sets value at specified index.
        /// </summary>
        public virtual object this[int index]
        {
            get
            {
                //used for designtime preview
                return index + 1;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets value at specified index.
        /// </summary>
        /// <param name="index">Index of value in series.</param>
        /// <returns>Value at specified index.</returns>
        public virtual double GetValue(int index)
        {
            object value = this[index];
            if (value == null || value == DBNull.Value)
                return double.NaN;
            return Convert.ToDouble(this[index]);
        }


        /// <summary>
        /// Returns text for specified index.
        /// </summary>
        /// <param name="index">Index of value in series.</param>
        /// <returns>Text for specified index.</returns>
        public virtual string GetText(int index)
        {
            // The raw indexer value is formatted, not the converted double, so the format applies
            // to whatever type the source returns.
            return string.Format(FormatString, this[index]);
        }

        /// <summary>
        /// Gets the total count of values in series.
        /// </summary>
        public virtual int Count
        {
            get
            {
                return MaxCount;
            }
        }
        #endregion


        #region Caching

        /// <summary>
        /// Caches values from source to array.
        /// </summary>
        /// <param name="from">Start index.</param>
        /// <param name="length">Number of values to cache.</param>
        /// <param name="positive">If true, converts all values to positive.</param>
        /// <devdoc>
        /// Internal use only.
        /// </devdoc>
        internal void CacheValues(int from, int length, bool positive)
        {
            // A zero or negative length leaves the previous cache, minimum and maximum as they
            // were.
            if (length <= 0) return;
            // The array is reused while the length stays the same.
            if (_cachedData == null || _cachedData.Length != length)
            {
                _cachedData = new double[length];
            }
            _cacheIndex = from;
            // Start values that any real number replaces. NaN fails both comparisons, so NaN
            // entries are stored but never change the range, and an all-NaN range leaves Minimum
            // at double.MaxValue and Maximum at double.MinValue.
            _cacheMinimum = double.MaxValue;
            _cacheMaximum = double.MinValue;
            for (int i = 0; i < length; i++)
            {
                double value = GetValue(from);
                // With positive set, the values 3, -5 and 2 are cached as 3, 5 and 2, giving
                // Minimum 2 and Maximum 5.
                if (positive && value < 0)
                {
                    value = -value;
                }
                _cachedData[i] = value;
                if (value < _cacheMinimum)
                {
                    _cacheMinimum = value;
                }
                if (value > _cacheMaximum)
                {
                    _cacheMaximum = value;
                }
                //next item
                from++;
            }
        }

        /// <summary>
        /// Gets cache value at specified index.
        /// </summary>
        /// <param name="index">Indes of cached item. Index is relative to array of cached values.</param>
        /// <returns>Cached value at specified index.</returns>
        /// <devdoc>
        /// Internal use only.
        /// </devdoc>
        internal double GetCachedValue(int index)
        {
            // Element i holds the value read from source index from + i of the last CacheValues
            // call.
            return _cachedData[index];
        }

        /// <summary>
        /// Gets minimum value from cache.
        /// </summary>
        /// <devdoc>
        /// Internal use only.
        /// </devdoc>
        internal double Minimum
        {
            get
            {
                return _cacheMinimum;
            }
        }

        /// <summary>
        /// Gets maximum value from cache.
        /// </summary>
        /// <devdoc>
        /// Internal use only.
        /// </devdoc>
        internal double Maximum
        {
            get
            {
                return _cacheMaximum;
            }
        }


        #endregion

        #region Events
        /// <summary>
        /// Single combined delegate behind the Changed event.
        /// </summary>
        private EventHandler Handler;

        /// <summary>
        /// Occurs when the series properties changes.
        /// </summary>
        /// <devdoc>
        /// Internal use only
        /// </devdoc>
        internal event EventHandler Changed
        {
            // Add and remove are synchronized on the instance, so subscriptions made at the same
            // time are not lost.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                Handler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                Handler -= value;
            }
        }

        protected void OnChanged(EventArgs e)
        {
            // Does nothing while no handler is attached, as for a series in no collection.
            if (Handler != null)
            {
                Handler(this, e);
            }
        }
        #endregion
    }
}
