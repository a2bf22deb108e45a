/*
 * Holds final-test data as plain classes that XmlSerializer reads and writes. BuretteTestResults
 * adds to TestResults a list of SyringeTestResults, whose measured volumes, error figures,
 * averages and statuses are lists that the constructors create empty. TestParameters carries a
 * test's names and relaunch flags, and AutomaticTestParameters adds stirrer limits.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Embedded_FinalTest
{
    [XmlInclude(typeof(SyringeTestResults))]
    public class BuretteTestResults:TestResults
    {
        public BuretteTestResults()
        {
            // The list starts empty rather than null, so callers and deserialization can add items
            // straight away.
            SyringeTestResults = new List<SyringeTestResults>();
        }

        public List<SyringeTestResults> SyringeTestResults { get; set; }
    }
    public class SyringeTestResults
    {
        public List<double> VolumeInmL { get; set; }
        public List<double> VolumeTargetInmL { get; set; }
        public List<double> SystematicErrorInuL { get; set; }
        /// <summary>
        /// This is a public field, not a property, but XmlSerializer writes it as an element all
        /// the same. The constructor assigns it again.
        /// </summary>
        public List<double> SystematicErrorInPer = new List<double>();
        public List<double> RandomErrorInuL { get; set; }
        public List<double> RandomErrorInPer { get; set; }
        public List<double> AverageVolumeInmL { get; set; }
        public List<double> AverageSystErrorInuL { get; set; }
        public List<double> AverageSystErrorInPer { get; set; }
        public double LimitSystematicErrorInuL { get; set; }
        public double LimitSystematicErrorInPer { get; set; }
        public double LimitRandomErrorInuL { get; set; }
        public double LimitRandomErrorInPer { get; set; }
        public List<TestStatus> Status { get; set; }
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. It leaves every list empty
        /// and every limit at zero.
        /// </summary>
        public SyringeTestResults()
        {
            VolumeInmL = new List<double>();
            VolumeTargetInmL = new List<double>();
            SystematicErrorInuL = new List<double>();
            SystematicErrorInPer = new List<double>();
            RandomErrorInuL = new List<double>();
            RandomErrorInPer = new List<double>();
            AverageVolumeInmL = new List<double>();
            AverageSystErrorInuL = new List<double>();
            AverageSystErrorInPer = new List<double>();
            Status = new List<TestStatus>();
        }
    }
    /// <summary>
    /// These attributes let XmlSerializer write and read a derived parameter object held as
    /// TestParameters, tagging it with its real type.
    /// </summary>
    [XmlInclude(typeof(AutomaticTestParameters))]
    [XmlInclude(typeof(ScreenTestParameters))]
    [XmlInclude(typeof(BuretteTestParameters))]
    [XmlInclude(typeof(PumpTestParameters))]
    [XmlInclude(typeof(KeypadTestParameters))]
    public class TestParameters
    {
        public string TestName { get; set; }
        public string EnglishName { get; set; }
        public string GermanName { get; set; }
        public string FrenchName { get; set; }
        public Boolean RelaunchSelectedTest { get; set; }
        public Boolean RelaunchFailedTest { get; set; }
    }
    public class AutomaticTestParameters : TestParameters
    {
        //Automatic
        public int MaximumStirrerCEF { get; set; }
        /// <summary>
        /// Nothing here checks that the minimum is below the maximum.
        /// </summary>
        public int MinimumStirrerCEF { get; set; }
    }
}
