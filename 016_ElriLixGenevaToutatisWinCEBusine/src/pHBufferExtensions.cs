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
                case pHBufferSet.ColorCoded:
                    return new ColorCodedBufferRecognition();
                
                case pHBufferSet.DIN19266:
                    return new DinBufferRecognition();

                case pHBufferSet.IUPAC_pH_1_6_10:
                    return new IUPACSixTenBufferRecognition(pHLimitLow);

                case pHBufferSet.IUPAC_pH_1_6_9:
                    return new IUPACSixNineBufferRecognition(pHLimitLow);

                case pHBufferSet.IUPAC_pH_1_7_9:
                    return new IUPACSevenNineBufferRecognition(pHLimitLow);

                case pHBufferSet.IUPAC_pH_1_7_10:
                    return new IUPACSevenTenBufferRecognition(pHLimitLow);
            }

            throw new ArgumentOutOfRangeException("bufferSet", "Buffer set has no corresponding buffer recognizer!");
        }
    }
    
}
