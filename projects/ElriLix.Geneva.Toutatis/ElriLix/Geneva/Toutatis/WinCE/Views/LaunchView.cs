/*
 * Shows one word-wrapped, left-aligned message in large text: the constructor builds the label
 * through InitializeComponent, and the Message property reads and writes that label's text
 * directly.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using Label = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public class LaunchView : View, ILaunchView
    {
        private IContainer components;
        private Label labelMessage;

        public LaunchView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();
        }

        /// <summary>
        /// There is no conversion or caching, so the value read back is whatever the label holds
        /// right now.
        /// </summary>
        public string Message
        {
            get => labelMessage.Text;

            set => labelMessage.Text = value;
        }

        /// <summary>
        /// The components container is disposed only when it is set, and always before the base
        /// view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(LaunchView));
            labelMessage = new Label();
            SuspendLayout();
            // 
            // labelMessage
            // 
            labelMessage.AutoSize = false;
            labelMessage.BackColor = Color.Transparent;
            labelMessage.BorderColor = SystemColors.WindowFrame;
            labelMessage.BorderThickness = -1;
            labelMessage.CornerRadius = 0;
            resources.ApplyResources(labelMessage, "labelMessage");
            labelMessage.Name = "labelMessage";
            labelMessage.TextAlignment = ToutatisTextAlignment.Left;
            labelMessage.TextFont = ToutatisFont.Large;
            labelMessage.WordWrap = true;
            // 
            // LaunchView
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            Controls.Add(labelMessage);
            Name = "LaunchView";
            Controls.SetChildIndex(labelMessage, 0);
            ResumeLayout(false);
        }
    }
}
