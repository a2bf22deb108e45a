/*
 * Asks the operator for one numeric value during a run, showing a message, a spin button and the
 * allowed minimum and maximum. The caller passes message, resolution, unit and acceptance range to
 * SetValueInformation, then seeds or reads the entry through Value. The stirring list and result
 * box come from the base run screen; the constructor hides the result box and turns the stirrer
 * off.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using Label = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
   public class RunInputValueView : RunMethodBaseView, IRunInputValueView
   {
      private IContainer components = null;
      protected internal SpinButton spinValue;
      protected internal Label lblMessage;
      protected internal Pairs pairsMaxValue;
      protected internal Pairs pairsMinValue;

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
         ComponentResourceManager resources = new ComponentResourceManager(typeof (RunInputValueView));
         spinValue = new SpinButton();
         lblMessage = new Label();
         pairsMaxValue = new Pairs();
         pairsMinValue = new Pairs();
         SuspendLayout();
         clStirring.TextFont = ToutatisFont.NormalBold;
         spinValue.BackColor = System.Drawing.Color.Transparent;
         resources.ApplyResources(spinValue, "spinValue");
         spinValue.Name = "spinValue";
         spinValue.NumberOfCharacters = 6;
         spinValue.TextValue = "+000.00";
         lblMessage.AutoSize = false;
         lblMessage.BackColor = System.Drawing.Color.Transparent;
         lblMessage.BorderColor = System.Drawing.SystemColors.WindowFrame;
         lblMessage.BorderThickness = -1;
         lblMessage.CornerRadius = 0;
         resources.ApplyResources(lblMessage, "lblMessage");
         lblMessage.Name = "lblMessage";
         lblMessage.TextAlignment = ToutatisTextAlignment.Left;
         lblMessage.TextFont = ToutatisFont.SmallRegular;
         lblMessage.WordWrap = true;
         pairsMaxValue.BackColor = System.Drawing.Color.Transparent;
         pairsMaxValue.BoldLabelColor = System.Drawing.Color.Black;
         pairsMaxValue.BoldText = "Maximum:";
         pairsMaxValue.BoldTextAlignment = ToutatisTextAlignment.Right;
         pairsMaxValue.BoldTextFont = ToutatisFont.NormalBold;
         resources.ApplyResources(pairsMaxValue, "pairsMaxValue");
         pairsMaxValue.Name = "pairsMaxValue";
         pairsMaxValue.NormalLabelColor = System.Drawing.Color.Black;
         pairsMaxValue.NormalText = "!Maxvalue!";
         pairsMaxValue.RegularTextFont = ToutatisFont.NormalRegular;
         pairsMinValue.BackColor = System.Drawing.Color.Transparent;
         pairsMinValue.BoldLabelColor = System.Drawing.Color.Black;
         pairsMinValue.BoldText = "Minimum:";
         pairsMinValue.BoldTextAlignment = ToutatisTextAlignment.Right;
         pairsMinValue.BoldTextFont = ToutatisFont.NormalBold;
         resources.ApplyResources(pairsMinValue, "pairsMinValue");
         pairsMinValue.Name = "pairsMinValue";
         pairsMinValue.NormalLabelColor = System.Drawing.Color.Black;
         pairsMinValue.NormalText = "!Minvalue!";
         pairsMinValue.RegularTextFont = ToutatisFont.NormalRegular;
         AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         AutoScaleMode = AutoScaleMode.Dpi;
         resources.ApplyResources(this, "$this");
         Controls.Add(pairsMaxValue);
         Controls.Add(pairsMinValue);
         Controls.Add(lblMessage);
         Controls.Add(spinValue);
         Name = "RunInputValueView";
         // the run's lines, then the value, its message and limits
         PlaceRunLines();
         spinValue.Bounds = new System.Drawing.Rectangle(10, 180, 620, 44);
         lblMessage.Bounds = new System.Drawing.Rectangle(10, 230, 620, 44);
         pairsMinValue.Bounds = new System.Drawing.Rectangle(10, 280, 620, 38);
         pairsMaxValue.Bounds = new System.Drawing.Rectangle(10, 322, 620, 38);
         Controls.SetChildIndex(labelAction, 0);
         Controls.SetChildIndex(resultBoxInformation, 0);
         Controls.SetChildIndex(pairsOperator, 0);
         Controls.SetChildIndex(pairsSolution, 0);
         Controls.SetChildIndex(clStirring, 0);
         Controls.SetChildIndex(pairsBlank, 0);
         Controls.SetChildIndex(spinValue, 0);
         Controls.SetChildIndex(lblMessage, 0);
         Controls.SetChildIndex(pairsMinValue, 0);
         Controls.SetChildIndex(pairsMaxValue, 0);
         ResumeLayout(false);
      }

      public RunInputValueView(ILogger logger, ISoundsPlayer player) : base(logger, player)
      {
         // Must come first, since the spin button, message label and limit pairs are created
         // there.
         InitializeComponent();
         StirrerEnable = false;
         resultBoxInformation.Visible = false;
         CurrentSelectableControl = spinValue; // focused when the view is first shown (a control not yet shown takes no focus)
      }

      public double Value
      {
         get { return spinValue.NumericalValue; }
         set { spinValue.NumericalValue = value; }
      }

      /// <summary>
      /// One range feeds both the spin button's limits and the shown minimum and maximum texts, and
      /// one resolution sets both the entry's decimals and how those limits are formatted.
      /// </summary>
      public void SetValueInformation(string message, Resolution resolution, string unit, Range acceptanceLimit)
      {
         lblMessage.Text = message;
         spinValue.NumberOfDecimals = ResolutionHelper.NumberOfDigits(resolution);
         spinValue.Unit = unit;
         spinValue.MinValue = acceptanceLimit.Minimum;
         spinValue.MaxValue = acceptanceLimit.Maximum;
         pairsMinValue.NormalText = ResolutionHelper.ToString(acceptanceLimit.Minimum, resolution);
         pairsMaxValue.NormalText = ResolutionHelper.ToString(acceptanceLimit.Maximum, resolution);
      }

      /// <summary>
      /// Passes straight through to the inherited stirring list's visibility.
      /// </summary>
      public bool StirringVisible
      {
         get { return clStirring.Visible; }
         set { clStirring.Visible = value; }
      }
   }
}
