using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public partial class PurgeView : View, IPurgeView
    {
        #region Variable declarations
        private System.ComponentModel.IContainer components;
        #endregion

        #region Components Designer generated code
        #region Constructor & destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PurgeView"/> class.
        /// </summary>
        public PurgeView(ILogger logger, ElriLix.Geneva.Common.Services.ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods

        #endregion

        #region protected methods

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && ( components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private methods

        #region Methods

        /// <summary> 
        /// Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurgeView));
            this.SuspendLayout();
            // 
            // $this
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PurgeView";
            this.ResumeLayout(false);
        }

        #endregion

        #region Events

        #endregion

        #endregion
        #endregion
    }
}
