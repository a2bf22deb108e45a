/*
 * Loads test parameters by deserializing an XML file. It returns null when the file or its
 * directory is missing or the XML cannot be parsed, and a parse failure also shows a message box.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Globalization;

namespace Embedded_FinalTest
{
    // Summary: Reads a previously configured Toutatis Test Parameters xml distro
    public static class ToutatisTestParametersXmlReader
    {
        /// <summary>
        /// Holds the latest result and is reset to a fresh instance at the start of each call.
        /// </summary>
        private static ToutatisTestParameters _toutatisTestParams;

        public static ToutatisTestParameters ReadToutatisTestParameters(string fileName)
        {
            XmlSerializer toutatisTestParametersSerializer = new XmlSerializer(typeof(ToutatisTestParameters));
            _toutatisTestParams  = new ToutatisTestParameters();
            try
            {
                FileStream fs = new FileStream(fileName, FileMode.Open);
                _toutatisTestParams = (ToutatisTestParameters)toutatisTestParametersSerializer.Deserialize(fs);
                fs.Close();
                return _toutatisTestParams;
            }
            catch (DirectoryNotFoundException)
            {
                return null;
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                // Deserialize reports malformed XML as InvalidOperationException, so only this
                // case alerts the user; a missing file returns null silently.
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Toutatis Test Parameters file ({0}) corrupted, unable to launch application", fileName));
                return null;
            }
        }
    }
}
