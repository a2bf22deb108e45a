/*
 * Checks the burette form's volume error computation without showing the form: a form object is
 * created without running its constructor, its private parameters, burette and weighing lists are
 * set by reflection, and its private ComputeBuretteError method is called. The computation reads
 * only those fields and fills the form's results, which the test compares with worked volumes and
 * limits. A second test drives the hand-entry weight window through its OK button.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.Serialization;
using ToutatisDefaultParameters = ElriLix.Geneva.Toutatis.WinCE.Data.ToutatisDefaultParameters;
using ElriLix.Geneva.Toutatis.WinCE.Hardware;
using ElriLix.Geneva.WinCE.Tools;
using Embedded_FinalTest;
using Xunit;

namespace FinalTest.Tests
{
    public class BuretteErrorTests
    {
        /// <summary>
        /// Weighings of one 10 mL syringe at 20 °C, 1013 mbar, 50 %: 1 mL then 5 mL, three each. A 4.985 g
        /// weighing is 4.9992 mL; 1 % less water fails the 0.2 % systematic limit of a 10 mL syringe.
        /// </summary>
        [Theory]
        [InlineData(4.984, 4.985, 4.986, TestStatus.Passed)]
        [InlineData(4.934, 4.935, 4.936, TestStatus.Failed)]
        public void ComputesTheErrorsOfEachVolumeAgainstTheLimitsOfTheSyringe(double w1, double w2, double w3, TestStatus expected)
        {
            // Three weighings per volume, so two volumes take the six weights given below.
            var parameters = new BuretteTestParameters { NumberSameVolume = 3, PressureInmbar = 1013, HumidityInPer = 50 };
            // 10 and 50 come out as 1.0 and 5.0 mL targets in the results, so these counts are
            // tenths of a millilitre.
            parameters.DefinitonDifferentVolume.AddRange(new[] { 10, 50 });
            parameters.SyringeSystematicErrorInPer.AddRange(new[] { 0.0, 0.0 });
            parameters.NumberDifferentVolume = 2;

            var logger = new BasicLogger();
            // One default 10 mL syringe over fake valve and motor drivers, so the burette is built
            // with no hardware.
            var syringes = new List<Syringe> { new Syringe(ToutatisDefaultParameters.CreateHamilton10mLSyringe(), new Electrovalve(new FakeElectrovalveDriver(), logger)) };
            var burette = new Burette(logger, ToutatisDefaultParameters.CreateBurette(), new ReadOnlyCollection<Syringe>(syringes), new FakeStepperMotoSt6470());

            // The form's weighing steps fill these lists; the computation reads only them.
            var form = (BuretteForm)FormatterServices.GetUninitializedObject(typeof(BuretteForm));
            // The constructor never ran, so the form's finalizer must not run later on this
            // half-built object.
            System.GC.SuppressFinalize(form);
            Set(form, "_parameters", parameters);
            Set(form, "_burette", burette);
            // The status starts as Passed; the computation may set it to Failed, which the test
            // asserts against the expected case.
            Set(form, "_buretteTestResults", new BuretteTestResults { Status = TestStatus.Passed });
            // 0.996, 0.997 and 0.998 g average 0.997 g, which gives 0.9998 mL at 20 °C; their
            // one-milligram spread is the 1.0 µL random error.
            Set(form, "_measuredWeight", new List<double> { 0.996, 0.997, 0.998, w1, w2, w3 });
            Set(form, "_measuredTemperature", new List<double> { 20, 20, 20, 20, 20, 20 });
            typeof(BuretteForm).GetMethod("ComputeBuretteError", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);

            BuretteTestResults results = form.buretteTestResults;
            SyringeTestResults syringe = Assert.Single(results.SyringeTestResults);
            Assert.Equal(new[] { 1.0, 5.0 }, syringe.VolumeTargetInmL);
            Assert.Equal(6, syringe.VolumeInmL.Count);
            Assert.Equal(0.9998, syringe.AverageVolumeInmL[0], 4);
            Assert.Equal(1.0, syringe.RandomErrorInuL[0], 1);
            Assert.Equal(0.2, syringe.LimitSystematicErrorInPer);
            Assert.Equal(0.07, syringe.LimitRandomErrorInPer);
            // The 1 mL volume always passes; only the 5 mL weighings change, so the second status
            // is the expected one.
            Assert.Equal(new List<TestStatus> { TestStatus.Passed, expected }, syringe.Status);
            Assert.Equal(expected, results.Status);
            if (expected == TestStatus.Passed)
            {
                Assert.Equal(4.9992, syringe.AverageVolumeInmL[1], 4);
                // 4.9992 mL against the 5 mL target is 0.8 µL short, i.e. -0.8 µL of systematic
                // error.
                Assert.Equal(-0.8, syringe.AverageSystErrorInuL[1], 1);
            }
        }

        /// <summary>
        /// Without a balance each weight is typed by hand: an emptied box leaves the window open for a number.
        /// </summary>
        [Fact]
        public void AWeightTypedByHandIsTakenOnceItIsANumber()
        {
            // The argument 1 is passed as it stands; the test uses only the text box, the OK
            // button and balanceValue.
            using (var form = new BalanceValueForm(1))
            {
                form.Show();
                var weight = form.Controls["tbBalanceValue"];
                var ok = (System.Windows.Forms.Button)form.Controls["btnOK"];

                weight.Text = string.Empty;
                ok.PerformClick();
                // An empty box is not a number, so OK leaves the window open.
                Assert.True(form.Visible);

                // ToString uses the current culture, so the text carries the decimal separator of
                // the machine running the test.
                weight.Text = 4.985.ToString();
                ok.PerformClick();
                Assert.False(form.Visible);
                Assert.Equal(4.985, form.balanceValue, 3);
            }
        }

        /// <summary>
        /// Sets a private instance field of BuretteForm by name; a wrong name makes GetField return
        /// null and SetValue throw.
        /// </summary>
        private static void Set(object target, string field, object value)
        {
            typeof(BuretteForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }
    }
}
