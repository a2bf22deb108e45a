/*
 * Holds the settings of a syringe volume check: how many volumes and replicates are run, the pass
 * limits for systematic and random error, the list of test volumes, the chosen syringe and the
 * room conditions. RestoreDefaults sets every field from a syringe's full capacity. RestoreVolumes
 * rebuilds only the volume list and the limits. UnitChanged converts the existing volumes in
 * place. The fields are public so the object can be written to and read back from XML. Volumes
 * must be filled by one of the restore methods, or by deserialization, before UnitChanged is used.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    using System;
    using System.Collections.Generic;

    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.WinCE.Tools;
    public class SyringeTestConfiguration 
    {       

        public SyringeTestMode TestMode;
 
        public int NoOfVolumes;

        public int NoOfReplicates;

        /// <summary>
        /// The absolute limits are compared with errors in microlitres, and the percent limits with
        /// errors relative to the syringe's full capacity. A volume fails when any one of the four
        /// is exceeded.
        /// </summary>
        public double SystematicErrorLimitAbs;

        public double RandonErrorLimitAbs;

        public double SystematicErrorLimitInPercent;

        public double RandonErrorLimitInPercent;

        public SyringeVolumeUnit VolumeUnit;

        /// <summary>
        /// After either restore method the list holds ten entries: the 10, 50 and 100 percent
        /// volumes, then seven zero volumes. Each entry carries the full capacity as its maximum.
        /// </summary>
        public List<SyringeVolume> Volumes;

        public SyringeId SyringeSelected;

        public SyringeTemperatureMode TempMode;

        public double Presure;

        public Celsius Temperature;

        public double Humidity;

        /// <summary>
        /// Sets every field back to its default, using the syringe's capacity. tenPercentVolume and
        /// fiftyPercentVolume are used as given; from the provider, a 10 mL syringe gives 1 and 5.
        /// The volumes are built in mL with integer resolution.
        /// </summary>
        public void RestoreDefaults(bool resetNumberOfAnalysis, double tenPercentVolume, double fiftyPercentVolume, double hundredPercentVolume, TemperatureUnit temperatureUnit)
        {
            NoOfVolumes = 3;
            NoOfReplicates = 10;
            Volumes = new List<SyringeVolume>
                {
                    new SyringeVolume(tenPercentVolume, SyringeVolumeUnit.mL, Resolution.Integer,hundredPercentVolume),
                    new SyringeVolume(fiftyPercentVolume,SyringeVolumeUnit.mL,Resolution.Integer,hundredPercentVolume),
                    new SyringeVolume(hundredPercentVolume, SyringeVolumeUnit.mL,Resolution.Integer,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.Integer,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.Integer,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.Integer,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.Integer,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.Integer,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.Integer,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.Integer,hundredPercentVolume),
                };

            // These are the baseline percent limits, kept when the capacity matches none of the
            // sizes below. In that case the absolute limits are not touched and keep their
            // previous values, which are zero on a fresh instance.
            this.SystematicErrorLimitInPercent = 0.2;
            this.RandonErrorLimitInPercent = 0.07;
            // Double.Equals compares exactly, so the capacity must be exactly 2.5, 5, 10 or 25 for
            // one of these blocks to apply. For example, a 10 mL syringe gets absolute limits of
            // 20 and 7 and percent limits of 0.2 and 0.07.
            if (hundredPercentVolume.Equals(2.5) || hundredPercentVolume.Equals(5))
            {
                this.SystematicErrorLimitAbs = 15;
                this.RandonErrorLimitAbs = 5;
                this.SystematicErrorLimitInPercent = 0.3;
                this.RandonErrorLimitInPercent = 0.1;
            }
            if (hundredPercentVolume.Equals(10))
            {
                this.SystematicErrorLimitAbs = 20;
                this.RandonErrorLimitAbs = 7;
                this.SystematicErrorLimitInPercent = 0.2;
                this.RandonErrorLimitInPercent = 0.07;
            }

            if (hundredPercentVolume.Equals(25))
            {
                this.SystematicErrorLimitAbs = 50;
                this.RandonErrorLimitAbs = 17.5;
                this.SystematicErrorLimitInPercent = 0.2;
                this.RandonErrorLimitInPercent = 0.07;
            }

            Presure = 1013;
            Humidity = 50;
            // 77 in Fahrenheit is the same as 25 degrees Celsius, so the default room temperature
            // is identical in either unit. Only the unit it is stored with differs.
            Temperature = temperatureUnit==TemperatureUnit.Celsius ? new Celsius(25.0,TemperatureUnit.Celsius) : new Celsius(77.0,TemperatureUnit.Fahrenheit);

            TestMode = SyringeTestMode.PartiallyAutomated;
            VolumeUnit = SyringeVolumeUnit.mL;
            SyringeSelected = SyringeId.One;
            TempMode = SyringeTemperatureMode.Manual;
        }

        /// <summary>
        /// Rebuilds the ten-entry volume list in the current VolumeUnit with three-decimal
        /// resolution, and resets the limits for the given capacity. All other settings stay as
        /// they are.
        /// </summary>
        public void RestoreVolumes(double tenPercentVolume, double fiftyPercentVolume, double hundredPercentVolume)
        {
            // If VolumeUnit is neither mL nor Percent, Volumes stays unchanged.
            if (VolumeUnit == SyringeVolumeUnit.mL)
            {                
                Volumes = new List<SyringeVolume>
                {
                    new SyringeVolume(tenPercentVolume,SyringeVolumeUnit.mL,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(fiftyPercentVolume,SyringeVolumeUnit.mL,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(hundredPercentVolume,SyringeVolumeUnit.mL,Resolution.ThreeDecimals, hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.mL,Resolution.ThreeDecimals,hundredPercentVolume)
                };
            }
            else if (VolumeUnit == SyringeVolumeUnit.Percent)
            {
                // In Percent mode the first three entries are fixed at 10, 50 and 100, so
                // tenPercentVolume and fiftyPercentVolume are not used here. The capacity is still
                // passed as each entry's maximum.
                Volumes = new List<SyringeVolume>
                {
                    new SyringeVolume(10,SyringeVolumeUnit.Percent,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(50,SyringeVolumeUnit.Percent,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(100,SyringeVolumeUnit.Percent,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.Percent,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.Percent,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.Percent,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.Percent,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.Percent,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.Percent,Resolution.ThreeDecimals,hundredPercentVolume),
                    new SyringeVolume(0,SyringeVolumeUnit.Percent,Resolution.ThreeDecimals,hundredPercentVolume)

                };
            }
            // Unlike RestoreDefaults, this method sets no baseline percent limits first. A
            // capacity other than 2.5, 5, 10 or 25 therefore leaves all four limits as they were.
            if (hundredPercentVolume.Equals(2.5) || hundredPercentVolume.Equals(5))
            {
                this.SystematicErrorLimitAbs = 15;
                this.RandonErrorLimitAbs = 5;
                this.SystematicErrorLimitInPercent = 0.3;
                this.RandonErrorLimitInPercent = 0.1;
            }
            if (hundredPercentVolume.Equals(10))
            {
                this.SystematicErrorLimitAbs = 20;
                this.RandonErrorLimitAbs = 7;
                this.SystematicErrorLimitInPercent = 0.2;
                this.RandonErrorLimitInPercent = 0.07;
            }

            if (hundredPercentVolume.Equals(25))
            {
                this.SystematicErrorLimitAbs = 50;
                this.RandonErrorLimitAbs = 17.5;
                this.SystematicErrorLimitInPercent = 0.2;
                this.RandonErrorLimitInPercent = 0.07;
            }

        }
        /// <summary>
        /// Passes the new unit to each volume, which converts itself. Volumes must not be null
        /// here, or the foreach throws NullReferenceException.
        /// </summary>
        public void UnitChanged(SyringeVolumeUnit syringeVolumeUnit)
        {
            foreach (SyringeVolume syringeVolume in Volumes)
                syringeVolume.UnitChanged(syringeVolumeUnit);
        }
    }
}
