/*
 * Builds a borderless error screen without a control box from three labels: a title, a restart
 * message and a detail text. The title and restart texts come from resources. The detail text is
 * added later through Info. The constructor stores ExitForm, builds the controls, and then
 * replaces some of the designer's styles, so its own values win over those set in
 * InitializeComponent. Show handles pending window messages right after displaying the form,
 * before control returns to the caller.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Views.Properties;

namespace ElriLix.Geneva.Toutatis.WinCE
{
    /// <summary>
    /// Error form class, to show standard error message if this situation arrives.
    /// </summary>
    public class ErrorForm : Form
    {
        /// <summary>
        /// Constructor of an error form.
        /// </summary>
        /// <param name="exitForm">Is ok button existing in this view.</param>
        public ErrorForm(bool exitForm)
        {
            ExitForm = exitForm;
            InitializeComponent();

            ErrorTitle.Text = Resources.ErrorTitle;
            // Bold replaces the Normal font that the designer code gives the title.
            ErrorTitle.TextFont = ToutatisFont.Bold;
            ErrorTitle.TextAlignment = ToutatisTextAlignment.Center;
 

            restartText.Text = Resources.ErrorRestartMessage;
            // Right alignment here overrides the Center alignment set for restartText in
            // InitializeComponent.
            restartText.TextAlignment = ToutatisTextAlignment.Right;
            restartText.TextFont = ToutatisFont.Normal;

            ErrorInformation.TextAlignment = ToutatisTextAlignment.Center;
            ErrorInformation.TextFont = ToutatisFont.Small;
        }

        /// <summary>
        /// Specific information to add in the view.
        /// </summary>
        public string Info
        {
            // Info can only be written. Each assignment rebuilds the whole text as the resource
            // prefix, a blank line and the new value, so repeated calls replace the details rather
            // than add to them.
            set { ErrorInformation.Text = Resources.ErrorInformation + "\n\n" + value; }
        }

        /// <summary>
        /// Shows the form, then processes the pending window messages.
        /// </summary>
        public new void Show()
        {
            base.Show();
            Application.DoEvents();
        }

        #region Accessors/Modifiers

        /// <summary>
        /// Set once in the constructor, before the controls are built. Only this class can change
        /// it.
        /// </summary>
        public bool ExitForm { get; private set; }

        #endregion
        #region Components

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(ErrorForm));
            this.ErrorTitle = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.restartText = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.ErrorInformation = new global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // ErrorTitle
            // 
            this.ErrorTitle.AutoSize = false;
            this.ErrorTitle.BackColor = System.Drawing.Color.Transparent;
            this.ErrorTitle.BorderColor = System.Drawing.Color.White;
            this.ErrorTitle.BorderThickness = -1;
            this.ErrorTitle.CornerRadius = 0;
            resources.ApplyResources(this.ErrorTitle, "ErrorTitle");
            this.ErrorTitle.Name = "ErrorTitle";
            this.ErrorTitle.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.ErrorTitle.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Normal;
            this.ErrorTitle.WordWrap = true;
            // 
            // restartText
            // 
            this.restartText.AutoSize = false;
            this.restartText.BackColor = System.Drawing.Color.Transparent;
            this.restartText.BorderColor = System.Drawing.Color.White;
            this.restartText.BorderThickness = -1;
            this.restartText.CornerRadius = 0;
            resources.ApplyResources(this.restartText, "restartText");
            this.restartText.Name = "restartText";
            this.restartText.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.restartText.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Normal;
            this.restartText.WordWrap = true;
            // 
            // ErrorInformation
            // 
            this.ErrorInformation.AutoSize = false;
            this.ErrorInformation.BackColor = System.Drawing.Color.Transparent;
            this.ErrorInformation.BorderColor = System.Drawing.Color.Black;
            this.ErrorInformation.BorderThickness = -1;
            this.ErrorInformation.CornerRadius = 0;
            resources.ApplyResources(this.ErrorInformation, "ErrorInformation");
            this.ErrorInformation.Name = "ErrorInformation";
            this.ErrorInformation.TextAlignment = global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.ErrorInformation.TextFont = global::ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Small;
            this.ErrorInformation.WordWrap = true;
            // 
            // ErrorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.restartText);
            this.Controls.Add(this.ErrorInformation);
            this.Controls.Add(this.ErrorTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ErrorForm";
            this.ResumeLayout(false);
        }

        #region Components

        public ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label ErrorTitle;
        public ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label restartText;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label ErrorInformation;
        private IContainer components;

        #endregion
    }
}
