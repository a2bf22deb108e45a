/*
 * Identifies which calibration buffer a measured potential comes from. Each subclass fills Buffers
 * in its constructor with a fixed set. RecognizeBuffer compensates the potential for temperature
 * once, then asks each buffer in list order whether it accepts the value. It returns the first
 * buffer that does, or null when none does. List order decides the result whenever two buffers
 * would both accept a value.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public abstract class pHBufferRecognition
    {
        protected pHBufferRecognition()
        {
            Buffers = new List<pHBuffer>();
        }

        public pHBuffer RecognizeBuffer(Voltage potential, Celsius sampleTemperature, IMagnitudeConverter converter)
        {
            // Null or infinite potentials return null before the converter is called. NaN is not
            // caught here and goes on to the converter.
            if (potential == null || double.IsInfinity(potential.Value))
            {
                return null;
            }

            // Compensated once and reused for every buffer, which also receives the sample
            // temperature.
            double compensatedPotential = converter.CalculateCompensatedMeasurement(potential.Value, sampleTemperature);

            foreach (pHBuffer buffer in Buffers)
            {
                pHAcceptationResult pHacceptanceResult = buffer.IspHAcceptable(compensatedPotential, sampleTemperature);

                if (pHacceptanceResult.IspHAcceptable)
                {
                    return buffer;
                }
            }

            return null;
        }

        /// <summary>
        /// The setter is private; subclass constructors add buffers through the getter.
        /// </summary>
        internal List<pHBuffer> Buffers { get; private set; }

        /// <summary>
        /// A lazy iterator that reads Buffers again on each enumeration, in the same order that
        /// recognition uses.
        /// </summary>
        public IEnumerable<string> BuffersNames
        {
            get
            {
                foreach (var buffer in Buffers)
                {
                    yield return buffer.BufferType.GetDescription();
                }
            }
        }
    }

    public sealed class IUPACSevenTenBufferRecognition : pHBufferRecognition
    {
        /// <summary>
        /// The four IUPAC recognizers differ only in their middle buffers (7 or 6, and 10 or 9).
        /// </summary>
        public IUPACSevenTenBufferRecognition(double lowLimit)
            : base()
        {
            // pH 1 is included only below 2.0: a limit of 1.5 gives five buffers, and a limit of
            // 2.0 gives four.
            if (lowLimit < 2.0)
            {
                Buffers.Add(new IUPACBufferPH1());
            }

            Buffers.Add(new IUPACBufferPH4());
            Buffers.Add(new IUPACBufferPH7());
            Buffers.Add(new IUPACBufferPH10());
            Buffers.Add(new IUPACBufferPH12());
        }
    }

    public sealed class IUPACSevenNineBufferRecognition : pHBufferRecognition
    {
        public IUPACSevenNineBufferRecognition(double lowLimit)
            : base()
        {
            if (lowLimit < 2.0)
            {
                Buffers.Add(new IUPACBufferPH1());
            }

            Buffers.Add(new IUPACBufferPH4());
            Buffers.Add(new IUPACBufferPH7());
            Buffers.Add(new IUPACBufferPH9());
            Buffers.Add(new IUPACBufferPH12());
        }
    }

    public sealed class IUPACSixTenBufferRecognition : pHBufferRecognition
    {
        public IUPACSixTenBufferRecognition(double lowLimit)
            : base()
        {
            if (lowLimit < 2.0)
            {
                Buffers.Add(new IUPACBufferPH1());
            }

            Buffers.Add(new IUPACBufferPH4());
            Buffers.Add(new IUPACBufferPH6());
            Buffers.Add(new IUPACBufferPH10());
            Buffers.Add(new IUPACBufferPH12());
        }
    }

    public sealed class IUPACSixNineBufferRecognition : pHBufferRecognition
    {
        public IUPACSixNineBufferRecognition(double lowLimit)
            : base()
        {
            if (lowLimit < 2.0)
            {
                Buffers.Add(new IUPACBufferPH1());
            }

            Buffers.Add(new IUPACBufferPH4());
            Buffers.Add(new IUPACBufferPH6());
            Buffers.Add(new IUPACBufferPH9());
            Buffers.Add(new IUPACBufferPH12());
        }
    }

    public sealed class DinBufferRecognition : pHBufferRecognition
    {
        /// <summary>
        /// A fixed set that does not depend on any pH limit.
        /// </summary>
        public DinBufferRecognition()
        {
            Buffers.Add(new DinPH1());
            Buffers.Add(new DinPH4());
            Buffers.Add(new DinPH9());
        }
    }

    public sealed class ColorCodedBufferRecognition : pHBufferRecognition
    {
        public ColorCodedBufferRecognition()
        {
            Buffers.Add(new ColorCodedPH4());
            Buffers.Add(new ColorCodedPH7());
            Buffers.Add(new ColorCodedPH10());
        }
    }
}
