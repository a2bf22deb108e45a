/*
 * Gathers the replicates dispensed for one target volume and turns them into the figures a check
 * is judged by. AddVolumeReplicate appends each replicate to parallel lists of systematic errors,
 * dispensed volumes and probe temperatures. CalculateRandomErrorsAndAverageSystematicErrors then
 * sets the random error to the standard deviation of those errors, and the systematic error to
 * their absolute mean. DeepCopy gives a snapshot whose lists can be changed separately.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ElriLix.Geneva.Common.Data;

    public class SyringeTestVolumeResult : IDatabaseStorable
    {
        public double AverageSystematicErrorLimitInuL;

        public double AverageSystematicErrorLimitInPer;

        public List<SyringeTestOneReplicateResult> SyringeTestOneReplicateResults;

        public List<double> SystematicErrorLimitInuL;

        public List<double> SystematicErrorLimitInPer;

        public List<double> VolumeReplicates;

        public List<string> TemperatureReplicates;

        public SyringeTestVolumeResult()
        {
            AverageSystematicErrorLimitInuL = 0;
            AverageSystematicErrorLimitInPer = 0;
            AverageVolume = 0;
            SyringeTestOneReplicateResults = new List<SyringeTestOneReplicateResult>();
            SystematicErrorLimitInuL = new List<double>();
            SystematicErrorLimitInPer = new List<double>();
            VolumeReplicates = new List<double>();
            TemperatureReplicates = new List<string>();
        }


        /// <summary>
        /// The replicate must have both volumes set, since their Value is read. CurrentVolume and
        /// DateTime follow the latest replicate added.
        /// </summary>
        public void AddVolumeReplicate(SyringeTestOneReplicateResult syringeVolumeOneReplicate)
        {
            SyringeTestOneReplicateResults.Add(syringeVolumeOneReplicate);
            SystematicErrorLimitInuL.Add(syringeVolumeOneReplicate.SystematicErrorInuL);
            SystematicErrorLimitInPer.Add(syringeVolumeOneReplicate.SystematicErrorInPer);
            VolumeReplicates.Add(syringeVolumeOneReplicate.DispensedVolume.Value);
            TemperatureReplicates.Add(syringeVolumeOneReplicate.ProbeTemperature);            
            CurrentVolume = syringeVolumeOneReplicate.TargetVolume.Value;
            DateTime = syringeVolumeOneReplicate.CurrentDateTime;
        }

        /// <summary>
        /// Empties only the replicate lists; averages, errors, status and the other fields keep
        /// their values.
        /// </summary>
        public void ClearTestVolumeResults()
        {
            SyringeTestOneReplicateResults.Clear();
            SystematicErrorLimitInuL.Clear();
            SystematicErrorLimitInPer.Clear();
            VolumeReplicates.Clear();
            TemperatureReplicates.Clear();
        }

        public double RandomErrorInuL;

        public double RandomErrorInPer;

        public void CalculateRandomErrorsAndAverageSystematicErrors()
        {
            // Needs at least one replicate, because Average throws InvalidOperationException on an
            // empty list.
            RandomErrorInuL = this.CalculateStdDev(SystematicErrorLimitInuL);
            RandomErrorInPer =
                this.CalculateStdDev(SystematicErrorLimitInPer);

            // This is the absolute value of the mean, so errors of +2 and -4 µL give 1, not -1.
            AverageSystematicErrorLimitInuL =Math.Abs(this.SystematicErrorLimitInuL.Average());
            AverageSystematicErrorLimitInPer = Math.Abs(this.SystematicErrorLimitInPer.Average());
            AverageVolume = Math.Abs(this.VolumeReplicates.Average());
            SyringeType = SyringeId.One;
        }

        /// <summary>
        /// Computes the sample standard deviation, dividing by n - 1. Errors of 2 and 4 give a mean
        /// of 3, squared deviations summing to 2, and a result of √2 ≈ 1.414. A single value gives
        /// 0/0, which is NaN.
        /// </summary>
        private double CalculateStdDev(List<double> values)
        {
            double ret = 0;
            if (values.Count() > 0)
            {
                double avg = values.Average();
                double sum = values.Sum(d => Math.Pow(d - avg, 2));
                ret = Math.Sqrt((sum) / (values.Count() - 1));
            }
            return ret;
        }

        public double AverageVolume;

        public double CurrentVolume;

        public DateTime DateTime;

        public SyringeId SyringeType { get; set; }

        public string SyringeVolume { get; set; }

        public string Operator { get; set; }

        public string BarometricPressure { get; set; }

        public string RoomTemperature { get; set; }

        public string RoomHumidity { get; set; }

        public TestStatus TestStatus;

        public SyringeTestVolumeResult DeepCopy()
        {
            // MemberwiseClone copies the list references, so each list is replaced with a fresh
            // copy. The replicate objects themselves are still shared with the original.
            var svr = (SyringeTestVolumeResult)this.MemberwiseClone();
            svr.SystematicErrorLimitInPer = new List<double>();
            for (int i = 0; i < SystematicErrorLimitInPer.Count; i++)
            {
                svr.SystematicErrorLimitInPer.Add(SystematicErrorLimitInPer[i]);
            }

            svr.SystematicErrorLimitInuL = new List<double>();
            for (int i = 0; i < SystematicErrorLimitInuL.Count; i++)
            {
                svr.SystematicErrorLimitInuL.Add(SystematicErrorLimitInuL[i]);
            }

            svr.VolumeReplicates = new List<double>();
            for (int i = 0; i < VolumeReplicates.Count; i++)
            {
                svr.VolumeReplicates.Add(VolumeReplicates[i]);
            }

            svr.TemperatureReplicates = new List<string>();
            for (int i = 0; i < TemperatureReplicates.Count; i++)
            {
                svr.TemperatureReplicates.Add(TemperatureReplicates[i]);
            }

            svr.SyringeTestOneReplicateResults = new List<SyringeTestOneReplicateResult>();
            for (int i = 0; i < SyringeTestOneReplicateResults.Count; i++)
            {
                svr.SyringeTestOneReplicateResults.Add(SyringeTestOneReplicateResults[i]);
            }
            return svr;
        }

        public int DatabaseId { get; set; }
    }
}
