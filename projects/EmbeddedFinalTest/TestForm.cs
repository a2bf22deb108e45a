/*
 * Base of the test forms: a full-screen 640x480 form at the screen's top left (as the instrument's views),
 * with a title, a text and the Yes and No answers. The forms that derive from it style these controls and
 * wire the answers.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Embedded_FinalTest
{
    public class TestForm : Form
    {
        protected Label lblTitle;
        protected Label lblText;
        protected Button btnYes;
        protected Button btnNo;

        public TestForm()
        {
            lblTitle = new Label { Name = "lblTitle", Location = new Point(0, 20), Size = new Size(640, 50), TextAlign = ContentAlignment.MiddleCenter };
            lblText = new Label { Name = "lblText", Location = new Point(40, 90), Size = new Size(560, 270), TextAlign = ContentAlignment.MiddleCenter };
            btnYes = new Button { Name = "btnYes", Text = "Yes", Location = new Point(80, 377), Size = new Size(200, 52), BackColor = Color.DeepSkyBlue };
            btnNo = new Button { Name = "btnNo", Text = "No", Location = new Point(360, 377), Size = new Size(200, 52), BackColor = Color.DeepSkyBlue };

            SuspendLayout();
            StartPosition = FormStartPosition.Manual;
            Location = Point.Empty;
            ClientSize = new Size(640, 480);
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.LightSkyBlue;
            Controls.Add(lblTitle);
            Controls.Add(lblText);
            Controls.Add(btnYes);
            Controls.Add(btnNo);
            ResumeLayout(false);
        }
    }
}
