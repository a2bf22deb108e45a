using System.Drawing;
using System.Windows.Forms;

namespace ElriLix.Geneva.Toutatis.WinCE
{
    /// <summary>
    /// Form shown while the program starts: the model name and the software version.
    /// </summary>
    public class SplashForm : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplashForm"/> class.
        /// </summary>
        /// <param name="softwareVersion">Version of the software.</param>
        /// <param name="modelName">Name of the instrument model.</param>
        public SplashForm(string softwareVersion, string modelName)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Location = Point.Empty;
            ClientSize = new Size(640, 480);
            BackColor = Color.White;
            Controls.Add(new Label
                             {
                                 Text = modelName + "\r\nV" + softwareVersion,
                                 Font = new Font(FontFamily.GenericSansSerif, 20f, FontStyle.Bold),
                                 TextAlign = ContentAlignment.MiddleCenter,
                                 Dock = DockStyle.Fill
                             });
        }
    }
}
