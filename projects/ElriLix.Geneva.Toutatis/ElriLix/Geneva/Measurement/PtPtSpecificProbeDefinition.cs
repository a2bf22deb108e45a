/*
 * Holds the decoded settings of a PtPt specific probe definition: reminder options, check limits,
 * imposed voltage and current ranges, and register addresses and mode words. Properties are public
 * to read but can only be set inside the assembly, where PtPtResultConverter fills them from a
 * file. ToUshortArray encodes them back in that same field order, and CreateWithHardCodedValues
 * supplies a default instance.
 */
using System;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Measurement
{
    public class PtPtSpecificProbeDefinition
    {
        /// <summary>
        /// Each reminder setting pairs a ushort options word with a byte default, and each byte
        /// occupies one whole register in the file.
        /// </summary>
        public ushort CalibrationReminderOptions { get; internal set; }
        public byte CalibrationReminderDefault { get; internal set; }

        public ushort CheckStandardReminderOptions { get; internal set; }
        public byte CheckReminderDefault { get; internal set; }

        public float CheckLimitMin { get; internal set; }
        public float CheckLimitMax { get; internal set; }
        public float CheckLimitDefault { get; internal set; }

        /// <summary>
        /// These are signed 16-bit values, encoded with AddShort and decoded with ToShort.
        /// </summary>
        public Int16 MinImposedmV { get; internal set; }
        public Int16 MaxImposedmV { get; internal set; }
        public byte ImposedmVRes { get; internal set; }

        public Int16 MinImposeduA { get; internal set; }
        public Int16 MaxImposeduA { get; internal set; }
        public byte ImposeduARes { get; internal set; }

        public ushort WModeRegAddress { get; internal set; }
        public ushort ImposedVoltageValueRegAddress { get; internal set; }
        public ushort ImposedCurrentValueRegAddress { get; internal set; }
        public ushort ContImposeduAMode { get; internal set; }
        public ushort AltImposeduAMode { get; internal set; }
        public ushort ContImposedmVMode { get; internal set; }
        public ushort AltImposedmVMode { get; internal set; }
        public ushort NoImposedSignalMode { get; internal set; }

         /// <summary>
        /// Generates the file content order by the element type and its size.
        /// </summary>
        /// <returns>The file content as an array of ushort elements</returns>
        internal ushort[] ToUshortArray()
        {
            // The buffer is fixed at 49 elements, whatever the fields occupy, and elements that no
            // Add call reaches stay zero. The order below must match
            // ToPtPtSpecificProbeDefinition, which reads the fields in the same sequence.
            var retVal = new ushort[49];
            int index = 0;
            DataConverter.AddUshort(retVal, CalibrationReminderOptions, ref index);
            // Byte fields are widened by C# and written with AddUshort. The reader steps over
            // exactly one register for each of them, so the layouts only line up while AddUshort
            // advances index by one.
            DataConverter.AddUshort(retVal, CalibrationReminderDefault, ref index);
            DataConverter.AddUshort(retVal, CheckStandardReminderOptions, ref index);
            DataConverter.AddUshort(retVal, CheckReminderDefault, ref index);

            DataConverter.AddFloatFile(retVal, CheckLimitMin, ref index);
            DataConverter.AddFloatFile(retVal, CheckLimitMax, ref index);
            DataConverter.AddFloatFile(retVal, CheckLimitDefault, ref index); 
            
            DataConverter.AddShort(retVal, MinImposedmV, ref index);
            DataConverter.AddShort(retVal, MaxImposedmV, ref index);
            DataConverter.AddUshort(retVal, ImposedmVRes, ref index);

            DataConverter.AddShort(retVal, MinImposeduA, ref index); 
            DataConverter.AddShort(retVal, MaxImposeduA, ref index); 
            DataConverter.AddUshort(retVal, ImposeduARes, ref index); 
            
            DataConverter.AddUshort(retVal, WModeRegAddress, ref index); 
            DataConverter.AddUshort(retVal, ContImposeduAMode, ref index); 
            DataConverter.AddUshort(retVal, AltImposeduAMode, ref index); 
            DataConverter.AddUshort(retVal, ContImposedmVMode, ref index);
            DataConverter.AddUshort(retVal, AltImposedmVMode, ref index); 
            DataConverter.AddUshort(retVal, NoImposedSignalMode, ref index); 
            DataConverter.AddUshort(retVal, ImposedVoltageValueRegAddress, ref index); 
            DataConverter.AddUshort(retVal, ImposedCurrentValueRegAddress, ref index); 
            return retVal;
        }

        /// <summary>
        /// Every reminder and check field defaults to zero. The imposed ranges span 0 to 1500 for
        /// voltage and 0 to 200 for current, and the three register addresses are consecutive. The
        /// four imposed-mode words differ only in their top two bits (00, 01, 10, 11), while
        /// NoImposedSignalMode sets bit 13 instead.
        /// </summary>
        internal static PtPtSpecificProbeDefinition CreateWithHardCodedValues()
        {
            //Just hard coded some values for now.
            var retVal = new PtPtSpecificProbeDefinition
            {
                CalibrationReminderDefault = 0,
                CalibrationReminderOptions = 0,
                CheckLimitDefault = 0,
                CheckLimitMax = 0,
                CheckLimitMin = 0,
                CheckReminderDefault = 0,
                CheckStandardReminderOptions = 0,
                MinImposedmV = 0,
                MaxImposedmV = 1500,
                ImposedmVRes = 0,
                MinImposeduA = 0,
                MaxImposeduA = 200,
                ImposeduARes = 0,
                WModeRegAddress = 0x9C60, //40032
                ContImposeduAMode = 0x0000,
                AltImposeduAMode = 0x4000,
                ContImposedmVMode = 0x8000,
                AltImposedmVMode = 0xC000,
                NoImposedSignalMode = 0x2000,
                ImposedVoltageValueRegAddress = 0x9C61, //40033
                ImposedCurrentValueRegAddress = 0x9C62  //40034
            };
            return retVal;
        }
    }
}
