/*
 * Collects the per-volume results of one syringe check, judges each against the configured limits
 * and hands the set to a repository for storing. Results are added one by one.
 * CalculateTheFinalResults then computes each volume's statistics, sets Passed or Failed, and
 * stamps the syringe, operator and room conditions. SaveResults stores a result set and keeps the
 * returned ids in a static list shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class SyringeTestResults
    {
        public TestStatus Status;
     
        /// <summary>
        /// Only the repository constructor creates this list. The parameterless constructor leaves
        /// it and the repository null, so adding or saving needs an instance built with a
        /// repository.
        /// </summary>
        public List<SyringeTestVolumeResult> _syringeTestVolumeResults;

        private ISyringeVerificationResultsRepository _syringeRepository;
        
        public static List<int> SyringeIds;

        public SyringeTestResults(ISyringeVerificationResultsRepository syringeRepository)
        {
            _syringeRepository = syringeRepository;
            Status = TestStatus.InProgress;
            _syringeTestVolumeResults = new List<SyringeTestVolumeResult>();
        }
        
        public SyringeTestResults()
        {}
        
        public void AddSyringeTestVolumeResult(SyringeTestVolumeResult syringeTestVolumeResult)
        {
            _syringeTestVolumeResults.Add(syringeTestVolumeResult);
        }

        public void CalculateTheFinalResults(SyringeTestConfiguration syringeTestConfiguration, SystemSettings settings, IBurette burette, ISyringeTestConfigurationProvider syringeTestConfigurationProvider)
        {
            string temperature;
            string pressure;
            string humidity;
            foreach (var syringeTestVolumeResult in _syringeTestVolumeResults)
            {
                syringeTestVolumeResult.CalculateRandomErrorsAndAverageSystematicErrors();
                // Each comparison uses the absolute value and a strict greater-than, so an error
                // exactly at its limit still passes. A single breach fails the volume.
                if (Math.Abs(syringeTestVolumeResult.RandomErrorInPer) > syringeTestConfiguration.RandonErrorLimitInPercent
                    ||
                    Math.Abs(syringeTestVolumeResult.RandomErrorInuL) > syringeTestConfiguration.RandonErrorLimitAbs
                    ||
                    Math.Abs(syringeTestVolumeResult.AverageSystematicErrorLimitInuL) > syringeTestConfiguration.SystematicErrorLimitAbs
                    ||
                    Math.Abs(syringeTestVolumeResult.AverageSystematicErrorLimitInPer) >
                    syringeTestConfiguration.SystematicErrorLimitInPercent)
                {
                    syringeTestVolumeResult.TestStatus = TestStatus.Failed;
                }
                else
                {
                    syringeTestVolumeResult.TestStatus = TestStatus.Passed;
                }
                // This must come after the statistics call, which sets SyringeType to One; here it
                // is replaced by the configured syringe.
                syringeTestVolumeResult.SyringeType = syringeTestConfiguration.SyringeSelected;
                syringeTestVolumeResult.Operator = settings.SelectedUser.ToString();
                // The capacity comes from the provider's current syringe selection, while the
                // limits above come from the configuration passed in.
                syringeTestVolumeResult.SyringeVolume = burette.GetSyringeSize(syringeTestConfigurationProvider.CurrentSettings.SyringeSelected) + WinCEDataResources.SyringeVolumeUnit;
                // The temperature is converted to the display unit and rounded to one decimal.
                // Pressure and humidity below use the invariant culture, so their decimal
                // separator is always a dot.
                temperature = string.Format("{0} {1}", Math.Round(syringeTestConfigurationProvider.CurrentSettings.Temperature.ConvertTo(settings.TemperatureUnit),1), EnumHelper.GetDescription(settings.TemperatureUnit));
                pressure = string.Format("{0} {1}", syringeTestConfigurationProvider.CurrentSettings.Presure.ToString(CultureInfo.InvariantCulture), WinCEDataResources.PressureUnit);
                humidity = string.Format("{0} {1}", syringeTestConfigurationProvider.CurrentSettings.Humidity.ToString(CultureInfo.InvariantCulture), WinCEDataResources.Percentage);
                syringeTestVolumeResult.RoomTemperature = temperature;
                syringeTestVolumeResult.BarometricPressure = pressure;
                syringeTestVolumeResult.RoomHumidity = humidity;
            }
        }
        public DateTime Date { get; set; }

        public Celsius Temperature { get; set; }

        /// <summary>
        /// Saves the given result set, which need not be this instance, and overwrites SyringeIds
        /// with the ids the repository returns.
        /// </summary>
        public void SaveResults(SyringeTestResults _syringeTestResults)
        {
            List<int> ids = _syringeRepository.SaveSyringeResults(_syringeTestResults);
            SyringeIds = ids;
        }
    }
}
