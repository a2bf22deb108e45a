using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using System;
using System.ComponentModel;
using System.Drawing;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public class SyringeTestResultView : View, ISyringeTestResultView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Pairs pairsSyringeType;
        private Pairs pairsOperator;
        private Pairs pairsSyringeVolume;
        private Pairs pairTemperature;
        private ResultBox resultBox;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyringeTestResultView));
            this.pairsSyringeType = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsOperator = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsSyringeVolume = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairTemperature = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.resultBox = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultBox();
            this.SuspendLayout();
            // 
            // pairsSyringeType
            // 
            this.pairsSyringeType.BackColor = System.Drawing.Color.Transparent;
            this.pairsSyringeType.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsSyringeType.BoldSplitPercent = 30;
            this.pairsSyringeType.BoldText = "Syringe Type:";
            this.pairsSyringeType.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.TinyRegularError;
            resources.ApplyResources(this.pairsSyringeType, "pairsSyringeType");
            this.pairsSyringeType.Name = "pairsSyringeType";
            this.pairsSyringeType.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsSyringeType.NormalText = "!Syringe!";
            this.pairsSyringeType.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Tiny;
            // 
            // pairsOperator
            // 
            this.pairsOperator.BackColor = System.Drawing.Color.Transparent;
            this.pairsOperator.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsOperator.BoldSplitPercent = 30;
            this.pairsOperator.BoldText = "Operator";
            this.pairsOperator.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.TinyRegularError;
            resources.ApplyResources(this.pairsOperator, "pairsOperator");
            this.pairsOperator.Name = "pairsOperator";
            this.pairsOperator.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsOperator.NormalText = "!Operator!";
            this.pairsOperator.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Tiny;
            // 
            // pairsSyringeVolume
            // 
            this.pairsSyringeVolume.BackColor = System.Drawing.Color.Transparent;
            this.pairsSyringeVolume.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsSyringeVolume.BoldSplitPercent = 30;
            this.pairsSyringeVolume.BoldText = "Syringe Volume";
            this.pairsSyringeVolume.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.TinyRegularError;
            resources.ApplyResources(this.pairsSyringeVolume, "pairsSyringeVolume");
            this.pairsSyringeVolume.Name = "pairsSyringeVolume";
            this.pairsSyringeVolume.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsSyringeVolume.NormalText = "!Volume!";
            this.pairsSyringeVolume.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Tiny;
            // 
            // pairTemperature
            // 
            this.pairTemperature.BackColor = System.Drawing.Color.Transparent;
            this.pairTemperature.BoldLabelColor = System.Drawing.Color.Black;
            this.pairTemperature.BoldSplitPercent = 55;
            this.pairTemperature.BoldText = "Temperature:";
            resources.ApplyResources(this.pairTemperature, "pairTemperature");
            this.pairTemperature.Name = "pairTemperature";
            this.pairTemperature.NormalLabelColor = System.Drawing.Color.Black;
            this.pairTemperature.NormalText = "Temp";
            // 
            // resultBox
            // 
            this.resultBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.resultBox, "resultBox");
            this.resultBox.MainResultTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.MediumBold;
            this.resultBox.Name = "resultBox";
            this.resultBox.SecondaryResultTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.TinyRegularError;
            // 
            // SyringeTestResultView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.resultBox);
            this.Controls.Add(this.pairTemperature);
            this.Controls.Add(this.pairsSyringeVolume);
            this.Controls.Add(this.pairsOperator);
            this.Controls.Add(this.pairsSyringeType);
            this.Name = "SyringeTestResultView";
            this.Controls.SetChildIndex(this.pairsSyringeType, 0);
            this.Controls.SetChildIndex(this.pairsOperator, 0);
            this.Controls.SetChildIndex(this.pairsSyringeVolume, 0);
            this.Controls.SetChildIndex(this.pairTemperature, 0);
            this.Controls.SetChildIndex(this.resultBox, 0);
            this.ResumeLayout(false);

        }

        #endregion


        public SyringeTestResultView(ElriLix.Geneva.WinCE.Tools.ILogger logger, ElriLix.Geneva.Common.Services.ISoundsPlayer player)
            : base(logger, player)
        {
            this.InitializeComponent();
            // The form resource places no result box: the verdict and the tested volumes below the lines, the screen's width (before the presenter adds them).
            this.resultBox.Bounds = new Rectangle(10, 230, 620, 80);
        }


        public void MainInformation(string firstInfo, string secondaryInfo, StatusIndicator status)
        {
            this.resultBox.Items.Add(new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ResultItem()
            {
                MainResultText = firstInfo,
                SecondaryResultText = secondaryInfo,
                Status = status.ToResultStatus()
            });
            this.resultBox.StartAnimation();
        }

        private EventHandler<System.EventArgs> loadResultGrid;
        public event EventHandler<System.EventArgs> LoadResultGrid
        {
            add
            {
                this.loadResultGrid += value;
            }
            remove
            {
                this.loadResultGrid -= value;
            }
        }
        public string Operator
        {
            set { this.pairsOperator.NormalText = value; }
        }
        public void Terminate()
        {
        }

        public void AddResult(string value, string alarmText, StatusIndicator colorIndicator)
        {
        }
        public string Temperature
        {
            set
            {
                this.pairTemperature.NormalText = value;
                this.pairTemperature.Visible = !string.IsNullOrEmpty(value);
            }
        }
        public string SyringeType
        {
            set
            {
                this.pairsSyringeType.NormalText = value;
                this.pairsSyringeType.Visible = !string.IsNullOrEmpty(value);
            }
        }

        public string Result
        {
            set
            {
            }
        }
        public string TestedVolumes
        {
            set
            {
            }
        }
        public string User
        {
            set
            {
                pairsOperator.NormalText = value;
                pairsOperator.Visible = !string.IsNullOrEmpty(value);
            }
        }
        public string SyringeVolume
        {
            set
            {
                pairsSyringeVolume.NormalText = value;
                pairsSyringeVolume.Visible = !string.IsNullOrEmpty(value);
            }
        }
        protected override void ProcessKeyDown(System.Windows.Forms.Keys key)
        {
            switch (key)
            {
                case System.Windows.Forms.Keys.Left:
                    this.loadResultGrid(this, new EventArgs());
                    break;
                case System.Windows.Forms.Keys.Right:
                    this.loadResultGrid(this, new EventArgs());
                    break;
            }
            base.ProcessKeyDown(key);
        }
    }
}
