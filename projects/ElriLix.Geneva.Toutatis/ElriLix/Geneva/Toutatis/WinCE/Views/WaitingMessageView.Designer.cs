using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class WaitingMessageView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (WaitingMessageView));
            this.oneSecondTimer = new System.Windows.Forms.Timer();
            this.WaitingMessage = new InformationBox();
            this.SuspendLayout();
            // 
            // oneSecondTimer
            // 
            this.oneSecondTimer.Interval = 1000;
            this.oneSecondTimer.Tick += new System.EventHandler(this.oneSecondTimer_Tick);
            // 
            // WaitingMessage
            // 
            this.WaitingMessage.BackColor = System.Drawing.Color.Transparent;
            this.WaitingMessage.BorderThickness = 5;
            this.WaitingMessage.CornerRadius = 10;
            this.WaitingMessage.ImageTextRelation = ImageTextRelation.ImageNearText;
            resources.ApplyResources(this.WaitingMessage, "WaitingMessage");
            this.WaitingMessage.Location = new System.Drawing.Point(0, 0);
            this.WaitingMessage.Name = "WaitingMessage";
            this.WaitingMessage.Size = new System.Drawing.Size(640, 120);
            this.WaitingMessage.TabStop = false;
            this.WaitingMessage.TextFont = ToutatisFont.Medium;
            // 
            // WaitingMessageView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.ControlBox = false;
            this.Controls.Add(this.WaitingMessage);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitingMessageView";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.WaitingMessageView_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer oneSecondTimer;
        private InformationBox WaitingMessage;

    }
}
