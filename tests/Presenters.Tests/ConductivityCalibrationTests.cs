/*
 * Runs a fixed-standard conductivity calibration through the Calibrate menu's electrode line,
 * using the helpers of CalibrationJobsTests. A titration application is switched to a conductivity
 * measurement with a KCl 0.01 M standard and cell constant limits of 0.1 to 2. The calibration is
 * started, its solution result and its final result are accepted with F3, and the program is
 * brought back to the main menu. The conductivity probe must then hold the cell constant that the
 * measurement gives.
 */
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using Ninject;
using SharedTests;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The electrode calibration of the Calibrate menu on the conductivity probe (COM4), run on the program's screens.
    /// </summary>
    public class ConductivityCalibrationTests
    {
        [Fact]
        public void ConductivityCalibrationKeptGivesTheProbeItsCellConstant()
        {
            var application = SimulatedTitration.CreateTitrationApplication();
            // The application's first electrode is switched to conductivity, so the electrode
            // calibration runs on the conductivity probe.
            application.Electrodes[0].Selection.MeasurementType = MeasureId.Conductivity;
            // Fixed calibration against the KCl 0.01 M standard. The expected cell constant of
            // about 1 lies within the 0.1 to 2 limit.
            application.Electrodes[0].Calibration = new ConductivityCalibrationParameters
            {
                CalibrationType = ConductivityCalibrationType.Fixed,
                FixedStandardType = ConductivityStandardType.KCl_0_01M,
                StabilityCriteriaVariation = 1,
                StabilityCriteriaMaxTime = 60,
                MaximumTemperatureVariationInDegreeC = 5,
                CellConstantLimit = new Range { Minimum = 0.1, Maximum = 2 }
            };
            using (var program = CalibrationJobsTests.StartWith(application))
            {
                CalibrationJobsTests.Choose(program, 0);
                CalibrationJobsTests.WaitFor<CalibrationStartPresenter>(program);
                program.Tap("tileStart");
                // Unlike the pH case, no soft key is pressed after the tap; the solution's result
                // screen follows the tap directly.
                CalibrationJobsTests.WaitFor<CalibrationSolutionResultPresenter>(program);
                program.Press(Keys.F3);
                CalibrationJobsTests.WaitFor<CalibrationResultPresenter>(program);
                // F3 keeps the calibration, so the new cell constant is stored on the probe.
                program.Press(Keys.F3);
                CalibrationJobsTests.Finish(program);

                // 1413 µS/cm (the standard at 25 °C) measured as 1.413 mS: 1 /cm
                var probe = (IConductivityCalibrableSmartProbe)program.Kernel.Get<ISmartProbeConnector>().Single(p => p.ParameterId == ParameterId.Conductivity);
                // Compared to 2 decimal places, so for example 0.996 or 1.004 would both pass.
                Assert.Equal(1.0, probe.ConductivityCurrentCellConstant.Value, 2);
            }
        }
    }
}
