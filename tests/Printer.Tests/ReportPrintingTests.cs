/*
 * Builds result objects by hand, prints them through `ToutatisPrinter` and checks the text that
 * reaches the output file. The constructor points the `SII_PRINTER_OUTPUT` environment variable at
 * a per-instance temporary file before building the printer, and `Dispose` deletes that file.
 * `Printed` reads the file back byte for byte, so the heading's escape bytes can be compared
 * exactly. Each test checks the returned `PrintState` and the lines the report contains, and one
 * test makes the output path unwritable to get a print error.
 */
using System;
using System.IO;
using System.Text;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.Printer;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using Xunit;

namespace Printer.Tests
{
    /// <summary>
    /// Prints reports of result objects through ToutatisPrinter and reads what reached the printer stand-in.
    /// </summary>
    public class ReportPrintingTests : IDisposable
    {
        /// <summary>
        /// A GUID names the file, so each test instance (xUnit makes one per test) writes its own
        /// output.
        /// </summary>
        private readonly string _output = Path.Combine(Path.GetTempPath(), "Printer.Tests." + Guid.NewGuid().ToString("N") + ".txt");
        private readonly SystemSettings _settings = new SystemSettings();
        private readonly ToutatisPrinter _printer;

        public ReportPrintingTests()
        {
            // The variable is process-wide and is set before the printer exists; it is read again
            // in `APrinterThatFailsWhileSendingIsAPrintError`, which overrides it.
            Environment.SetEnvironmentVariable("SII_PRINTER_OUTPUT", _output);
            _printer = new ToutatisPrinter(_settings, new FakeModelParameters(), new FakeResultsRepository());
        }

        public void Dispose()
        {
            // `File.Delete` does not throw when nothing was printed.
            File.Delete(_output);
        }

        private string Printed
        {
            // Code page 28591 (ISO-8859-1) turns each byte into exactly one char; an absent file
            // reads as the empty string.
            get { return File.Exists(_output) ? Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(_output)) : string.Empty; }
        }

        [Fact]
        public void PrintsTheSampleAnalysisWithItsApplicationOperatorAndResults()
        {
            var date = new DateTime(2024, 3, 5, 14, 30, 0);
            var operation = new SampleOperationResults { Date = date, ElectrodeName = "pH probe 1" };
            operation.Add(new MeasurementResult("pH", new pH(7.02), new Celsius(22.5), new Duration(30, DurationUnit.s)));
            var titration = new SampleOperationResults { Date = date, Curve = new ResultCurve("Chloride", CurveAbscisseType.Volume, CurveOrdinateType.Potential) };
            for (int i = 0; i <= 20; i++)
            {
                // A logistic step in the first value: about 100.009 at i = 0, 200 at i = 10, about
                // 300 at i = 20, while i * 0.1 runs from 0 to 2.0 over the 21 points.
                titration.Curve.AddPoint(new ResultCurvePoint(100 + 200 / (1 + Math.Exp(10 - i)), 0, i * 0.1, i, 22.5));
            }
            titration.Add(new TitrationResult("Chloride", new ResultConcentration(12.5, ResultConcentrationUnit.mmol), new EquivalencePoint(new Voltage(200)), new Celsius(22.5), new Duration(120, DurationUnit.s), new Volume(1.0)));
            var analysis = new SampleAnalysisResults { Solution = new Sample("Tap water", new Amount(50, AmountUnit.mL)) };
            analysis.Add(operation);
            analysis.Add(titration);
            // Set on the same `SystemSettings` instance that the constructor gave the printer.
            _settings.PrintMeasurmentCurve = true;
            var result = new ToutatisResult { Type = ResultType.SampleAnalysis, ApplicationName = "Water pH", User = new User("Anna"), Date = date };
            result.AnalysisResults.Final = analysis;

            Assert.Equal(ToutatisPrinter.PrintState.PrintSuccess, _printer.PrintSampleAnalysis(result));

            string printed = Printed;
            // The report title must appear between exactly these escape sequences.
            Assert.Contains("\u001BE\u001Bw\u00FF" + "AnalysisReport" + "\u001BF\u001Bw\0", printed);
            Assert.Contains("Fake ModelName - ", printed);
            Assert.Contains("ApplicationName: Water pH", printed);
            Assert.Contains("Operator: Anna", printed);
            Assert.Contains("Probe: pH probe 1", printed);
            Assert.Contains("Tap water", printed);
            // Expected values are formatted by the result types themselves, so the assertions
            // follow their `ToString`.
            Assert.Contains("pH:  " + new pH(7.02), printed);
            Assert.Contains("Chloride: " + new ResultConcentration(12.5, ResultConcentrationUnit.mmol), printed);
            Assert.Contains("BM", printed);
            // The report must close with three blank line feeds.
            Assert.EndsWith(Environment.NewLine + Environment.NewLine + Environment.NewLine, printed);
        }

        [Fact]
        public void PrintsTheAverageAlarmOfTheResultThatHasIt()
        {
            var result = new ToutatisResult { Type = ResultType.SampleAnalysis, ApplicationName = "Chloride", User = new User("Anna"), Date = new DateTime(2024, 3, 5, 14, 30, 0) };
            // Three replicates: the first two are added as intermediate analyses and the third
            // becomes `Final`; only R2 carries the alarm.
            for (int replicate = 0; replicate < 3; replicate++)
            {
                var titration = new SampleOperationResults { Date = result.Date };
                titration.Add(new TitrationResult("R1", new ResultConcentration(12.5, ResultConcentrationUnit.mmol), new EquivalencePoint(new Voltage(200)), new Celsius(22.5), new Duration(120, DurationUnit.s), new Volume(1.0)) { StandardDeviation = 0.1 });
                titration.Add(new TitrationResult("R2", new ResultConcentration(3.5, ResultConcentrationUnit.mmol), new EquivalencePoint(new Voltage(300)), new Celsius(22.5), new Duration(120, DurationUnit.s), new Volume(2.0)) { StandardDeviation = 0.1, Alarms = ResultAlarms.ImpracticalCurve });
                var analysis = new SampleAnalysisResults { Solution = new Sample("Tap water", new Amount(50, AmountUnit.mL)) };
                analysis.Add(titration);
                if (replicate < 2)
                    result.AnalysisResults.Add(analysis);
                else
                    result.AnalysisResults.Final = analysis;
            }

            Assert.Equal(ToutatisPrinter.PrintState.PrintSuccess, _printer.PrintSampleAnalysis(result));

            // The alarm's localized text must print on its own line, indented four spaces.
            Assert.Contains("    " + ResultAlarms.ImpracticalCurve.GetLocalizedValues() + Environment.NewLine, Printed);
        }

        [Theory]
        [InlineData(false, "Accepted")]
        [InlineData(true, "Rejected")]
        public void PrintsTheElectrodeCalibrationWithEachBufferAndItsVerdict(bool rejected, string verdict)
        {
            var date = new DateTime(2024, 3, 5, 9, 0, 0);
            var calibration = new ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult>(new pHElectrodeCalibrationResult(new pHSlope(-58.5), 3.2, date));
            foreach (double buffer in new[] { 4.01, 7.0 })
            {
                // The potential is 177 mV for buffer 4.01 and 177 − 59 × 2.99 = 0.59 mV for 7.0.
                var measurement = new MeasurementResult("pH", new pH(buffer), new Voltage(177 - 59 * (buffer - 4.01)), new Celsius(25), new Duration(40, DurationUnit.s));
                calibration.OperationResults.Add(new ElectrodeOperationResult(measurement, date) { SolutionName = "Buffer " + buffer });
            }
            var result = new ToutatisResult { Type = ResultType.ElectrodeCalibration, ApplicationName = "pH calibration", User = new User("Anna"), Date = date };
            result.ElectrodeCalibrations.Final = calibration;

            // `rejected` is passed straight to the report, which must then print "Rejected" and
            // the `CurrentCalibrationDataUsed` line.
            Assert.Equal(ToutatisPrinter.PrintState.PrintSuccess, _printer.PrintElectrodeCalibrationAnalysis(result, null, rejected));

            string printed = Printed;
            Assert.Contains("ElectrodeCalibrationReport", printed);
            Assert.Contains("ApplicationName: pH calibration", printed);
            Assert.Contains("1 #  Buffer 4.01", printed);
            // `7.0` concatenates as "7", so the name reads "Buffer 7".
            Assert.Contains("2 #  Buffer 7", printed);
            Assert.Contains("Buffer Counter = 2", printed);
            Assert.Contains(verdict, printed);
            // That line is expected exactly when the calibration is rejected.
            Assert.Equal(rejected, printed.Contains("CurrentCalibrationDataUsed"));
        }

        [Fact]
        public void PrintsTheVolumeCalibrationOfAStepWithoutCurve()
        {
            var operation = new SampleOperationResults { Date = new DateTime(2024, 3, 5, 9, 0, 0) };
            operation.Add(new VolumeCalibrationResult("Volume", new ResultVolume(1.002, VolumeUnit.mL, Resolution.ThreeDecimals), new EquivalencePoint(new Voltage(200)), new Celsius(22.5), new Duration(60, DurationUnit.s)));
            var analysis = new SampleAnalysisResults { Solution = new StandardSolution { Name = "Water" } };
            analysis.Add(operation);
            var result = new ToutatisResult { Type = ResultType.VolumeCalibration, ApplicationName = "Burette check", User = new User("Anna"), Date = operation.Date };
            result.AnalysisResults.Final = analysis;

            Assert.Equal(ToutatisPrinter.PrintState.PrintSuccess, _printer.PrintVolumeCalibrationAnalysis(result, false, new Amount(1, AmountUnit.g)));
            Assert.Contains("Burette check", Printed);
        }

        [Fact]
        public void PrintsNothingForAResultOfAnotherKindThanTheReport()
        {
            var result = new ToutatisResult { Type = ResultType.SampleAnalysis };

            // An electrode calibration report of a sample-analysis result must fail and write
            // nothing.
            Assert.Equal(ToutatisPrinter.PrintState.PrintError, _printer.PrintElectrodeCalibrationAnalysis(result, null, false));
            Assert.Equal(string.Empty, Printed);
        }

        [Fact]
        public void APrinterThatFailsWhileSendingIsAPrintError()
        {
            // Output placed under the per-test file name as if it were a folder cannot be created,
            // so sending fails and the printer must report `PrintError`.
            Environment.SetEnvironmentVariable("SII_PRINTER_OUTPUT", Path.Combine(_output, "PrinterOutput.txt"));

            Assert.Equal(ToutatisPrinter.PrintState.PrintError, _printer.PrintOperators(new[] { new User("Anna") }));
        }
    }
}
