/*
 * Serializes test parameters to ToutatisTestParameters.xml, a relative path resolved against the
 * current working directory.
 */
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

namespace Embedded_FinalTest
{
    // Summary: Writes a Toutatis Test Parameters file
    public class ToutatisTestParametersXmlWriter
    {
        public static void WriteToutatisTestParameters(ToutatisTestParameters testParameters)
        {
            XmlSerializer toutatisTestParametersSerializer = new XmlSerializer(typeof(ToutatisTestParameters));
            // FileMode.Create overwrites any existing file, so the earlier contents are replaced
            // entirely.
            FileStream fs = new FileStream("ToutatisTestParameters.xml", FileMode.Create);
            toutatisTestParametersSerializer.Serialize(fs, testParameters);
            fs.Close();
        }
    }
}
