/*
 * Full-screen message that the operator acknowledges with OK before the test goes on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Embedded_FinalTest
{
    public class InformationForm : Form
    {
        public InformationForm(string message)
        {
            // The message fills the middle of the form, centred both ways, so long text wraps
            // inside the 560x290 area.
            var lblMessage = new Label { Name = "lblMessage", Text = message, Location = new Point(40, 60), Size = new Size(560, 290), TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Tahoma", 16F, FontStyle.Regular) };
            var btnOk = new Button { Name = "btnOk", Text = "OK", Location = new Point(208, 377), Size = new Size(225, 52), BackColor = Color.DeepSkyBlue, Font = new Font("Tahoma", 14F, FontStyle.Regular) };
            // Only OK closes the form; with no border there is no title bar with a close box.
            btnOk.Click += delegate { Close(); };

            SuspendLayout();
            // Manual start position is needed so the Location below is used, placing the form at
            // the screen's top left.
            StartPosition = FormStartPosition.Manual;
            Location = Point.Empty;
            ClientSize = new Size(640, 480);
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.LightSkyBlue;
            Controls.Add(lblMessage);
            Controls.Add(btnOk);
            // Pressing Enter also clicks OK.
            AcceptButton = btnOk;
            ResumeLayout(false);
        }
    }
}
