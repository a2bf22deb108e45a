using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;
using System.Drawing;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
	/// <summary>
	/// The view to show which standard/sample solution is connected for a manual calibration.
	/// </summary>
	public class CalibrationSolutionInformationView : View, ICalibrationSolutionInformationView
	{
		private System.ComponentModel.IContainer components;
		private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelInformation;
		private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelRecognizedBuffers;
		private Pairs pairsElectrodeConnected;
		private Pairs pairsBufferSet;

		/// <summary>
		/// Initializes a new instance of the <see cref="CalibrationSolutionInformationView"/> class.
		/// </summary>
		/// <param name="logger">The logger.</param>
		/// <param name="player">The player.</param>
		public CalibrationSolutionInformationView(ILogger logger, ISoundsPlayer player)
			: base(logger, player)
		{
			InitializeComponent();

			// The form resource places no control: the electrode and buffer set lines, then the recognized solutions under their caption.
			pairsElectrodeConnected.Bounds = new Rectangle(10, 45, 620, 28);
			pairsBufferSet.Bounds = new Rectangle(10, 75, 620, 28);
			labelRecognizedBuffers.Bounds = new Rectangle(10, 115, 620, 28);
			labelInformation.Bounds = new Rectangle(10, 145, 620, 110);
		}

		#region ICalibrationSolutionInformationView Members

		/// <summary>
		/// Sets the electrode bold text.
		/// </summary>
		/// <value>The electrode bold text.</value>
		public string ElectrodeDescriptionTitle
		{
			set { this.pairsElectrodeConnected.BoldText = value; }
		}

		/// <summary>
		/// Sets the electrode normal text.
		/// </summary>
		/// <value>The electrode normal text.</value>
		public string ElectrodeDescription
		{
			set { this.pairsElectrodeConnected.NormalText = value; }
		}

		/// <summary>
		/// Sets the buffers type bold text.
		/// </summary>
		/// <value>The buffers type bold text.</value>
		public string BuffersTypeTitle
		{
			set { this.pairsBufferSet.BoldText = value; }
		}

		/// <summary>
		/// Sets the buffers type normal text.
		/// </summary>
		/// <value>The buffers type normal text.</value>
		public string BuffersType
		{
			set { this.pairsBufferSet.NormalText = value; }
		}

		/// <summary>
		/// Sets the buffers information.
		/// </summary>
		/// <value>The buffers information.</value>
		public IEnumerable<string> BuffersInformation
		{
			set
            {
				this.labelInformation.Text = StringHelper.ToMultilineText(value);
            }
		}

		/// <summary>
		/// Sets the recognized text.
		/// </summary>
		/// <value>The recognized text.</value>
		public string Recognized
		{
			set { this.labelRecognizedBuffers.Text = value; }
		}

		#endregion

		#region Component Designer generated code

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

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationSolutionInformationView));
			this.labelInformation = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
			this.labelRecognizedBuffers = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
			this.pairsElectrodeConnected = new Pairs();
			this.pairsBufferSet = new Pairs();
			this.SuspendLayout();
			// 
			// labelInformation
			// 
			this.labelInformation.AutoSize = false;
			this.labelInformation.BackColor = System.Drawing.Color.Transparent;
			this.labelInformation.BorderColor = System.Drawing.SystemColors.WindowFrame;
			this.labelInformation.BorderThickness = -1;
			this.labelInformation.CornerRadius = 0;
			resources.ApplyResources(this.labelInformation, "labelInformation");
			this.labelInformation.Name = "labelInformation";
			this.labelInformation.TextAlignment = ToutatisTextAlignment.Left;
			this.labelInformation.TextFont = ToutatisFont.Normal;
			this.labelInformation.WordWrap = true;
			// 
			// labelRecognizedBuffers
			// 
			this.labelRecognizedBuffers.AutoSize = false;
			this.labelRecognizedBuffers.BackColor = System.Drawing.Color.Transparent;
			this.labelRecognizedBuffers.BorderColor = System.Drawing.SystemColors.WindowFrame;
			this.labelRecognizedBuffers.BorderThickness = -1;
			this.labelRecognizedBuffers.CornerRadius = 0;
			resources.ApplyResources(this.labelRecognizedBuffers, "labelRecognizedBuffers");
			this.labelRecognizedBuffers.Name = "labelRecognizedBuffers";
			this.labelRecognizedBuffers.TextAlignment = ToutatisTextAlignment.Left;
			this.labelRecognizedBuffers.TextFont = ToutatisFont.NormalBold;
			this.labelRecognizedBuffers.WordWrap = true;
			// 
			// pairsElectrodeConnected
			// 
			this.pairsElectrodeConnected.BackColor = System.Drawing.Color.Transparent;
			this.pairsElectrodeConnected.BoldLabelColor = System.Drawing.Color.Black;
			this.pairsElectrodeConnected.BoldSplitPercent = 30D;
			this.pairsElectrodeConnected.BoldText = "!Electrode:!";
			resources.ApplyResources(this.pairsElectrodeConnected, "pairsElectrodeConnected");
			this.pairsElectrodeConnected.Name = "pairsElectrodeConnected";
			this.pairsElectrodeConnected.NormalLabelColor = System.Drawing.Color.Black;
			this.pairsElectrodeConnected.NormalText = "!PHC301!";
			// 
			// pairsBufferSet
			// 
			this.pairsBufferSet.BackColor = System.Drawing.Color.Transparent;
			this.pairsBufferSet.BoldLabelColor = System.Drawing.Color.Black;
			this.pairsBufferSet.BoldSplitPercent = 30D;
			this.pairsBufferSet.BoldText = "!Buffer Set:!";
			resources.ApplyResources(this.pairsBufferSet, "pairsBufferSet");
			this.pairsBufferSet.Name = "pairsBufferSet";
			this.pairsBufferSet.NormalLabelColor = System.Drawing.Color.Black;
			this.pairsBufferSet.NormalText = "!Buffer Set!";
			// 
			// CalibrationSolutionInformationView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.pairsBufferSet);
			this.Controls.Add(this.pairsElectrodeConnected);
			this.Controls.Add(this.labelRecognizedBuffers);
			this.Controls.Add(this.labelInformation);
			this.Name = "CalibrationSolutionInformationView";
			this.Controls.SetChildIndex(this.labelInformation, 0);
			this.Controls.SetChildIndex(this.labelRecognizedBuffers, 0);
			this.Controls.SetChildIndex(this.pairsElectrodeConnected, 0);
			this.Controls.SetChildIndex(this.pairsBufferSet, 0);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
