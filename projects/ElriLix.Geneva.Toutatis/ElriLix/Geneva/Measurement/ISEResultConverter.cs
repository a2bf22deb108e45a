/*
 * Decodes ISE probe data, held as arrays of 16-bit words, into a probe definition, a calibration
 * history and a single calibration result. Each method first returns null for an array shorter
 * than its fixed size. It then walks one running word index through the fields in a fixed order,
 * so every read and skip must stay in step with the layout. The definition layout is the one
 * ISESpecificProbeDefinition.ToUshortArray writes in the same order. Where one word holds two byte
 * fields, ToBytes(...)[0] returns the field the writer puts in the low byte and [1] the one it
 * shifts left by 8. Any exception while decoding yields null rather than a partly filled object.
 */
using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// Conversion class to be used for supporting the ISE IntelliCAL probe to the OS.
    /// </summary>
    internal static class ISEResultConverter
    {
        #region To

        /// <summary>
        /// Converter for a generic ushort array to a ISESpecificProbeDefinition object.
        /// </summary>
        /// <param name="data">The specific probe array that will be converted to a object.</param>
        /// <returns>ISESpecificProbeDefinition object that represents the definition.</returns>
        internal static ISESpecificProbeDefinition ToISESpecificProbeDefinition(this ushort[] data)
        {
            // the size of the specific probe definition
            const int DEF_SIZE = 192;

            if (data.Length < DEF_SIZE)
            {
                return null;
            }

            try
            {
                int index = 0;

                ISESpecificProbeDefinition specificProbeDef = new ISESpecificProbeDefinition();

                specificProbeDef.CalibrationReminderOptions = data.ToWord(ref index);
                // Only the low byte of this word is used; the post-increment moves to the next
                // word.
                specificProbeDef.CalibrationReminderDefault = data.ToBytes(index++)[0];
                specificProbeDef.CheckStandardReminderOptions = data.ToWord(ref index);
                specificProbeDef.CheckReminderDefault = data.ToBytes(index++)[0];
                specificProbeDef.CheckLimitMin = data.ToFloatFile(ref index);
                specificProbeDef.CheckLimitMax = data.ToFloatFile(ref index);
                specificProbeDef.CheckLimitDefault = data.ToFloatFile(ref index);
                // Both bytes come from the same word, so only the second read advances the index;
                // swapping the two increments would shift every later field.
                specificProbeDef.MinCalibrationOptionsMin = data.ToBytes(index)[0];
                specificProbeDef.MinCalibrationOptionsMax = data.ToBytes(index++)[1];
                specificProbeDef.MinCalibrationDefault = data.ToBytes(index++)[0];
                specificProbeDef.SlopeMin = data.ToWord(ref index);
                specificProbeDef.SlopeMax = data.ToWord(ref index);
                specificProbeDef.SlopeLimitDefault = data.ToWord(ref index);
                specificProbeDef.CalibrationBufferSets = data.ToBytes(index)[0];
                specificProbeDef.CalibrationBufferSetDefault = data.ToBytes(index++)[1];
                specificProbeDef.ResponseTimeOptions = data.ToBytes(index)[0];
                specificProbeDef.ResponseTimeDefault = data.ToBytes(index++)[1];
                specificProbeDef.ImpedanceMeasurement = data.ToBytes(index++)[0];
                // Skips four words, matching the four-word gap ToUshortArray leaves after
                // ImpedanceMeasurement.
                index += 4;
                // The sbyte cast makes the low byte signed, which undoes the writer's Valency &
                // 0xff mask: -1 is written as 0xFF and read back as -1.
                specificProbeDef.Valency = (sbyte)data.ToBytes(index)[0];
                specificProbeDef.IndexProbeDefCF = data.ToBytes(index++)[1];
                specificProbeDef.IndexDefaultCF = data.ToBytes(index++)[0];
                specificProbeDef.MeasUnitOptions = data.ToWord(ref index);
                specificProbeDef.IndexProbeDefUnit = data.ToBytes(index)[0];
                specificProbeDef.IndexMeasDefUnit = data.ToBytes(index++)[1];
                specificProbeDef.StabCritManMin = data.ToFloatFile(ref index);
                specificProbeDef.StabCritManMax = data.ToFloatFile(ref index);
                specificProbeDef.StabCritManDef = data.ToFloatFile(ref index);
                specificProbeDef.StabCritAuto2 = data.ToFloatFile(ref index);
                specificProbeDef.StabCritAuto3 = data.ToFloatFile(ref index);
                specificProbeDef.StabCritAuto4 = data.ToFloatFile(ref index);
                specificProbeDef.OffsetValue = data.ToFloatFile(ref index);
                specificProbeDef.OffsetLimit = data.ToFloatFile(ref index);

                // add the formMolars
                const int NUMBER_OF_FORMMOLARS = 6;
                // Each form molar entry takes 8 words: a 6-word name followed by a 2-word weight,
                // the same spacing ToUshortArray uses (count * 8, weight at +6).
                const int FORMMOLARS_SIZE = 8;
                int fIndex = 0;
                for (fIndex = 0; fIndex < NUMBER_OF_FORMMOLARS; fIndex++)
                {
                    ISEFormMolar formMolar = new ISEFormMolar { Name = data.ToString(ref index, 6), Weight = data.ToFloatFile(ref index) };
                    // An empty name marks the end of the list; that entry has already been read
                    // and is not added.
                    if (formMolar.Name == string.Empty)
                    {
                        break;
                    }

                    specificProbeDef.FormMolars.Add(formMolar);
                }

                if (fIndex < NUMBER_OF_FORMMOLARS)
                {
                    // Jumps over the slots after the empty entry so the 6 × 8 = 48-word block is
                    // fully consumed. Example: with two names, the break comes at fIndex 2 after
                    // reading three entries (24 words), and (6 - 1 - 2) × 8 = 24 more words are
                    // skipped. A full list leaves fIndex at 6 and skips nothing.
                    index += ((NUMBER_OF_FORMMOLARS - 1 - fIndex) * FORMMOLARS_SIZE);
                }
                {
                    // add the soldStandards
                    const int NUMBER_OF_SOLD_STANDARDS = 8;
                    // Each sold standard takes 12 words: a 6-word concentration form, 4-word units
                    // and a 2-word value, eight slots in all (96 words).
                    const int SOLD_STANDARDS_SIZE = 12;
                    int sIndex = 0;
                    for (sIndex = 0; sIndex < NUMBER_OF_SOLD_STANDARDS; sIndex++)
                    {
                        ISESoldStandard soldStandard = new ISESoldStandard { ConcentrationForm = data.ToString(ref index, 6), Units = data.ToString(ref index, 4), Value = data.ToFloatFile(ref index) };
                        if (soldStandard.ConcentrationForm == string.Empty)
                        {
                            break;
                        }

                        specificProbeDef.SoldStandards.Add(soldStandard);
                    }
                    if (sIndex < NUMBER_OF_SOLD_STANDARDS)
                    {
                        // Same skip as for the form molars. With the seven hard-coded standards,
                        // the break comes at sIndex 7 and (8 - 1 - 7) × 12 = 0 words are skipped.
                        index += ((NUMBER_OF_SOLD_STANDARDS - 1 - sIndex) * SOLD_STANDARDS_SIZE);
                    }

                    // Reads the low byte without advancing; the following += 4 steps over this
                    // word and three more, as the writer does.
                    specificProbeDef.NumberOfDecimals = data.ToBytes(index)[0];
                    index += 4;
                    specificProbeDef.BufferSetStandard1 = data.ToBytes(index)[0];
                    specificProbeDef.BufferSetStandard2 = data.ToBytes(index++)[1];
                    specificProbeDef.BufferSetStandard3 = data.ToBytes(index)[0];
                    specificProbeDef.BufferSetStandard4 = data.ToBytes(index++)[1];
                    specificProbeDef.ManualTemperatureMin = data.ToFloatFile(ref index);
                    specificProbeDef.ManualTemperatureMax = data.ToFloatFile(ref index);
                    specificProbeDef.ManualTemperatureDefault = data.ToFloatFile(ref index);
                    specificProbeDef.ManualTemperatureValue = data.ToFloatFile(ref index);

                    return specificProbeDef;
                }
            }
            catch (Exception)
            {
                // Any exception thrown while decoding returns null instead of a partly filled
                // definition.
                return null;
            }
        }
        #endregion

        #region get master Data

        /// <summary>
        /// Converter for a generic ushort array to a CalibrationHistory object.
        /// </summary>
        /// <param name="data">The calibration array that will be converted to a object.</param>
        /// <returns>ISECalibrationHistory that represents the current calibrations on the probe.</returns>
        internal static ISECalibrationHistory ToISECalibrationHistory(this ushort[] data)
        {
            // the size of the calibration history array
            const int PARAMETERS_SIZE = 252;

            int index = 0;

            if (data.Length < PARAMETERS_SIZE)
            {
                return null;
            }

            // The loop stops after 21 results even if more non-zero timestamps follow.
            const int MAX_CALIBRATIONS = 21;

            ISECalibrationHistory cHistory = new ISECalibrationHistory();

            try
            {
                long seconds = 0;
                do
                {
                    DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, 0);

                    // The timestamp counts seconds since 1970-01-01 00:00:00, added to that base
                    // date below.
                    seconds = data.ToLong(ref index);
                    d = d.AddSeconds(seconds);

                    float sensitivity = data.ToFloatFile(ref index);
                    float e0 = data.ToFloatFile(ref index);
                    float co = data.ToFloatFile(ref index);

                    // A zero timestamp ends the history and is not stored. Example: three dated
                    // records followed by a zero give three results; the loop reads the fourth
                    // record, then exits.
                    if (seconds != 0)
                    {
                        // valid calibration!
                        cHistory.Add(new ISEIntellicalLightCalibrationResult { Date = d, SensivityAt25C_S25PC = sensitivity, StandarElectrodePotencial_E0 = e0, DetectionLimit_C0 = co });
                    }
                }
                while (seconds != 0 && cHistory.CalibrationResults.Count != MAX_CALIBRATIONS);
            }
            catch (Exception)
            {
                return null;
            }

            return cHistory;
        }

        #endregion

        #region get calibration result

        /// <summary>
        /// Converter for a generic ushort array to a calibration result object.
        /// </summary>
        /// <param name="data">The calibration array that will be converted to a object.</param>
        /// <returns>ISEIntellicalCalibrationResult that represents the calibration result on the probe.</returns>
        internal static ISEIntellicalCalibrationResult ToISECalibrationResult(this ushort[] data)
        {
            // the size of the calibration result array
            const int PARAMETERS_SIZE = 76;

            int index = 0;

            if (data.Length < PARAMETERS_SIZE)
            {
                return null;
            }
            ISEIntellicalCalibrationResult result = new ISEIntellicalCalibrationResult();

            try
            {
                result.Version = data.ToWord(ref index);
                // The word after each of the first three fields is skipped, so those fields sit at
                // words 0, 2 and 4.
                index++;
                // calibration state
                result.Poor = (data.ToWord(ref index) & 1) == 1;
                index++;
                result.eCalType = data.ToWord(ref index);
                index++;
                ushort year = data.ToWord(ref index);
                byte month = data.ToBytes(index)[0];
                byte day = data.ToBytes(index++)[1];
                byte hour = data.ToBytes(index)[0];
                byte min = data.ToBytes(index++)[1];
                byte sec = data.ToBytes(index)[0];
                index++;

                // DateTime throws on out-of-range parts, for example a month byte of 0 from an
                // unwritten record; the catch then makes the whole result null.
                result.Date = new DateTime(year, month, day, hour, min, sec);

                result.UserId = data.ToString(ref index, 6);
                result.ChemicalForm = data.ToString(ref index, 6);
                result.StdUnit = data.ToString(ref index, 4);
                result.NumberOfDigits = data.ToBytes(index)[0];
                // The digit count and the number of points share one word; the extra increment on
                // the next line skips one further word.
                result.NumberCalibrationPoints = data.ToBytes(index++)[1];
                index++;

                for (int i = 0; i < result.NumberCalibrationPoints; i++)
                {
                    // The points are stored as three parallel blocks of seven 2-word floats:
                    // concentrations start at index, voltages at index + 14 and temperatures at
                    // index + 28. Example: point 3 reads words index + 6, index + 20 and index +
                    // 34.
                    result.ConcentrationStandards.Add(new ISEConcentrationStandard { Concentration = data.ToFloatFile(index + i * 2), Measure = new Voltage(data.ToFloatFile(index + 7 * 2 + i * 2)), Temperature = new Celsius(data.ToFloatFile(index + 14 * 2 + i * 2)) });
                }

                // The loop does not move the index, so this jump of 3 × 7 × 2 = 42 words skips all
                // three blocks whatever the number of points.
                index += 42;

                result.SensivityAt25C_S25PC = data.ToFloatFile(ref index);
                result.StandarElectrodePotencial_E0 = data.ToFloatFile(ref index);
                result.DetectionLimit_C0 = data.ToFloatFile(ref index);
            }
            catch (Exception)
            {
                return null;
            }

            return result;
        }
        #endregion
    }
}
