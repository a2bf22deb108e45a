namespace Embedded_FinalTest
{
    partial class TestResultsForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.smartGrid1 = new Renvaren.Controls.SmartGrid.SmartGrid();
            this.test = new Renvaren.Controls.SmartGrid.Column();
            this.Status = new Renvaren.Controls.SmartGrid.Column();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl = new System.Windows.Forms.Label();
            this.btnBuretteDetails = new System.Windows.Forms.Button();
            this.lklClose = new System.Windows.Forms.LinkLabel();
            this.btnAutoDetails = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnClose.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnClose.Location = new System.Drawing.Point(208, 377);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(225, 52);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close Final Test";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // smartGrid1
            // 
            this.smartGrid1.BackgroundColor = System.Drawing.Color.LightSkyBlue;
            this.smartGrid1.ColumnHeaderHeight = 30;
            this.smartGrid1.Columns.Add(this.test);
            this.smartGrid1.Columns.Add(this.Status);
            this.smartGrid1.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular);
            this.smartGrid1.FullRowSelect = true;
            this.smartGrid1.HeaderBackColor = System.Drawing.Color.DeepSkyBlue;
            this.smartGrid1.HeaderFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
            this.smartGrid1.Location = new System.Drawing.Point(24, 53);
            this.smartGrid1.Name = "smartGrid1";
            this.smartGrid1.RowHeight = 30;
            this.smartGrid1.SelectionBackColor = System.Drawing.Color.SteelBlue;
            this.smartGrid1.Size = new System.Drawing.Size(592, 296);
            this.smartGrid1.TabIndex = 1;
            this.smartGrid1.Text = "smartGrid1";
            this.smartGrid1.CellClick += new Renvaren.Controls.SmartGrid.CellClickHandler(this.smartGrid1_CellClick);
            // 
            // test
            // 
            this.test.HeaderText = "Test Name";
            this.test.MinimumWidth = 0;
            this.test.Name = "test";
            this.test.Width = 390;
            // 
            // Status
            // 
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.Width = 200;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(24, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(592, 33);
            this.label1.Text = "Test results";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbl
            // 
            this.lbl.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbl.Location = new System.Drawing.Point(24, 352);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(592, 22);
            this.lbl.Text = "Launch selected test(s):";
            // 
            // btnBuretteDetails
            // 
            this.btnBuretteDetails.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnBuretteDetails.Location = new System.Drawing.Point(493, 377);
            this.btnBuretteDetails.Name = "btnBuretteDetails";
            this.btnBuretteDetails.Size = new System.Drawing.Size(123, 52);
            this.btnBuretteDetails.TabIndex = 2;
            this.btnBuretteDetails.Text = "Burette test details";
            this.btnBuretteDetails.Visible = false;
            this.btnBuretteDetails.Click += new System.EventHandler(this.btnBuretteDetails_Click);
            // 
            // lklClose
            // 
            this.lklClose.Location = new System.Drawing.Point(581, 17);
            this.lklClose.Name = "lklClose";
            this.lklClose.Size = new System.Drawing.Size(46, 32);
            this.lklClose.TabIndex = 5;
            this.lklClose.TabStop = false;
            this.lklClose.Click += new System.EventHandler(this.lklClose_Click);
            // 
            // btnAutoDetails
            // 
            this.btnAutoDetails.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnAutoDetails.Location = new System.Drawing.Point(24, 377);
            this.btnAutoDetails.Name = "btnAutoDetails";
            this.btnAutoDetails.Size = new System.Drawing.Size(123, 52);
            this.btnAutoDetails.TabIndex = 8;
            this.btnAutoDetails.Text = "Auto test details";
            this.btnAutoDetails.Visible = false;
            this.btnAutoDetails.Click += new System.EventHandler(this.btnAutoDetails_Click);
            // 
            // TestResultsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.btnAutoDetails);
            this.Controls.Add(this.lklClose);
            this.Controls.Add(this.btnBuretteDetails);
            this.Controls.Add(this.lbl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.smartGrid1);
            this.Controls.Add(this.btnClose);
            this.ForeColor = System.Drawing.SystemColors.Desktop;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Name = "TestResultsForm";
            this.Text = "TestResultsForm";
            this.Load += new System.EventHandler(this.TestResultsForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private Renvaren.Controls.SmartGrid.SmartGrid smartGrid1;
        private System.Windows.Forms.Label label1;
        private Renvaren.Controls.SmartGrid.Column test;
        private Renvaren.Controls.SmartGrid.Column Status;
        private System.Windows.Forms.Label lbl;
        private System.Windows.Forms.Button btnBuretteDetails;
        private System.Windows.Forms.LinkLabel lklClose;
        private System.Windows.Forms.Button btnAutoDetails;
    }
}
