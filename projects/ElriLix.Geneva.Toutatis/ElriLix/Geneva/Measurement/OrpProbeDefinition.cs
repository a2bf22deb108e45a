using System;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// Container of ORP specific Probe Definition file fields.
    /// </summary>
    public class OrpSpecificProbeDefinition
    {
        #region Measurement page fields

        /// <summary>
        /// Source: File system (PZP index 15)
        /// </summary>
        public ushort CalibrationReminderOptions { get; internal set; }

        /// <summary>
        /// Source: File System (PZP index 15)
        /// </summary>
        public byte CalibrationReminderDefault { get; internal set; }

        /// <summary>
        /// Source: File System (PZP index 17)
        /// </summary>
        public ushort CheckStandardReminderOptions { get; internal set; }

        /// <summary>
        /// Source: File System (PZP index 17)
        /// </summary>
        public byte CheckReminderDefault { get; internal set; }

        /// <summary>
        /// Source: File System (PZP index 17)
        /// </summary>
        public float CheckLimitMin { get; internal set; }


        /// <summary>
        /// Source: File System (PZP index 17)
        /// </summary>
        public float CheckLimitMax { get; internal set; }


        /// <summary>
        /// Source: File System (PZP index 17)
        /// </summary>
        public float CheckLimitDefault { get; internal set; }

        /// <summary>
        /// Source: File System (PZP index 31)
        /// </summary>
        public ushort ResponseOptions { get; internal set; }

        /// <summary>
        /// Source: Fixed value
        /// </summary>
        public byte ResponseDef_Idx { get; internal set; }


        /// <summary>
        /// Source : File System (PZP index 34)
        /// </summary>
        public float OffsetLimitMin { get; internal set; }

        /// <summary>
        /// Source: File System (PZP index 34)
        /// </summary>
        public float OffsetLimitDefault { get; internal set; }

        /// <summary>
        /// Source: File System (PZP index 34)
        /// </summary>
        public float OffsetLimitMax { get; internal set; }

        /// <summary>
        /// Source: File System (PZP index 34)
        /// </summary>
        public float CalStdValue { get; internal set; }

        /// <summary>
        /// Source: File System  (PZP index 34)
        /// </summary>
        public float ChkStdValue { get; internal set; }


        /// <summary>
        /// Source: File System  (PZP index 34)
        /// </summary>
        public float ManualTemperatureMin { get; internal set; }

        /// <summary>
        /// Source: File System (PZP index 34)
        /// </summary>
        public float ManualTemperatureMax { get; internal set; }

        /// <summary>
        /// Source: File System (PZP index 34)
        /// </summary>
        public float ManualTemperatureDefault { get; internal set; }

        /// <summary>
        /// Source: File System (manual value) stored locally
        /// </summary>
        public float ManualTemperatureValue { get; internal set; }

        #endregion

        public void SetHardCodedSpecificProbeDefinition()
        {
            CalibrationReminderOptions = 0x94;              //Correspond aux valeurs "5,10,30,90"
            CalibrationReminderDefault = 0x10;              //Correspond à la valeur 30
            CheckStandardReminderOptions = 0x94;            //Correspond aux valeurs "5,10,30,90"
            CheckReminderDefault = 16;                      //Correspond à la valeur 30
            CheckLimitMin = 1;
            CheckLimitMax = 25;                             //Correspond à la valeur 25
            CheckLimitDefault = 10;                         //Correspond à la valeur 10
            ResponseOptions = 111;                          //Correspond aux valeurs "5,10,30,60,90,180,600,
                                                            //                        1800,3600,1000,10000,100000"
            ResponseDef_Idx = 0x03;                         //Correspond à la valeur 30
            OffsetLimitMin = 1;                             //Correspond à la valeur 1.00
            OffsetLimitDefault = 25;                        //Correspond à la valeur 25.00
            OffsetLimitMax = 250;                           //Correspond à la valeur 250.0
            CalStdValue = 221;                              //Correspond à la valeur 221.0
            ChkStdValue = 221;                              //Correspond à la valeur 221.0
            ManualTemperatureMin = 00.00f;
            ManualTemperatureMax = 80.00f;                  //Correspond à la valeur 80.00
            ManualTemperatureDefault = 25.00f;
            ManualTemperatureValue = 25.00f;
        }

        internal ushort[] ToUshortArray()
        {
            var data = new ushort[240];

            var offset = 0;
            data.AddUshort(CalibrationReminderOptions, ref offset);
            data.AddUshort(CalibrationReminderDefault, ref offset);
            data.AddUshort(CheckStandardReminderOptions, ref offset);
            data.AddUshort(CheckReminderDefault, ref offset);
            data.AddFloatFile(CheckLimitMin, ref offset);
            data.AddFloatFile(CheckLimitMax, ref offset);
            data.AddFloatFile(CheckLimitDefault, ref offset);
            offset += 208;
            data.AddUshort(ResponseOptions, ref offset);
            data.AddUshort(ResponseDef_Idx, ref offset);
            data.AddFloatFile(OffsetLimitMin, ref offset);
            data.AddFloatFile(OffsetLimitDefault, ref offset);
            data.AddFloatFile(OffsetLimitMax, ref offset);
            data.AddFloatFile(CalStdValue, ref offset);
            data.AddFloatFile(ChkStdValue, ref offset);
            data.AddFloatFile(ManualTemperatureMin, ref offset);
            data.AddFloatFile(ManualTemperatureMax, ref offset);
            data.AddFloatFile(ManualTemperatureDefault, ref offset);
            data.AddFloatFile(ManualTemperatureValue, ref offset);
            return data;
        }

        internal static OrpSpecificProbeDefinition CreateWithHardCodedValues()
        {
            return new OrpSpecificProbeDefinition{
                ManualTemperatureMin = 0,
                ManualTemperatureMax = 80,
                ManualTemperatureDefault = 25,
                ManualTemperatureValue = 22.5f,
                OffsetLimitMin = -20.0f,
                OffsetLimitMax = 20.0f,
                OffsetLimitDefault = 3.33f
            };
        }
    }

    static class OrpResultConverter
    {
        internal static OrpSpecificProbeDefinition ToORPSpecificProbeDefinition(this ushort[] data)
        {
            OrpSpecificProbeDefinition orpSpecificProbeDefinition=new OrpSpecificProbeDefinition();
            if (data.Length < 22) 
                return null;

            try
            {
                // Parse result and put them in properties for left panel

                var index = 0;
                orpSpecificProbeDefinition.CalibrationReminderOptions = data.ToWord(ref index);
                orpSpecificProbeDefinition.CalibrationReminderDefault = (data.ToBytes(index++))[0]; // In this case converted result is not used.
                orpSpecificProbeDefinition.CheckStandardReminderOptions = data.ToWord(ref index);
                orpSpecificProbeDefinition.CheckReminderDefault = (data.ToBytes(index++))[0];
                orpSpecificProbeDefinition.CheckLimitMin = data.ToFloatFile(ref index);
                orpSpecificProbeDefinition.CheckLimitMax = data.ToFloatFile(ref index);
                orpSpecificProbeDefinition.CheckLimitDefault = data.ToFloatFile(ref index);
                index += 208; 
                orpSpecificProbeDefinition.ResponseOptions = data.ToWord(ref index);
                orpSpecificProbeDefinition.ResponseDef_Idx = (data.ToBytes(index++))[0]; 
                orpSpecificProbeDefinition.OffsetLimitMin = data.ToFloatFile(ref index);
                orpSpecificProbeDefinition.OffsetLimitDefault = data.ToFloatFile(ref index);
                orpSpecificProbeDefinition.OffsetLimitMax = data.ToFloatFile(ref index);
                orpSpecificProbeDefinition.CalStdValue = data.ToFloatFile(ref index);
                orpSpecificProbeDefinition.ChkStdValue = data.ToFloatFile(ref index);
                orpSpecificProbeDefinition.ManualTemperatureMin = data.ToFloatFile(ref index);
                orpSpecificProbeDefinition.ManualTemperatureMax = data.ToFloatFile(ref index);
                orpSpecificProbeDefinition.ManualTemperatureDefault = data.ToFloatFile(ref index);
                orpSpecificProbeDefinition.ManualTemperatureValue = data.ToFloatFile(ref index);
            }
            catch (Exception)
            {
                return null;
            }
            return orpSpecificProbeDefinition;
        }

        internal static OrpCalibrationHistory ToORPCalibrationHistory(this ushort[] data)
        {
            int index=0;
            if (data.Length < OrpCalibrationHistory.CalibrationHistorySize)
                return null;
            var orpCalibrationHistory = new OrpCalibrationHistory();

            try
            {
                long dateInSeconds = 0;
                do
                {
                    dateInSeconds = data.ToLong(ref index);
                    var calibrationDate = new DateTime(1970, 1, 1).AddSeconds(dateInSeconds);
                    var offset = data.ToFloatFile(ref index);
                    if (dateInSeconds != 0)
                    {
                        orpCalibrationHistory.Add(new OrpIntellicalLightCalibrationResult
                                                     {
                                                         Date = calibrationDate,
                                                         Offset = offset
                                                     });
                    }
                } while ((dateInSeconds != 0) && (orpCalibrationHistory.CalibrationResults.Count != 21));
                
            }
            catch (Exception)
            {
                return null;
            }
            return orpCalibrationHistory;
        }

        internal static OrpIntellicalCalibrationResult ToOrpCalibrationResult(this ushort[] data)
        {
            int index = 0;
            if (data.Length != 24)
                return null;
            var orpIntellicalCalibrationResult=new OrpIntellicalCalibrationResult();
            try
            {

                // Parse result and put them in properties for left panel
                
                // In this case, the file format is specified along 2 bytes :
                // - the first higher fixed as 0x01
                // - the second used for file format indication

                //
                // Version Format
                //
                
                orpIntellicalCalibrationResult.Version = data.ToWord(ref index);
                index++;

                //
                // Calibration quality
                // Poor = true | Good = false
                //

                orpIntellicalCalibrationResult.Poor = (data.ToWord(ref index) & 0x01) == 0x01;
                index++;
                //
                // Calibration date and time
                //

                ushort year = data.ToWord(ref index);
                byte month = (data.ToBytes(index))[0];
                byte day = (data.ToBytes(index++))[1];
                byte hour = (data.ToBytes(index))[0];
                byte minute = (data.ToBytes(index++))[1];
                byte second = (data.ToBytes(index))[0];
                index++;
                orpIntellicalCalibrationResult.Date = new DateTime(year, month, day, hour, minute, second);

                orpIntellicalCalibrationResult.eCalStandardType = data.ToWord(ref index);
                index++;
                orpIntellicalCalibrationResult.mVStdVal = data.ToFloatFile(ref index);
                orpIntellicalCalibrationResult.mVReading = data.ToFloatFile(ref index);
                orpIntellicalCalibrationResult.fDegC = data.ToFloatFile(ref index);
                orpIntellicalCalibrationResult.Offset = data.ToFloatFile(ref index);
                
                orpIntellicalCalibrationResult.UserId = data.ToString(ref index, 6);

            }
            catch (Exception)
            {
                return null;
            }
            return orpIntellicalCalibrationResult;
        }
    }
}
