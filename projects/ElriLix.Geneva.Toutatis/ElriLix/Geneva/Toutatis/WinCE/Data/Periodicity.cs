using System;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Data;


namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class Periodicity
    {
        /// <summary>
        /// Period value for the maintenance task
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// Get the periodicity in days
        /// </summary>
        public int PeriodicityInDays()
        {
            if (Unit == PeriodicityUnit.Months)
            {
                return (Value * 30);
            }
            else if (Unit == PeriodicityUnit.None)
            {
                return 0;
            } 
            else              
            {
                return Value;
            }
        }

        /// <summary>
        /// Periodicity unit for the periodicity
        /// </summary>
        public PeriodicityUnit Unit { get; set; }

        /// <summary>
        /// Last tast date
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Days remaining before scheduled task
        /// </summary>
        /// <returns>Number of days remaining</returns>
        public int DaysRemaining()
        {
            TimeSpan elapsedTime = DateTime.Now - Date;
            return (PeriodicityInDays() - (int)elapsedTime.TotalDays);
        }

        /// <summary>
        /// Minimum and maximum limit allowed for the periodicity
        /// </summary>
        public Range Limit { get; set; }

        /// <summary>
        /// Convert class to string.
        /// </summary>
        /// <returns>String detailing this instance content</returns>
        public override string ToString()
        {
            return string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "{0} {1}",
                    Value, EnumHelper.GetDescription(Unit)
                );
        }
    }
}
