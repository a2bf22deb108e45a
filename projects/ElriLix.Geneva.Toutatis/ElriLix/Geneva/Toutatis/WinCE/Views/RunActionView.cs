using System;
using System.Globalization;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;
using System.Drawing;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// A view that shows the action that is currently run within a method.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The run action view shows up to three result box items and three lines of additional information
    /// about the action that this view instance runs.
    /// </para>
    /// </remarks>
    public class RunActionView : RunMethodBaseView, IRunActionView
    {
        #region Fields
        private const int MaxBoxItems = 3;
        private readonly int[] _resultIndexes;
        private System.ComponentModel.IContainer components;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelAdditionalInformation1;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelAdditionalInformation2;
        private ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label labelAdditionalInformation3;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="RunActionView"/> class.
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="player"></param>
        public RunActionView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();
            clStirring.Visible = false;
            DefineControlNavigation(0, 0, clStirring);
            _resultIndexes = new int[MaxBoxItems];
            for (int i = 0; i < MaxBoxItems; i++)
            {
                _resultIndexes[i] = -1;
            }
        }

        #region IRunActionView Members

        /// <summary>
        /// Creates the box item.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="main">The main text.</param>
        /// <param name="secondary">The secondary text. (Can be <c>null</c>)</param>
        public void CreateBoxItem(int identifier, string main, string secondary)
        {
            if ((identifier < 0) || (identifier >= MaxBoxItems))
            {
                throw new ArgumentOutOfRangeException("identifier", "must be between 0 and " + (MaxBoxItems - 1));
            }
            int index = _resultIndexes[identifier];
            if (index == -1)
            {
                ResultItem item = new ResultItem(Helpers.ToResultStatus(StatusIndicator.Init), main, secondary);
                resultBoxInformation.Items.Add(item);
                _resultIndexes[identifier] = resultBoxInformation.Items.Count - 1;
                return;
            }
            UpdateBoxItem(identifier, main, secondary);
        }

        /// <summary>
        /// Creates the box item.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="time">The time.</param>
        /// <remarks> A main result is defined as: Minutes:Seconds with the first number being 2 digits (i.e. 10:05 or 09:45). </remarks>
        public void CreateBoxItem(int identifier, TimeSpan time)
        {
            string insertText = String.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", time.Minutes, time.Seconds);
            CreateBoxItem(identifier, insertText, null);
        }

        /// <summary>
        /// Updates the box item.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="main">The main text.</param>
        /// <param name="secondary">The secondary text.</param>
        public void UpdateBoxItem(int identifier, string main, string secondary)
        {
            if ((identifier < 0) || (identifier >= MaxBoxItems))
            {
                throw new ArgumentOutOfRangeException("identifier", "must be between 0 and " + (MaxBoxItems - 1));
            }
            int index = _resultIndexes[identifier];
            if (index == -1)
            {
                return;
            }
            ResultItem item = resultBoxInformation.Items[index];
            item.MainResultText = main;
            item.SecondaryResultText = secondary;
            resultBoxInformation.Items[index] = item;
        }

        /// <summary>
        /// Updates the box item.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="time">The time.</param>
        /// <remarks> A main result is defined as: Minutes:Seconds with the first number being 2 digits (i.e. 10:05 or 09:45). </remarks>
        public void UpdateBoxItem(int identifier, TimeSpan time)
        {
            string insertText = String.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", time.Minutes, time.Seconds);
            UpdateBoxItem(identifier, insertText, null);
        }

        /// <summary>
        /// Deletes the box items.
        /// </summary>
        public void DeleteBoxItems()
        {
            resultBoxInformation.Hide();
            resultBoxInformation.Items.Clear();
        }

        /// <summary>
        /// Sets the additional information line1.
        /// </summary>
        /// <value>
        /// The additional information line1.
        /// </value>
        public string AdditionalInformationLine1
        {
            set { labelAdditionalInformation1.Text = value; }
        }

        /// <summary>
        /// Sets the additional information line2.
        /// </summary>
        /// <value>
        /// The additional information line2.
        /// </value>
        public string AdditionalInformationLine2
        {
            set { labelAdditionalInformation2.Text = value; }
        }

        /// <summary>
        /// Sets the additional information line3.
        /// </summary>
        /// <value>
        /// The additional information line3.
        /// </value>
        public string AdditionalInformationLine3
        {
            set { labelAdditionalInformation3.Text = value; }
        }

        /// <summary>
        /// Sets a value indicating whether [result box visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [result box visible]; otherwise, <c>false</c>.
        /// </value>
        public bool ResultBoxVisible
        {
            set { resultBoxInformation.Visible = value; }
        }

        /// <summary>
        /// Sets a value indicating whether [additional information visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [additional information visible]; otherwise, <c>false</c>.
        /// </value>
        public bool AdditionalInformationVisible
        {
            set
            {
                labelAdditionalInformation1.Visible = value;
                labelAdditionalInformation2.Visible = value;
                labelAdditionalInformation3.Visible = value;
            }
        }

		/// <summary>
		/// <inheritdoc cref="IRunActionView.StirringVisible" />
		/// </summary>
		/// <value> <inheritdoc cref="IRunActionView.StirringVisible" /> </value>
		public bool StirringVisible
		{
            get { return clStirring.Visible; }
			set { clStirring.Visible = value; }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunActionView));
            this.labelAdditionalInformation1 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelAdditionalInformation2 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.labelAdditionalInformation3 = new ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label();
            this.SuspendLayout();
            // 
            // clStirring
            // 
            this.clStirring.TextFont = ToutatisFont.Small;
            // 
            // labelAdditionalInformation1
            // 
            this.labelAdditionalInformation1.AutoSize = false;
            this.labelAdditionalInformation1.BackColor = System.Drawing.Color.Transparent;
            this.labelAdditionalInformation1.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelAdditionalInformation1.BorderThickness = -1;
            this.labelAdditionalInformation1.CornerRadius = 0;
            resources.ApplyResources(this.labelAdditionalInformation1, "labelAdditionalInformation1");
            this.labelAdditionalInformation1.Name = "labelAdditionalInformation1";
            this.labelAdditionalInformation1.TextAlignment = ToutatisTextAlignment.Left;
            this.labelAdditionalInformation1.TextFont = ToutatisFont.Normal;
            this.labelAdditionalInformation1.WordWrap = true;
            // 
            // labelAdditionalInformation2
            // 
            this.labelAdditionalInformation2.AutoSize = false;
            this.labelAdditionalInformation2.BackColor = System.Drawing.Color.Transparent;
            this.labelAdditionalInformation2.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelAdditionalInformation2.BorderThickness = -1;
            this.labelAdditionalInformation2.CornerRadius = 0;
            resources.ApplyResources(this.labelAdditionalInformation2, "labelAdditionalInformation2");
            this.labelAdditionalInformation2.Name = "labelAdditionalInformation2";
            this.labelAdditionalInformation2.TextAlignment = ToutatisTextAlignment.Left;
            this.labelAdditionalInformation2.TextFont = ToutatisFont.Normal;
            this.labelAdditionalInformation2.WordWrap = true;
            // 
            // labelAdditionalInformation3
            // 
            this.labelAdditionalInformation3.AutoSize = false;
            this.labelAdditionalInformation3.BackColor = System.Drawing.Color.Transparent;
            this.labelAdditionalInformation3.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.labelAdditionalInformation3.BorderThickness = -1;
            this.labelAdditionalInformation3.CornerRadius = 0;
            resources.ApplyResources(this.labelAdditionalInformation3, "labelAdditionalInformation3");
            this.labelAdditionalInformation3.Name = "labelAdditionalInformation3";
            this.labelAdditionalInformation3.TextAlignment = ToutatisTextAlignment.Left;
            this.labelAdditionalInformation3.TextFont = ToutatisFont.Normal;
            this.labelAdditionalInformation3.WordWrap = true;
            // 
            // RunActionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelAdditionalInformation3);
            this.Controls.Add(this.labelAdditionalInformation2);
            this.Controls.Add(this.labelAdditionalInformation1);
            this.Name = "RunActionView";
            // the run's lines, the result box (three items of 45 px, made before the view is first shown) and the additional lines
            PlaceRunLines();
            this.resultBoxInformation.Bounds = new System.Drawing.Rectangle(10, 180, 620, 145);
            this.labelAdditionalInformation1.Bounds = new System.Drawing.Rectangle(10, 328, 620, 30);
            this.labelAdditionalInformation2.Bounds = new System.Drawing.Rectangle(10, 358, 620, 30);
            this.labelAdditionalInformation3.Bounds = new System.Drawing.Rectangle(10, 388, 620, 30);
            this.Controls.SetChildIndex(this.labelAction, 0);
            this.Controls.SetChildIndex(this.pairsOperator, 0);
            this.Controls.SetChildIndex(this.pairsSolution, 0);
            this.Controls.SetChildIndex(this.clStirring, 0);
            this.Controls.SetChildIndex(this.pairsBlank, 0);
            this.Controls.SetChildIndex(this.resultBoxInformation, 0);
            this.Controls.SetChildIndex(this.labelAdditionalInformation1, 0);
            this.Controls.SetChildIndex(this.labelAdditionalInformation2, 0);
            this.Controls.SetChildIndex(this.labelAdditionalInformation3, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
