/*
 * Picks the buffer recognizer that matches a buffer set. The low pH limit is passed only to the
 * IUPAC recognizers, which use it to decide whether to include the pH 1 buffer. The Colored and
 * DIN sets ignore it.
 */
using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
     public static class pHBufferExtensions
    {
        public static pHBufferRecognition GetBufferRecognizer(this pHBufferSet bufferSet, double pHLimitLow)
        {
            switch (bufferSet)
            {
                case pHBufferSet.Colored:
                    return new ColorCodedBufferRecognition();
                
                case pHBufferSet.DIN:
                    return new DinBufferRecognition();

                case pHBufferSet.IUPACSixTen:
                    return new IUPACSixTenBufferRecognition(pHLimitLow);

                case pHBufferSet.IUPACSixNine:
                    return new IUPACSixNineBufferRecognition(pHLimitLow);

                case pHBufferSet.IUPACSevenNine:
                    return new IUPACSevenNineBufferRecognition(pHLimitLow);

                case pHBufferSet.IUPACSevenTen:
                    return new IUPACSevenTenBufferRecognition(pHLimitLow);
            }

            // Reached for any enum value without a case, including values cast from numbers
            // outside the enum.
            throw new ArgumentOutOfRangeException("bufferSet", "Buffer set has no corresponding buffer recognizer!");
        }
    }
    
}
