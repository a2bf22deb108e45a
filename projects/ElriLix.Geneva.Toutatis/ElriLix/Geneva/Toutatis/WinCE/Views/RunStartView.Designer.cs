namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class RunStartView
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunStartView));
            this.tileOperator = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileSample = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileStart = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.tileInformation = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.UserButton();
            this.pairOperator = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsSampleStandardOrLastCalibration = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsTitrant = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsElectrode = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.labelAdvices = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelSampleAnalysisType = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.choiceListSampleAnalysisType = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList();
            this.pgbCellStandby = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ThreeColorsProgressBar();
            this.labelSolutionName = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.choiceListSolutionName = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ChoiceList();
            this.lblProbeStatus = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.lblTitrantStatus = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.lblKFWarning = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.lblKFCellDriftValue = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.lblKFStabilityHeader = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.lblKFCellDriftHeader = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // tileOperator
            // 
            this.tileOperator.BackColor = System.Drawing.Color.Transparent;
            this.tileOperator.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.TechnicianOff;
            resources.ApplyResources(this.tileOperator, "tileOperator");
            this.tileOperator.Location = new System.Drawing.Point(10, 140);
            this.tileOperator.Size = new System.Drawing.Size(150, 90);
            this.tileOperator.Name = "tileOperator";
            this.tileOperator.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold;
            // 
            // tileSample
            // 
            this.tileSample.BackColor = System.Drawing.Color.Transparent;
            this.tileSample.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.WaterOff;
            resources.ApplyResources(this.tileSample, "tileSample");
            this.tileSample.Location = new System.Drawing.Point(10, 235);
            this.tileSample.Size = new System.Drawing.Size(150, 90);
            this.tileSample.Name = "tileSample";
            this.tileSample.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold;
            // 
            // tileStart
            // 
            this.tileStart.BackColor = System.Drawing.Color.Transparent;
            this.tileStart.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.OperatorOff;
            resources.ApplyResources(this.tileStart, "tileStart");
            this.tileStart.Location = new System.Drawing.Point(10, 330);
            this.tileStart.Size = new System.Drawing.Size(150, 100);
            this.tileStart.Name = "tileStart";
            this.tileStart.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold;
            // 
            // tileInformation
            // 
            this.tileInformation.BackColor = System.Drawing.Color.Transparent;
            this.tileInformation.Image = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisImage.MaterialOff;
            resources.ApplyResources(this.tileInformation, "tileInformation");
            this.tileInformation.Location = new System.Drawing.Point(10, 45);
            this.tileInformation.Size = new System.Drawing.Size(150, 90);
            this.tileInformation.Name = "tileInformation";
            this.tileInformation.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Bold;
            // 
            // pairOperator
            // 
            this.pairOperator.BackColor = System.Drawing.Color.Transparent;
            this.pairOperator.BoldLabelColor = System.Drawing.Color.Black;
            this.pairOperator.BoldSplitPercent = 35D;
            this.pairOperator.BoldText = "Operator:";
            this.pairOperator.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicBold;
            resources.ApplyResources(this.pairOperator, "pairOperator");
            this.pairOperator.Location = new System.Drawing.Point(170, 45);
            this.pairOperator.Size = new System.Drawing.Size(460, 28);
            this.pairOperator.Name = "pairOperator";
            this.pairOperator.NormalLabelColor = System.Drawing.Color.Black;
            this.pairOperator.NormalText = "!Operator!";
            this.pairOperator.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            // 
            // pairsSampleStandardOrLastCalibration
            // 
            this.pairsSampleStandardOrLastCalibration.BackColor = System.Drawing.Color.Transparent;
            this.pairsSampleStandardOrLastCalibration.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsSampleStandardOrLastCalibration.BoldSplitPercent = 35D;
            this.pairsSampleStandardOrLastCalibration.BoldText = "!Sample or Cal!:";
            this.pairsSampleStandardOrLastCalibration.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicBold;
            resources.ApplyResources(this.pairsSampleStandardOrLastCalibration, "pairsSampleStandardOrLastCalibration");
            this.pairsSampleStandardOrLastCalibration.Location = new System.Drawing.Point(170, 75);
            this.pairsSampleStandardOrLastCalibration.Size = new System.Drawing.Size(460, 28);
            this.pairsSampleStandardOrLastCalibration.Name = "pairsSampleStandardOrLastCalibration";
            this.pairsSampleStandardOrLastCalibration.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsSampleStandardOrLastCalibration.NormalText = "!Sample or Cal!";
            this.pairsSampleStandardOrLastCalibration.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            // 
            // pairsTitrant
            // 
            this.pairsTitrant.BackColor = System.Drawing.Color.Transparent;
            this.pairsTitrant.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsTitrant.BoldSplitPercent = 35D;
            this.pairsTitrant.BoldText = "Titrant:";
            this.pairsTitrant.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicBold;
            resources.ApplyResources(this.pairsTitrant, "pairsTitrant");
            this.pairsTitrant.Location = new System.Drawing.Point(170, 105);
            this.pairsTitrant.Size = new System.Drawing.Size(460, 28);
            this.pairsTitrant.Name = "pairsTitrant";
            this.pairsTitrant.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsTitrant.NormalText = "!Titrant!";
            this.pairsTitrant.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            // 
            // pairsElectrode
            // 
            this.pairsElectrode.BackColor = System.Drawing.Color.Transparent;
            this.pairsElectrode.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsElectrode.BoldSplitPercent = 35D;
            this.pairsElectrode.BoldText = "Electrode: ";
            this.pairsElectrode.BoldTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicBold;
            resources.ApplyResources(this.pairsElectrode, "pairsElectrode");
            this.pairsElectrode.Location = new System.Drawing.Point(170, 135);
            this.pairsElectrode.Size = new System.Drawing.Size(460, 28);
            this.pairsElectrode.Name = "pairsElectrode";
            this.pairsElectrode.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsElectrode.NormalText = "!Electrode!";
            this.pairsElectrode.RegularTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            // 
            // labelAdvices
            // 
            this.labelAdvices.AutoSize = false;
            this.labelAdvices.BackColor = System.Drawing.Color.Transparent;
            this.labelAdvices.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelAdvices.BorderThickness = -1;
            this.labelAdvices.CornerRadius = 0;
            resources.ApplyResources(this.labelAdvices, "labelAdvices");
            this.labelAdvices.Location = new System.Drawing.Point(170, 330);
            this.labelAdvices.Size = new System.Drawing.Size(460, 100);
            this.labelAdvices.Name = "labelAdvices";
            this.labelAdvices.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicBold;
            this.labelAdvices.WordWrap = true;
            // 
            // labelSampleAnalysisType
            // 
            this.labelSampleAnalysisType.AutoSize = false;
            this.labelSampleAnalysisType.BackColor = System.Drawing.Color.Transparent;
            this.labelSampleAnalysisType.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelSampleAnalysisType.BorderThickness = -1;
            this.labelSampleAnalysisType.CornerRadius = 0;
            resources.ApplyResources(this.labelSampleAnalysisType, "labelSampleAnalysisType");
            this.labelSampleAnalysisType.Location = new System.Drawing.Point(170, 240);
            this.labelSampleAnalysisType.Size = new System.Drawing.Size(200, 30);
            this.labelSampleAnalysisType.Name = "labelSampleAnalysisType";
            this.labelSampleAnalysisType.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicBold;
            this.labelSampleAnalysisType.WordWrap = true;
            // 
            // choiceListSampleAnalysisType
            // 
            this.choiceListSampleAnalysisType.ArrowsForeColor = System.Drawing.Color.White;
            this.choiceListSampleAnalysisType.BackColor = System.Drawing.Color.Transparent;
            this.choiceListSampleAnalysisType.IsSpinChanged = false;
            resources.ApplyResources(this.choiceListSampleAnalysisType, "choiceListSampleAnalysisType");
            this.choiceListSampleAnalysisType.Location = new System.Drawing.Point(375, 240);
            this.choiceListSampleAnalysisType.Size = new System.Drawing.Size(255, 30);
            this.choiceListSampleAnalysisType.Name = "choiceListSampleAnalysisType";
            this.choiceListSampleAnalysisType.SelectedBackColor = System.Drawing.Color.FromArgb(0, 102, 204);
            this.choiceListSampleAnalysisType.SelectedTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicRegular;
            this.choiceListSampleAnalysisType.ShowArrows = true;
            this.choiceListSampleAnalysisType.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.choiceListSampleAnalysisType.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            this.choiceListSampleAnalysisType.TextForeColor = System.Drawing.Color.Black;
            this.choiceListSampleAnalysisType.UnSelectedBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.choiceListSampleAnalysisType.Value = "ChoiceList";
            this.choiceListSampleAnalysisType.SelectionChanged += new System.EventHandler(this.choiceListAnalysisType_SelectionChanged);
            // 
            // pgbCellStandby
            // 
            this.pgbCellStandby.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pgbCellStandby, "pgbCellStandby");
            this.pgbCellStandby.Location = new System.Drawing.Point(275, 385);
            this.pgbCellStandby.Size = new System.Drawing.Size(200, 22);
            this.pgbCellStandby.Name = "pgbCellStandby";
            this.pgbCellStandby.ProgressCornerRadius = 11;
            this.pgbCellStandby.RoundedCornerRadius = 13;
            // 
            // labelSolutionName
            // 
            this.labelSolutionName.AutoSize = false;
            this.labelSolutionName.BackColor = System.Drawing.Color.Transparent;
            this.labelSolutionName.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelSolutionName.BorderThickness = -1;
            this.labelSolutionName.CornerRadius = 0;
            resources.ApplyResources(this.labelSolutionName, "labelSolutionName");
            this.labelSolutionName.Location = new System.Drawing.Point(170, 285);
            this.labelSolutionName.Size = new System.Drawing.Size(200, 30);
            this.labelSolutionName.Name = "labelSolutionName";
            this.labelSolutionName.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicBold;
            this.labelSolutionName.WordWrap = true;
            // 
            // choiceListSolutionName
            // 
            this.choiceListSolutionName.ArrowsForeColor = System.Drawing.Color.White;
            this.choiceListSolutionName.BackColor = System.Drawing.Color.Transparent;
            this.choiceListSolutionName.IsSpinChanged = false;
            resources.ApplyResources(this.choiceListSolutionName, "choiceListSolutionName");
            this.choiceListSolutionName.Location = new System.Drawing.Point(375, 285);
            this.choiceListSolutionName.Size = new System.Drawing.Size(255, 30);
            this.choiceListSolutionName.Name = "choiceListSolutionName";
            this.choiceListSolutionName.SelectedBackColor = System.Drawing.Color.FromArgb(0, 102, 204);
            this.choiceListSolutionName.SelectedTextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicRegular;
            this.choiceListSolutionName.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Center;
            this.choiceListSolutionName.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            this.choiceListSolutionName.TextForeColor = System.Drawing.Color.Black;
            this.choiceListSolutionName.UnSelectedBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.choiceListSolutionName.Value = "ChoiceList";
            // 
            // lblProbeStatus
            // 
            this.lblProbeStatus.AutoSize = false;
            this.lblProbeStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblProbeStatus.BorderColor = System.Drawing.SystemColors.WindowText;
            this.lblProbeStatus.BorderThickness = -1;
            this.lblProbeStatus.CornerRadius = 0;
            this.lblProbeStatus.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.lblProbeStatus, "lblProbeStatus");
            this.lblProbeStatus.Location = new System.Drawing.Point(170, 165);
            this.lblProbeStatus.Size = new System.Drawing.Size(460, 25);
            this.lblProbeStatus.Name = "lblProbeStatus";
            this.lblProbeStatus.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicBold;
            this.lblProbeStatus.WordWrap = true;
            // 
            // lblTitrantStatus
            // 
            this.lblTitrantStatus.AutoSize = false;
            this.lblTitrantStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblTitrantStatus.BorderColor = System.Drawing.SystemColors.WindowText;
            this.lblTitrantStatus.BorderThickness = -1;
            this.lblTitrantStatus.CornerRadius = 0;
            this.lblTitrantStatus.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.lblTitrantStatus, "lblTitrantStatus");
            this.lblTitrantStatus.Location = new System.Drawing.Point(170, 192);
            this.lblTitrantStatus.Size = new System.Drawing.Size(460, 25);
            this.lblTitrantStatus.Name = "lblTitrantStatus";
            this.lblTitrantStatus.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicBold;
            this.lblTitrantStatus.WordWrap = true;
            // 
            // lblKFWarning
            // 
            this.lblKFWarning.AutoSize = false;
            this.lblKFWarning.BackColor = System.Drawing.Color.Transparent;
            this.lblKFWarning.BorderColor = System.Drawing.SystemColors.WindowText;
            this.lblKFWarning.BorderThickness = -1;
            this.lblKFWarning.CornerRadius = 0;
            this.lblKFWarning.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.lblKFWarning, "lblKFWarning");
            this.lblKFWarning.Location = new System.Drawing.Point(480, 385);
            this.lblKFWarning.Size = new System.Drawing.Size(150, 47);
            this.lblKFWarning.Name = "lblKFWarning";
            this.lblKFWarning.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicBold;
            this.lblKFWarning.WordWrap = true;
            // 
            // lblKFCellDriftValue
            // 
            this.lblKFCellDriftValue.AutoSize = false;
            this.lblKFCellDriftValue.BackColor = System.Drawing.Color.Transparent;
            this.lblKFCellDriftValue.BorderColor = System.Drawing.Color.White;
            this.lblKFCellDriftValue.BorderThickness = -1;
            this.lblKFCellDriftValue.CornerRadius = 0;
            resources.ApplyResources(this.lblKFCellDriftValue, "lblKFCellDriftValue");
            this.lblKFCellDriftValue.Location = new System.Drawing.Point(325, 410);
            this.lblKFCellDriftValue.Size = new System.Drawing.Size(150, 22);
            this.lblKFCellDriftValue.Name = "lblKFCellDriftValue";
            this.lblKFCellDriftValue.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.Regular;
            this.lblKFCellDriftValue.WordWrap = true;
            // 
            // lblKFStabilityHeader
            // 
            this.lblKFStabilityHeader.AutoSize = false;
            this.lblKFStabilityHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblKFStabilityHeader.BorderColor = System.Drawing.Color.White;
            this.lblKFStabilityHeader.BorderThickness = -1;
            this.lblKFStabilityHeader.CornerRadius = 0;
            resources.ApplyResources(this.lblKFStabilityHeader, "lblKFStabilityHeader");
            this.lblKFStabilityHeader.Location = new System.Drawing.Point(170, 385);
            this.lblKFStabilityHeader.Size = new System.Drawing.Size(100, 22);
            this.lblKFStabilityHeader.Name = "lblKFStabilityHeader";
            this.lblKFStabilityHeader.TextAlignment = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisTextAlignment.Left;
            this.lblKFStabilityHeader.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicBold;
            this.lblKFStabilityHeader.WordWrap = true;
            // 
            // lblKFCellDriftHeader
            // 
            this.lblKFCellDriftHeader.AutoSize = false;
            this.lblKFCellDriftHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblKFCellDriftHeader.BorderColor = System.Drawing.Color.White;
            this.lblKFCellDriftHeader.BorderThickness = -1;
            this.lblKFCellDriftHeader.CornerRadius = 0;
            resources.ApplyResources(this.lblKFCellDriftHeader, "lblKFCellDriftHeader");
            this.lblKFCellDriftHeader.Location = new System.Drawing.Point(170, 410);
            this.lblKFCellDriftHeader.Size = new System.Drawing.Size(150, 22);
            this.lblKFCellDriftHeader.Name = "lblKFCellDriftHeader";
            this.lblKFCellDriftHeader.TextFont = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ToutatisFont.ItalicBold;
            this.lblKFCellDriftHeader.WordWrap = true;
            // 
            // RunStartView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblKFCellDriftHeader);
            this.Controls.Add(this.lblKFCellDriftValue);
            this.Controls.Add(this.lblKFWarning);
            this.Controls.Add(this.lblKFStabilityHeader);
            this.Controls.Add(this.lblTitrantStatus);
            this.Controls.Add(this.lblProbeStatus);
            this.Controls.Add(this.choiceListSampleAnalysisType);
            this.Controls.Add(this.choiceListSolutionName);
            this.Controls.Add(this.labelSolutionName);
            this.Controls.Add(this.pgbCellStandby);
            this.Controls.Add(this.labelSampleAnalysisType);
            this.Controls.Add(this.labelAdvices);
            this.Controls.Add(this.pairsElectrode);
            this.Controls.Add(this.pairsTitrant);
            this.Controls.Add(this.pairsSampleStandardOrLastCalibration);
            this.Controls.Add(this.pairOperator);
            this.Controls.Add(this.tileInformation);
            this.Controls.Add(this.tileStart);
            this.Controls.Add(this.tileSample);
            this.Controls.Add(this.tileOperator);
            this.Name = "RunStartView";
            this.Controls.SetChildIndex(this.tileOperator, 0);
            this.Controls.SetChildIndex(this.tileSample, 0);
            this.Controls.SetChildIndex(this.tileStart, 0);
            this.Controls.SetChildIndex(this.tileInformation, 0);
            this.Controls.SetChildIndex(this.pairOperator, 0);
            this.Controls.SetChildIndex(this.pairsSampleStandardOrLastCalibration, 0);
            this.Controls.SetChildIndex(this.pairsTitrant, 0);
            this.Controls.SetChildIndex(this.pairsElectrode, 0);
            this.Controls.SetChildIndex(this.labelAdvices, 0);
            this.Controls.SetChildIndex(this.labelSampleAnalysisType, 0);
            this.Controls.SetChildIndex(this.pgbCellStandby, 0);
            this.Controls.SetChildIndex(this.labelSolutionName, 0);
            this.Controls.SetChildIndex(this.choiceListSolutionName, 0);
            this.Controls.SetChildIndex(this.choiceListSampleAnalysisType, 0);
            this.Controls.SetChildIndex(this.lblProbeStatus, 0);
            this.Controls.SetChildIndex(this.lblTitrantStatus, 0);
            this.Controls.SetChildIndex(this.lblKFStabilityHeader, 0);
            this.Controls.SetChildIndex(this.lblKFWarning, 0);
            this.Controls.SetChildIndex(this.lblKFCellDriftValue, 0);
            this.Controls.SetChildIndex(this.lblKFCellDriftHeader, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private GraphicLibrary.UserButton tileOperator;
        private GraphicLibrary.UserButton tileSample;
        private GraphicLibrary.UserButton tileStart;
        private GraphicLibrary.UserButton tileInformation;
        private GraphicLibrary.Pairs pairOperator;
        private GraphicLibrary.Pairs pairsSampleStandardOrLastCalibration;
        private GraphicLibrary.Pairs pairsTitrant;
        private GraphicLibrary.Pairs pairsElectrode;
        private GraphicLibrary.Label labelAdvices;
        private GraphicLibrary.Label labelSampleAnalysisType;
        private GraphicLibrary.ChoiceList choiceListSampleAnalysisType;
        private GraphicLibrary.ThreeColorsProgressBar pgbCellStandby;
        private GraphicLibrary.Label labelSolutionName;
        private GraphicLibrary.ChoiceList choiceListSolutionName;
        private GraphicLibrary.Label lblProbeStatus;
        private GraphicLibrary.Label lblTitrantStatus;
        private GraphicLibrary.Label lblKFWarning;
        private GraphicLibrary.Label lblKFCellDriftValue;
        private GraphicLibrary.Label lblKFStabilityHeader;
        private GraphicLibrary.Label lblKFCellDriftHeader;
    }
}
