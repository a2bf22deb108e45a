namespace Hardware.Tests
{
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using BuretteTest;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.WinCE.Tools;
    using Xunit;

    /// <summary>
    /// The BuretteTest program keeps its traces beside itself off the device, as the instrument's paths are.
    /// </summary>
    public class BuretteTraceTests
    {
        [Fact]
        public void BuretteTestTracesLieBesideTheProgram()
        {
            string traces = Path.Combine(PathHelper.GetApplicationPath(), "Traces");
            if (Directory.Exists(traces))
            {
                Directory.Delete(traces, true);
            }

            var syringe = new SyringeParameters { Volume = 10, FillingFlowRate = 30, EmptyingFlowRate = 30, DeliveringFlowRate = 30, OffsetStroke = 2.5, Stroke = 60 };
            using (var form = new BuretteForm(new BuretteParameters { StepsPerMm = 42666.666666666664d }, new ReadOnlyCollection<SyringeParameters>(new[] { syringe })))
            {
                // The form's timers outlive it (nothing disposes them): stopped, so that they tick into no other test.
                foreach (FieldInfo timer in typeof(BuretteForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(Timer)))
                {
                    ((Timer)timer.GetValue(form)).Enabled = false;
                }

                Assert.True(Directory.Exists(traces));
            }
        }
    }
}
