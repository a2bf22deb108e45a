using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class InformationView
    {
        #region Variable declarations

        private System.ComponentModel.IContainer components;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ScrollablePanel scrollablePanel;
        #endregion

        #region Components Designer generated code

        #region Public methods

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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(InformationView));
            this.scrollablePanel = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ScrollablePanel();
            this.SuspendLayout();
            // 
            // scrollablePanel
            // 
            this.scrollablePanel.IsPageScroll = true;
            this.scrollablePanel.IsScrollable = true;
            resources.ApplyResources(this.scrollablePanel, "scrollablePanel");
            this.scrollablePanel.Location = new System.Drawing.Point(10, 45);
            this.scrollablePanel.Size = new System.Drawing.Size(620, 390);
            this.scrollablePanel.Name = "scrollablePanel";
            this.scrollablePanel.PanelText = "";
            this.scrollablePanel.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.scrollablePanel.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MontserratRegular10;
            this.scrollablePanel.WordWrap = true;
            this.scrollablePanel.KeyDownScrollablePanel += new System.EventHandler<System.Windows.Forms.KeyEventArgs>(this.scrollablePanel_KeyDownScrollablePanel);
            // 
            // $this
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.scrollablePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "InformationView";
            this.Controls.SetChildIndex(this.scrollablePanel, 0);
            this.ResumeLayout(false);
        }


        #endregion

        #endregion
        #endregion
    }
}
