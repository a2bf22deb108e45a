using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
	partial class CellManagementView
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CellManagementView));
			this.labelFillKFCell = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
			this.labelEmptyKFCell = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
			this.labelStop = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
			this.pctbRightArrowSelected = new System.Windows.Forms.PictureBox();
			this.pctbLeftArrowSelected = new System.Windows.Forms.PictureBox();
			this.pctbUpArrowSelected = new System.Windows.Forms.PictureBox();
			this.pctbRightArrow = new System.Windows.Forms.PictureBox();
			this.pctbLeftArrow = new System.Windows.Forms.PictureBox();
			this.pctbUpArrow = new System.Windows.Forms.PictureBox();
			this.lbSecutiryTimeValue = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
			this.lbSecurityTime = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
			this.lblStir = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
			this.pctbDownArrowSelected = new System.Windows.Forms.PictureBox();
			this.pctbDownArrow = new System.Windows.Forms.PictureBox();
			this.lblStirringValue = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
			this.lblStirringHeader = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
			this.SuspendLayout();
			// 
			// labelFillKFCell
			// 
			this.labelFillKFCell.AutoSize = false;
			this.labelFillKFCell.BackColor = System.Drawing.Color.Transparent;
			this.labelFillKFCell.BorderColor = System.Drawing.SystemColors.WindowFrame;
			this.labelFillKFCell.BorderThickness = -1;
			this.labelFillKFCell.CornerRadius = 0;
			resources.ApplyResources(this.labelFillKFCell, "labelFillKFCell");
			this.labelFillKFCell.Location = new System.Drawing.Point(96, 156);
			this.labelFillKFCell.Size = new System.Drawing.Size(200, 36);
			this.labelFillKFCell.Name = "labelFillKFCell";
			this.labelFillKFCell.TextAlignment = ToutatisTextAlignment.Left;
			this.labelFillKFCell.TextFont = ToutatisFont.Small;
			this.labelFillKFCell.WordWrap = true;
			// 
			// labelEmptyKFCell
			// 
			this.labelEmptyKFCell.AutoSize = false;
			this.labelEmptyKFCell.BackColor = System.Drawing.Color.Transparent;
			this.labelEmptyKFCell.BorderColor = System.Drawing.SystemColors.WindowFrame;
			this.labelEmptyKFCell.BorderThickness = -1;
			this.labelEmptyKFCell.CornerRadius = 0;
			resources.ApplyResources(this.labelEmptyKFCell, "labelEmptyKFCell");
			this.labelEmptyKFCell.Location = new System.Drawing.Point(426, 156);
			this.labelEmptyKFCell.Size = new System.Drawing.Size(120, 36);
			this.labelEmptyKFCell.Name = "labelEmptyKFCell";
			this.labelEmptyKFCell.TextAlignment = ToutatisTextAlignment.Left;
			this.labelEmptyKFCell.TextFont = ToutatisFont.Small;
			this.labelEmptyKFCell.WordWrap = true;
			// 
			// labelStop
			// 
			this.labelStop.AutoSize = false;
			this.labelStop.BackColor = System.Drawing.Color.Transparent;
			this.labelStop.BorderColor = System.Drawing.SystemColors.WindowFrame;
			this.labelStop.BorderThickness = -1;
			this.labelStop.CornerRadius = 0;
			resources.ApplyResources(this.labelStop, "labelStop");
			this.labelStop.Location = new System.Drawing.Point(352, 56);
			this.labelStop.Size = new System.Drawing.Size(200, 36);
			this.labelStop.Name = "labelStop";
			this.labelStop.TextAlignment = ToutatisTextAlignment.Left;
			this.labelStop.TextFont = ToutatisFont.Small;
			this.labelStop.WordWrap = true;
			// 
			// pctbRightArrowSelected
			// 
			resources.ApplyResources(this.pctbRightArrowSelected, "pctbRightArrowSelected");
			this.pctbRightArrowSelected.Location = new System.Drawing.Point(552, 150);
			this.pctbRightArrowSelected.Size = new System.Drawing.Size(48, 48);
			this.pctbRightArrowSelected.Name = "pctbRightArrowSelected";
			// 
			// pctbLeftArrowSelected
			// 
			resources.ApplyResources(this.pctbLeftArrowSelected, "pctbLeftArrowSelected");
			this.pctbLeftArrowSelected.Location = new System.Drawing.Point(40, 150);
			this.pctbLeftArrowSelected.Size = new System.Drawing.Size(48, 48);
			this.pctbLeftArrowSelected.Name = "pctbLeftArrowSelected";
			// 
			// pctbUpArrowSelected
			// 
			resources.ApplyResources(this.pctbUpArrowSelected, "pctbUpArrowSelected");
			this.pctbUpArrowSelected.Location = new System.Drawing.Point(296, 50);
			this.pctbUpArrowSelected.Size = new System.Drawing.Size(48, 48);
			this.pctbUpArrowSelected.Name = "pctbUpArrowSelected";
			// 
			// pctbRightArrow
			// 
			resources.ApplyResources(this.pctbRightArrow, "pctbRightArrow");
			this.pctbRightArrow.Location = new System.Drawing.Point(552, 150);
			this.pctbRightArrow.Size = new System.Drawing.Size(48, 48);
			this.pctbRightArrow.Name = "pctbRightArrow";
			this.pctbRightArrow.Click += new System.EventHandler(this.pctbRightArrow_Click);
			// 
			// pctbLeftArrow
			// 
			resources.ApplyResources(this.pctbLeftArrow, "pctbLeftArrow");
			this.pctbLeftArrow.Location = new System.Drawing.Point(40, 150);
			this.pctbLeftArrow.Size = new System.Drawing.Size(48, 48);
			this.pctbLeftArrow.Name = "pctbLeftArrow";
			this.pctbLeftArrow.Click += new System.EventHandler(this.pctbLeftArrow_Click);
			// 
			// pctbUpArrow
			// 
			resources.ApplyResources(this.pctbUpArrow, "pctbUpArrow");
			this.pctbUpArrow.Location = new System.Drawing.Point(296, 50);
			this.pctbUpArrow.Size = new System.Drawing.Size(48, 48);
			this.pctbUpArrow.Name = "pctbUpArrow";
			this.pctbUpArrow.Click += new System.EventHandler(this.pctbUpArrow_Click);
			// 
			// lbSecutiryTimeValue
			// 
			this.lbSecutiryTimeValue.AutoSize = false;
			this.lbSecutiryTimeValue.BackColor = System.Drawing.Color.Transparent;
			this.lbSecutiryTimeValue.BorderColor = System.Drawing.SystemColors.WindowFrame;
			this.lbSecutiryTimeValue.BorderThickness = -1;
			this.lbSecutiryTimeValue.CornerRadius = 0;
			resources.ApplyResources(this.lbSecutiryTimeValue, "lbSecutiryTimeValue");
			this.lbSecutiryTimeValue.Location = new System.Drawing.Point(360, 216);
			this.lbSecutiryTimeValue.Size = new System.Drawing.Size(120, 36);
			this.lbSecutiryTimeValue.Name = "lbSecutiryTimeValue";
			this.lbSecutiryTimeValue.TextFont = ToutatisFont.Normal;
			this.lbSecutiryTimeValue.WordWrap = true;
			// 
			// lbSecurityTime
			// 
			this.lbSecurityTime.AutoSize = false;
			this.lbSecurityTime.BackColor = System.Drawing.Color.Transparent;
			this.lbSecurityTime.BorderColor = System.Drawing.SystemColors.WindowFrame;
			this.lbSecurityTime.BorderThickness = -1;
			this.lbSecurityTime.CornerRadius = 0;
			resources.ApplyResources(this.lbSecurityTime, "lbSecurityTime");
			this.lbSecurityTime.Location = new System.Drawing.Point(60, 216);
			this.lbSecurityTime.Size = new System.Drawing.Size(290, 36);
			this.lbSecurityTime.Name = "lbSecurityTime";
			this.lbSecurityTime.TextAlignment = ToutatisTextAlignment.Right;
			this.lbSecurityTime.TextFont = ToutatisFont.Normal;
			this.lbSecurityTime.WordWrap = true;
			// 
			// lblStir
			// 
			this.lblStir.AutoSize = false;
			this.lblStir.BackColor = System.Drawing.Color.Transparent;
			this.lblStir.BorderColor = System.Drawing.SystemColors.WindowFrame;
			this.lblStir.BorderThickness = -1;
			this.lblStir.CornerRadius = 0;
			resources.ApplyResources(this.lblStir, "lblStir");
			this.lblStir.Location = new System.Drawing.Point(352, 286);
			this.lblStir.Size = new System.Drawing.Size(200, 36);
			this.lblStir.Name = "lblStir";
			this.lblStir.TextAlignment = ToutatisTextAlignment.Left;
			this.lblStir.TextFont = ToutatisFont.Small;
			this.lblStir.WordWrap = true;
			// 
			// pctbDownArrowSelected
			// 
			resources.ApplyResources(this.pctbDownArrowSelected, "pctbDownArrowSelected");
			this.pctbDownArrowSelected.Location = new System.Drawing.Point(296, 280);
			this.pctbDownArrowSelected.Size = new System.Drawing.Size(48, 48);
			this.pctbDownArrowSelected.Name = "pctbDownArrowSelected";
			this.pctbDownArrowSelected.Click += new System.EventHandler(this.pctbDownArrow_Click);
			// 
			// pctbDownArrow
			// 
			resources.ApplyResources(this.pctbDownArrow, "pctbDownArrow");
			this.pctbDownArrow.Location = new System.Drawing.Point(296, 280);
			this.pctbDownArrow.Size = new System.Drawing.Size(48, 48);
			this.pctbDownArrow.Name = "pctbDownArrow";
			this.pctbDownArrow.Click += new System.EventHandler(this.pctbDownArrow_Click);
			// 
			// lblStirringValue
			// 
			this.lblStirringValue.AutoSize = false;
			this.lblStirringValue.BackColor = System.Drawing.Color.Transparent;
			this.lblStirringValue.BorderColor = System.Drawing.SystemColors.WindowFrame;
			this.lblStirringValue.BorderThickness = -1;
			this.lblStirringValue.CornerRadius = 0;
			resources.ApplyResources(this.lblStirringValue, "lblStirringValue");
			this.lblStirringValue.Location = new System.Drawing.Point(360, 360);
			this.lblStirringValue.Size = new System.Drawing.Size(120, 36);
			this.lblStirringValue.Name = "lblStirringValue";
			this.lblStirringValue.TextFont = ToutatisFont.Normal;
			this.lblStirringValue.WordWrap = true;
			// 
			// lblStirringHeader
			// 
			this.lblStirringHeader.AutoSize = false;
			this.lblStirringHeader.BackColor = System.Drawing.Color.Transparent;
			this.lblStirringHeader.BorderColor = System.Drawing.SystemColors.WindowFrame;
			this.lblStirringHeader.BorderThickness = -1;
			this.lblStirringHeader.CornerRadius = 0;
			resources.ApplyResources(this.lblStirringHeader, "lblStirringHeader");
			this.lblStirringHeader.Location = new System.Drawing.Point(60, 360);
			this.lblStirringHeader.Size = new System.Drawing.Size(290, 36);
			this.lblStirringHeader.Name = "lblStirringHeader";
			this.lblStirringHeader.TextAlignment = ToutatisTextAlignment.Right;
			this.lblStirringHeader.TextFont = ToutatisFont.Normal;
			this.lblStirringHeader.WordWrap = true;
			// 
			// CellManagementView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblStirringValue);
			this.Controls.Add(this.lblStirringHeader);
			this.Controls.Add(this.pctbDownArrow);
			this.Controls.Add(this.pctbDownArrowSelected);
			this.Controls.Add(this.pctbRightArrow);
			this.Controls.Add(this.pctbRightArrowSelected);
			this.Controls.Add(this.pctbLeftArrow);
			this.Controls.Add(this.pctbLeftArrowSelected);
			this.Controls.Add(this.pctbUpArrow);
			this.Controls.Add(this.pctbUpArrowSelected);
			this.Controls.Add(this.lblStir);
			this.Controls.Add(this.lbSecutiryTimeValue);
			this.Controls.Add(this.lbSecurityTime);
			this.Controls.Add(this.labelFillKFCell);
			this.Controls.Add(this.labelEmptyKFCell);
			this.Controls.Add(this.labelStop);
			this.Name = "CellManagementView";
			this.Controls.SetChildIndex(this.labelStop, 0);
			this.Controls.SetChildIndex(this.labelEmptyKFCell, 0);
			this.Controls.SetChildIndex(this.labelFillKFCell, 0);
			this.Controls.SetChildIndex(this.lbSecurityTime, 0);
			this.Controls.SetChildIndex(this.lbSecutiryTimeValue, 0);
			this.Controls.SetChildIndex(this.lblStir, 0);
			this.Controls.SetChildIndex(this.pctbUpArrowSelected, 0);
			this.Controls.SetChildIndex(this.pctbUpArrow, 0);
			this.Controls.SetChildIndex(this.pctbLeftArrowSelected, 0);
			this.Controls.SetChildIndex(this.pctbLeftArrow, 0);
			this.Controls.SetChildIndex(this.pctbRightArrowSelected, 0);
			this.Controls.SetChildIndex(this.pctbRightArrow, 0);
			this.Controls.SetChildIndex(this.pctbDownArrowSelected, 0);
			this.Controls.SetChildIndex(this.pctbDownArrow, 0);
			this.Controls.SetChildIndex(this.lblStirringHeader, 0);
			this.Controls.SetChildIndex(this.lblStirringValue, 0);
			this.ResumeLayout(false);
		}

		private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelFillKFCell;
		private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelEmptyKFCell;
		private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelStop;
		private System.Windows.Forms.PictureBox pctbRightArrowSelected;
		private System.Windows.Forms.PictureBox pctbLeftArrowSelected;
		private System.Windows.Forms.PictureBox pctbUpArrowSelected;
		private System.Windows.Forms.PictureBox pctbRightArrow;
		private System.Windows.Forms.PictureBox pctbLeftArrow;
		private System.Windows.Forms.PictureBox pctbUpArrow;
		private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label lbSecutiryTimeValue;
		private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label lbSecurityTime;
		private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label lblStir;
		private System.Windows.Forms.PictureBox pctbDownArrowSelected;
		private System.Windows.Forms.PictureBox pctbDownArrow;
		private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label lblStirringValue;
		private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label lblStirringHeader;
	}
}
