/*
 * Reads and writes the final test's parameter and results XML files in a temporary working
 * directory created for each test and removed afterwards. The parameter reader must pick each
 * test's parameter class from the file's xsi:type and keep the file's order; a missing file reads
 * as null. The results writer takes no path, so it writes into the current directory under the
 * form's file name, where the reader then picks the results up with each subclass intact.
 */
using System;
using System.IO;
using Embedded_FinalTest;
using Xunit;

namespace FinalTest.Tests
{
    public class TestFilesTests : IDisposable
    {
        /// <summary>
        /// A new folder per test instance, named with a hyphen-free GUID, so files from other runs
        /// or tests can't be read by mistake.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "FinalTest.Tests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the directory
        /// before the test switches it.
        /// </summary>
        private readonly string _previousFolder = Directory.GetCurrentDirectory();

        public TestFilesTests()
        {
            Directory.CreateDirectory(_folder);
            Directory.SetCurrentDirectory(_folder);
        }

        /// <summary>
        /// Restores the old working directory first so the folder isn't in use as the current
        /// directory when it is deleted with its contents.
        /// </summary>
        public void Dispose()
        {
            Directory.SetCurrentDirectory(_previousFolder);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ReadsTheTestsOfTheParameterFileInItsOrder()
        {
            string path = Path.Combine(_folder, Emb_FinalForm.ToutatisTestParametersFileName);
            // Two entries of the base TestParameters element, told apart only by xsi:type,
            // followed by the header fields.
            File.WriteAllText(path, @"<ToutatisTestParameters xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""><Parameters>
 <TestParameters xsi:type=""ScreenTestParameters""><TestName>Screen Test</TestName><IntervalInMs>1000</IntervalInMs><BacklightLevelNumber>3</BacklightLevelNumber></TestParameters>
 <TestParameters xsi:type=""BuretteTestParameters""><TestName>Burette Test</TestName><NumberSameVolume>3</NumberSameVolume>
  <DefinitonDifferentVolume><int>10</int><int>50</int></DefinitonDifferentVolume></TestParameters>
</Parameters><InspectorName>x</InspectorName><SerialNumber>S1</SerialNumber><Model>AT1122</Model>
<DateTime>2024-01-01T00:00:00</DateTime><ServiceMode>true</ServiceMode></ToutatisTestParameters>");

            ToutatisTestParameters parameters = ToutatisTestParametersXmlReader.ReadToutatisTestParameters(path);

            Assert.True(parameters.ServiceMode);
            Assert.Equal("S1", parameters.SerialNumber);
            Assert.Equal(new DateTime(2024, 1, 1), parameters.DateTime);
            // Index 0 must be the screen test and index 1 the burette test, in the order they
            // appear in the file.
            Assert.Equal(3, Assert.IsType<ScreenTestParameters>(parameters.Parameters[0]).BacklightLevelNumber);
            Assert.Equal(new[] { 10, 50 }, Assert.IsType<BuretteTestParameters>(parameters.Parameters[1]).DefinitonDifferentVolume);
            // A file that doesn't exist reads as null rather than throwing.
            Assert.Null(ToutatisTestParametersXmlReader.ReadToutatisTestParameters(Path.Combine(_folder, "absent.xml")));
        }

        [Fact]
        public void WritesTheResultsFileThatReadsBackWithEachKindOfResult()
        {
            // A base TestResults, a pump result and a burette result with a nested syringe result
            // cover each kind the writer has to serialize.
            var burette = new BuretteTestResults { TestName = "Burette Test", Status = TestStatus.Failed };
            var syringe = new SyringeTestResults { LimitSystematicErrorInPer = 0.2 };
            syringe.AverageSystErrorInPer.Add(-1.02);
            syringe.Status.Add(TestStatus.Failed);
            burette.SyringeTestResults.Add(syringe);
            var pump = new PumpTestResults { TestName = "Pump Test", Status = TestStatus.Passed };
            pump.PumpStatus.Add(TestStatus.Passed);
            var results = new ToutatisTestResults { InspectorName = "x", SerialNumber = "S1", Model = "AT1122" };
            results.TestResults.Add(new TestResults { TestName = "Screen Test", Status = TestStatus.Passed });
            results.TestResults.Add(pump);
            results.TestResults.Add(burette);

            // No path is passed; the file lands in the current directory, which the constructor
            // set to the test folder.
            TestResultsXmlWriter.WriteTestResults(results);
            ToutatisTestResults read = ToutatisTestResultsXmlReader.ReadToutatisTestResults(Path.Combine(_folder, Emb_FinalForm.ToutatisTestResultsFileName));

            Assert.Equal("S1", read.SerialNumber);
            // The three results read back in the order they were added.
            Assert.Equal(new[] { "Screen Test", "Pump Test", "Burette Test" }, read.TestResults.ConvertAll(r => r.TestName));
            Assert.Equal(TestStatus.Passed, Assert.IsType<PumpTestResults>(read.TestResults[1]).PumpStatus[0]);
            BuretteTestResults readBurette = Assert.IsType<BuretteTestResults>(read.TestResults[2]);
            Assert.Equal(TestStatus.Failed, readBurette.Status);
            // Compared without precision, so the values must come back exactly as written.
            Assert.Equal(-1.02, readBurette.SyringeTestResults[0].AverageSystErrorInPer[0]);
            Assert.Equal(0.2, readBurette.SyringeTestResults[0].LimitSystematicErrorInPer);
        }
    }
}
