namespace BuretteTest
{
    partial class BuretteForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.btnFill = new System.Windows.Forms.Button();
            this.btnDeliver = new System.Windows.Forms.Button();
            this.btnDose = new System.Windows.Forms.Button();
            this.btnEmptyToBeaker = new System.Windows.Forms.Button();
            this.btnEmptyToBottle = new System.Windows.Forms.Button();
            this.btnPurgeAll = new System.Windows.Forms.Button();
            this.btnPurgeOne = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.comboSyringe = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.volumeToDeliver = new System.Windows.Forms.TextBox();
            this.flowRateToDose = new System.Windows.Forms.TextBox();
            this.errStatus = new System.Windows.Forms.Label();
            this.lblBuretteStatus = new System.Windows.Forms.Label();
            this.lblEvent = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblBuretteParams = new System.Windows.Forms.Label();
            this.lblSyringeOneParams = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblSyringeTwoParams = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer();
            this.btnStartStopCycles = new System.Windows.Forms.Button();
            this.lblDeliveredVolume = new System.Windows.Forms.Label();
            this.volumeTestToDeliver = new System.Windows.Forms.TextBox();
            this.btnVolumeTest = new System.Windows.Forms.Button();
            this.btnManualFill = new System.Windows.Forms.Button();
            this.timer2 = new System.Windows.Forms.Timer();
            this.cycleDelay = new System.Windows.Forms.TextBox();
            this.lblCycleDelayProgress = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnFill
            // 
            this.btnFill.Location = new System.Drawing.Point(285, 108);
            this.btnFill.Name = "btnFill";
            this.btnFill.Size = new System.Drawing.Size(197, 24);
            this.btnFill.TabIndex = 5;
            this.btnFill.Text = "Fill";
            this.btnFill.Click += new System.EventHandler(this.btnFill_Click);
            // 
            // btnDeliver
            // 
            this.btnDeliver.Location = new System.Drawing.Point(36, 139);
            this.btnDeliver.Name = "btnDeliver";
            this.btnDeliver.Size = new System.Drawing.Size(111, 24);
            this.btnDeliver.TabIndex = 6;
            this.btnDeliver.Text = "Deliver (mL)";
            this.btnDeliver.Click += new System.EventHandler(this.btnDeliver_Click);
            // 
            // btnDose
            // 
            this.btnDose.Location = new System.Drawing.Point(36, 169);
            this.btnDose.Name = "btnDose";
            this.btnDose.Size = new System.Drawing.Size(111, 24);
            this.btnDose.TabIndex = 7;
            this.btnDose.Text = "Dose (mL/min)";
            this.btnDose.Click += new System.EventHandler(this.btnDose_Click);
            // 
            // btnEmptyToBeaker
            // 
            this.btnEmptyToBeaker.Location = new System.Drawing.Point(36, 199);
            this.btnEmptyToBeaker.Name = "btnEmptyToBeaker";
            this.btnEmptyToBeaker.Size = new System.Drawing.Size(197, 24);
            this.btnEmptyToBeaker.TabIndex = 8;
            this.btnEmptyToBeaker.Text = "Empty To Beaker";
            this.btnEmptyToBeaker.Click += new System.EventHandler(this.btnEmptyToBeaker_Click);
            // 
            // btnEmptyToBottle
            // 
            this.btnEmptyToBottle.Location = new System.Drawing.Point(285, 199);
            this.btnEmptyToBottle.Name = "btnEmptyToBottle";
            this.btnEmptyToBottle.Size = new System.Drawing.Size(197, 24);
            this.btnEmptyToBottle.TabIndex = 9;
            this.btnEmptyToBottle.Text = "Empty To Bottle";
            this.btnEmptyToBottle.Click += new System.EventHandler(this.btnEmptyToBottle_Click);
            // 
            // btnPurgeAll
            // 
            this.btnPurgeAll.Location = new System.Drawing.Point(285, 169);
            this.btnPurgeAll.Name = "btnPurgeAll";
            this.btnPurgeAll.Size = new System.Drawing.Size(197, 24);
            this.btnPurgeAll.TabIndex = 10;
            this.btnPurgeAll.Text = "Purge All";
            this.btnPurgeAll.Click += new System.EventHandler(this.btnPurgeAll_Click);
            // 
            // btnPurgeOne
            // 
            this.btnPurgeOne.Location = new System.Drawing.Point(36, 229);
            this.btnPurgeOne.Name = "btnPurgeOne";
            this.btnPurgeOne.Size = new System.Drawing.Size(197, 24);
            this.btnPurgeOne.TabIndex = 11;
            this.btnPurgeOne.Text = "Purge One";
            this.btnPurgeOne.Click += new System.EventHandler(this.btnPurgeOne_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(285, 229);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(197, 24);
            this.btnStop.TabIndex = 13;
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // comboSyringe
            // 
            this.comboSyringe.Location = new System.Drawing.Point(109, 107);
            this.comboSyringe.Name = "comboSyringe";
            this.comboSyringe.Size = new System.Drawing.Size(124, 23);
            this.comboSyringe.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(36, 108);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 24);
            this.label1.Text = "Syringe";
            // 
            // volumeToDeliver
            // 
            this.volumeToDeliver.Location = new System.Drawing.Point(153, 139);
            this.volumeToDeliver.Name = "volumeToDeliver";
            this.volumeToDeliver.Size = new System.Drawing.Size(80, 23);
            this.volumeToDeliver.TabIndex = 18;
            this.volumeToDeliver.Text = "0.1";
            // 
            // flowRateToDose
            // 
            this.flowRateToDose.Location = new System.Drawing.Point(153, 170);
            this.flowRateToDose.Name = "flowRateToDose";
            this.flowRateToDose.Size = new System.Drawing.Size(80, 23);
            this.flowRateToDose.TabIndex = 19;
            this.flowRateToDose.Text = "5";
            // 
            // errStatus
            // 
            this.errStatus.BackColor = System.Drawing.Color.Red;
            this.errStatus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.errStatus.Location = new System.Drawing.Point(40, 404);
            this.errStatus.Name = "errStatus";
            this.errStatus.Size = new System.Drawing.Size(442, 23);
            this.errStatus.Text = "Last Command Failed";
            this.errStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.errStatus.Visible = false;
            // 
            // lblBuretteStatus
            // 
            this.lblBuretteStatus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblBuretteStatus.Location = new System.Drawing.Point(40, 348);
            this.lblBuretteStatus.Name = "lblBuretteStatus";
            this.lblBuretteStatus.Size = new System.Drawing.Size(193, 23);
            this.lblBuretteStatus.Text = "Burette Status";
            this.lblBuretteStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblEvent
            // 
            this.lblEvent.BackColor = System.Drawing.Color.Lime;
            this.lblEvent.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblEvent.Location = new System.Drawing.Point(40, 375);
            this.lblEvent.Name = "lblEvent";
            this.lblEvent.Size = new System.Drawing.Size(442, 23);
            this.lblEvent.Text = "Action Completed Event";
            this.lblEvent.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblEvent.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(146, 20);
            this.label2.Text = "Burette params";
            // 
            // lblBuretteParams
            // 
            this.lblBuretteParams.Location = new System.Drawing.Point(17, 15);
            this.lblBuretteParams.Name = "lblBuretteParams";
            this.lblBuretteParams.Size = new System.Drawing.Size(496, 20);
            this.lblBuretteParams.Text = "{ SyringeStroke }";
            // 
            // lblSyringeOneParams
            // 
            this.lblSyringeOneParams.Location = new System.Drawing.Point(17, 47);
            this.lblSyringeOneParams.Name = "lblSyringeOneParams";
            this.lblSyringeOneParams.Size = new System.Drawing.Size(496, 20);
            this.lblSyringeOneParams.Text = "{ Volume, FlowRates, etc }";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(146, 20);
            this.label5.Text = "Syringe One params";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 62);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(146, 20);
            this.label7.Text = "Syringe Two params";
            // 
            // lblSyringeTwoParams
            // 
            this.lblSyringeTwoParams.Location = new System.Drawing.Point(17, 80);
            this.lblSyringeTwoParams.Name = "lblSyringeTwoParams";
            this.lblSyringeTwoParams.Size = new System.Drawing.Size(496, 20);
            this.lblSyringeTwoParams.Text = "{ Volume, FlowRates, etc }";
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnStartStopCycles
            // 
            this.btnStartStopCycles.Location = new System.Drawing.Point(36, 274);
            this.btnStartStopCycles.Name = "btnStartStopCycles";
            this.btnStartStopCycles.Size = new System.Drawing.Size(250, 24);
            this.btnStartStopCycles.TabIndex = 21;
            this.btnStartStopCycles.Text = "Start cycles";
            this.btnStartStopCycles.Click += new System.EventHandler(this.btnStartStopCycles_Click);
            // 
            // lblDeliveredVolume
            // 
            this.lblDeliveredVolume.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblDeliveredVolume.Location = new System.Drawing.Point(231, 348);
            this.lblDeliveredVolume.Name = "lblDeliveredVolume";
            this.lblDeliveredVolume.Size = new System.Drawing.Size(282, 23);
            this.lblDeliveredVolume.Text = "Delivered Volume";
            this.lblDeliveredVolume.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // volumeTestToDeliver
            // 
            this.volumeTestToDeliver.Location = new System.Drawing.Point(356, 305);
            this.volumeTestToDeliver.Name = "volumeTestToDeliver";
            this.volumeTestToDeliver.Size = new System.Drawing.Size(60, 23);
            this.volumeTestToDeliver.TabIndex = 33;
            this.volumeTestToDeliver.Text = "1";
            // 
            // btnVolumeTest
            // 
            this.btnVolumeTest.Location = new System.Drawing.Point(36, 304);
            this.btnVolumeTest.Name = "btnVolumeTest";
            this.btnVolumeTest.Size = new System.Drawing.Size(314, 24);
            this.btnVolumeTest.TabIndex = 32;
            this.btnVolumeTest.Text = "Volume test (mL)";
            this.btnVolumeTest.Click += new System.EventHandler(this.btnVolumeTest_Click);
            // 
            // btnManualFill
            // 
            this.btnManualFill.Location = new System.Drawing.Point(285, 138);
            this.btnManualFill.Name = "btnManualFill";
            this.btnManualFill.Size = new System.Drawing.Size(197, 24);
            this.btnManualFill.TabIndex = 46;
            this.btnManualFill.Text = "Manual Fill";
            this.btnManualFill.Click += new System.EventHandler(this.btnManualFill_Click);
            // 
            // timer2
            // 
            this.timer2.Interval = 3000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // cycleDelay
            // 
            this.cycleDelay.Location = new System.Drawing.Point(356, 274);
            this.cycleDelay.Name = "cycleDelay";
            this.cycleDelay.Size = new System.Drawing.Size(60, 23);
            this.cycleDelay.TabIndex = 59;
            this.cycleDelay.Text = "560";
            // 
            // lblCycleDelayProgress
            // 
            this.lblCycleDelayProgress.Location = new System.Drawing.Point(429, 277);
            this.lblCycleDelayProgress.Name = "lblCycleDelayProgress";
            this.lblCycleDelayProgress.Size = new System.Drawing.Size(58, 22);
            this.lblCycleDelayProgress.Text = "xxx";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(292, 277);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 20);
            this.label3.Text = "Pause (s)";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BuretteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(516, 433);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cycleDelay);
            this.Controls.Add(this.btnManualFill);
            this.Controls.Add(this.volumeTestToDeliver);
            this.Controls.Add(this.btnVolumeTest);
            this.Controls.Add(this.lblDeliveredVolume);
            this.Controls.Add(this.lblCycleDelayProgress);
            this.Controls.Add(this.btnStartStopCycles);
            this.Controls.Add(this.lblSyringeTwoParams);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lblSyringeOneParams);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblBuretteParams);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblEvent);
            this.Controls.Add(this.lblBuretteStatus);
            this.Controls.Add(this.errStatus);
            this.Controls.Add(this.flowRateToDose);
            this.Controls.Add(this.volumeToDeliver);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboSyringe);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnPurgeOne);
            this.Controls.Add(this.btnPurgeAll);
            this.Controls.Add(this.btnEmptyToBottle);
            this.Controls.Add(this.btnEmptyToBeaker);
            this.Controls.Add(this.btnDose);
            this.Controls.Add(this.btnDeliver);
            this.Controls.Add(this.btnFill);
            this.Name = "BuretteForm";
            this.Text = "Burette";
            this.Load += new System.EventHandler(this.BuretteForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.BuretteForm_Closing);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Button btnFill;
        private System.Windows.Forms.Button btnDeliver;
        private System.Windows.Forms.Button btnDose;
        private System.Windows.Forms.Button btnEmptyToBeaker;
        private System.Windows.Forms.Button btnEmptyToBottle;
        private System.Windows.Forms.Button btnPurgeAll;
        private System.Windows.Forms.Button btnPurgeOne;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.ComboBox comboSyringe;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox volumeToDeliver;
        private System.Windows.Forms.TextBox flowRateToDose;
        private System.Windows.Forms.Label errStatus;
        private System.Windows.Forms.Label lblBuretteStatus;
        private System.Windows.Forms.Label lblEvent;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblBuretteParams;
        private System.Windows.Forms.Label lblSyringeOneParams;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblSyringeTwoParams;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnStartStopCycles;
        private System.Windows.Forms.Label lblDeliveredVolume;
        private System.Windows.Forms.TextBox volumeTestToDeliver;
        private System.Windows.Forms.Button btnVolumeTest;
        private System.Windows.Forms.Button btnManualFill;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.TextBox cycleDelay;
        private System.Windows.Forms.Label lblCycleDelayProgress;
        private System.Windows.Forms.Label label3;
    }
}
