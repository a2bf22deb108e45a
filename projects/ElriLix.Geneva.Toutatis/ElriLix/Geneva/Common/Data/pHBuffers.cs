/*
 * Defines buffer types as sealed subclasses of pHBuffer. Each subclass only overrides getters that
 * return fixed values: the pHBufferType tag and four constant coefficients named A, B, C and D.
 * Nothing is stored in fields, so every instance of a class reports identical values, and
 * instances carry no state that could differ.
 */
namespace ElriLix.Geneva.Common.Data
{
    #region using directives


    #endregion

    #region IUPACBufferPH1

    /// <summary>
    /// Describes an IUPAC buffer solution at pH 1, Valid from 0 °C to 60 °C
    /// </summary>
    public sealed class IUPACBufferPH1 : pHBuffer
    {
        #region Props

        /// <summary>
        /// Gets type of this <see cref="pHBuffer">buffer</see>
        /// </summary>
        public override pHBufferType BufferType
        {
            get
            {
                // This tag is the only member that tells the buffer classes apart by type. The
                // other getters carry only numbers.
                return pHBufferType.IUPAC1;
            }
        }

        /// <summary>
        /// Fixed constant. The explicit plus and minus signs in these getters have no effect on the
        /// value.
        /// </summary>
        public override double A
        {
            get
            {
                return -362.76;
            }
        }

        public override double B
        {
            get
            {
                return +6.1765;
            }
        }

        public override double C
        {
            get
            {
                return -0.01871;
            }
        }

        /// <summary>
        /// The smallest coefficient of this buffer, kept with full digits. Rounding it would change
        /// whatever pHBuffer computes from it.
        /// </summary>
        public override double D
        {
            get
            {
                return +0.000025847;
            }
        }

        #endregion
    }

    #endregion

    #region IUPACBufferPH4

    /// <summary>
    /// Describes an IUPAC buffer solution at pH 4
    /// </summary>
    public sealed class IUPACBufferPH4 : pHBuffer
    {
        #region Props

        public override pHBufferType BufferType
        {
            get
            {
                // Maps this class to IUPAC4. Adding a buffer needs a matching enum member and a
                // subclass that returns it.
                return pHBufferType.IUPAC4;
            }
        }

        public override double A
        {
            get
            {
                // This buffer returns zero for A, unlike the others in this file, so that term
                // adds nothing for it.
                return 0;
            }
        }

        public override double B
        {
            get
            {
                return +6.6146;
            }
        }

        public override double C
        {
            get
            {
                return -0.018509;
            }
        }

        public override double D
        {
            get
            {
                // Positive D, as for IUPACBufferPH1, while IUPACBufferPH6 returns a negative D.
                return 0.000032721;
            }
        }

        #endregion
    }

    #endregion

    #region IUPACBufferPH6

    /// <summary>
    /// Describes an IUPAC buffer solution at pH 6
    /// </summary>
    public sealed class IUPACBufferPH6 : pHBuffer
    {
        #region Props

        /// <summary>
        /// Gets type of this <see cref="pHBuffer">buffer</see>
        /// </summary>
        public override pHBufferType BufferType
        {
            get
            {
                // Maps this class to IUPAC6.
                return pHBufferType.IUPAC6;
            }
        }

        public override double A
        {
            get
            {
                // The largest magnitude A in this file, paired with a negative B.
                return +3459.39;
            }
        }

        public override double B
        {
            get
            {
                return -21.057;
            }
        }

        public override double C
        {
            get
            {
                return +0.073301;
            }
        }

        public override double D
        {
            get
            {
                return -0.000062266;
            }
        }

        #endregion
    }

    #endregion

    #region IUPACBufferPH7

    /// <summary>
    /// Describes an IUPAC buffer solution at pH 7
    /// </summary>
    public sealed class IUPACBufferPH7 : pHBuffer
    {
        #region Props

        public override pHBufferType BufferType
        {
            get
            {
                // Maps this class to IUPAC7.
                return pHBufferType.IUPAC7;
            }
        }

        public override double A
        {
            get
            {
                // Positive A, as for IUPACBufferPH6, but with a smaller B and C.
                return 1722.78;
            }
        }

        public override double B
        {
            get
            {
                return -3.6787;
            }
        }

        public override double C
        {
            get
            {
                return +0.016436;
            }
        }

        public override double D
        {
            get
            {
                // This buffer returns zero for D, so among these classes it alone drops that term.
                return 0;
            }
        }

        #endregion
    }

    #endregion
}
