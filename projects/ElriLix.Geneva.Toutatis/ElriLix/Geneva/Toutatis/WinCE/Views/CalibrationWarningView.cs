/*
 * Shows a calibration warning with two title/value rows and a coral warning text. Each public
 * property is a write-only setter that passes its text straight to one control. The controls exist
 * only after InitializeComponent runs in the constructor, so the properties can be set only after
 * construction. The bang-wrapped texts in InitializeComponent are replaced as soon as these
 * setters run.
 */
using System.Drawing;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Views.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
	public class CalibrationWarningView : View, ICalibrationWarningView
	{
		private System.ComponentModel.IContainer components;
		private GraphicLibrary.Pairs pairsLine1;
		private GraphicLibrary.Pairs pairsLine2;
		private GraphicLibrary.Label labelWarning;

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes designer components only on an explicit dispose, then defers to the base
			// view.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de composants

		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElriLix.Geneva.Toutatis.WinCE.Views.CalibrationWarningView));
            this.pairsLine1 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.pairsLine2 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Pairs();
            this.labelWarning = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // pairsLine1
            // 
            this.pairsLine1.BackColor = System.Drawing.Color.Transparent;
            this.pairsLine1.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsLine1.BoldSplitPercent = 20;
            this.pairsLine1.BoldText = "!Line 1 Title!:";
            resources.ApplyResources(this.pairsLine1, "pairsLine1");
            this.pairsLine1.Name = "pairsLine1";
            this.pairsLine1.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsLine1.NormalText = "!Line 1 Value!";
            // 
            // pairsLine2
            // 
            this.pairsLine2.BackColor = System.Drawing.Color.Transparent;
            this.pairsLine2.BoldLabelColor = System.Drawing.Color.Black;
            this.pairsLine2.BoldSplitPercent = 20;
            this.pairsLine2.BoldText = "!Line 2 Title!:";
            resources.ApplyResources(this.pairsLine2, "pairsLine2");
            this.pairsLine2.Name = "pairsLine2";
            this.pairsLine2.NormalLabelColor = System.Drawing.Color.Black;
            this.pairsLine2.NormalText = "!Line 2 Value!";
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = false;
            this.labelWarning.BackColor = System.Drawing.Color.Transparent;
            this.labelWarning.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelWarning.BorderThickness = -1;
            this.labelWarning.CornerRadius = 0;
            this.labelWarning.ForeColor = System.Drawing.Color.Coral;
            resources.ApplyResources(this.labelWarning, "labelWarning");
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.TextAlignment = GraphicLibrary.ToutatisTextAlignment.Left;
            this.labelWarning.TextFont = GraphicLibrary.ToutatisFont.MediumNormalBlack;
            this.labelWarning.WordWrap = true;
            // 
            // CalibrationWarningView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.pairsLine1);
            this.Controls.Add(this.pairsLine2);
            this.Name = "CalibrationWarningView";
            this.Controls.SetChildIndex(this.pairsLine2, 0);
            this.Controls.SetChildIndex(this.pairsLine1, 0);
            this.Controls.SetChildIndex(this.labelWarning, 0);
            this.ResumeLayout(false);

		}
		#endregion

        public CalibrationWarningView(ILogger logger, ISoundsPlayer player)
            :base(logger, player)
        {
            InitializeComponent();
        }

        public string Line1Title
        {
            // The title goes into the bold part of the pair, and the matching value setter fills
            // its normal part.
            set { pairsLine1.BoldText = value; }
        }

        public string Line1Value
        {
            set { pairsLine1.NormalText = value; }
        }

        public string Line2Title
        {
            set { pairsLine2.BoldText = value; }
        }

        public string Line2Value
        {
            set { pairsLine2.NormalText = value; }
        }

        public string Warning
        {
            set { labelWarning.Text = value; }
        }
	}
}
