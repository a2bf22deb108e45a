/*
 * Language selection screen that adds four centered, word-wrapped labels next to the inherited
 * list box: a preview heading followed by samples of long date-time, short date-time and number
 * text. Callers fill the three samples through set-only properties, while the preview heading
 * takes its text only from the form resources. The constructor narrows the list and stacks the
 * labels in a fixed column.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
    using ElriLix.Geneva.WinCE.Tools;

    public class SelectLanguageView : ListBoxSelectionView, ISelectLanguageView
    {
        /// <summary>
        /// Container class to hold all the itnernal controls.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelPreview;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelLongDateTime;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelShortDateTime;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelNumberSample;

        /// <summary>
        /// Dispose of the object.
        /// </summary>
        /// <param name="disposing">
        /// whether or not to dispose of managed resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(SelectLanguageView));
            this.labelPreview = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelLongDateTime = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelShortDateTime = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelNumberSample = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            //
            // labelPreview
            //
            this.labelPreview.AutoSize = false;
            this.labelPreview.BackColor = System.Drawing.Color.Transparent;
            this.labelPreview.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelPreview.BorderThickness = -1;
            this.labelPreview.CornerRadius = 0;
            resources.ApplyResources(this.labelPreview, "labelPreview");
            this.labelPreview.Name = "labelPreview";
            this.labelPreview.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.labelPreview.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold;
            this.labelPreview.WordWrap = true;
            //
            // labelLongDateTime
            //
            this.labelLongDateTime.AutoSize = false;
            this.labelLongDateTime.BackColor = System.Drawing.Color.Transparent;
            this.labelLongDateTime.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelLongDateTime.BorderThickness = -1;
            this.labelLongDateTime.CornerRadius = 0;
            resources.ApplyResources(this.labelLongDateTime, "labelLongDateTime");
            this.labelLongDateTime.Name = "labelLongDateTime";
            this.labelLongDateTime.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.labelLongDateTime.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.labelLongDateTime.WordWrap = true;
            //
            // labelShortDateTime
            //
            this.labelShortDateTime.AutoSize = false;
            this.labelShortDateTime.BackColor = System.Drawing.Color.Transparent;
            this.labelShortDateTime.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelShortDateTime.BorderThickness = -1;
            this.labelShortDateTime.CornerRadius = 0;
            resources.ApplyResources(this.labelShortDateTime, "labelShortDateTime");
            this.labelShortDateTime.Name = "labelShortDateTime";
            this.labelShortDateTime.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.labelShortDateTime.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.labelShortDateTime.WordWrap = true;
            //
            // labelNumberSample
            //
            this.labelNumberSample.AutoSize = false;
            this.labelNumberSample.BackColor = System.Drawing.Color.Transparent;
            this.labelNumberSample.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelNumberSample.BorderThickness = -1;
            this.labelNumberSample.CornerRadius = 0;
            resources.ApplyResources(this.labelNumberSample, "labelNumberSample");
            this.labelNumberSample.Name = "labelNumberSample";
            this.labelNumberSample.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.labelNumberSample.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.labelNumberSample.WordWrap = true;
            //
            // SelectLanguageView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelNumberSample);
            this.Controls.Add(this.labelShortDateTime);
            this.Controls.Add(this.labelLongDateTime);
            this.Controls.Add(this.labelPreview);
            this.Name = "SelectLanguageView";
            this.Controls.SetChildIndex(this.labelPreview, 0);
            this.Controls.SetChildIndex(this.labelLongDateTime, 0);
            this.Controls.SetChildIndex(this.labelShortDateTime, 0);
            this.Controls.SetChildIndex(this.labelNumberSample, 0);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Instantiates a new SelectLanguageView instance. 
        /// </summary>
        /// <param name="logger">
        /// Service used to report errors and log events.
        /// </param>
        /// <param name="player">
        /// Service used to play sounds.
        /// </param>
        public SelectLanguageView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            // Creates the labels first, since the layout below sets their bounds.
            this.InitializeComponent();
            // The form resource places no preview line: beside the languages' list, which leaves them its right part.
            this.listBoxDisplayed.Width = 280;
            // Stacks the four labels in a column at x 340, each 290 wide and 44 high, so their
            // tops are 78, 122, 166 and 210 and the column ends at 254.
            int top = 78;
            foreach (var line in new[] { this.labelPreview, this.labelLongDateTime, this.labelShortDateTime, this.labelNumberSample })
            {
                line.Bounds = new Rectangle(340, top, 290, 44);
                top += 44;
            }
        }

        /// <summary>
        /// Text of the long date-time sample, the second line of the column under the preview
        /// heading.
        /// </summary>
        public string LongDateTimeString
        {
            set
            {
                this.labelLongDateTime.Text = value;
            }
        }

        public string ShortDateTimeString
        {
            set
            {
                this.labelShortDateTime.Text = value;
            }
        }

        /// <summary>
        /// Text of the number sample, the last line of the column.
        /// </summary>
        public string NumberSampleString
        {
            set
            {
                this.labelNumberSample.Text = value;
            }
        }
    }
}
