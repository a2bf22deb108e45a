/*
 * Holds an axis's date-time settings and turns a date range into a step unit and a display format.
 * Each setter changes state only when the value differs, then reports a change flag and property
 * name to the owning axis; WorkdaysOnly keeps no field of its own and stores its state in the axis
 * flags. CalculateMeasurementUnits yields a unit in seconds, which CalculateFormat maps to a date
 * format string.
 */
using System;
using System.ComponentModel;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Summary description for DateTimeOptions.
	/// </summary>

	public class DateTimeOptions : OptionsBase
	{
		private UIAxis m_axis;

		internal DateTimeOptions(UIAxis axis)
		{
			m_axis = axis;
		}

		DateTimeMeasurementUnit m_dateTimeMeasurementUnit = DateTimeMeasurementUnit.Hour;
		DateTimeMeasurementUnit m_dateTimeGridAlignment;

		[DefaultValue(DateTimeMeasurementUnit.Hour)]
		public DateTimeMeasurementUnit MeasurementUnit
		{
			get
			{
				return m_dateTimeMeasurementUnit;
			}
			set
			{
				if (m_dateTimeMeasurementUnit != value)
				{
					// Choosing a unit turns off automatic selection, so CalculateMeasurementUnits
					// returns this value unless it is Undefined.
					m_autoUnitMode = false;
					m_dateTimeMeasurementUnit = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "DateTimeOptions.MeasurementUnit");
				}
			}
		}

		[DefaultValue(DateTimeMeasurementUnit.Undefined)]
		public DateTimeMeasurementUnit GridSpacing
		{
			get
			{
				return m_dateTimeGridAlignment;
			}
			set
			{
				if (m_dateTimeGridAlignment != value)
				{
					m_dateTimeGridAlignment = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.GridSpaceChange, "DateTimeOptions.GridSpacing");
				}
			}
		}
		[DefaultValue(false)]
		public bool WorkdaysOnly
		{
			get { return (m_axis.m_flags & AxisInternalFlags.WorkdaysOnly) == AxisInternalFlags.WorkdaysOnly; }
			set 
			{
				if (m_axis.SetFlag(AxisInternalFlags.WorkdaysOnly, value))
				{
					m_axis.OnPropertyChanged(PropertyChangedFlags.GridSpaceChange, "DateTimeOptions.WorkdaysOnly");
				}
			}
		}

		private DayOfWeek m_startWeekDay = DayOfWeek.Monday;
		[DefaultValue(DayOfWeek.Monday)]
		public DayOfWeek StartWeekDay
		{
			get { return m_startWeekDay; }
			set 
			{
				if (m_startWeekDay != value)
				{
					m_startWeekDay = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.GridSpaceChange, "DateTimeOptions.StartWeekDay");
				}
			}
		}

		protected override void OnPropertyChanged(PropertyChangedFlags change, string propertyName)
		{
			// After the base handling, forwards the same change to the owning axis.
			base.OnPropertyChanged (change, propertyName);
			m_axis.OnPropertyChanged(change, propertyName);
		}
		

		internal double CalculateMeasurementUnits(double dateRange)
		{
			if (m_autoUnitMode || (uint)m_dateTimeMeasurementUnit == 0)
			{
				// With more than ten points the step is the range per point; otherwise 60 seconds
				// is assumed, which yields Minute. Example: a 36000-second range over 100 points
				// gives 360; 360/1 is not under 60, but 360/60 = 6 is, so Minute is returned.
				double dStep = m_axis.m_series.Count > 10 ? dateRange / m_axis.m_series.Count : 60;
				if (dStep / (int)DateTimeMeasurementUnit.Second < 60)
					return (int)DateTimeMeasurementUnit.Second;
				
				if (dStep / (int)DateTimeMeasurementUnit.Minute < 60)
					return (int)DateTimeMeasurementUnit.Minute;
				
				if (dStep/(int)DateTimeMeasurementUnit.Hour < 24)
					return (int)DateTimeMeasurementUnit.Hour;
				
				// Steps of three days or more skip to Week, and 52 weeks or more give Year; Month
				// and Quarter are never returned by this automatic branch.
				if (dStep/(int)DateTimeMeasurementUnit.Day < 3)
					return (int)DateTimeMeasurementUnit.Day;
				
				if (dStep/(int)DateTimeMeasurementUnit.Week < 52)
					return (int)DateTimeMeasurementUnit.Week;
				
				return (int)DateTimeMeasurementUnit.Year;
			}

			return (int)m_dateTimeMeasurementUnit;
		}

		/// <summary>
		/// Thresholds run from coarsest down: Month (2628000) is at least 28 days (2419200) and
		/// gives MM-yyyy, while Week (604800) gives dd.MM.yy.
		/// </summary>
		internal string CalculateFormat(double measurementUnits)
		{
			if (measurementUnits >= (int)DateTimeMeasurementUnit.Year)
				return "yyyy";
			
			if (measurementUnits >= 60 * 60 * 24 * 28)
				return "MM-yyyy";
			
			if (measurementUnits >= (int)DateTimeMeasurementUnit.Day)
				return "dd.MM.yy";
			
			if (measurementUnits >= (int)DateTimeMeasurementUnit.Hour)
				return "dd.MM HH:00";
			
			return "dd.MM HH:mm";
		}
	}
}
