using System;
using System.Collections.Generic;
using System.Globalization;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data
{
    public class pHCalibrationParameters : ElectrodeCalibrationParameters
    {
        #region Constructors

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the stirring delay, in seconds (depends on electrode type used).
        /// </summary>
        /// <value>The stirring delay.</value>
        public int StirringDelay { get; set; }

        // this range can accomodate analytical AND process electrodes

        public Range SlopeLimit { get; set; }
        public Range OffsetLimit { get; set; }

        /// <summary>
        /// Gets or sets the buffer set.
        /// </summary>
        /// <value>The buffer set.</value>
        public pHBufferSet BufferSet { get; set; }

        /// <summary>
        /// Gets or sets the type of the calibration.
        /// </summary>
        /// <value>The type of the calibration.</value>
        public pHCalibrationType CalibrationType { get; set; }

        /// <summary>
        /// Gets or sets used buffer types when BufferSet.Fixed is selected.
        /// </summary>
        /// <value>The fixed buffers types.</value>
        public List<pHBufferType> FixedBufferTypes { get; set; }

        #endregion

        #region Methods

        #region Helpers

        public override bool Equals(Object obj)
        {
            pHCalibrationParameters other = obj as pHCalibrationParameters;
            if (other == null)
                return false;

            var result = base.Equals(obj);
            result &= EqualityHelper.AreEquals(StirringDelay, other.StirringDelay);
            result &= EqualityHelper.AreEquals(SlopeLimit, other.SlopeLimit);
            result &= EqualityHelper.AreEquals(OffsetLimit, other.OffsetLimit);
            result &= EqualityHelper.AreEquals(BufferSet, other.BufferSet);
            result &= EqualityHelper.AreEquals(CalibrationType, other.CalibrationType);
            result &= EqualityHelper.AreEquals(FixedBufferTypes, other.FixedBufferTypes);
            return result;
        }
        public override int GetHashCode()
        {
            var code = base.GetHashCode();
            code = EqualityHelper.AddToHashCode(code, StirringDelay);
            code = EqualityHelper.AddToHashCode(code, SlopeLimit);
            code = EqualityHelper.AddToHashCode(code, OffsetLimit);
            code = EqualityHelper.AddToHashCode(code, BufferSet);
            code = EqualityHelper.AddToHashCode(code, CalibrationType);
            code = EqualityHelper.AddToHashCode(code, FixedBufferTypes);
            return code;
        }
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "pH cal. params: type={1}, buffers={0}, pts={0}..{1}, stab. variation={2}, stab. max time={3}, stir speed={4}",
                                 BufferSet, CalibrationType,
                                 StabilityCriteriaVariation, StabilityCriteriaMaxTime, StirrerSpeed);
        }

        #endregion

        #endregion
    }
}
