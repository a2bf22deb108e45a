/*
 * Collects settings for one or two syringes from text boxes, turns them into SyringeParameters
 * records, and opens a modal BuretteForm with them plus a fixed BuretteParameters. The constructor
 * builds the controls and then matches the syringe-two fields to the check box. The same handler
 * runs again whenever the check box changes. Clicking Start parses every box, and any box that
 * fails to parse gets a default value written back into it. This window is then hidden until the
 * burette form closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using System.Reflection;
using System.Globalization;
namespace BuretteTest
{
    /// <summary>
    /// This is the window the program starts with; it is hidden rather than closed while a burette
    /// session is open.
    /// </summary>
    public class BuretteParametersForm : Form 
    {
        /// <summary>
        /// Container that the Dispose override releases when it is set; InitializeComponent leaves
        /// it null.
        /// </summary>
        private System.ComponentModel.IContainer components;  
        /// <summary>
        /// The left column (around x 22 to 237) holds syringe one and the right column (around x
        /// 282 to 498) holds syringe two, with one row per parameter made of a label and a text
        /// box.
        /// </summary>
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Label lblVolumeOne;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblVolumeTwo;
        private System.Windows.Forms.TextBox txtVolumeOne;
        private System.Windows.Forms.TextBox txtVolumeTwo;
        private System.Windows.Forms.CheckBox checkSyringeTwo;
        private System.Windows.Forms.TextBox txtFillingFlowRateOne;
        private System.Windows.Forms.Label lblFillingFlowRateOne;
        private System.Windows.Forms.TextBox txtEmptyingFlowRateOne;
        private System.Windows.Forms.Label lblEmptyingFlowRateOne;
        private System.Windows.Forms.TextBox txtDeliveringFlowRateOne;
        private System.Windows.Forms.Label lblDeliveringFlowRateOne;
        private System.Windows.Forms.TextBox txtDeliveringFlowRateTwo;
        private System.Windows.Forms.Label lblDeliveringFlowRateTwo;
        private System.Windows.Forms.TextBox txtEmptyingFlowRateTwo;
        private System.Windows.Forms.Label lblEmptyingFlowRateTwo;
        private System.Windows.Forms.TextBox txtFillingFlowRateTwo;
        private System.Windows.Forms.Label lblFillingFlowRateTwo;
        private System.Windows.Forms.TextBox txtOffsetStrokeOne;
        private System.Windows.Forms.Label lblOffsetStrokeOne;
        private System.Windows.Forms.TextBox txtOffsetStrokeTwo;
        private System.Windows.Forms.Label lblOffsetStrokeTwo;
        private System.Windows.Forms.TextBox txtStrokeOne;
        private System.Windows.Forms.Label lblStrokeOne;
        private System.Windows.Forms.TextBox txtStrokeTwo;
        private System.Windows.Forms.Label lblStrokeTwo;

        public BuretteParametersForm()
        {
            InitializeComponent();
            // Runs the check-box handler once so the syringe-two controls start disabled, matching
            // the unchecked default; the handler ignores its arguments, so passing nulls is fine.
            checkBox1_CheckStateChanged(null, null);
        }

        // ========================================== Events ============================================
        private void btnStart_Click(object sender, EventArgs e)
        {
            // Each value follows the same pattern. It is parsed with the invariant culture, so
            // only '.' is a decimal point and "2.5" reads as 2.5 on any system. On any exception,
            // such as an empty box or "2.5x", the default is used and written back, so the screen
            // shows what was sent.
            double volumeOne;
            try { volumeOne = Double.Parse(txtVolumeOne.Text, CultureInfo.InvariantCulture); }
            catch (Exception) { volumeOne = 10.0d; txtVolumeOne.Text = volumeOne.ToString(CultureInfo.InvariantCulture); }
            double fillingFlowRateOne;
            try { fillingFlowRateOne = Double.Parse(txtFillingFlowRateOne.Text, CultureInfo.InvariantCulture); }
            catch (Exception) { fillingFlowRateOne = 30.0d; txtFillingFlowRateOne.Text = fillingFlowRateOne.ToString(CultureInfo.InvariantCulture); }
            double emptyingFlowRateOne;
            try { emptyingFlowRateOne = Double.Parse(txtEmptyingFlowRateOne.Text, CultureInfo.InvariantCulture); }
            catch (Exception) { emptyingFlowRateOne = 30.0d; txtEmptyingFlowRateOne.Text = emptyingFlowRateOne.ToString(CultureInfo.InvariantCulture); }
            double deliveringFlowRateOne;
            try { deliveringFlowRateOne = Double.Parse(txtDeliveringFlowRateOne.Text, CultureInfo.InvariantCulture); }
            catch (Exception) { deliveringFlowRateOne = 30.0d; txtDeliveringFlowRateOne.Text = deliveringFlowRateOne.ToString(CultureInfo.InvariantCulture); }
            
            double offsetStrokeOne;
            try { offsetStrokeOne = Double.Parse(txtOffsetStrokeOne.Text, CultureInfo.InvariantCulture); }
            catch (Exception) { offsetStrokeOne = 2.5; txtOffsetStrokeOne.Text = offsetStrokeOne.ToString(CultureInfo.InvariantCulture); }
            
            double strokeOne;
            try { strokeOne = Double.Parse(txtStrokeOne.Text, CultureInfo.InvariantCulture); }
            catch (Exception) { strokeOne = 60.0d; txtStrokeOne.Text = strokeOne.ToString(CultureInfo.InvariantCulture); }

            // Syringe two values are parsed, and defaults written back, even when its check box is
            // off; they are just not added to the list then.
            double volumeTwo;
            try { volumeTwo = Double.Parse(txtVolumeTwo.Text, CultureInfo.InvariantCulture); }
            catch (Exception) { volumeTwo = 10.0d; txtVolumeTwo.Text = volumeTwo.ToString(CultureInfo.InvariantCulture); }
            double fillingFlowRateTwo;
            try { fillingFlowRateTwo = Double.Parse(txtFillingFlowRateTwo.Text, CultureInfo.InvariantCulture); }
            catch (Exception) { fillingFlowRateTwo = 30.0d; txtFillingFlowRateTwo.Text = fillingFlowRateTwo.ToString(CultureInfo.InvariantCulture); }
            double emptyingFlowRateTwo;
            try { emptyingFlowRateTwo = Double.Parse(txtEmptyingFlowRateTwo.Text, CultureInfo.InvariantCulture); }
            catch (Exception) { emptyingFlowRateTwo = 30.0d; txtEmptyingFlowRateTwo.Text = emptyingFlowRateTwo.ToString(CultureInfo.InvariantCulture); }
            double deliveringFlowRateTwo;
            try { deliveringFlowRateTwo = Double.Parse(txtDeliveringFlowRateTwo.Text, CultureInfo.InvariantCulture); }
            catch (Exception) { deliveringFlowRateTwo = 30.0d; txtDeliveringFlowRateTwo.Text = deliveringFlowRateTwo.ToString(CultureInfo.InvariantCulture); }

            double offsetStrokeTwo;
            try { offsetStrokeTwo = Double.Parse(txtOffsetStrokeTwo.Text, CultureInfo.InvariantCulture); }
            catch (Exception) { offsetStrokeTwo = 2.5; txtOffsetStrokeTwo.Text = offsetStrokeTwo.ToString(CultureInfo.InvariantCulture); }

            double strokeTwo;
            try { strokeTwo = Double.Parse(txtStrokeTwo.Text, CultureInfo.InvariantCulture); }
            catch (Exception) { strokeTwo = 60.0d; txtStrokeTwo.Text = strokeTwo.ToString(CultureInfo.InvariantCulture); }
      
            // Syringe one is always at index 0. The list holds one or two entries depending on the
            // check box, and it is wrapped read-only before BuretteForm receives it.
            ReadOnlyCollection<SyringeParameters> syringeList;
            List<SyringeParameters> syringeParameters = new List<SyringeParameters>();
            syringeParameters.Add(new SyringeParameters
                {
                    Volume = volumeOne,
                    FillingFlowRate = fillingFlowRateOne,
                    EmptyingFlowRate = emptyingFlowRateOne,
                    DeliveringFlowRate = deliveringFlowRateOne,
                    OffsetStroke = offsetStrokeOne,
                    Stroke = strokeOne
                });
            
            // Reads the check box at click time, not the enabled state of the text boxes.
            if (checkSyringeTwo.Checked)
            {
                syringeParameters.Add(new SyringeParameters
                    {
                        Volume = volumeTwo,
                        FillingFlowRate = fillingFlowRateTwo,
                        EmptyingFlowRate = emptyingFlowRateTwo,
                        DeliveringFlowRate = deliveringFlowRateTwo,
                        OffsetStroke = offsetStrokeTwo,
                        Stroke = strokeTwo
                    });
            }

            syringeList = new ReadOnlyCollection<SyringeParameters>(syringeParameters);

            // This value is fixed and cannot be edited on the form; at this rate 0.1 mm of travel
            // is about 4267 steps.
            BuretteParameters param = new BuretteParameters
                {
                   StepsPerMm = 42666.666666666664d // ((Steps Per Turn (200 x 256)  / Threaded Rod Pitch (1.2mm))
                };

            // ShowDialog blocks until the burette form closes, and the using block then disposes
            // it. This window comes back afterward so new parameters can be entered for another
            // run.
            this.Hide();
            using (BuretteForm buretteForm = new BuretteForm(param, syringeList))
            {
                buretteForm.ShowDialog();
            }
            this.Show();
        }

        /// <summary>
        /// All twelve syringe-two controls, six labels and six text boxes, take the check box's
        /// Checked value, so the whole right column is enabled or disabled together.
        /// </summary>
        private void checkBox1_CheckStateChanged(object sender, EventArgs e)
        {
            this.lblVolumeTwo.Enabled =
                this.txtVolumeTwo.Enabled =
                 this.checkSyringeTwo.Checked;
            this.lblFillingFlowRateTwo.Enabled = 
                this.txtDeliveringFlowRateTwo.Enabled =
                this.checkSyringeTwo.Checked;

            this.lblEmptyingFlowRateTwo.Enabled =
                this.txtEmptyingFlowRateTwo.Enabled =
                this.checkSyringeTwo.Checked;
            this.lblDeliveringFlowRateTwo.Enabled = 
                this.txtFillingFlowRateTwo.Enabled =
                this.checkSyringeTwo.Checked;

            this.lblOffsetStrokeTwo.Enabled =
                this.txtOffsetStrokeTwo.Enabled =
                this.checkSyringeTwo.Checked;

            this.lblStrokeTwo.Enabled =
                this.txtStrokeTwo.Enabled =
                this.checkSyringeTwo.Checked;
        }

        private void BuretteParametersForm_Load(object sender, EventArgs e)
        {
            this.Text += String.Format(" V{0}", Assembly.GetExecutingAssembly().GetName().Version.ToString(2));
        }

        /// <summary>
        /// Releases the components container when disposing, then lets Form dispose its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and positions every control and sets default texts equal to the fallbacks used
        /// in btnStart_Click. It also wires the Start click, check-box change and Load handlers.
        /// SuspendLayout and ResumeLayout keep layout from running once per added control.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnStart = new System.Windows.Forms.Button();
            this.lblVolumeOne = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblVolumeTwo = new System.Windows.Forms.Label();
            this.txtVolumeOne = new System.Windows.Forms.TextBox();
            this.txtVolumeTwo = new System.Windows.Forms.TextBox();
            this.checkSyringeTwo = new System.Windows.Forms.CheckBox();
            this.txtFillingFlowRateOne = new System.Windows.Forms.TextBox();
            this.lblFillingFlowRateOne = new System.Windows.Forms.Label();
            this.txtEmptyingFlowRateOne = new System.Windows.Forms.TextBox();
            this.lblEmptyingFlowRateOne = new System.Windows.Forms.Label();
            this.txtDeliveringFlowRateOne = new System.Windows.Forms.TextBox();
            this.lblDeliveringFlowRateOne = new System.Windows.Forms.Label();
            this.txtDeliveringFlowRateTwo = new System.Windows.Forms.TextBox();
            this.lblDeliveringFlowRateTwo = new System.Windows.Forms.Label();
            this.txtEmptyingFlowRateTwo = new System.Windows.Forms.TextBox();
            this.lblEmptyingFlowRateTwo = new System.Windows.Forms.Label();
            this.txtFillingFlowRateTwo = new System.Windows.Forms.TextBox();
            this.lblFillingFlowRateTwo = new System.Windows.Forms.Label();
            this.txtOffsetStrokeOne = new System.Windows.Forms.TextBox();
            this.lblOffsetStrokeOne = new System.Windows.Forms.Label();
            this.txtOffsetStrokeTwo = new System.Windows.Forms.TextBox();
            this.lblOffsetStrokeTwo = new System.Windows.Forms.Label();
            this.txtStrokeOne = new System.Windows.Forms.TextBox();
            this.lblStrokeOne = new System.Windows.Forms.Label();
            this.txtStrokeTwo = new System.Windows.Forms.TextBox();
            this.lblStrokeTwo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(3, 221);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(495, 30);
            this.btnStart.TabIndex = 0;
            this.btnStart.Text = "Start Burette";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lblVolumeOne
            // 
            this.lblVolumeOne.Location = new System.Drawing.Point(22, 57);
            this.lblVolumeOne.Name = "lblVolumeOne";
            this.lblVolumeOne.Size = new System.Drawing.Size(153, 20);
            this.lblVolumeOne.Text = "Volume (mL)";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(153, 20);
            this.label5.Text = "Syringe One parameters";
            // 
            // lblVolumeTwo
            // 
            this.lblVolumeTwo.Location = new System.Drawing.Point(282, 60);
            this.lblVolumeTwo.Name = "lblVolumeTwo";
            this.lblVolumeTwo.Size = new System.Drawing.Size(162, 20);
            this.lblVolumeTwo.Text = "Volume (mL)";
            // 
            // txtVolumeOne
            // 
            this.txtVolumeOne.Location = new System.Drawing.Point(198, 57);
            this.txtVolumeOne.Name = "txtVolumeOne";
            this.txtVolumeOne.Size = new System.Drawing.Size(39, 23);
            this.txtVolumeOne.TabIndex = 19;
            this.txtVolumeOne.Text = "10";
            // 
            // txtVolumeTwo
            // 
            this.txtVolumeTwo.Location = new System.Drawing.Point(459, 57);
            this.txtVolumeTwo.Name = "txtVolumeTwo";
            this.txtVolumeTwo.Size = new System.Drawing.Size(39, 23);
            this.txtVolumeTwo.TabIndex = 20;
            this.txtVolumeTwo.Text = "10";
            // 
            // checkSyringeTwo
            // 
            this.checkSyringeTwo.Location = new System.Drawing.Point(252, 31);
            this.checkSyringeTwo.Name = "checkSyringeTwo";
            this.checkSyringeTwo.Size = new System.Drawing.Size(257, 20);
            this.checkSyringeTwo.TabIndex = 21;
            this.checkSyringeTwo.Text = "Syringe Two parameters";
            this.checkSyringeTwo.CheckStateChanged += new System.EventHandler(this.checkBox1_CheckStateChanged);
            // 
            // txtFillingFlowRateOne
            // 
            this.txtFillingFlowRateOne.Location = new System.Drawing.Point(198, 81);
            this.txtFillingFlowRateOne.Name = "txtFillingFlowRateOne";
            this.txtFillingFlowRateOne.Size = new System.Drawing.Size(39, 23);
            this.txtFillingFlowRateOne.TabIndex = 29;
            this.txtFillingFlowRateOne.Text = "30";
            // 
            // lblFillingFlowRateOne
            // 
            this.lblFillingFlowRateOne.Location = new System.Drawing.Point(22, 81);
            this.lblFillingFlowRateOne.Name = "lblFillingFlowRateOne";
            this.lblFillingFlowRateOne.Size = new System.Drawing.Size(162, 20);
            this.lblFillingFlowRateOne.Text = "FillingFlowRate (mL/min)";
            // 
            // txtEmptyingFlowRateOne
            // 
            this.txtEmptyingFlowRateOne.Location = new System.Drawing.Point(198, 105);
            this.txtEmptyingFlowRateOne.Name = "txtEmptyingFlowRateOne";
            this.txtEmptyingFlowRateOne.Size = new System.Drawing.Size(39, 23);
            this.txtEmptyingFlowRateOne.TabIndex = 32;
            this.txtEmptyingFlowRateOne.Text = "30";
            // 
            // lblEmptyingFlowRateOne
            // 
            this.lblEmptyingFlowRateOne.Location = new System.Drawing.Point(22, 105);
            this.lblEmptyingFlowRateOne.Name = "lblEmptyingFlowRateOne";
            this.lblEmptyingFlowRateOne.Size = new System.Drawing.Size(181, 20);
            this.lblEmptyingFlowRateOne.Text = "EmptyingFlowRate (mL/min)";
            // 
            // txtDeliveringFlowRateOne
            // 
            this.txtDeliveringFlowRateOne.Location = new System.Drawing.Point(198, 129);
            this.txtDeliveringFlowRateOne.Name = "txtDeliveringFlowRateOne";
            this.txtDeliveringFlowRateOne.Size = new System.Drawing.Size(39, 23);
            this.txtDeliveringFlowRateOne.TabIndex = 35;
            this.txtDeliveringFlowRateOne.Text = "30";
            // 
            // lblDeliveringFlowRateOne
            // 
            this.lblDeliveringFlowRateOne.Location = new System.Drawing.Point(22, 129);
            this.lblDeliveringFlowRateOne.Name = "lblDeliveringFlowRateOne";
            this.lblDeliveringFlowRateOne.Size = new System.Drawing.Size(162, 20);
            this.lblDeliveringFlowRateOne.Text = "DeliverFlowRate (mL/min)";
            // 
            // txtDeliveringFlowRateTwo
            // 
            this.txtDeliveringFlowRateTwo.Location = new System.Drawing.Point(459, 129);
            this.txtDeliveringFlowRateTwo.Name = "txtDeliveringFlowRateTwo";
            this.txtDeliveringFlowRateTwo.Size = new System.Drawing.Size(39, 23);
            this.txtDeliveringFlowRateTwo.TabIndex = 42;
            this.txtDeliveringFlowRateTwo.Text = "30";
            // 
            // lblDeliveringFlowRateTwo
            // 
            this.lblDeliveringFlowRateTwo.Location = new System.Drawing.Point(282, 129);
            this.lblDeliveringFlowRateTwo.Name = "lblDeliveringFlowRateTwo";
            this.lblDeliveringFlowRateTwo.Size = new System.Drawing.Size(162, 20);
            this.lblDeliveringFlowRateTwo.Text = "DeliverFlowRate (mL/min)";
            // 
            // txtEmptyingFlowRateTwo
            // 
            this.txtEmptyingFlowRateTwo.Location = new System.Drawing.Point(459, 105);
            this.txtEmptyingFlowRateTwo.Name = "txtEmptyingFlowRateTwo";
            this.txtEmptyingFlowRateTwo.Size = new System.Drawing.Size(39, 23);
            this.txtEmptyingFlowRateTwo.TabIndex = 41;
            this.txtEmptyingFlowRateTwo.Text = "30";
            // 
            // lblEmptyingFlowRateTwo
            // 
            this.lblEmptyingFlowRateTwo.Location = new System.Drawing.Point(282, 105);
            this.lblEmptyingFlowRateTwo.Name = "lblEmptyingFlowRateTwo";
            this.lblEmptyingFlowRateTwo.Size = new System.Drawing.Size(181, 20);
            this.lblEmptyingFlowRateTwo.Text = "EmptyingFlowRate (mL/min)";
            // 
            // txtFillingFlowRateTwo
            // 
            this.txtFillingFlowRateTwo.Location = new System.Drawing.Point(459, 81);
            this.txtFillingFlowRateTwo.Name = "txtFillingFlowRateTwo";
            this.txtFillingFlowRateTwo.Size = new System.Drawing.Size(39, 23);
            this.txtFillingFlowRateTwo.TabIndex = 40;
            this.txtFillingFlowRateTwo.Text = "30";
            // 
            // lblFillingFlowRateTwo
            // 
            this.lblFillingFlowRateTwo.Location = new System.Drawing.Point(282, 81);
            this.lblFillingFlowRateTwo.Name = "lblFillingFlowRateTwo";
            this.lblFillingFlowRateTwo.Size = new System.Drawing.Size(162, 20);
            this.lblFillingFlowRateTwo.Text = "FillingFlowRate (mL/min)";
            // 
            // txtOffsetStrokeOne
            // 
            this.txtOffsetStrokeOne.Location = new System.Drawing.Point(198, 153);
            this.txtOffsetStrokeOne.Name = "txtOffsetStrokeOne";
            this.txtOffsetStrokeOne.Size = new System.Drawing.Size(39, 23);
            this.txtOffsetStrokeOne.TabIndex = 56;
            this.txtOffsetStrokeOne.Text = "2.5";
            // 
            // lblOffsetStrokeOne
            // 
            this.lblOffsetStrokeOne.Location = new System.Drawing.Point(22, 154);
            this.lblOffsetStrokeOne.Name = "lblOffsetStrokeOne";
            this.lblOffsetStrokeOne.Size = new System.Drawing.Size(162, 20);
            this.lblOffsetStrokeOne.Text = "OffsetStroke (mm)";
            // 
            // txtOffsetStrokeTwo
            // 
            this.txtOffsetStrokeTwo.Location = new System.Drawing.Point(458, 153);
            this.txtOffsetStrokeTwo.Name = "txtOffsetStrokeTwo";
            this.txtOffsetStrokeTwo.Size = new System.Drawing.Size(39, 23);
            this.txtOffsetStrokeTwo.TabIndex = 59;
            this.txtOffsetStrokeTwo.Text = "2.5";
            // 
            // lblOffsetStrokeTwo
            // 
            this.lblOffsetStrokeTwo.Location = new System.Drawing.Point(282, 154);
            this.lblOffsetStrokeTwo.Name = "lblOffsetStrokeTwo";
            this.lblOffsetStrokeTwo.Size = new System.Drawing.Size(162, 20);
            this.lblOffsetStrokeTwo.Text = "OffsetStroke (mm)";
            // 
            // txtStrokeOne
            // 
            this.txtStrokeOne.Location = new System.Drawing.Point(198, 178);
            this.txtStrokeOne.Name = "txtStrokeOne";
            this.txtStrokeOne.Size = new System.Drawing.Size(39, 23);
            this.txtStrokeOne.TabIndex = 73;
            this.txtStrokeOne.Text = "60";
            // 
            // lblStrokeOne
            // 
            this.lblStrokeOne.Location = new System.Drawing.Point(22, 179);
            this.lblStrokeOne.Name = "lblStrokeOne";
            this.lblStrokeOne.Size = new System.Drawing.Size(162, 20);
            this.lblStrokeOne.Text = "SyringeStroke (mm)";
            // 
            // txtStrokeTwo
            // 
            this.txtStrokeTwo.Location = new System.Drawing.Point(458, 178);
            this.txtStrokeTwo.Name = "txtStrokeTwo";
            this.txtStrokeTwo.Size = new System.Drawing.Size(39, 23);
            this.txtStrokeTwo.TabIndex = 76;
            this.txtStrokeTwo.Text = "60";
            // 
            // lblStrokeTwo
            // 
            this.lblStrokeTwo.Location = new System.Drawing.Point(282, 179);
            this.lblStrokeTwo.Name = "lblStrokeTwo";
            this.lblStrokeTwo.Size = new System.Drawing.Size(162, 20);
            this.lblStrokeTwo.Text = "SyringeStroke (mm)";
            // 
            // BuretteParametersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(516, 263);
            this.Controls.Add(this.txtStrokeTwo);
            this.Controls.Add(this.lblStrokeTwo);
            this.Controls.Add(this.txtStrokeOne);
            this.Controls.Add(this.lblStrokeOne);
            this.Controls.Add(this.txtOffsetStrokeTwo);
            this.Controls.Add(this.lblOffsetStrokeTwo);
            this.Controls.Add(this.txtOffsetStrokeOne);
            this.Controls.Add(this.lblOffsetStrokeOne);
            this.Controls.Add(this.txtDeliveringFlowRateTwo);
            this.Controls.Add(this.lblDeliveringFlowRateTwo);
            this.Controls.Add(this.txtEmptyingFlowRateTwo);
            this.Controls.Add(this.lblEmptyingFlowRateTwo);
            this.Controls.Add(this.txtFillingFlowRateTwo);
            this.Controls.Add(this.lblFillingFlowRateTwo);
            this.Controls.Add(this.txtDeliveringFlowRateOne);
            this.Controls.Add(this.lblDeliveringFlowRateOne);
            this.Controls.Add(this.txtEmptyingFlowRateOne);
            this.Controls.Add(this.lblEmptyingFlowRateOne);
            this.Controls.Add(this.txtFillingFlowRateOne);
            this.Controls.Add(this.lblFillingFlowRateOne);
            this.Controls.Add(this.checkSyringeTwo);
            this.Controls.Add(this.txtVolumeTwo);
            this.Controls.Add(this.txtVolumeOne);
            this.Controls.Add(this.lblVolumeTwo);
            this.Controls.Add(this.lblVolumeOne);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnStart);
            this.Name = "BuretteParametersForm";
            this.Text = "Burette and Syringes parameters";
            this.Load += new System.EventHandler(this.BuretteParametersForm_Load);
            this.ResumeLayout(false);

        }
    }
}
