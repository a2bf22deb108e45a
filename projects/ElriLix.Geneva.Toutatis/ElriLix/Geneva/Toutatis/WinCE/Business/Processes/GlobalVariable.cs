/*
 * Keeps one process-wide VariableInformation slot for each GlobalResult value except None, indexed
 * by the enum integer minus one, so the layout fits when None is 0 and the other values count up
 * from 1. Clear empties every slot at once. After that, GetValue throws for any slot until
 * SetValue fills it again.
 */
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using System;
using System.Linq;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal static class GlobalVariable
    {
        #region Members

        static GlobalVariable()
        {
            var enumValues = EnumHelper.Enumerate(GlobalResult.None);
            var numberOfValues = enumValues.Count();
            Values = new VariableInformation[numberOfValues - 1];
        }

        public static VariableInformation GetValue(GlobalResult index)
        {
            // An unset or cleared slot throws ArgumentOutOfRangeException, unlike
            // FinalVolume.GetValue, which throws ArgumentException.
            if (Values[(int)index - 1] == null)
            {
                throw new ArgumentOutOfRangeException("index", "value at this index is null");
            }
            return Values[(int)index - 1];
        }

        public static void SetValue(GlobalResult index, VariableInformation value)
        {
            Values[(int)index - 1] = value;
        }
        
        public static void Clear()
        {
            // Sets every slot to null while keeping the array and its length.
            Array.Clear(Values, 0, Values.Length);
        }

        public static VariableInformation[] Values { get; private set; }

        #endregion
    }

    internal class VariableInformation
    {
        #region Constructor

        public VariableInformation()
        {
            
        }
        #endregion Constructor

        #region Properties
        
        public Common.Data.MeasurementMagnitude MeasurementValue { get; set; }

        public ResultAlarms Alarms { get; set; }
        #endregion Properties
    }
}
