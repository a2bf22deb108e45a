/*
 * Root of ToutatisTestParameters.xml: the tests to run in file order, the unit's identification,
 * the date to set on the clock and whether the run is a service run.
 */
using System;
using System.Collections.Generic;

namespace Embedded_FinalTest
{
    public class ToutatisTestParameters
    {
        public ToutatisTestParameters()
        {
            Parameters = new List<TestParameters>();
        }

        public List<TestParameters> Parameters { get; set; }

        public string InspectorName { get; set; }
        public string SerialNumber { get; set; }
        public string Model { get; set; }

        /// <summary>
        /// The date the clock is set to when today differs.
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// True when the test is run from the service screen: no label prompt, no restart at the end.
        /// </summary>
        public bool ServiceMode { get; set; }
    }
}
