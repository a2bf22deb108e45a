/*
 * Container for one unit's final-test outcome: a list of per-test results plus identifying
 * strings, serializable to XML.
 */
using System.Collections.Generic;

namespace Embedded_FinalTest
{
    [System.Xml.Serialization.XmlInclude(typeof(TestResults))]
    public class ToutatisTestResults
    {
        public ToutatisTestResults()
        {
            // The list starts empty, never null.
            TestResults = new List<TestResults>();
        }

        public List<TestResults> TestResults { get; set; }

        public string InspectorName { get; set; }
        public string SerialNumber { get; set; }
        public string Model { get; set; }
    }
}
