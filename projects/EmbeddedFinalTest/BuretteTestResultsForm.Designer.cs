namespace Embedded_FinalTest
{
    partial class BuretteTestResultsForm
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
            this.btnClose = new System.Windows.Forms.Button();
            this.lblHeader = new System.Windows.Forms.Label();
            this.syringeChart = new Renvaren.Controls.CompactChart.CompactChart();
            this.smartGrid1 = new Renvaren.Controls.SmartGrid.SmartGrid();
            this.TargetVolume = new Renvaren.Controls.SmartGrid.Column();
            this.AvMeasVol = new Renvaren.Controls.SmartGrid.Column();
            this.AvSysError = new Renvaren.Controls.SmartGrid.Column();
            this.AvSysError2 = new Renvaren.Controls.SmartGrid.Column();
            this.RandomError = new Renvaren.Controls.SmartGrid.Column();
            this.RandomError2 = new Renvaren.Controls.SmartGrid.Column();
            this.Status = new Renvaren.Controls.SmartGrid.Column();
            this.btnChartGrid = new System.Windows.Forms.Button();
            this.btnSyringeToggle = new System.Windows.Forms.Button();
            this.lbl = new System.Windows.Forms.Label();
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
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.lblHeader.Location = new System.Drawing.Point(24, 17);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(592, 33);
            this.lblHeader.Text = "Burette test results";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // syringeChart
            // 
            this.syringeChart.BarChart.MainAxis.CrossingValue = 1D;
            this.syringeChart.CandleStickChart.MainAxis.CrossingValue = 0.5D;
            this.syringeChart.ChartType = Renvaren.Controls.CompactChart.ChartType.Line;
            this.syringeChart.Location = new System.Drawing.Point(6, 53);
            this.syringeChart.Name = "syringeChart";
            this.syringeChart.Size = new System.Drawing.Size(631, 296);
            this.syringeChart.TabIndex = 12;
            this.syringeChart.Visible = false;
            // 
            // smartGrid1
            // 
            this.smartGrid1.BackgroundColor = System.Drawing.Color.LightSkyBlue;
            this.smartGrid1.Columns.Add(this.TargetVolume);
            this.smartGrid1.Columns.Add(this.AvMeasVol);
            this.smartGrid1.Columns.Add(this.AvSysError);
            this.smartGrid1.Columns.Add(this.AvSysError2);
            this.smartGrid1.Columns.Add(this.RandomError);
            this.smartGrid1.Columns.Add(this.RandomError2);
            this.smartGrid1.Columns.Add(this.Status);
            this.smartGrid1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.smartGrid1.FullRowSelect = true;
            this.smartGrid1.HeaderBackColor = System.Drawing.Color.DeepSkyBlue;
            this.smartGrid1.Location = new System.Drawing.Point(6, 53);
            this.smartGrid1.Name = "smartGrid1";
            this.smartGrid1.SelectionBackColor = System.Drawing.Color.SteelBlue;
            this.smartGrid1.Size = new System.Drawing.Size(628, 296);
            this.smartGrid1.TabIndex = 13;
            this.smartGrid1.Text = "smartGrid1";
            this.smartGrid1.CellClick += new Renvaren.Controls.SmartGrid.CellClickHandler(this.smartGrid1_CellClick);
            // 
            // TargetVolume
            // 
            this.TargetVolume.HeaderText = "Target volume";
            this.TargetVolume.Name = "TargetVolume";
            this.TargetVolume.Width = 90;
            // 
            // AvMeasVol
            // 
            this.AvMeasVol.HeaderText = "Average meas. vol.";
            this.AvMeasVol.Name = "AvMeasVol";
            this.AvMeasVol.Width = 90;
            // 
            // AvSysError
            // 
            this.AvSysError.HeaderText = "Average sys. error";
            this.AvSysError.Name = "AvSysError";
            this.AvSysError.Width = 110;
            // 
            // AvSysError2
            // 
            this.AvSysError2.HeaderText = "Average sys. error";
            this.AvSysError2.Name = "AvSysError2";
            this.AvSysError2.Width = 110;
            // 
            // RandomError
            // 
            this.RandomError.HeaderText = "Random error";
            this.RandomError.Name = "RandomError";
            this.RandomError.Width = 90;
            // 
            // RandomError2
            // 
            this.RandomError2.HeaderText = "Random error";
            this.RandomError2.Name = "RandomError2";
            this.RandomError2.Width = 90;
            // 
            // Status
            // 
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.Width = 45;
            // 
            // btnChartGrid
            // 
            this.btnChartGrid.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnChartGrid.Location = new System.Drawing.Point(493, 377);
            this.btnChartGrid.Name = "btnChartGrid";
            this.btnChartGrid.Size = new System.Drawing.Size(123, 52);
            this.btnChartGrid.TabIndex = 14;
            this.btnChartGrid.Text = "Chart / Grid";
            this.btnChartGrid.Click += new System.EventHandler(this.btnChartGrid_Click);
            // 
            // btnSyringeToggle
            // 
            this.btnSyringeToggle.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnSyringeToggle.Location = new System.Drawing.Point(29, 377);
            this.btnSyringeToggle.Name = "btnSyringeToggle";
            this.btnSyringeToggle.Size = new System.Drawing.Size(123, 52);
            this.btnSyringeToggle.TabIndex = 15;
            this.btnSyringeToggle.Text = "Toggle Syringe";
            this.btnSyringeToggle.Visible = false;
            this.btnSyringeToggle.Click += new System.EventHandler(this.btnSyringeToggle_Click);
            // 
            // lbl
            // 
            this.lbl.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbl.Location = new System.Drawing.Point(24, 352);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(592, 22);
            this.lbl.Text = "Retest selected volume(s):";
            // 
            // BuretteTestResultsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.lbl);
            this.Controls.Add(this.btnSyringeToggle);
            this.Controls.Add(this.btnChartGrid);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.smartGrid1);
            this.Controls.Add(this.syringeChart);
            this.ForeColor = System.Drawing.SystemColors.Desktop;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Name = "BuretteTestResultsForm";
            this.Text = "TestResultsForm";
            this.Load += new System.EventHandler(this.BuretteTestResultsForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblHeader;
        private Renvaren.Controls.CompactChart.CompactChart syringeChart;
        private Renvaren.Controls.SmartGrid.SmartGrid smartGrid1;
        private System.Windows.Forms.Button btnChartGrid;
        private System.Windows.Forms.Button btnSyringeToggle;
        private Renvaren.Controls.SmartGrid.Column TargetVolume;
        private Renvaren.Controls.SmartGrid.Column AvMeasVol;
        private Renvaren.Controls.SmartGrid.Column AvSysError;
        private Renvaren.Controls.SmartGrid.Column AvSysError2;
        private Renvaren.Controls.SmartGrid.Column RandomError;
        private Renvaren.Controls.SmartGrid.Column RandomError2;
        private Renvaren.Controls.SmartGrid.Column Status;
        private System.Windows.Forms.Label lbl;
    }
}
