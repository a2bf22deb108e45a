/*
 * Keeps one process-wide VolumeInformation slot for each FinalVolumeResult value except None,
 * created empty by the static constructor. A value is stored at its enum integer minus one, so the
 * layout fits when None is 0 and the other values run 1, 2, 3 upward. Slots keep their contents
 * until SetValue overwrites them.
 */
using ElriLix.Geneva.Toutatis.WinCE.Data;
using System;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal static class FinalVolume
    {

        #region Constructor
        static FinalVolume()
        {
            var enumValues = EnumHelper.Enumerate(FinalVolumeResult.None);
            var numberOfValues = enumValues.Count();
            Values = new VolumeInformation[numberOfValues - 1];
        }
        #endregion

        #region Methods
        public static VolumeInformation GetValue(FinalVolumeResult index)
        {
            // Reading an unset slot throws ArgumentException; an enum value whose integer is 0 or
            // below gives a negative index and throws IndexOutOfRangeException.
            if (Values[(int)index - 1] == null)
            {
                throw new ArgumentException("value at this index is null", "index");
            }
            return Values[(int)index - 1];
        }

        public static void SetValue(FinalVolumeResult index, VolumeInformation value)
        {
            // Overwrites any previous value and also accepts null, which makes later GetValue
            // calls for that slot throw.
            Values[(int)index - 1] = value;
        }
        #endregion

        #region Properties

        public static VolumeInformation[] Values { get; private set; }
        #endregion
    }

    internal class VolumeInformation
    {
        #region Contructor
        public VolumeInformation()
        {
            
        }
        #endregion

        #region Properties

        public Volume VolumeValue { get; set; }

        public ResultAlarms Alarms { get; set; }
        #endregion
    }
}
