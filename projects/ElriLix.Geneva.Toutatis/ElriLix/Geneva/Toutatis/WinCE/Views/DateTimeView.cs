/*
 * Lets the operator pick a date and time from five choice lists (day, month, year from 2014 to
 * 2039, hour and minute) and returns the choice as a DateTime. The constructor fills the lists
 * from the current culture and clock, then rebuilds the day list for the selected month and year.
 * Later month or year changes rebuild it again through the selection handler. Each list's selected
 * index maps straight onto one date part, which CurrentDateTime reads back. Up and Down keys move
 * between the lists, and other keys go to the focused list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using Label = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
   public class DateTimeView : View, ISystemDateTimeView
   {
      private const int InitialYear = 2014;
      private const int FinalYear = 2039;
      /// <summary>
      /// True when the culture's short time pattern holds an AM/PM designator after its first
      /// character; the hour list is then built in 12-hour form.
      /// </summary>
      private bool _ampmVisible;
      /// <summary>
      /// Set only while the constructor runs, so the month and year handlers skip rebuilding the
      /// day list while DisplayCurrentTime is still filling the lists.
      /// </summary>
      private readonly bool _initializing;
      private IContainer components;
      private ChoiceList clDays;
      private ChoiceList clMonths;
      private ChoiceList clYears;
      private ChoiceList clHours;
      private ChoiceList clMinutes;
      private Label labelDay;
      private Label labelMonth;
      private Label labelYear;
      private Label label4;
      private Label label5;

      public DateTimeView(ILogger logger, ISoundsPlayer player)
         : base(logger, player)
      {
         _initializing = true;
         InitializeComponent();
         // The form resource places no line: each list at the ChoiceList's own 48-px height, its label before it.
         ChoiceList[] lists = { clDays, clMonths, clYears, clHours, clMinutes };
         Label[] labels = { labelDay, labelMonth, labelYear, label4, label5 };
         for (int line = 0; line < lists.Length; line++)
         {
            labels[line].Bounds = new Rectangle(10, 50 + (line * 76), 200, 48);
            lists[line].Bounds = new Rectangle(220, 50 + (line * 76), 410, 48);
         }
         // The hour and minute captions are the part's resources, as the auto shut-off screen's (the form resource names the day, month and year).
         label4.Text = Properties.Resources.SystemHour;
         label5.Text = Properties.Resources.SystemMinute;
         this.ArrowKeyManager = new VerticalListArrowKeysManager(logger);
         clMonths.Items.Clear();
         // MonthNames can end with an empty entry for 12-month calendars; dropping blanks keeps
         // index plus one equal to the month number.
         foreach (var month in CultureInfo.CurrentCulture.DateTimeFormat.MonthNames.Where(month => month.Length > 0))
         {
            clMonths.Items.Add(month);
         }
         DisplayCurrentTime();
         _initializing = false;
         // Runs after the flag is cleared so the day list is rebuilt once for the month and year
         // just selected.
         UpdateNumberOfDays();

         SendKeyDownToCurrentSelectableControl = true;
      }
    

      public override void DefineControlNavigation()
      {
         DefineControlNavigation(0, 0, clDays);
         DefineControlNavigation(0, 1, clMonths);
         DefineControlNavigation(0, 2, clYears);
         DefineControlNavigation(0, 3, clHours);
         DefineControlNavigation(0, 4, clMinutes);
      }

      /// <summary>
      /// Indices map directly: year index 3 gives 2017, month index 1 gives February, and hour
      /// index is the 24-hour value, seconds always 0.
      /// </summary>
      public DateTime CurrentDateTime { get { return new DateTime(clYears.SelectedIndex + InitialYear, clMonths.SelectedIndex + 1, clDays.SelectedIndex + 1, clHours.SelectedIndex, clMinutes.SelectedIndex, 0); } }

      private void DisplayCurrentTime()
      {
         var currentDateTime = DateTime.Now;
         _ampmVisible = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.IndexOf("tt", StringComparison.OrdinalIgnoreCase) >= 0;
         clYears.Items.Clear();
         for (int year = InitialYear; year <= FinalYear; year++)
         {
            clYears.Items.Add(string.Format("{0:0000} ", year));
         }
         clYears.SelectedIndex = currentDateTime.Year - InitialYear;
         clDays.Items.Clear();
         int daysInMonth = DateTime.DaysInMonth(currentDateTime.Year, currentDateTime.Month);
         for (int day = 1; day <= daysInMonth; day++)
         {
            clDays.Items.Add(string.Format("{0:00} ", day));
         }
         clDays.SelectedIndex = currentDateTime.Day - 1;
         clMonths.SelectedIndex = currentDateTime.Month - 1;
         clHours.Items.Clear();
         if (_ampmVisible)
         {
            clHours.Items.Add("12 AM");
            for (int hour = 1; hour < 12; hour++)
            {
               clHours.Items.Add(string.Format("{0:00} AM", hour));
            }
            clHours.Items.Add("12 PM");
            for (int hour = 1; hour < 12; hour++)
            {
               clHours.Items.Add(string.Format("{0:00} PM", hour));
            }
         }
         else
         {
            for (int hour = 0; hour < 24; hour++)
            {
               clHours.Items.Add(string.Format("{0:00} ", hour));
            }
         }
         // The index equals the 24-hour value in both layouts, because the 12-hour list runs 12
         // AM, 01 AM to 11 AM, 12 PM, 01 PM to 11 PM; "03 PM" sits at index 15.
         clHours.SelectedIndex = currentDateTime.Hour;
         clMinutes.Items.Clear();
         for (int minute = 0; minute < 60; minute++)
         {
            clMinutes.Items.Add(string.Format("{0:00} ", minute));
         }
         clMinutes.SelectedIndex = currentDateTime.Minute;
      }

      private void UpdateNumberOfDays()
      {
         int selectedDayBefore = clDays.SelectedIndex + 1;
         clDays.Items.Clear();
         int numberOfDays = DateTime.DaysInMonth(clYears.SelectedIndex + InitialYear,
                                                 clMonths.SelectedIndex + 1);
         for (int day = 1; day <= numberOfDays; day++)
         {
            clDays.Items.Add(string.Format("{0:00} ", day));
         }
         // Keeps the chosen day if the new month has it, otherwise clamps to the last day: day 31
         // selected, switch to February 2015 with 28 days, 28 - 31 < 0, so index 27 (day 28) is
         // chosen.
         clDays.SelectedIndex = (numberOfDays - selectedDayBefore)<0 ? numberOfDays - 1 : selectedDayBefore - 1;
      }

      private void monthsOrYears_SelectedChanged(object sender, EventArgs e)
      {
         if (!_initializing)
         {
            UpdateNumberOfDays();
         }
      }

      /// <summary>
      /// Decides for each key, before the base handling runs, whether it reaches the focused choice
      /// list: Up and Down are withheld, and every other key is passed on.
      /// </summary>
      protected override void ProcessKeyDown(Keys key)
      {
	      switch (key)
	      {
            case Keys.Up:
            case Keys.Down:
               SendKeyDownToCurrentSelectableControl = false;
		         break;;
            default:
		         SendKeyDownToCurrentSelectableControl = true;
		         break;;
	      }
	      base.ProcessKeyDown(key);
      }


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
         ComponentResourceManager resources = new ComponentResourceManager(typeof (DateTimeView));
         clDays = new ChoiceList();
         clMonths = new ChoiceList();
         clYears = new ChoiceList();
         clHours = new ChoiceList();
         clMinutes = new ChoiceList();
         labelDay = new Label();
         labelMonth = new Label();
         labelYear = new Label();
         label4 = new Label();
         label5 = new Label();
         SuspendLayout();
         clDays.ArrowsForeColor = Color.White;
         clDays.BackColor = Color.Transparent;
         clDays.IsSpinChanged = false;
         resources.ApplyResources(clDays, "clDays");
         clDays.Name = "clDays";
         clDays.SelectedBackColor = Color.FromArgb(0, 102, 204);
         clDays.SelectedTextFont = ToutatisFont.SmallBold;
         clDays.ShowArrows = true;
         clDays.TextAlignment = ToutatisTextAlignment.Center;
         clDays.TextFont = ToutatisFont.SmallRegular;
         clDays.TextForeColor = Color.Black;
         clDays.UnSelectedBackColor = Color.Transparent;
         clDays.Value = "ChoiceList";
         clMonths.ArrowsForeColor = Color.White;
         clMonths.BackColor = Color.Transparent;
         clMonths.IsSpinChanged = false;
         resources.ApplyResources(clMonths, "clMonths");
         clMonths.Name = "clMonths";
         clMonths.SelectedBackColor = Color.FromArgb(0, 102, 204);
         clMonths.SelectedTextFont = ToutatisFont.SmallBold;
         clMonths.ShowArrows = true;
         clMonths.TextAlignment = ToutatisTextAlignment.Center;
         clMonths.TextFont = ToutatisFont.SmallRegular;
         clMonths.TextForeColor = Color.Black;
         clMonths.UnSelectedBackColor = Color.Transparent;
         clMonths.Value = "ChoiceList";                 clMonths.SelectionChanged += monthsOrYears_SelectedChanged;
         clYears.ArrowsForeColor = Color.White;
         clYears.BackColor = Color.Transparent;
         clYears.IsSpinChanged = false;
         resources.ApplyResources(clYears, "clYears");
         clYears.Name = "clYears";
         clYears.SelectedBackColor = Color.FromArgb(0, 102, 204);
         clYears.SelectedTextFont = ToutatisFont.SmallBold;
         clYears.ShowArrows = true;
         clYears.TextAlignment = ToutatisTextAlignment.Center;
         clYears.TextFont = ToutatisFont.SmallRegular;
         clYears.TextForeColor = Color.Black;
         clYears.UnSelectedBackColor = Color.Transparent;
         clYears.Value = "ChoiceList";                 clYears.SelectionChanged += monthsOrYears_SelectedChanged;
         clHours.ArrowsForeColor = Color.White;
         clHours.BackColor = Color.Transparent;
         clHours.IsSpinChanged = false;
         resources.ApplyResources(clHours, "clHours");
         clHours.Name = "clHours";
         clHours.SelectedBackColor = Color.FromArgb(0, 102, 204);
         clHours.SelectedTextFont = ToutatisFont.SmallBold;
         clHours.ShowArrows = true;
         clHours.TextAlignment = ToutatisTextAlignment.Center;
         clHours.TextFont = ToutatisFont.SmallRegular;
         clHours.TextForeColor = Color.Black;
         clHours.UnSelectedBackColor = Color.Transparent;
         clHours.Value = "ChoiceList";
         clMinutes.ArrowsForeColor = Color.White;
         clMinutes.BackColor = Color.Transparent;
         clMinutes.IsSpinChanged = false;
         resources.ApplyResources(clMinutes, "clMinutes");
         clMinutes.Name = "clMinutes";
         clMinutes.SelectedBackColor = Color.FromArgb(0, 102, 204);
         clMinutes.SelectedTextFont = ToutatisFont.SmallBold;
         clMinutes.ShowArrows = true;
         clMinutes.TextAlignment = ToutatisTextAlignment.Center;
         clMinutes.TextFont = ToutatisFont.SmallRegular;
         clMinutes.TextForeColor = Color.Black;
         clMinutes.UnSelectedBackColor = Color.Transparent;
         clMinutes.Value = "ChoiceList";
         labelDay.AutoSize = false;
         labelDay.BackColor = Color.Transparent;
         labelDay.BorderColor = SystemColors.WindowFrame;
         labelDay.BorderThickness = -1;
         labelDay.CornerRadius = 0;
         resources.ApplyResources(labelDay, "labelDay");
         labelDay.Name = "labelDay";
         labelDay.TextAlignment = ToutatisTextAlignment.Center;
         labelDay.TextFont = ToutatisFont.SmallRegular;
         labelDay.WordWrap = true;
         labelMonth.AutoSize = false;
         labelMonth.BackColor = Color.Transparent;
         labelMonth.BorderColor = SystemColors.WindowFrame;
         labelMonth.BorderThickness = -1;
         labelMonth.CornerRadius = 0;
         resources.ApplyResources(labelMonth, "labelMonth");
         labelMonth.Name = "labelMonth";
         labelMonth.TextAlignment = ToutatisTextAlignment.Center;
         labelMonth.TextFont = ToutatisFont.SmallRegular;
         labelMonth.WordWrap = true;
         labelYear.AutoSize = false;
         labelYear.BackColor = Color.Transparent;
         labelYear.BorderColor = SystemColors.WindowFrame;
         labelYear.BorderThickness = -1;
         labelYear.CornerRadius = 0;
         resources.ApplyResources(labelYear, "labelYear");
         labelYear.Name = "labelYear";
         labelYear.TextAlignment = ToutatisTextAlignment.Center;
         labelYear.TextFont = ToutatisFont.SmallRegular;
         labelYear.WordWrap = true;
         label4.AutoSize = false;
         label4.BackColor = Color.Transparent;
         label4.BorderColor = SystemColors.WindowFrame;
         label4.BorderThickness = -1;
         label4.CornerRadius = 0;
         resources.ApplyResources(label4, "label4");
         label4.Name = "label4";
         label4.TextAlignment = ToutatisTextAlignment.Center;
         label4.TextFont = ToutatisFont.SmallRegular;
         label4.WordWrap = true;
         label5.AutoSize = false;
         label5.BackColor = Color.Transparent;
         label5.BorderColor = SystemColors.WindowFrame;
         label5.BorderThickness = -1;
         label5.CornerRadius = 0;
         resources.ApplyResources(label5, "label5");
         label5.Name = "label5";
         label5.TextAlignment = ToutatisTextAlignment.Center;
         label5.TextFont = ToutatisFont.SmallRegular;
         label5.WordWrap = true;
         AutoScaleDimensions = new SizeF(96F, 96F);
         AutoScaleMode = AutoScaleMode.Dpi;
         resources.ApplyResources(this, "$this");
         Controls.Add(label5);
         Controls.Add(label4);
         Controls.Add(labelYear);
         Controls.Add(labelMonth);
         Controls.Add(labelDay);
         Controls.Add(clMinutes);
         Controls.Add(clHours);
         Controls.Add(clYears);
         Controls.Add(clMonths);
         Controls.Add(clDays);
         Name = "DateTimeView";
         Controls.SetChildIndex(clDays, 0);
         Controls.SetChildIndex(clMonths, 0);
         Controls.SetChildIndex(clYears, 0);
         Controls.SetChildIndex(clHours, 0);
         Controls.SetChildIndex(clMinutes, 0);
         Controls.SetChildIndex(labelDay, 0);
         Controls.SetChildIndex(labelMonth, 0);
         Controls.SetChildIndex(labelYear, 0);
         Controls.SetChildIndex(label4, 0);
         Controls.SetChildIndex(label5, 0);
         ResumeLayout(false);
      }
   }
}
