using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ElriLix.Geneva.Toutatis.Printer.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.Printer
{
    /// <summary>
    /// Base of the printed reports: a report fills its <see cref="PrintoutContent"/> part by part,
    /// and shares the header lines that every report starts with.
    /// </summary>
    internal abstract class Report
    {
        protected Report()
        {
            PrintoutContent = new PrintoutContent();
        }

        /// <summary>
        /// Gets the content that <see cref="FillPrintoutContent"/> fills.
        /// </summary>
        public PrintoutContent PrintoutContent { get; private set; }

        /// <summary>
        /// Gets or sets the type of the instrument that made the result.
        /// </summary>
        protected InstrumentType InstrumentType { get; set; }

        /// <summary>
        /// Fills the printout with the header name, header content, description and final result.
        /// </summary>
        public void FillPrintoutContent()
        {
            PrintoutContent.Clear();
            AddHeaderName();
            AddHeaderContent();
            AddDescription();
            AddFinalResult();
        }

        protected abstract void AddHeaderName();

        protected abstract void AddHeaderContent();

        protected abstract void AddDescription();

        protected abstract void AddFinalResult();

        /// <summary>
        /// Appends the line "model - device name".
        /// </summary>
        internal static void AddInstrumentInfo(StringBuilder builder, string instrumentId, string deviceName)
        {
            builder.Append(instrumentId).Append(" - ").Append(deviceName).Append(Environment.NewLine);
        }

        /// <summary>
        /// Appends the application name and the operator of the result.
        /// </summary>
        internal static void AddApplicationUserContent(StringBuilder builder, ToutatisResult result)
        {
            builder.AppendLineKeyValue(Resources.ApplicationName, result.ApplicationName);
            if (result.User != null)
            {
                builder.AppendLineKeyValue(Resources.Operator, result.User.Name);
            }
        }

        /// <summary>
        /// Appends the probes that measured the operations of the final result, each once.
        /// </summary>
        internal static void AddProbeContent(StringBuilder builder, ToutatisResult result)
        {
            IEnumerable<string> probes = result.AnalysisResults.Final == null
                ? Enumerable.Empty<string>()
                : result.AnalysisResults.Final.Select(operation => operation.ElectrodeName)
                      .Where(name => !string.IsNullOrEmpty(name)).Distinct();
            foreach (string probe in probes)
            {
                builder.AppendLineKeyValue(Resources.Probe, probe);
            }
        }

        /// <summary>
        /// Appends the equivalence point of a result (its ordinate and volume, or why it was not found),
        /// once per equivalence point of the operation.
        /// </summary>
        /// <param name="builder">the builder to append to</param>
        /// <param name="result">the equivalence point result</param>
        /// <param name="equivalencePointIndexes">the indexes of the points of the operation already described</param>
        internal static void AddEquivalencePointDescription(StringBuilder builder, EquivalencePointResult result, List<int> equivalencePointIndexes)
        {
            EquivalencePoint point = result.EquivalencePoint;
            if (point == null || equivalencePointIndexes.Contains(point.EQPIndex))
            {
                return;
            }
            equivalencePointIndexes.Add(point.EQPIndex);

            builder.AppendLineKeyValue(Resources.DetailEP, point.Status == EquivalencePoint.States.NotDetected
                ? EnumHelper.GetDescription(point.Status)
                : string.Format("{0} - {1}", point.Ordinate, point.Volume));
        }

        /// <summary>
        /// Appends the titrants of the final result, each once, with their titer when asked.
        /// </summary>
        /// <param name="builder">the builder to append to</param>
        /// <param name="result">the result</param>
        /// <param name="resultsRepository">the repository of the results</param>
        /// <param name="withTiter">true to append the titer of each titrant</param>
        /// <param name="valuesOnly">true when the caller has already written the titrant label</param>
        internal static void AddTitrantContent(StringBuilder builder, ToutatisResult result, IResultsRepository resultsRepository, bool withTiter, bool valuesOnly)
        {
            if (result.AnalysisResults.Final == null)
            {
                return;
            }

            var titrants = new List<Titrant>();
            foreach (var operation in result.AnalysisResults.Final.Where(operation => operation.Titrant != null))
            {
                if (titrants.Any(titrant => titrant.SameLine(operation.Titrant)))
                {
                    continue;
                }
                titrants.Add(operation.Titrant);

                string text = operation.Titrant.GetTitrantInformation();
                if (withTiter)
                {
                    text += " - " + operation.Titrant.Titer;
                }
                if (valuesOnly)
                {
                    builder.AppendLine(text);
                }
                else
                {
                    builder.AppendLineKeyValue(Resources.Titrant, text);
                }
            }
        }
    }
}
