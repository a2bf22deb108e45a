/*
 * Holds the burette test settings that are serialized to XML: repeat counts, the volume list,
 * syringe error percentages, sampler travel, pressure and humidity.
 */
using System.Collections.Generic;

namespace Embedded_FinalTest
{
    public class BuretteTestParameters : TestParameters
    {
        public BuretteTestParameters()
            : base()
        {
            DefinitonDifferentVolume = new List<int>();
            SyringeSystematicErrorInPer = new List<double>();
        }

        public int NumberSameVolume { get; set; }
        /// <summary>
        /// XmlIgnore keeps this out of the XML, so after loading it is always 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int NumberDifferentVolume { get; set; }

        public List<int> DefinitonDifferentVolume { get; set; }
        public List<double> SyringeSystematicErrorInPer { get; set; }

        public int TravelSamplerInStep { get; set; }

        public int PressureInmbar { get; set; }
        public int HumidityInPer { get; set; }
    }
}
