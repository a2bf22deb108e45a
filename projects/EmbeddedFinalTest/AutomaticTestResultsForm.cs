/*
 * Shows the results of an automatic factory test on one borderless, fixed-size screen. The
 * constructor keeps the results and limit parameters, and the Load handler reads them later to
 * fill the labels. Each value is appended to a caption prefix set at design time. The probe count
 * and the two stirrer readings each get a Passed or Failed verdict. The Close button is the only
 * way to dismiss the screen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Embedded_FinalTest.Properties;

namespace Embedded_FinalTest
{
    /// <summary>
    /// This forms is used to display summary of the final test operation 
    /// in a simple and installig friendly manner.
    /// </summary>
    public class AutomaticTestResultsForm : Form
    {
        /// <summary>
        /// This class contains all parameters used to perform final test.
        /// </summary>
        private AutomaticTestParameters _automaticTestParameters;
        /// <summary>
        /// This class containes final test results.
        /// </summary>
        private AutomaticTestResults _automaticTestResults;

        /// <summary>
        /// Constructor. It stores the test results and parameters shown when the form loads.
        /// </summary>
        /// <param name="automaticTestParameters">
        /// This class contains all parameters used to perform final test.
        /// </param>
        /// <param name="automaticTestResults">
        /// This class containes final test results.
        /// </param>
        public AutomaticTestResultsForm(AutomaticTestParameters automaticTestParameters, 
                                        AutomaticTestResults automaticTestResults)
        {
            // The labels must exist before Load appends to them; the two objects are only read
            // when Load fires, not here.
            InitializeComponent();
            _automaticTestParameters = automaticTestParameters;
            _automaticTestResults = automaticTestResults;
        }

        /// <summary>
        /// Close button handler. When it is clicked, it closes itself.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // With ControlBox off and no border, this button is the only on-screen way to leave
            // the form.
            Close();
        }


        /// <summary>
        /// Form load handler. It fills all labels with test results and parameters.
        /// </summary>
        private void AutomaticTestResultsForm_Load(object sender, EventArgs e)
        {
            // Get MotherBoardResults
            lblOSVersion.Text += _automaticTestResults.OSVersion;
            // Each value is appended to its caption, so this label reads "MAC adress: " followed
            // by the reported address.
            lblMacAdress.Text += _automaticTestResults.MACAdress;
            lblConnectedProbeNumber.Text += _automaticTestResults.ConnectedProbesNumber.ToString();
            // Only exactly two probes passes; one or three both show Failed.
            if (_automaticTestResults.ConnectedProbesNumber == 2)
                lblProbeStatus.Text = Resources.Passed;
            else
                lblProbeStatus.Text = Resources.Failed;

            // Get StirrerResults
            string stirrer1CEF = String.Format("{0}mV", _automaticTestResults.MagneticStirrerCEF);
            string stirrer2CEF = String.Format("{0}mV", _automaticTestResults.PropellerStirrerCEF);
            lblMagnStirrerCEF.Text += stirrer1CEF;
            lblPropellerCEF.Text += stirrer2CEF;
            // The tab separates the limits from the "CEF Limits: " prefix, e.g. limits 500 and 200
            // give "Max:500mV / Min:200mV".
            lblLimits.Text += String.Format("\tMax:{0}mV / Min:{1}mV",
                                _automaticTestParameters.MaximumStirrerCEF,
                                _automaticTestParameters.MinimumStirrerCEF);

            // The limits are inclusive: with Min 200 and Max 500, a reading of 500 passes and 501
            // fails.
            if ((_automaticTestResults.MagneticStirrerCEF > _automaticTestParameters.MaximumStirrerCEF)||
                (_automaticTestResults.MagneticStirrerCEF < _automaticTestParameters.MinimumStirrerCEF))
                lblMagnStirrerStatus.Text = Resources.Failed;
            else
                lblMagnStirrerStatus.Text = Resources.Passed;

            // The propeller reading uses the same shared Max/Min pair as the magnetic stirrer.
            if ((_automaticTestResults.PropellerStirrerCEF > _automaticTestParameters.MaximumStirrerCEF)||
                (_automaticTestResults.PropellerStirrerCEF < _automaticTestParameters.MinimumStirrerCEF))
                lblPropStirrerStatus.Text = Resources.Failed;
            else
                lblPropStirrerStatus.Text = Resources.Passed;
            
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Label lblHeader;
        private Button btnClose;
        /// <summary>
        /// label1 to label3 are fixed section headings that the code never updates.
        /// </summary>
        private Label label1;
        private Label label2;
        private Label label3;
        private Label lblOSVersion;
        private Label lblMacAdress;
        private Label lblConnectedProbeNumber;
        private Label lblMagnStirrerCEF;
        private Label lblPropellerCEF;
        private Label lblLimits;
        /// <summary>
        /// The three status labels start as "Passed" in the designer, and Load always replaces that
        /// text with a computed verdict.
        /// </summary>
        private Label lblProbeStatus;
        private Label lblMagnStirrerStatus;
        private Label lblPropStirrerStatus;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit Dispose, not during
            // finalization, and the base class is always called.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated method

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHeader = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblOSVersion = new System.Windows.Forms.Label();
            this.lblMacAdress = new System.Windows.Forms.Label();
            this.lblConnectedProbeNumber = new System.Windows.Forms.Label();
            this.lblMagnStirrerCEF = new System.Windows.Forms.Label();
            this.lblPropellerCEF = new System.Windows.Forms.Label();
            this.lblLimits = new System.Windows.Forms.Label();
            this.lblProbeStatus = new System.Windows.Forms.Label();
            this.lblMagnStirrerStatus = new System.Windows.Forms.Label();
            this.lblPropStirrerStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.lblHeader.Location = new System.Drawing.Point(24, 34);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(592, 33);
            this.lblHeader.Text = "Automatic test results";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnClose.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.btnClose.Location = new System.Drawing.Point(208, 394);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(225, 52);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(55, 94);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(530, 26);
            this.label1.Text = "Mother board information:";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(55, 172);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(530, 26);
            this.label2.Text = "Probe information:";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(55, 224);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(530, 26);
            this.label3.Text = "Stirrer information:";
            // 
            // lblOSVersion
            // 
            this.lblOSVersion.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblOSVersion.Location = new System.Drawing.Point(106, 120);
            this.lblOSVersion.Name = "lblOSVersion";
            this.lblOSVersion.Size = new System.Drawing.Size(479, 26);
            this.lblOSVersion.Text = "OS version: ";
            // 
            // lblMacAdress
            // 
            this.lblMacAdress.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblMacAdress.Location = new System.Drawing.Point(106, 146);
            this.lblMacAdress.Name = "lblMacAdress";
            this.lblMacAdress.Size = new System.Drawing.Size(479, 26);
            this.lblMacAdress.Text = "MAC adress: ";
            // 
            // lblConnectedProbeNumber
            // 
            this.lblConnectedProbeNumber.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblConnectedProbeNumber.Location = new System.Drawing.Point(106, 198);
            this.lblConnectedProbeNumber.Name = "lblConnectedProbeNumber";
            this.lblConnectedProbeNumber.Size = new System.Drawing.Size(327, 26);
            this.lblConnectedProbeNumber.Text = "Number of connected probe: ";
            // 
            // lblMagnStirrerCEF
            // 
            this.lblMagnStirrerCEF.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblMagnStirrerCEF.Location = new System.Drawing.Point(106, 250);
            this.lblMagnStirrerCEF.Name = "lblMagnStirrerCEF";
            this.lblMagnStirrerCEF.Size = new System.Drawing.Size(327, 26);
            this.lblMagnStirrerCEF.Text = "Magnetic stirrer CEF: ";
            // 
            // lblPropellerCEF
            // 
            this.lblPropellerCEF.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblPropellerCEF.Location = new System.Drawing.Point(106, 276);
            this.lblPropellerCEF.Name = "lblPropellerCEF";
            this.lblPropellerCEF.Size = new System.Drawing.Size(327, 26);
            this.lblPropellerCEF.Text = "Propeller CEF: ";
            // 
            // lblLimits
            // 
            this.lblLimits.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Italic);
            this.lblLimits.Location = new System.Drawing.Point(106, 302);
            this.lblLimits.Name = "lblLimits";
            this.lblLimits.Size = new System.Drawing.Size(327, 26);
            this.lblLimits.Text = "CEF Limits: ";
            // 
            // lblProbeStatus
            // 
            this.lblProbeStatus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblProbeStatus.Location = new System.Drawing.Point(439, 198);
            this.lblProbeStatus.Name = "lblProbeStatus";
            this.lblProbeStatus.Size = new System.Drawing.Size(201, 26);
            this.lblProbeStatus.Text = "Passed";
            // 
            // lblMagnStirrerStatus
            // 
            this.lblMagnStirrerStatus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblMagnStirrerStatus.Location = new System.Drawing.Point(439, 250);
            this.lblMagnStirrerStatus.Name = "lblMagnStirrerStatus";
            this.lblMagnStirrerStatus.Size = new System.Drawing.Size(201, 26);
            this.lblMagnStirrerStatus.Text = "Passed";
            // 
            // lblPropStirrerStatus
            // 
            this.lblPropStirrerStatus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblPropStirrerStatus.Location = new System.Drawing.Point(439, 276);
            this.lblPropStirrerStatus.Name = "lblPropStirrerStatus";
            this.lblPropStirrerStatus.Size = new System.Drawing.Size(201, 26);
            this.lblPropStirrerStatus.Text = "Passed";
            // 
            // AutomaticTestResultsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.lblPropStirrerStatus);
            this.Controls.Add(this.lblMagnStirrerStatus);
            this.Controls.Add(this.lblProbeStatus);
            this.Controls.Add(this.lblLimits);
            this.Controls.Add(this.lblPropellerCEF);
            this.Controls.Add(this.lblMagnStirrerCEF);
            this.Controls.Add(this.lblConnectedProbeNumber);
            this.Controls.Add(this.lblMacAdress);
            this.Controls.Add(this.lblOSVersion);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Name = "AutomaticTestResultsForm";
            this.Text = "AutomaticTestResultsForm";
            this.Load += new System.EventHandler(this.AutomaticTestResultsForm_Load);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
