/*
 * Parses the words of a generic probe-definition file into a ProbeDefinition, returning null when
 * the file is too short, a count is out of range or any read throws. It reads a fixed header and
 * name, then up to four fixed-size parameter blocks, each holding a forms area and a measurements
 * area.
 */
namespace ElriLix.Geneva.Measurement
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>result converter with modbus bus read results (return from SendSynchronousReadTransaction)</summary>
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Internal extension of another ext.")]
    internal static class ResultConverter
    {
        #region Public and Internal Methods

        internal static ProbeDefinition ToProbeDefinition(this ushort[] file)
        {
            var probeDef = new ProbeDefinition();
            var fileIndex = 0;
            // Files with fewer than 244 words are rejected before any parsing.
            if (file.Length < 244)
            {
                return null;
            }

            try
            {
                probeDef.ProbeDefinitionVersion = DataConverter.ToWord(file, ref fileIndex);
                probeDef.UseNewestVersion = DataConverter.ToWord(file, ref fileIndex) == 1;
                probeDef.FormatVersionMajor = DataConverter.ToWord(file, ref fileIndex);
                probeDef.FormatVersionMinor = DataConverter.ToWord(file, ref fileIndex);

                // The name is read one byte out of step with the word grid: each word joins the
                // low byte of one word with the high byte of the next. For example, 0x1234
                // followed by 0x5678 gives 0x3456 after the cast to ushort.
                var name = new ushort[7];
                for (int i = 0; i < 7; i++)
                {
                    name[i] = (ushort)((file[fileIndex + i] << 8) + (file[fileIndex + i + 1] >> 8));
                }

                probeDef.ProbeName = DataConverter.ToString(name, 0, 7);
                fileIndex += 7;

                // The board-type count is in byte 1 of its word and must be 1 to 7.
                var boardTypesLength = DataConverter.ToBytes(file, fileIndex++)[1];
                if (boardTypesLength < 1 || boardTypesLength > 7)
                {
                    return null;
                }

                for (int i = 0; i < boardTypesLength; i++)
                {
                    // Board types are packed two per word, so for i = 3 the value is byte 1 of
                    // word fileIndex + 1.
                    probeDef.BoardTypes.Add((ushort)DataConverter.ToBytes(file, fileIndex + (i / 2))[i % 2]);
                }

                // This step is fixed, whatever the board-type count.
                fileIndex += 3;

                // The parameter count is in byte 1 of its word and must be 1 to 4.
                var parametersLength = DataConverter.ToBytes(file, fileIndex++)[1];
                if (parametersLength < 1 || parametersLength > 4)
                {
                    return null;
                }

                // fileIndex stays at the start of the parameter area, while offset walks each
                // 56-position parameter block.
                var offset = fileIndex;
                for (int i = 0; i < parametersLength; i++)
                {
                    var parameter = new ProbeDefinitionParameter
                    {
                        ParameterId = DataConverter.ToWord(file, ref offset)
                    };
                    // One word holds both counts: forms in byte 0 (1 to 5) and measurements in
                    // byte 1 (1 to 4).
                    var formsLength = DataConverter.ToBytes(file, offset)[0];
                    var measurementsLength = DataConverter.ToBytes(file, offset++)[1];
                    if (formsLength < 1 || formsLength > 5 || measurementsLength < 1 || measurementsLength > 4)
                    {
                        return null;
                    }

                    for (int j = 0; j < formsLength; j++)
                    {
                        var form = new ProbeDefinitionForm
                        {
                            UnderRange = DataConverter.ToFloatFile(file, ref offset), 
                            OverRange = DataConverter.ToFloatFile(file, ref offset), 
                            MaxResolution = DataConverter.ToBytes(file, offset)[0]
                        };
                        offset += 2;  // there are 2 bytes in reserved in per form
                        parameter.Forms.Add(form);
                    }

                    // Measurements always start 32 positions into the block, whatever the form
                    // count. For i = 1 that is fileIndex + 88.
                    offset = fileIndex + (i * 56) + 32; // form list is 32 Bytes, skip the rest if not 5 forms
                    for (int j = 0; j < measurementsLength; j++)
                    {
                        // The initializer runs in textual order, so the offset++ calls read the
                        // two locations from one word and the resolution from the next.
                        var measurement = new ProbeDefinitionMeasurement
                        {
                            BoardLocation = DataConverter.ToBytes(file, offset)[0], 
                            MeasurementLocation = DataConverter.ToBytes(file, offset++)[1], 
                            MaxResolution = DataConverter.ToBytes(file, offset++)[0], 
                            UnderRange = DataConverter.ToFloatFile(file, ref offset), 
                            OverRange = DataConverter.ToFloatFile(file, ref offset)
                        };
                        parameter.Measurements.Add(measurement);
                    }

                    offset = fileIndex + ((i + 1) * 56); // measurements list is 24 bytes, skip the rest if not 4 measurements
                    probeDef.Parameters.Add(parameter);
                }

                fileIndex += 228; // Parameters are different sizes, so move fileindex to end of block
            }
            catch (Exception)
            {
                // Any exception while reading, such as an index past the end, gives the same null
                // result as a failed range check.
                return null;
            }

            return probeDef;
        }

        #endregion
    }
}
