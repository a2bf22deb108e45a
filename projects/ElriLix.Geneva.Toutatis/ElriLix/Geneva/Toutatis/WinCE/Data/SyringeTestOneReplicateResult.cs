/*
 * Records one dispense of a syringe check: the requested and dispensed volumes, the probe
 * temperature and the time. When both volumes are given, it also works out the systematic error
 * from them.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    using System;

    using ElriLix.Geneva.Common.Data;

    public class SyringeTestOneReplicateResult
    {
        public double SystematicErrorInuL;

        public double SystematicErrorInPer;

        public double RandomErrorInuL;

        public double RandomErrorInPer;

        public SyringeVolume TargetVolume;

        public SyringeVolume DispensedVolume;

        public string ProbeTemperature;

        public DateTime CurrentDateTime;



        /// <summary>
        /// Creates an empty result (XML serialization, e.g. the results sent to the PC).
        /// </summary>
        public SyringeTestOneReplicateResult()
        {
        }

        /// <summary>
        /// CurrentDateTime is the local time at construction. The random error fields are not set
        /// here and stay 0.
        /// </summary>
        public SyringeTestOneReplicateResult(SyringeVolume targetVolume, SyringeVolume dispensedVolume, string probeTemperature)
        {
            this.TargetVolume = targetVolume;
            this.DispensedVolume = dispensedVolume;
            ProbeTemperature = probeTemperature;
            CurrentDateTime = DateTime.Now;

            if (TargetVolume != null && DispensedVolume != null)
            {
                // The factor 1000 turns the mL difference into microlitres. For example, a target
                // of 1.000 and a dispensed volume of 1.002 give 2.
                SystematicErrorInuL = (DispensedVolume.Value - TargetVolume.Value) * 1000; //[uL]
                // Divides by one percent of the capacity in microlitres. With a 10 mL capacity the
                // divisor is 100, so 2 µL becomes 0.02 percent.
                SystematicErrorInPer = this.SystematicErrorInuL / ((DispensedVolume.MaxSyringeVolume * 1000) / 100);
            }
        }
    }
}
