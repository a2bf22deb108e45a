/*
 * Holds the result-list filter choices and works out the date range they select. Each setter sets
 * IsModified only when the value actually changes, and Reset restores the defaults and sets
 * IsModified in any case. Reset leaves ResultType as it is. DateFrom and DateTo are recomputed
 * from the current clock and DateFilterType on every read, giving a range of midnights.
 */
using System;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
  public class FilterInformation
  {
    #region Fields
    private string _operatorName;
    private string _applicationName;
    private DateFilterType _dateFilterType;
    private ResultType _type;
    #endregion
    #region Constructors & Destructors
    /// <summary>
    /// ResultType is not touched by Reset, so a new instance starts with that enum's default value.
    /// </summary>
    public FilterInformation()
    {
      //initialize to default value
      Reset();
    }
    #endregion
    #region Properties
    public ResultType ResultType
    {
      get { return _type; }
      set
      {
        // Assigning the value already held returns early, so IsModified stays as it was.
        if (_type == value)
        {
          return;
        }

        _type = value;
        IsModified = true;
      }
    }
    public string ApplicationName
    {
      get { return _applicationName; }
      set
      {
        if (_applicationName == value)
        {
          return;
        }

        _applicationName = value;
        IsModified = true;
      }
    }

    public DateFilterType DateFilterType
    {
      get { return _dateFilterType; }
      set
      {
        if (_dateFilterType == value)
        {
          return;
        }

        _dateFilterType = value;
        IsModified = true;
      }
    }

    public string OperatorName
    {
      get { return _operatorName; }
      set
      {
        if (_operatorName == value)
        {
          return;
        }

        _operatorName = value;
        IsModified = true;
      }
    }
    #endregion
    #region Methods
    #region * public void Reset()
    public void Reset()
    {
      this.ApplicationName = string.Empty;
      this.OperatorName = string.Empty;
      this.DateFilterType = DateFilterType.All;
      // Set explicitly because the setters above leave IsModified alone when the defaults were
      // already in place.
      this.IsModified = true;
    }
    #endregion
    #endregion
    //Hack to ensure filter also applied when change of selection index in combo-box
    public bool IsModified { get; set; }

    public DateTime DateFrom
    {
      get
      {
        var midnight = DateTime.Now.Midnight();
        switch (this.DateFilterType)
        {
          case DateFilterType.Today:
            return midnight;

          case DateFilterType.Yesterday:
            return midnight.AddDays(-1);

          case DateFilterType.CurrentWeek:
            // Steps back NumberOfDayAfterMonday days from today's midnight; for example, a value
            // of 2 moves back two days.
            return midnight.AddDays(-midnight.NumberOfDayAfterMonday());

          case DateFilterType.LastWeek:
            // Seven extra days back; DateTo for LastWeek is the start of the current week, so the
            // range spans seven days.
            return midnight.AddDays(-7 - midnight.NumberOfDayAfterMonday());

          case DateFilterType.CurrentMonth:
            // For example, on day 15 AddDays(-14) gives the first of the month.
            return midnight.AddDays(-midnight.Day + 1);

          case DateFilterType.LastMonth:
            // Stepping back a month first lets DateTime clamp the day, so March 31 becomes the
            // last day of February before moving to its first day.
            midnight = midnight.AddMonths(-1);
            return midnight.AddDays(-midnight.Day + 1);

          // For All and unknown values, DateFrom and DateTo both return today's midnight.
          case DateFilterType.All:
            return midnight;

          default:
            return midnight;
        }
      }
    }

    public DateTime DateTo
    {
      get
      {
        var midnight = DateTime.Now.Midnight();
        switch (this.DateFilterType)
        {
          case DateFilterType.Today:
            // The upper bound is the next midnight, so today's results fall between the two
            // bounds.
            return midnight.AddDays(1);

          case DateFilterType.Yesterday:
            return midnight;

          case DateFilterType.CurrentWeek:
            return midnight.AddDays(1);

          case DateFilterType.LastWeek:
            return midnight.AddDays(-midnight.NumberOfDayAfterMonday());

          case DateFilterType.CurrentMonth:
            return midnight.AddDays(1);

          case DateFilterType.LastMonth:
            // Last month ends at the first day of the current month, which is where CurrentMonth's
            // DateFrom starts.
            return midnight.AddDays(-midnight.Day + 1);

          case DateFilterType.All:
            return midnight;

          default:
            return midnight;
        }
      }
    }
  }
}
