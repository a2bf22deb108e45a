/*
 * Provides the license screen, where labels show the MAC address, version and two messages, and a
 * spin button takes the key. The spin button accepts 12 alphanumeric characters. Every display
 * setter writes straight into its label. License is kept only in a field and has no tie to the
 * spin button; the typed key is read through SpinButtonValue.
 */
using System.ComponentModel;
using System.Drawing;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public class LicenseView : View, ISyringeTestLicense
    {
        public LicenseView(ILogger logger, ISoundsPlayer player) : base(logger,player)
        {
            InitializeComponent();
            SendKeyDownToCurrentSelectableControl = true;
        }

        #region ISyringeTestLicense interface

        public string MacAddress { set { lblMacAddressEntry.Text = value; } }
        public string Version { set { lblVersionEntry.Text = value; } }
        /// <summary>
        /// License is plain storage in _license. Nothing shown here displays it or copies the spin
        /// button text into it.
        /// </summary>
        public string License { 
            get
            {
                return _license; 
            }
            set
            {
                _license = value; 
            }
        }
        public string DisplayMessage1 { set { lblMessage1.Text = value; } }
        public string DisplayMessage2 { set { lblMessage2.Text = value; } }

        public void SpinButtonInFocus()
        {
            spinButtonLicenseInput.Focus();
        }

        /// <summary>
        /// This reads and writes the spin button's TextValue directly. The value starts as an empty
        /// string.
        /// </summary>
        public string SpinButtonValue
        {
            get
            {
                return spinButtonLicenseInput.TextValue;
            }
            set
            {
                spinButtonLicenseInput.TextValue = value;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, hence the null check.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(LicenseView));
            lblMacAddress = new Label();
            lblMacAddressEntry = new Label();
            lblVersion = new Label();
            lblVersionEntry = new Label();
            lblLicenseKey = new Label();
            lblMessage1 = new Label();
            lblMessage2 = new Label();
            spinButtonLicenseInput = new SpinButton();
            SuspendLayout();

            lblMacAddress.AutoSize = false;
            lblMacAddress.BackColor = Color.Transparent;
            lblMacAddress.BorderColor = SystemColors.WindowFrame;
            lblMacAddress.BorderThickness = -1;
            lblMacAddress.CornerRadius = 0;
            resources.ApplyResources(lblMacAddress, "lblMacAddress");
            lblMacAddress.Name = "lblMacAddress";
            lblMacAddress.TextFont = ToutatisFont.Normal;
            lblMacAddress.WordWrap = true;

            lblMacAddressEntry.AutoSize = false;
            lblMacAddressEntry.BackColor = Color.Transparent;
            lblMacAddressEntry.BorderColor = SystemColors.WindowFrame;
            lblMacAddressEntry.BorderThickness = -1;
            lblMacAddressEntry.CornerRadius = 0;
            resources.ApplyResources(lblMacAddressEntry, "lblMacAddressEntry");
            lblMacAddressEntry.Name = "lblMacAddressEntry";
            lblMacAddressEntry.TextFont = ToutatisFont.Small;
            lblMacAddressEntry.WordWrap = true;

            lblVersion.AutoSize = false;
            lblVersion.BackColor = Color.Transparent;
            lblVersion.BorderColor = SystemColors.WindowFrame;
            lblVersion.BorderThickness = -1;
            lblVersion.CornerRadius = 0;
            resources.ApplyResources(lblVersion, "lblVersion");
            lblVersion.Name = "lblVersion";
            lblVersion.TextFont = ToutatisFont.Normal;
            lblVersion.WordWrap = true;

            lblVersionEntry.AutoSize = false;
            lblVersionEntry.BackColor = Color.Transparent;
            lblVersionEntry.BorderColor = SystemColors.WindowFrame;
            lblVersionEntry.BorderThickness = -1;
            lblVersionEntry.CornerRadius = 0;
            resources.ApplyResources(lblVersionEntry, "lblVersionEntry");
            lblVersionEntry.Name = "lblVersionEntry";
            lblVersionEntry.TextFont = ToutatisFont.Small;
            lblVersionEntry.WordWrap = true;

            lblLicenseKey.AutoSize = false;
            lblLicenseKey.BackColor = Color.Transparent;
            lblLicenseKey.BorderColor = SystemColors.WindowFrame;
            lblLicenseKey.BorderThickness = -1;
            lblLicenseKey.CornerRadius = 0;
            resources.ApplyResources(lblLicenseKey, "lblLicenseKey");
            lblLicenseKey.Name = "lblLicenseKey";
            lblLicenseKey.TextFont = ToutatisFont.Normal;
            lblLicenseKey.WordWrap = true;

            lblMessage1.AutoSize = false;
            lblMessage1.BackColor = Color.Transparent;
            lblMessage1.BorderColor = SystemColors.WindowFrame;
            lblMessage1.BorderThickness = -1;
            lblMessage1.CornerRadius = 0;
            lblMessage1.ForeColor = Color.Black;
            resources.ApplyResources(lblMessage1, "lblMessage1");
            lblMessage1.Name = "lblMessage1";
            lblMessage1.TextFont = ToutatisFont.Title;
            lblMessage1.WordWrap = true;

            lblMessage2.AutoSize = false;
            lblMessage2.BackColor = Color.Transparent;
            lblMessage2.BorderColor = SystemColors.WindowFrame;
            lblMessage2.BorderThickness = -1;
            lblMessage2.CornerRadius = 0;
            lblMessage2.ForeColor = Color.Black;
            resources.ApplyResources(lblMessage2, "lblMessage2");
            lblMessage2.Name = "lblMessage2";
            lblMessage2.TextFont = ToutatisFont.Title;
            lblMessage2.WordWrap = true;

            spinButtonLicenseInput.BackColor = Color.Transparent;
            spinButtonLicenseInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            spinButtonLicenseInput.ForeColor = SystemColors.Desktop;
            resources.ApplyResources(spinButtonLicenseInput, "spinButtonLicenseInput");
            spinButtonLicenseInput.Mode = SpinButtonMode.Alphanumeric;
            spinButtonLicenseInput.Name = "spinButtonLicenseInput";
            spinButtonLicenseInput.NumberOfCharacters = 12;
            spinButtonLicenseInput.NumberOfDecimals = 0;
            spinButtonLicenseInput.TextValue = "";

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            Controls.Add(spinButtonLicenseInput);
            Controls.Add(lblMessage2);
            Controls.Add(lblMessage1);
            Controls.Add(lblLicenseKey);
            Controls.Add(lblVersionEntry);
            Controls.Add(lblVersion);
            Controls.Add(lblMacAddressEntry);
            Controls.Add(lblMacAddress);
            Name = "LicenseView";
            Controls.SetChildIndex(lblMacAddress, 0);
            Controls.SetChildIndex(lblMacAddressEntry, 0);
            Controls.SetChildIndex(lblVersion, 0);
            Controls.SetChildIndex(lblVersionEntry, 0);
            Controls.SetChildIndex(lblLicenseKey, 0);
            Controls.SetChildIndex(lblMessage1, 0);
            Controls.SetChildIndex(lblMessage2, 0);
            Controls.SetChildIndex(spinButtonLicenseInput, 0);
            ResumeLayout(false);
        }

        private IContainer components;
        private Label lblMacAddress;
        private Label lblMacAddressEntry;
        private Label lblVersion;
        private Label lblVersionEntry;
        private Label lblLicenseKey;
        private Label lblMessage1;
        private Label lblMessage2;
        /// <summary>
        /// The field is protected internal, unlike the other controls, so derived and same-assembly
        /// code can reach the input.
        /// </summary>
        protected internal SpinButton spinButtonLicenseInput;
        public string _license;
    }
}
