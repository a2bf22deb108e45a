using System.Drawing;
using System.Windows.Forms;
using Embedded_FinalTest;
using Xunit;

namespace FinalTest.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// The final test's windows open one after another at the screen's top left, as the instrument's views do,
        /// and not each a step further down and right.
        /// </summary>
        [Fact]
        public void EachNewWindowOpensAtTheScreensTopLeft()
        {
            using (var information = new InformationForm("first"))
            using (var test = new TestForm())
            using (var next = new InformationForm("next"))
            {
                information.Show();
                test.Show();
                next.Show();
                Application.DoEvents();

                Assert.Equal(Point.Empty, test.Location);
                Assert.Equal(Point.Empty, next.Location);
            }
        }
    }
}
