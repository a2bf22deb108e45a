namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Linq;

    /// <summary>
    /// A class that computes the duration between successive ticks, following a certain rule.
    /// When all is right, it is as simple as |tick_n - tick_(n-1)|
    /// When all is wrong (dropped ticks, noisy ticks, ...) the result is not as simple.
    /// </summary>
    public class PeriodComputer
    {
        #region Attributes

        private readonly long[] _buffer;
        private int _counter;
        private bool _hasEnoughValues;
        private int _lastMean;

        #endregion Attributes


        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PeriodComputer" /> class.
        /// </summary>
        /// <param name="span">The size of the mean used to compute the result.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">If span is less than 3.</exception>
        public PeriodComputer(int span)
        {
            if (span < 3)
                throw new ArgumentOutOfRangeException("span", "Must ne superior to 2.");

            _buffer = new long[span];
            _counter = 0;
            _lastMean = 0;
            _hasEnoughValues = false;
        }
        #endregion Constructor

        /// <summary>
        /// Computes the duration between successive ticks.
        /// When all is right, it is as simple as |tick_n - tick_(n-1)|.
        /// When all is wrong (dropped ticks, noisy ticks, ...) the result is not as simple.
        /// </summary>
        /// <param name="tickCount">The number of milliseconds that has elapsed since the system was started.</param>
        /// <returns>An integer.</returns>
        public int ComputePeriod(int tickCount)
        {
            _buffer[_counter] = tickCount;
            int mean = 0;
            if (!_hasEnoughValues)
            {
                mean = (int)_buffer.Where(tick => tick != 0).Average();
                 
                if (_counter < 2)
                {
                    _lastMean = mean;
                }
                else
                {
                     _lastMean = (int)_buffer.Take(_counter - 1).Average();
                }
            }

            _counter++;
            if (_counter == _buffer.Length)
            {
                _counter = 0;
                _hasEnoughValues = true;
            }
 
            if (_hasEnoughValues)
            {
                long min = _buffer.Min();
                long max = _buffer.Max();
                mean = (int)((_buffer.Sum() - min - max) / (_buffer.Length - 2)); 
            }

            int delta = mean - _lastMean;

            _lastMean = mean;
            return delta;
        }
    }
}
