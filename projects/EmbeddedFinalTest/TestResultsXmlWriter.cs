/*
 * Saves test results as XML to a file named ToutatisTestResults.xml and loads results back from a
 * path the caller gives. Both sides use XmlSerializer. The XmlInclude attributes on TestResults
 * let objects typed as TestResults be written and read back as their derived classes. On read, a
 * missing or unparsable file shows a message box and returns null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;

namespace Embedded_FinalTest
{
public class TestResultsXmlWriter{
    public static void WriteTestResults(ToutatisTestResults infoTestResults)
        {
            // No directory is given, so the file goes wherever the platform resolves a relative
            // name.
            string fileName = "ToutatisTestResults.xml";

            XmlSerializer serializer = new XmlSerializer(typeof(ToutatisTestResults));
            // FileMode.Create overwrites any existing file, so each save replaces the previous
            // results.
            FileStream stream = new FileStream(fileName, FileMode.Create);
            serializer.Serialize(stream, infoTestResults); //serialisation des résultats. 
            stream.Close();

        }

    }

    public static class ToutatisTestResultsXmlReader
    {
        #region Public methods
        public static ToutatisTestResults ReadToutatisTestResults(string fileName)
        {
            // Read test results from an XML file
            XmlSerializer serializer = new XmlSerializer(typeof(ToutatisTestResults));

            try
            {
                using (FileStream stream = new FileStream(fileName, FileMode.Open))
                {
                    return (ToutatisTestResults)serializer.Deserialize(stream);
                }
            }
            catch (FileNotFoundException)
            {
                // A missing file is reported to the user, and null is returned, so callers must
                // check for null.
                System.Windows.Forms.MessageBox.Show(
                    string.Format(CultureInfo.CurrentCulture, "Toutatis Test results file ({0}) not found, unable to launch application", fileName));
                return null;
            }
            catch (InvalidOperationException)
            {
                // Deserialize reports malformed or mismatched XML as InvalidOperationException, so
                // this branch covers a corrupted file.
                System.Windows.Forms.MessageBox.Show(
                    string.Format(CultureInfo.CurrentCulture, "Toutatis Test results file ({0}) corrupted, unable to launch application", fileName));
                return null;
            }
        }
        #endregion
    }
    /// <summary>
    /// XmlInclude tells the serializer which derived types may appear where TestResults is
    /// declared, so each one is tagged with its type on write and rebuilt as that type on read.
    /// </summary>
    [XmlInclude(typeof(PumpTestResults))]
    [XmlInclude(typeof(AutomaticTestResults))]
    [XmlInclude(typeof(BuretteTestResults))]
    public class TestResults
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public TestResults()
        {

        }
        public string TestName { get; set; }
        public string EnglishName { get; set; }
        public string GermanName { get; set; }
        public string FrenchName { get; set; }

        public TestStatus Status { get; set; }

    }

    public class PumpTestResults : TestResults
    {
        public PumpTestResults()
        {
            // Built here so PumpStatus is never null on a newly created object.
            PumpStatus = new List<TestStatus>();
        }



        public List<TestStatus> PumpStatus { get; set; }
    }

}
