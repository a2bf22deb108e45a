using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using Xunit;

namespace Presenters.Tests
{
    /// <summary>
    /// The Settings menu's screens as the user sees them on the instrument's 640x480 screen.
    /// </summary>
    public class SettingsScreensTests
    {
        [Fact]
        public void DateBrightnessLanguageAndPasswordScreensShowTheirLinesWholeAndApart()
        {
            using (var program = InstrumentProgram.WithApplication())
            {
                program.Tap("tileSettings");
                program.Tap("tileDateTime");
                Control[] lines = AssertApart(program);
                Assert.All(lines.OfType<ChoiceList>(), list => Assert.True(list.Height >= 48, list.Name + ": " + list.Bounds));
                Assert.All(new[] { "labelDay", "labelMonth", "labelYear", "label4", "label5" }, label => Assert.NotEmpty(((Control)program.Field(label)).Text));
                program.Press(Keys.F1);

                // The brightness indicator keeps the height that its knob runs down.
                program.Tap("tileBrightness");
                Assert.Equal(236, ((Control)program.Field("brightnessIndicator")).Height);
                AssertApart(program);
                program.Press(Keys.F1);

                program.Tap("tileLanguage");
                AssertApart(program);
                program.Press(Keys.F1);

                // A text entry has no limits: no 'Minimum: !Minvalue!' lines.
                program.Tap("tileSecurity");
                Assert.False(((Control)program.Field("pairsMinValue")).Visible || ((Control)program.Field("pairsMaxValue")).Visible);
            }
        }

        /// <summary>Asserts that no visible line of the screen lies over another one; gives the lines.</summary>
        private static Control[] AssertApart(InstrumentProgram program)
        {
            Control[] lines = ((Form)program.View).Controls.Cast<Control>().Where(line => line.Visible && line.Dock == DockStyle.None).ToArray();
            foreach (Control line in lines)
            {
                Assert.All(lines.Where(other => other != line), other => Assert.False(line.Bounds.IntersectsWith(other.Bounds), line.Name + " over " + other.Name));
            }

            return lines;
        }
    }
}
