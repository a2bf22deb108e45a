/*
 * Decodes the ushort content of a PtPt specific probe definition file into a
 * PtPtSpecificProbeDefinition. It reads the fields in the same order that
 * PtPtSpecificProbeDefinition.ToUshortArray writes them. The single method is an extension on
 * ushort[] and reports a short array or a decoding exception by returning null.
 */
using System;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Measurement
{
    internal static class PtPtResultConverter
    {
        /// <summary>
        /// Converts the file content into a PtPtSpecificProbeDefinition element
        /// </summary>
        /// <param name="data">The file content as an array of ushort elements</param>
        /// <returns>A new PtPtSpecificProbeDefinition with file content converted or a null element if an error occurs.</returns>
        internal static PtPtSpecificProbeDefinition ToPtPtSpecificProbeDefinition(this ushort[] data)
        {
            // A null array is not caught, because data.Length is read outside the try block, so it
            // throws rather than returning null.
            PtPtSpecificProbeDefinition retVal = new PtPtSpecificProbeDefinition();

            //File size error,exit
            if (data.Length < 24)
            {
                return null;
            }
            try
            {
                // index is shared by every read. The ref overloads advance it by however many
                // registers they consume, and the byte fields use index++, so each takes byte 0 of
                // exactly one register.
                int index = 0;
                retVal.CalibrationReminderOptions = DataConverter.ToWord(data, ref index);
                retVal.CalibrationReminderDefault = DataConverter.ToBytes(data, index++)[0];
                retVal.CheckStandardReminderOptions = DataConverter.ToWord(data, ref index);
                retVal.CheckReminderDefault = DataConverter.ToBytes(data, index++)[0];

                retVal.CheckLimitMin = DataConverter.ToFloatFile(data, ref index);
                retVal.CheckLimitMax = DataConverter.ToFloatFile(data, ref index);
                retVal.CheckLimitDefault = DataConverter.ToFloatFile(data, ref index);

                retVal.MinImposedmV = DataConverter.ToShort(data, ref index);
                retVal.MaxImposedmV = DataConverter.ToShort(data, ref index);
                retVal.ImposedmVRes = DataConverter.ToBytes(data, index++)[0];
                retVal.MinImposeduA = DataConverter.ToShort(data, ref index);
                retVal.MaxImposeduA = DataConverter.ToShort(data, ref index);
                retVal.ImposeduARes = DataConverter.ToBytes(data, index++)[0];

                retVal.WModeRegAddress = DataConverter.ToWord(data, ref index);
                retVal.ContImposeduAMode = DataConverter.ToWord(data, ref index);
                retVal.AltImposeduAMode = DataConverter.ToWord(data, ref index);
                retVal.ContImposedmVMode = DataConverter.ToWord(data, ref index);
                retVal.AltImposedmVMode = DataConverter.ToWord(data, ref index);
                retVal.NoImposedSignalMode = DataConverter.ToWord(data, ref index);

                retVal.ImposedVoltageValueRegAddress = DataConverter.ToWord(data, ref index);
                retVal.ImposedCurrentValueRegAddress = DataConverter.ToWord(data, ref index);
            }
            catch (Exception)
            {
                // Any exception while reading, such as running past the end of an array that
                // passed the length check, becomes a null result rather than a partly filled
                // object.
                return null;
            }        
            return retVal;

        }
    }
}
