/*
 * Holds a probe definition (version fields, probe name, board types, and parameters with their
 * forms and measurements) and packs it into a fixed 246-word register image. The parameter, form
 * and measurement classes are plain containers. Their constructors create the lists empty, so
 * ToUshortArray can count and iterate them without null checks.
 */
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Measurement
{
    /// <summary>
    /// Container of the probe definition file fields. 
    /// Link to the specification part : Common sensor specifications
    /// </summary>
    public class ProbeDefinitionForm
    {
        public float UnderRange { get; internal set; }
        public float OverRange { get; internal set; }
        public ushort MaxResolution { get; internal set; }
    }

    /// <summary>
    /// Container of the probe definition file fields. 
    /// Link to the specification part : Common sensor specifications
    /// </summary>
    public class ProbeDefinitionMeasurement
    {
        public ushort BoardLocation { get; internal set; }
        public ushort MeasurementLocation { get; internal set; }
        public ushort MaxResolution { get; internal set; }
        public float UnderRange { get; internal set; }
        public float OverRange { get; internal set; }
    }

    /// <summary>
    /// Container of the probe definition file fields. 
    /// Link to the specification part : Common sensor specifications
    /// </summary>
    public class ProbeDefinitionParameter
    {
        public ProbeDefinitionParameter()
        {
            Forms = new List<ProbeDefinitionForm>();
            Measurements = new List<ProbeDefinitionMeasurement>();
        }
        public ushort ParameterId { get; internal set; }
        public IList<ProbeDefinitionForm> Forms { get; internal set; }
        public IList<ProbeDefinitionMeasurement> Measurements { get; internal set; }
    }

    /// <summary>
    /// Container of the probe definition file fields. 
    /// Link to the specification part : Common sensor specifications
    /// </summary>
    public class ProbeDefinition
    {
        public ProbeDefinition()
        {
            BoardTypes = new List<ushort>();
            Parameters = new List<ProbeDefinitionParameter>();
        }

        public ushort ProbeDefinitionVersion { get; internal set; }
        public bool UseNewestVersion { get; internal set; }
        public ushort FormatVersionMajor { get; internal set; }
        public ushort FormatVersionMinor { get; internal set; }
        public string ProbeName { get; internal set; }
        public IList<ushort> BoardTypes { get; internal set; }
        public IList<ProbeDefinitionParameter> Parameters { get; internal set; }

        /// <summary>
        /// Builds the image in this order: four header words, then the name with the board count in
        /// words 4 to 11, six board-type bytes in words 12 to 14, the parameter count in word 15,
        /// and one 56-word parameter block. Words that are never written stay zero because the
        /// array is new.
        /// </summary>
        internal ushort[] ToUshortArray()
        {
            var data = new ushort[246];

            int offset = 0;
            data.AddUshort(ProbeDefinitionVersion, ref offset);
            data.AddUshort((ushort) (UseNewestVersion ? 0x1 : 0x0), ref offset);
            data.AddUshort(FormatVersionMajor, ref offset);
            data.AddUshort(FormatVersionMinor, ref offset);

            var probeNameWords = new ushort[20];
            probeNameWords.AddString(ProbeName, 0);
            // Each output word takes the low byte of one name word and the high byte of the next,
            // so the name is shifted by one byte. The constant 21 fills the low byte of word 4,
            // and only the first 14 name bytes are kept.
            data.AddUshort((ushort) (21 + ((probeNameWords[0] >> 8) << 8)), ref offset);
            data.AddUshort((ushort) ((probeNameWords[0] & 0xFF) + ((probeNameWords[1] >> 8) << 8)), ref offset);
            data.AddUshort((ushort) ((probeNameWords[1] & 0xFF) + ((probeNameWords[2] >> 8) << 8)), ref offset);
            data.AddUshort((ushort) ((probeNameWords[2] & 0xFF) + ((probeNameWords[3] >> 8) << 8)), ref offset);
            data.AddUshort((ushort) ((probeNameWords[3] & 0xFF) + ((probeNameWords[4] >> 8) << 8)), ref offset);
            data.AddUshort((ushort) ((probeNameWords[4] & 0xFF) + ((probeNameWords[5] >> 8) << 8)), ref offset);
            data.AddUshort((ushort) ((probeNameWords[5] & 0xFF) + ((probeNameWords[6] >> 8) << 8)), ref offset);
            // The last name byte shares its word with the board type count, which sits in the high
            // byte.
            data.AddUshort((ushort)((probeNameWords[6] & 0xFF) + ((BoardTypes.Count) << 8)), ref offset);

            var i = 0;
            for (; i < BoardTypes.Count; i++)
            {
                // Board types go two to a word: an even index writes the high byte and leaves
                // offset as it is, and an odd index adds the low byte and advances. With one board
                // type, word 12 gets it in its high byte, and the padding loop finishes word 12
                // and zeroes words 13 and 14.
                if (i % 2 == 0)
                    data[offset] = (ushort) (BoardTypes[i] << 8);
                else
                    data[offset++] += (BoardTypes[i]); // This allow increment after action comparison
            }
            // Pads up to six board types, so offset ends at 15 when there are at most six.
            for (; i < 6; i++)
            {
                if (i % 2 == 0)
                    data[offset] = (0 << 8);
                else
                    data[offset++] += 0;
            }

            // Word 15 is still zero here, so += stores the parameter count in its low byte.
            data[offset++] += (ushort) ((Parameters.Count));
            foreach (var parameter in Parameters)
            {
                data.AddUshort(parameter.ParameterId, ref offset);
                // The measurement count goes in the high byte and the form count in the low byte.
                data.AddUshort((ushort)((parameter.Measurements.Count << 8) + (parameter.Forms.Count)), ref offset);
                foreach (var form in parameter.Forms)
                {
                    data.AddFloatFile(form.UnderRange, ref offset);
                    data.AddFloatFile(form.OverRange, ref offset);
                    data.AddUshort(form.MaxResolution, ref offset);
                    // Skips one word, making each form six words long to match the padding below.
                    offset += 1;
                }
                // Leaves room for five forms of six words each; with two forms, 18 words are
                // skipped.
                offset += (5 - parameter.Forms.Count) * 6; //Padding
                foreach (var measurement in parameter.Measurements)
                {
                    data.AddUshort((ushort)(measurement.BoardLocation + (measurement.MeasurementLocation << 8)), ref offset);
                    data.AddUshort(measurement.MaxResolution, ref offset);
                    data.AddFloatFile(measurement.UnderRange, ref offset);
                    data.AddFloatFile(measurement.OverRange, ref offset);
                }
                // Leaves room for four six-word measurements, so one parameter block is 2 + 30 +
                // 24 = 56 words.
                offset += (4 - parameter.Measurements.Count) * 6; //Padding
                // Only the first parameter in the list is written.
                break; //Only for CL17 specification :  Parameters.Count == 1
            }
            //Write 3 padding parameters
            offset += (4 - Parameters.Count) * 56; //Padding

            return data;
        }
    }
}
