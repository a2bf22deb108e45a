/*
 * Holds raw balance readings as a replaceable string array.
 */
using System;

namespace Embedded_FinalTest
{
    class BalanceData
    {
        String[] _RawData;

        public String[] BalanceRawData
        {
            get { return _RawData; }
            set { _RawData=value; }
        }

        /// <summary>
        /// Read-only; throws if no array is set or the index is out of range.
        /// </summary>
        public String this[int index]
        {
            get { return _RawData[index]; }
        }


    }
}
