/*
 * Builds the text of instrument printouts by appending formatted blocks to the PrintoutContent
 * held in Printout. Each Add method writes one section: a bold, double-height title into
 * HeaderName, optional header lines into HeaderContent, body text into Description, and in a few
 * cases FinalResult or CurvePath. Columns are aligned by padding strings to fixed widths, often
 * after first staging rows in a DataTable. The instrument id, device name, instrument type and
 * temperature unit are shared state that many sections print or format with. Every call appends to
 * the same lists, so the order of calls sets the order of sections on paper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.Printer.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using static ElriLix.Geneva.Toutatis.Printer.ToutatisPrinter;
using Bitmap = System.Drawing.Bitmap;
using Rectangle = System.Drawing.Rectangle;

namespace ElriLix.Geneva.Toutatis.Printer
{
    /// <summary>
    /// Accumulates one printout. Printout is assigned only in the constructor and no method removes
    /// entries, so each builder instance collects the sections for one printout. A method that
    /// returns early on null input adds nothing at all, not even its title.
    /// </summary>
    internal class PrintoutBuilder
    {
        /// <summary>
        /// Read only in AddDetailedResult, where an equivalence-point line is printed only when
        /// this equals InstrumentType.AT.
        /// </summary>
        private readonly InstrumentType _instrumentType;
        /// <summary>
        /// Unit used to format most temperatures. It can be changed through TemperatureUnit between
        /// calls, and each section formats its text when it is added, so a change affects only
        /// sections added afterwards.
        /// </summary>
        private TemperatureUnit _temperatureUnit;



        /// <summary>
        /// The serial number argument is what later prints as DeviceName. InstrumentId and
        /// DeviceName are printed in the header blocks of the data-log and detailed-result
        /// sections.
        /// </summary>
        public PrintoutBuilder(InstrumentType instrumentType, string instrumentId, string deviceSerialNumber,
                               TemperatureUnit temperatureUnit)
        {
            DeviceName = deviceSerialNumber;
            InstrumentId = instrumentId;
            _instrumentType = instrumentType;
            _temperatureUnit = temperatureUnit;
            // Starts with an empty content object, and every Add method appends to its lists.
            Printout = new PrintoutContent();
        }

        /// <summary>
        /// The private setter is used only by the constructor, so callers read the accumulated
        /// content here once all sections have been added.
        /// </summary>
        public PrintoutContent Printout { get; private set; }
        /// <summary>
        /// Write-only from outside: callers may replace the id between sections, but only this
        /// class reads it.
        /// </summary>
        public string InstrumentId { private get; set; }

        public string DeviceName { private get; set; }

        /// <summary>
        /// Wraps the same field the methods read directly. The Linear case in AddTableResults reads
        /// the property and the other cases read the field, so both always give the same unit.
        /// </summary>
        public TemperatureUnit TemperatureUnit
        {
            get { return _temperatureUnit; }
            set { _temperatureUnit = value; }
        }

        #region Data

        public void AddOperators(IEnumerable<User> operators)
        {
            // A null list adds nothing, not even the section title.
            if (operators == null)
            {
                return;
            }

            // Operators Header
            Printout.HeaderName.Add(new PrintDataContent
                                        {
                                            Text =
                                                "----------------------------------------------------" + Environment.NewLine +
                                                Resources.Operators + Environment.NewLine,
                                            IsBold = true,
                                            IsDoubleHeight = true
                                        });

            // The DataTable only stages rows before they are padded into text. Its two columns are
            // named after the localized headings.
            var table = new DataTable();
            table.Columns.Add(Resources.OperatorId);
            table.Columns.Add(Resources.OperatorName);
            var sb = new StringBuilder();

            // {0,-5} left-aligns the id heading in five characters, the same width that
            // PadRight(5) gives each id below, so names line up under their heading. For example,
            // id 7 becomes "7    " followed by the name.
            sb.Append(Environment.NewLine).Append(string.Format("{0,-5}", Resources.OperatorId)).Append(Resources.OperatorName).Append(
                Environment.NewLine);

            // Form a list of system operators
            foreach (User user in operators)
            {
                // Users without a name are left out of the list. An empty name still gets a row.
                if (user.Name != null)
                {
                    // The database id is turned into text with the invariant culture, so it prints
                    // the same under any regional setting.
                    table.Rows.Add(user.DatabaseId.ToString(CultureInfo.InvariantCulture), user.Name);
                }
            }
            // Rows print in the order the operators were enumerated. PadRight never shortens text,
            // so an id of five or more characters runs straight into the name.
            for (int i = 0; i < table.Rows.Count; i++)
            {
                sb.Append(table.Rows[i][0].ToString().PadRight(5));
                sb.Append(table.Rows[i][1]);
                sb.Append(Environment.NewLine);
            }

            // The whole operator table, heading line included, becomes a single Description entry.
            Printout.Description.Add(new PrintDataContent
                                         {
                                             Text = sb.ToString()
                                         });
        }

        public void AddSystemInformation(ToutatisSystemInformation systemInformation)
        {
            // A null argument adds nothing. The other lists and counters inside are checked one by
            // one below.
            if (systemInformation == null)
            {
                return;
            }

            var sb = new StringBuilder();

            // The section title is added only together with the instrument block. When
            // InstrumentInformation is null, the probe, syringe, titrant and counter lines below
            // are still added, but without a title.
            if (systemInformation.InstrumentInformation != null)
            {
                Printout.HeaderName.Add(new PrintDataContent
                                            {
                                                Text =
                                                    "----------------------------------------------------" + Environment.NewLine +
                                                    Resources.SystemInformation + Environment.NewLine,
                                                IsBold = true,
                                                IsDoubleHeight = true
                                            });

                // Every instrument line is indented by four spaces before AppendLineKeyValue adds
                // its key, its value and the line break.
                sb.Append(Environment.NewLine).Append(Resources.InstrumentInformation).Append(Environment.NewLine).Append("    ").
                    AppendLineKeyValue(Resources.ModelName, systemInformation.InstrumentInformation.ModelName).Append("    ").
                    AppendLineKeyValue(Resources.SystemDeviceName, systemInformation.InstrumentInformation.DeviceName).Append("    ").
                    AppendLineKeyValue(Resources.SoftwareVersion, systemInformation.InstrumentInformation.SoftwareVersion).Append("    ")
                    .AppendLineKeyValue(Resources.OSVersion, systemInformation.InstrumentInformation.OsVersion).Append("    ").
                    AppendLineKeyValue(Resources.MacAddress, systemInformation.InstrumentInformation.MacAddress).Append("    ").
                    AppendLineKeyValue(Resources.IpAddress, systemInformation.InstrumentInformation.IpAddress).Append("    ").
                    AppendLineKeyValue(Resources.DatabaseVersion, systemInformation.InstrumentInformation.DataBaseVersion).Append("    ")
                    .AppendLineKeyValue(Resources.BatteryVoltage, systemInformation.InstrumentInformation.BatteryVoltage);
            }

            if (systemInformation.ProbeInformations != null)
            {
                // Only probes whose electrode has a preferred name are listed. Electrode itself is
                // dereferenced, so every entry needs one.
                foreach (ProbeDetails probeInformation in systemInformation.ProbeInformations.Where(probeInformation => null != probeInformation.Electrode.PreferredName))
                {
                    // AppendLine(Environment.NewLine) writes two line breaks, which leaves a blank
                    // line after each probe. The syringe lines below are followed by a single
                    // break.
                    sb.Append(Resources.Probe).Append(" ").Append(probeInformation.Electrode.PreferredName).AppendLine(Environment.NewLine);
                }
            }
            if (systemInformation.SyringeInformations != null)
            {
                foreach (SyringeDetails syringeInfo in systemInformation.SyringeInformations)
                {
                    // Syringe names print one per line with no label.
                    sb.Append(syringeInfo.Name).Append(Environment.NewLine);
                }
            }

            if (systemInformation.ReagentInformations != null)
            {
                foreach (ReagentDetails reagentInfo in systemInformation.ReagentInformations)
                {
                    // Titrant lines follow the same pattern as probes: label, a space, the
                    // reagent, then a blank line.
                    sb.Append(Resources.Titrant).Append(" ").Append(reagentInfo.Reagent).AppendLine(Environment.NewLine);
                }
            }

            // Both analysis counters are always printed, whichever of the lists above were
            // present.
            sb.AppendLineKeyValue(Resources.NoOfAnalysesSinceLastService, systemInformation.TotalAnalyzesSinceLastService).
                AppendLineKeyValue(Resources.TotalNoOfAnalysses, systemInformation.TotalAnalyzes);

            // All collected text becomes one Description entry, even when only the counters were
            // written.
            Printout.Description.Add(new PrintDataContent
                                         {
                                             Text = sb.ToString()
                                         });
        }

        public void AddApplications(IEnumerable<ToutatisApplication> applications)
        {
            if (applications == null)
            {
                // A null sequence adds nothing.
                return;
            }

            // Applications Header
            Printout.HeaderName.Add(new PrintDataContent
                                        {
                                            Text =
                                                "----------------------------------------------------" + Environment.NewLine +
                                                Resources.Applications + Environment.NewLine,
                                            IsBold = true,
                                            IsDoubleHeight = true
                                        });

            var sb = new StringBuilder();
            // Heading line made of the list-name label and the name label, separated by a space.
            sb.Append(Environment.NewLine).Append(Resources.ApplicationsListName).Append(" ").Append(Resources.Name).Append(
                Environment.NewLine);

            // Form a list of the application names
            foreach (ToutatisApplication application in applications.Where(application => null != application.Name))
            {
                // " - " is three characters, so PadLeft(5) adds two spaces and gives "   - ", an
                // indented bullet before each name.
                sb.Append(" - ".PadLeft(5)).Append(application.Name).Append(
                    Environment.NewLine);
            }

            // The heading and every application name go out as one Description entry.
            Printout.Description.Add(new PrintDataContent
                                         {
                                             Text = sb.ToString()
                                         });
        }

        public void AddApplication(IEnumerable<PrintLine> applicationLines)
        {
            if (applicationLines == null)
            {
                // A null sequence adds nothing, not even the parameter title.
                return;
            }

            // Settings Application data
            Printout.HeaderName.Add(new PrintDataContent
                                        {
                                            Text =
                                                "----------------------------------------------------" + Environment.NewLine +
                                                Resources.ApplicationParameter + Environment.NewLine,
                                            IsBold = true,
                                            IsDoubleHeight = true
                                        });

            // Each PrintLine becomes its own Description entry, in the order given.
            foreach (var line in applicationLines)
            {
                // Header lines print bold, framed by line breaks, as a group title. Other lines
                // pad the name to 22 characters before ": value", so a 10-character name gets 12
                // spaces and every colon falls in the same column.
                Printout.Description.Add(line.Header
                                             ? new PrintDataContent
                                                   {
                                                       Text = Environment.NewLine + line.Name + Environment.NewLine,
                                                       IsBold = true
                                                   }
                                             : new PrintDataContent
                                                   {
                                                       Text = line.Name.PadRight(22) + ": " + line.Value + Environment.NewLine
                                                   });
            }

        }

        public void GetMaintenanceSchedule(MaintenancePeriodicity maintenancePeriodicity)
        {
            // sb stays null when no periodicity is given, and that null is what later decides
            // whether a body entry is added.
            StringBuilder sb = null;
            if (maintenancePeriodicity != null)
            {
                // The first builder holds only the separator and title text for HeaderName.
                sb = new StringBuilder();
                sb.Append("----------------------------------------------------").Append(Environment.NewLine).Append(
                    Resources.MaintenanceSchedule).Append(Environment.NewLine);
                Printout.HeaderName.Add(new PrintDataContent
                                            {
                                                Text = sb.ToString(),
                                                IsBold = true,
                                                IsDoubleHeight = true
                                            });

                // A new builder holds the body. Each of the three values is followed by a space
                // and the days label, and AppendLine ends its line.
                sb = new StringBuilder();
                sb.Append(Environment.NewLine).Append(Resources.NextMaintenance).Append(" ").Append(maintenancePeriodicity.NextMaintenance).Append(" ").
                    AppendLine(Resources.Days).Append(Resources.ReplaceSyringe).Append(" ").Append(maintenancePeriodicity.ReplaceSyringe).Append(" ").
                    AppendLine(Resources.Days).Append(Resources.ReplacePump).Append(" ").Append(maintenancePeriodicity.ReplacePump).Append(" ").
                    AppendLine(Resources.Days);
            }

            // True only when the branch above ran, so a null periodicity leaves the printout
            // unchanged.
            if (sb != null)
            {
                Printout.Description.Add(new PrintDataContent
                {
                    Text = sb.ToString()
                });
            }
        }

        public void AddAnalysisGraphs(IEnumerable<ToutatisResult> analysisResults, string applicationName, string operatorId, DateTime fromDate, DateTime toDate, string graphType, ResultCurve analysisGraph)
        {
            // The title, the header and the count summary are added only when the application
            // name, InstrumentId and DeviceName are all set. The curve entry further down is added
            // either way.
            if (applicationName != null && InstrumentId != null && DeviceName != null)
            {
                Printout.HeaderName.Add(new PrintDataContent
                {
                    Text = Resources.ResultAnalysis + Environment.NewLine,
                    IsBold = true,
                    IsDoubleHeight = true
                });
                // The builder starts with a line break, so the header begins on a fresh line under
                // the title.
                var sb = new StringBuilder(Environment.NewLine);
                // Header lines: "id - device", application name, the date range as short dates in
                // the current culture, and the operator id, closed by a separator line.
                sb.Append(InstrumentId).Append(" - ").Append(DeviceName).Append(Environment.NewLine).Append(Resources.ApplicationName).Append(" ").Append(": ").Append(applicationName).Append(Environment.NewLine).Append(Resources.Date).Append(" ").
                    Append(Resources.FromDate).Append(" ").Append(fromDate.ToShortDateString()).Append(" ").Append(Resources.ToDate).Append(" ").Append(toDate.ToShortDateString()).Append(Environment.NewLine).Append(
                        Resources.Operator).Append(Resources.OperatorId).Append(" ").Append(": ").Append(operatorId).Append(Environment.NewLine).Append("----------------------------------------------------");

                Printout.HeaderContent.Add(new PrintDataContent
                {
                    Text = sb.ToString()
                });

                // The projection does not filter, so this is the number of items in
                // analysisResults. It is enumerated without a null check, so it must not be null
                // once the guard above has passed.
                int analysisResultCount =
                    analysisResults.Select(item => item.AnalysisResults.Final).Count();
                // The same builder is reset and reused for the next block, here and in the methods
                // below.
                StringHelper.Clear(sb);
                // The graph type text comes before its label, then the number of analyses on its
                // own line.
                sb.Append(Environment.NewLine).Append(graphType).Append(" ").Append(Resources.GraphType).Append(
                    Environment.NewLine).Append(Resources.NumberofAnalysis).Append(": ").Append(analysisResultCount).Append(
                        Environment.NewLine);
                Printout.Description.Add(new PrintDataContent
                {
                    Text = sb.ToString()
                });
            }

            // The curve is added as a fixed file path marked IsCurve, not as text. This method
            // does not write the image itself.
            Printout.Description.Add(new PrintDataContent
            {
                Text = @"\iflash\curve.bmp",
                IsCurve = true
            });
        }

        public void AddElectrodeCalibrations(List<ElectrodeCalibrationHistory> calibrations,
                                             IElectrodeDescription electrodeDescription, string filterDate,
                                             string operatorName)
        {
            // Both the history list and the electrode description are required. Otherwise nothing
            // is added.
            if (calibrations == null || electrodeDescription == null)
            {
                return;
            }

            // Result Header
            Printout.HeaderName.Add(new PrintDataContent
            {
                Text = Resources.DataLogReport + Environment.NewLine,
                IsBold = true,
                IsDoubleHeight = true
            });
            var sb = new StringBuilder();
            // The labels are padded to 14 characters so their ": " separators line up.
            sb.Append(InstrumentId + " - ").Append(DeviceName).Append(Environment.NewLine).
                Append(Resources.Probe.PadRight(14)).Append(": ").Append(electrodeDescription.Name).Append(Environment.NewLine).
                Append(Resources.FilterDate.PadRight(14)).Append(": ").Append(filterDate).Append(Environment.NewLine).
                Append((string.Format("{0} {1}", Resources.Operator, Resources.OperatorId)).PadRight(14)).Append(": ").Append(operatorName +
                                                                                                      Environment.NewLine).
                Append("----------------------------------------------------").Append(Environment.NewLine);

            // The id, probe, filter and operator block goes to HeaderContent, and the table goes
            // to Description below.
            Printout.HeaderContent.Add(new PrintDataContent
            {
                Text = sb.ToString()
            });

            // Three fixed columns, plus two that depend on the parameter. The heading line reads
            // columns 3 and 4, so it relies on the electrode being conductivity or pH.
            var table = new DataTable();
            table.Columns.Add(Resources.Number);
            table.Columns.Add(Resources.Date);
            table.Columns.Add(Resources.Time);

            if (electrodeDescription.ParameterId == ParameterId.Conductivity)
            {
                table.Columns.Add(Resources.CellConstant);
                // A column with a blank name keeps the conductivity table at five columns like the
                // pH one. The cell constant has no second value, so this cell stays empty.
                table.Columns.Add(" ");
            }
            else if (electrodeDescription.ParameterId == ParameterId.pH)
            {
                table.Columns.Add(Resources.Offset);
                table.Columns.Add(Resources.Slope);
            }

            StringHelper.Clear(sb);
            // Column widths 4, 11, 14, 16 and 22 are used both for the headings here and for every
            // row below, which keeps them aligned.
            sb.Append(table.Columns[0].ColumnName.PadRight(4)).Append(table.Columns[1].ColumnName.PadRight(11)).Append(
                table.Columns[2].ColumnName.PadRight(14)).Append(table.Columns[3].ColumnName.PadRight(16)).Append(
                    table.Columns[4].ColumnName.PadRight(22)).Append(Environment.NewLine);

            // Numbering counts down, so the first calibration in the list gets the highest number.
            // For three calibrations the rows read 3, 2 and 1.
            int i = calibrations.Count;
            foreach (ElectrodeCalibrationHistory calibration in calibrations)
            {
                // A new array for each row. Cells that no branch fills stay unset and print as
                // blank text.
                var values = new object[5];

                // line printed: # of calibration
                values[0] = i.ToString(CultureInfo.InvariantCulture);
                // The date in the current culture's short format. The next cell holds the time of
                // day of the same timestamp.
                values[1] = calibration.CalibrationDate.ToShortDateString();
                values[2] = calibration.CalibrationDate.TimeOfDay;
                if (electrodeDescription.ParameterId == ParameterId.Conductivity)
                {
                    // The as-cast yields null when the entry is not conductivity history, and then
                    // the cell is left blank.
                    var conductivityCalibrationHistory = calibration as ConductivityHistory;
                    if (conductivityCalibrationHistory != null)
                        values[3] = conductivityCalibrationHistory.CellConstant;
                }
                if (electrodeDescription.ParameterId == ParameterId.pH)
                {
                    // For pH, the offset fills one column and the slope fills the next, followed
                    // by its pHSensibility text in parentheses, formatted with the current
                    // culture.
                    var phCalibrationHistory = calibration as pHHistory;
                    if (phCalibrationHistory != null)
                    {
                        values[3] = phCalibrationHistory.Offset;
                        values[4] = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", phCalibrationHistory.Slope,
                                                  new pHSensibility(phCalibrationHistory.Slope));
                    }
                }

                // Rows.Add copies the values into a new row.
                table.Rows.Add(values);
                // Counts down to match the numbering rule set above.
                i--;
            }

            // Each row is padded with the same widths as the headings. The whole table is
            // collected in sb and added once at the end.
            for (int j = 0; j < table.Rows.Count; j++)
            {
                sb.Append(table.Rows[j][0].ToString().PadRight(4));
                sb.Append(table.Rows[j][1].ToString().PadRight(11));
                sb.Append(table.Rows[j][2].ToString().PadRight(14));
                sb.Append(table.Rows[j][3].ToString().PadRight(16));
                sb.Append(table.Rows[j][4].ToString().PadRight(22));
                sb.Append(Environment.NewLine);
                // A following row with a non-empty number gets a blank line before it. Every
                // calibration row here has a number, so all rows are separated by blank lines
                // except after the last.
                if (j + 1 < table.Rows.Count && !string.IsNullOrEmpty(table.Rows[j + 1][0].ToString()))
                {
                    sb.Append(Environment.NewLine);
                }
            }
            // Two trailing blank lines separate this table from whatever is printed next.
            sb.Append(Environment.NewLine).Append(Environment.NewLine);

            // Small font lets the five padded columns, 67 characters wide, fit on the line.
            Printout.Description.Add(new PrintDataContent
            {
                Text = sb.ToString(),
                IsSmallFontEnabled = true
            });
        }

        public void AddTableResults(IEnumerable<ToutatisResult> results, ResultType resultType, string applicationName,
                                    string filterDate, string operatorName)
        {
            // Both the results and the application name are required. Otherwise nothing is added.
            if (results == null || applicationName == null)
            {
                return;
            }

            // Result Header
            Printout.HeaderName.Add(new PrintDataContent
            {
                Text = Resources.DataLogReport + Environment.NewLine,
                IsBold = true,
                IsDoubleHeight = true
            });
            var sb = new StringBuilder();
            // The header shows "id - device", the description of the result type, and then the
            // application, filter and operator as key/value lines with keys padded to 14
            // characters.
            sb.Append(InstrumentId + " - " + DeviceName).Append(Environment.NewLine).
                AppendLine(EnumHelper.GetDescription(resultType)).
                AppendLineKeyValue(Resources.ApplicationType.PadRight(14), applicationName).
                AppendLineKeyValue(Resources.FilterDate.PadRight(14), filterDate).
                AppendLineKeyValue((string.Format("{0} {1}", Resources.Operator, Resources.OperatorId)).PadRight(14),
                                   operatorName).Append("----------------------------------------------------").Append(
                    Environment.NewLine);

            Printout.HeaderContent.Add(new PrintDataContent
            {
                Text = sb.ToString()
            });

            // Result Table header
            StringHelper.Clear(sb);
            var table = new DataTable();
            table.Columns.Add(Resources.Number);
            table.Columns.Add(Resources.Date);
            // The third column is headed "standard" for QC and titrant-calibration results and
            // "sample" for every other type.
            table.Columns.Add(resultType == ResultType.QC || resultType == ResultType.TitrantCalibration
                                  ? Resources.StandardName
                                  : Resources.SampleName);
            
            table.Columns.Add(Resources.ResultName);
            table.Columns.Add(Resources.ResultValue);
            // Widths 4, 11, 21, 19 and 12 apply to both the headings and each row below.
            sb.Append(table.Columns[0].ColumnName.PadRight(4)).Append(table.Columns[1].ColumnName.PadRight(11)).Append(
                table.Columns[2].ColumnName.PadRight(21)).Append(table.Columns[3].ColumnName.PadRight(19)).Append(
                    table.Columns[4].ColumnName.PadRight(12)).Append(Environment.NewLine);

            // The column headings form their own small-font Description entry, ahead of the rows.
            Printout.Description.Add(new PrintDataContent
            {
                Text = sb.ToString(),
                IsSmallFontEnabled = true
            });

            StringHelper.Clear(sb);

            // Results
            IList<ToutatisResult> resultList = results as IList<ToutatisResult> ?? results.ToList();
            // Numbering counts down, so the first result gets the total count and the last gets 1.
            int i = resultList.Count;
            foreach (ToutatisResult toResult in resultList)
            {
                // One array per result, reused for all of its rows. Rows.Add copies the current
                // values, so later writes to the array only shape the next row.
                var values = new object[5];

                // line printed --> Number, date , Sample Solution Name, Operation Name, Operation Result

                values[0] = i.ToString(CultureInfo.InvariantCulture);
                values[1] = toResult.Date.ToShortDateString();
                // The solution name stays in the array until it is blanked. So it prints only on
                // the first row of a result.
                values[2] = toResult.AnalysisResults.Final.Solution.Name;


                // Counts the operation rows and temperature rows of the current result. When it
                // equals 1, the pending row carries the time; it also decides whether a closing
                // time row is needed.
                int resultIterator = 0;
                // All operation results of every operation in the final analysis, flattened into
                // one sequence of rows.
                foreach (var res in toResult.AnalysisResults.Final.SelectMany(operationResults => operationResults))
                {
                    resultIterator++;
                    values[3] = res.Name;
                    bool bResultNotNAN = !double.IsNaN(res.Result.Value);
                    // A NaN value prints as " - " instead of a number.
                    values[4] = bResultNotNAN ? res.Result.ToString() : " - ";
                    // The first pass adds the numbered row with date and solution. Later passes
                    // reuse the blanked number, time and solution cells that were prepared at the
                    // end of the previous pass.
                    table.Rows.Add(values);

                    // line printed --> Number,  , Temperature, Operation Name, Operation Result
                    //  add temperature
                    if (!double.IsNaN(res.Temperature.Value) && res is MeasurementResult)
                    {
                        // One temperature row is added for pH or voltage measurements that have a
                        // real temperature and no standard or relative deviation.
                        if ((res.Result is pH) || (res.Result is Voltage))
                        {
                            if ((res.StandardDeviation == null) && (res.RelativeStandardDeviation == null))
                            {
                                values[0] = string.Empty;
                                // The time appears on this row only if it is the first extra row
                                // for the result. For example, after a single pH row the counter
                                // is 1, so the temperature row shows the time under the date.
                                values[1] = resultIterator == 1
                                                ? toResult.Date.ToString(Resources.TimeFormatShort,
                                                                         CultureInfo.InvariantCulture)
                                                : string.Empty;
                                values[2] = string.Empty;
                                resultIterator++;
                                values[3] = string.Format("{0} ({1})", Resources.Temperature, res.Name);
                                values[4] = res.Temperature.ToString(_temperatureUnit);
                                table.Rows.Add(values);
                            }

                        }
                    }

                    // line printed --> Number,  , Temperature, Operation Name, Operation Result
                    //  add temperature and conductivity compensation type
                    if (!double.IsNaN(res.Temperature.Value) && res is MeasurementResult &&
                        res.Result is ElriLix.Geneva.Common.Data.Conductivity)
                    {
                        if ((res.StandardDeviation == null) && (res.RelativeStandardDeviation == null))
                        {
                            values[0] = string.Empty;
                            values[1] = resultIterator == 1
                                            ? toResult.Date.ToString(Resources.TimeFormatShort,
                                                                     CultureInfo.InvariantCulture)
                                            : string.Empty;
                            values[2] = string.Empty;
                            resultIterator++;
                            values[3] = string.Format("{0} ({1})", Resources.Temperature, res.Name);

                            // Linear compensation shows the reference temperature, the two
                            // natural-water modes show their fixed temperature labels, and None
                            // shows the measured temperature.
                            switch ((res.Result as ElriLix.Geneva.Common.Data.Conductivity).CompensationType)
                            {
                                case ConductivityTemperatureCompensationType.Linear:
                                    values[4] = (res.Result as ElriLix.Geneva.Common.Data.Conductivity).ReferenceTemperature.ToString(TemperatureUnit);
                                    break;
                                case ConductivityTemperatureCompensationType.NaturalWater25C:
                                    values[4] = Resources.Temp25C;
                                    break;
                                case ConductivityTemperatureCompensationType.NaturalWaterGermanDrinkingWaterRegulation20C:
                                    values[4] = Resources.Temp20C;
                                    break;
                                case ConductivityTemperatureCompensationType.None:
                                    values[4] = res.Temperature.ToString(_temperatureUnit);
                                    break;
                            }
                            table.Rows.Add(values);
                            // The second row blanks the first three columns, so the measured
                            // temperature sits under the compensation row. The counter was raised
                            // only once for the pair.
                            values[0] = string.Empty;
                            values[1] = string.Empty;
                            values[2] = string.Empty;
                            values[3] = Resources.MeasuredTemperature;
                            values[4] = res.Temperature.ToString(_temperatureUnit);
                            table.Rows.Add(values);

                        }

                    }

                    // Prepares the continuation row: no number, no solution, and the time only if
                    // exactly one row has been counted so far. The next operation overwrites name
                    // and value and adds it, so the second operation row carries the time.
                    values[0] = string.Empty;
                    values[1] = resultIterator == 1
                                    ? toResult.Date.ToString(Resources.TimeFormatShort, CultureInfo.InvariantCulture)
                                    : string.Empty;
                    values[2] = string.Empty;
                    values[3] = string.Empty;
                    values[4] = string.Empty;

                }
                // When exactly one row was counted, the prepared time-only row has not been used
                // yet, so it is added here. This way each result shows its time once. A result
                // with no operation results adds no rows, but still uses up a number.
                if (resultIterator == 1)
                {
                    table.Rows.Add(values);
                }
                i--;
            }
            // Each table row becomes its own small-font Description entry. When the table is
            // empty, only the headings entry remains.
            for (int j = 0; j < table.Rows.Count; j++)
            {
                StringHelper.Clear(sb);
                sb.Append(table.Rows[j][0].ToString().PadRight(4));
                sb.Append(table.Rows[j][1].ToString().PadRight(11));
                sb.Append(table.Rows[j][2].ToString().PadRight(21));
                sb.Append(table.Rows[j][3].ToString().PadRight(19));
                sb.Append(table.Rows[j][4].ToString().PadRight(12));
                sb.Append(Environment.NewLine);
                // The last row is added without a trailing blank line, and the method ends.
                if (j + 1 >= table.Rows.Count)
                {
                    Printout.Description.Add(new PrintDataContent
                    {
                        Text = sb.ToString(),
                        IsSmallFontEnabled = true
                    });
                    return;
                }

                // A blank line is added when the next row starts a new numbered result, which
                // separates the results while keeping a result's continuation rows together.
                if (!string.IsNullOrEmpty(table.Rows[j + 1][0].ToString()))
                {
                    sb.Append(Environment.NewLine);
                }
                Printout.Description.Add(new PrintDataContent
                {
                    Text = sb.ToString(),
                    IsSmallFontEnabled = true
                });
            }
        }

        public void AddTableResultsForSyringe(IEnumerable<List<string>> results, ResultType resultType,
                                              string filterDate,
                                              string operatorName, IBurette burette)
        {
            // Only the result list is checked. A null list adds nothing.
            if (results == null)
            {
                return;
            }

            // Result Header
            Printout.HeaderName.Add(new PrintDataContent
            {
                Text = Resources.DataLogReport + Environment.NewLine,
                IsBold = true,
                IsDoubleHeight = true
            });
            var sb = new StringBuilder();
            // The header shows "id - device", the syringe-verification label, and then the filter
            // and operator lines with keys padded to 14 characters.
            sb.Append(InstrumentId + " - " + DeviceName).Append(Environment.NewLine).
                AppendLine(Resources.SyringeVerification).
                AppendLineKeyValue(Resources.FilterDate.PadRight(14), filterDate).
                AppendLineKeyValue((string.Format("{0} {1}", Resources.Operator, Resources.OperatorId)).PadRight(14),
                                   operatorName).Append("----------------------------------------------------").Append(
                    Environment.NewLine);

            Printout.HeaderContent.Add(new PrintDataContent
            {
                Text = sb.ToString()
            });

            // Result Table header
            StringHelper.Clear(sb);
            var table = new DataTable();
            table.Columns.Add(Resources.DateTime);
            table.Columns.Add(Resources.SyringeType);
            table.Columns.Add(Resources.NoOfTestedVolumes);
            table.Columns.Add(Resources.Status);
            // Heading widths are 22, 15, 15 and 8. The rows below use 25, 16, 11 and 8.
            sb.Append(table.Columns[0].ColumnName.PadRight(22)).Append(table.Columns[1].ColumnName.PadRight(15)).Append(
                table.Columns[2].ColumnName.PadRight(15)).Append(table.Columns[3].ColumnName.PadRight(8)).Append(
                    Environment.NewLine);

            // In this section the column headings go to HeaderContent, not to Description.
            Printout.HeaderContent.Add(new PrintDataContent
            {
                Text = sb.ToString(),
                IsSmallFontEnabled = true
            });

            StringHelper.Clear(sb);

            // Results
            foreach (List<string> res in results)
            {
                var values = new object[4];
                values[0] = res[1];
                values[1] = res[2];
                values[2] = res[3];
                values[3] = res[4];
                table.Rows.Add(values);
            }

            // Every row is preceded by a line break and collected in sb. The whole table is added
            // as a single small-font Description entry when the last row is reached.
            for (int j = 0; j < table.Rows.Count; j++)
            {
                sb.Append(Environment.NewLine);
                sb.Append(table.Rows[j][0].ToString().PadRight(25));
                sb.Append(table.Rows[j][1].ToString().PadRight(16));
                sb.Append(table.Rows[j][2].ToString().PadRight(11));
                sb.Append(table.Rows[j][3].ToString().PadRight(8));
                if (j + 1 >= table.Rows.Count)
                {
                    Printout.Description.Add(new PrintDataContent
                    {
                        Text = sb.ToString(),
                        IsSmallFontEnabled = true
                    });
                    sb.Append(Environment.NewLine);
                    StringHelper.Clear(sb);
                }

            }
        }

        public void AddDetailedResult(ToutatisResult result, IResultsRepository repository,
                                      TemperatureUnit temperatureUnit)
        {
            // Only result is checked. repository is dereferenced for the filter, the titrant text
            // and the blank lookup, so it must not be null.
            if (result == null)
            {
                return;
            }

            // Result Header
            Printout.HeaderName.Add(new PrintDataContent
            {
                Text = Resources.DetailedResult + Environment.NewLine,
                IsBold = true,
                IsDoubleHeight = true
            });
            
            // Result Content & Command Header
            var sb = new StringBuilder();
            // The result-type line comes from the repository filter, not from result.Type, which
            // only selects the labels and titrant logic below.
            sb.Append(InstrumentId).Append(" - ").AppendLine(DeviceName).AppendLine(EnumHelper.GetDescription(repository.Filter.ResultType)).
                AppendLineKeyValue(Resources.ApplicationType, result.ApplicationName).
                Append("----------------------------------------------------");

            Printout.HeaderContent.Add(new PrintDataContent
            {
                Text = sb.ToString()
            });

            StringHelper.Clear(sb);
            // QC and titrant-calibration results label their solution "standard", and all other
            // results label it "sample".
            string solutionLabel = result.Type == ResultType.QC || result.Type == ResultType.TitrantCalibration
                                 ? Resources.Standard
                                 : Resources.DetailSample;

            // Inform if there is more than 1 replicate
            bool withReplicates = result.AnalysisResults.Replicates.Count() > 1; ;
            Solution solution = result.AnalysisResults.Final.Solution;
            // Sample printing header
            sb.Append(Environment.NewLine).AppendLineKeyValues(Resources.DateTime.PadRight(15),
                                                               result.Date.ToLongDateString(),
                                                               result.Date.ToLongTimeString()).AppendLineKeyValue(
                    (string.Format("{0} {1}", Resources.Operator, Resources.OperatorId)).PadRight(15),
                    result.User.Name).AppendLineKeyValue(solutionLabel.PadRight(15), (solution.Amount.IsWeight)
                                                                                   ? solution.Name
                                                                                   : solution.ToString());
            Printout.HeaderContent.Add(new PrintDataContent
            {
                Text = sb.ToString()
            });

            StringHelper.Clear(sb);
            // The titrant key is written first, and its value is added by whichever branch below
            // applies.
            sb.Append(Resources.Titrant.PadRight(15)).Append(": ");
            if (result.Type == ResultType.QC)
            {
                // For QC, the titrant comes from the first final operation whose titrant has a
                // solution name. If none has one, the line keeps only its label.
                SampleOperationResults titrant =
                    result.AnalysisResults.Final.FirstOrDefault(
                        operationResults =>
                        operationResults.Titrant != null && operationResults.Titrant.SolutionName != null);
                if (titrant != null)
                {
                    sb.AppendLine(DataHelper.GetTitrantInformation(titrant.Titrant).PadRight(15));
                }
            }
            else
            {
                // All other result types fill in the titrant text through
                // Report.AddTitrantContent, using the repository.
                Report.AddTitrantContent(sb, result, repository, true, true);
            }

            Printout.HeaderContent.Add(new PrintDataContent
            {
                Text = sb + Environment.NewLine
            });

            StringHelper.Clear(sb);
            // An id of 0 means no blank is linked. Otherwise the blank is looked up, and if it is
            // no longer in the repository a "removed" message prints instead.
            if (result.BlankDatabaseId != 0)
            {
                ToutatisResult blank = repository.GetItemById(result.BlankDatabaseId);
                sb.Append(Resources.Blank).Append(": ").
                    Append(blank != null ? blank.AnalysisResults.Final.ToBlankDisplay() : Resources.DetailBlankRemovedFromDatabase).Append
                    (Environment.NewLine);
            }
            // This entry is added even when no blank is linked, in which case its text is empty.
            Printout.Description.Add(new PrintDataContent
            {
                Text = sb.ToString()
            });

            StringHelper.Clear(sb);
            int replicateNumber = 0;
            // Each group of analysis results from GetAllItems gets a label line, followed by its
            // operations.
            foreach (SampleAnalysisResults results in result.AnalysisResults.GetAllItems())
            {
                StringHelper.Clear(sb);
                if (withReplicates)
                {
                    // Only the group that is the Final instance is labelled "final". The others
                    // are numbered from 1 in the order they are enumerated.
                    if (results == result.AnalysisResults.Final)
                    {
                        sb.AppendLine(Resources.DetailFinal);
                    }
                    else
                    {
                        replicateNumber++;
                        sb.AppendLine(Resources.DetailReplicate + replicateNumber);
                    }
                }
                else
                {
                    sb.AppendLine(Resources.Result);
                }

                Printout.Description.Add(new PrintDataContent
                {
                    Text = sb.ToString()
                });

                StringHelper.Clear(sb);
                foreach (SampleOperationResults analysisResult in results)
                {
                    // The rejected flag belongs to the whole group, so every operation in it gets
                    // the rejected line.
                    bool isRejected = results.Rejected;
                    foreach (OperationResult operationResult in analysisResult)
                    {
                        // The name and value line is indented four spaces.
                        sb.AppendLine(string.Format("{0}{1}: {2}",
                                                    "    ",
                                                    operationResult.Name,
                                                    operationResult.Result));


                        // Each operation's name and value line goes out as a bold entry. The
                        // details below stay in sb until the next name line is appended, so that
                        // detail text goes out together with the next operation's bold entry. Only
                        // the last operation's details reach the plain entry after the loop.
                        Printout.Description.Add(new PrintDataContent
                                                     {
                                                         Text = sb.ToString(),
                                                         IsBold = true,
                                                         IsDoubleHeight = false
                                                     });
                        StringHelper.Clear(sb);
                        // With both deviations present, the absolute deviation uses the result's
                        // own resolution and unit, and the relative one uses two decimals and "%".
                        // The solution and equivalence-point lines are then skipped.
                        if (operationResult.StandardDeviation != null && operationResult.RelativeStandardDeviation != null)
                        {
                            string deviation = ResolutionHelper.ToString(operationResult.StandardDeviation.Value,
                                                                         operationResult.Result.Resolution,
                                                                         operationResult.Result.UnitDescription);
                            string relativeDeviation =
                                ResolutionHelper.ToString(operationResult.RelativeStandardDeviation.Value,
                                                          Resolution.TwoDecimals, "%");
                            // Write StandardDeviation and RelativeStandardDeviation
                            sb.Append("    ").
                                AppendLine(string.Format("{0}{1}", Resources.DetailStandardDeviation, deviation));
                            sb.Append("    ").
                                AppendLine(string.Format("{0}{1}", Resources.DetailRelativeStandardDeviation, relativeDeviation));
                        }
                        else
                        {
                            // Sample final solution is a weight
                            if (solution.Amount.IsWeight)
                            {
                                // Argument order gives four spaces, the label, ": ", a space and
                                // then the solution, for example "    Sample:  " followed by the
                                // solution text.
                                sb.AppendLine(string.Format("{2}{0}{3} {1}",
                                                            solutionLabel,
                                                            results.Solution,
                                                            "    ",
                                                            ": "));
                            }

                            // If an equivalence point occurs print its name@volume since it reflects the result
                            if (_instrumentType == InstrumentType.AT)
                            {
                                var equivalencePointResult = operationResult as EquivalencePointResult;
                                if (equivalencePointResult != null)
                                {
                                    EquivalencePoint equivalencePoint = equivalencePointResult.EquivalencePoint;
                                    if (equivalencePoint != null)
                                    {
                                        if (equivalencePoint.Status != EquivalencePoint.States.NotDetected)
                                        {
                                            // A detected point prints ordinate, volume, time and
                                            // temperature, separated by " - ". The temperature
                                            // here uses the temperatureUnit parameter, not the
                                            // builder's unit.
                                            sb.Append("    ").Append(Resources.DetailEP).Append(": ").Append(
                                                equivalencePoint.Ordinate).Append(" - ").Append(
                                                    equivalencePoint.Volume).Append(" - ").Append(equivalencePoint.Time).Append(" - ").AppendLine(operationResult.Temperature.ToString(temperatureUnit));
                                            // A status line is added under the point unless it was
                                            // accepted.
                                            if (equivalencePoint.Status != EquivalencePoint.States.Accepted)
                                            {
                                                sb.Append("    ").Append("    ").Append(Resources.DetailStatus).AppendLine(
                                                    EnumHelper.GetDescription(equivalencePoint.Status));
                                            }
                                        }
                                        else
                                        {
                                            // A point that was not detected prints just its status
                                            // description.
                                            sb.Append($"{"    "}{Resources.DetailEP}: {EnumHelper.GetDescription(equivalencePoint.Status)}").Append(
                                                Environment.NewLine);
                                        }
                                    }
                                }
                            }
                        }
                        // add temperature
                        if (!double.IsNaN(operationResult.Temperature.Value) &&
                            (operationResult is MeasurementResult) &&
                            ((operationResult.Result is pH) || (operationResult.Result is Voltage)) &&
                            (operationResult.StandardDeviation == null) &&
                            (operationResult.RelativeStandardDeviation == null))
                        {
                            sb.Append("    ").Append(Resources.DetailTemperature).Append(
                                operationResult.Temperature.ToString(_temperatureUnit)).Append(Environment.NewLine);
                        }
                        else if (!double.IsNaN(operationResult.Temperature.Value) &&
                                 (operationResult is MeasurementResult) &&
                                 (operationResult.Result is Voltage) &&
                                 (operationResult.StandardDeviation == null) &&
                                 (operationResult.RelativeStandardDeviation == null))
                        {
                            sb.Append("    ").Append(Resources.MeasuredTemperature1).Append(
                                operationResult.Temperature.ToString(_temperatureUnit)).Append(Environment.NewLine);
                        }


                        // Conductivity lines are added for any conductivity measurement, whether
                        // or not it has deviations.
                        if (operationResult is MeasurementResult && operationResult.Result is ElriLix.Geneva.Common.Data.Conductivity)
                        {
                            switch ((operationResult.Result as ElriLix.Geneva.Common.Data.Conductivity).CompensationType)
                            {
                                // Linear compensation also shows the compensation type itself, the
                                // reference temperature and the coefficient with its unit. The
                                // other modes show the measured temperature and a fixed label.
                                case ConductivityTemperatureCompensationType.Linear:
                                    sb.Append("    ").Append(Resources.MeasuredTemp).
                                        Append(operationResult.Temperature.ToString(_temperatureUnit)).Append(
                                            Environment.NewLine);
                                    sb.Append("    ").Append(Resources.CompensationType).
                                        Append((operationResult.Result as ElriLix.Geneva.Common.Data.Conductivity).CompensationType).Append(
                                            Environment.NewLine);
                                    sb.Append("    ").Append(Resources.ReferenceTemperature).
                                        Append(
                                            (operationResult.Result as ElriLix.Geneva.Common.Data.Conductivity).ReferenceTemperature.ToString(
                                                _temperatureUnit)).Append(Environment.NewLine);
                                    sb.Append("    ").Append(Resources.TemperatureCoefficient).
                                        Append((operationResult.Result as ElriLix.Geneva.Common.Data.Conductivity).TemperatureCoefficient).
                                        Append(Resources.TemperatureCoefficientUnit).Append(Environment.NewLine);
                                    break;
                                case ConductivityTemperatureCompensationType.NaturalWater25C:
                                    sb.Append("    ").Append(Resources.MeasuredTemp).
                                        Append(operationResult.Temperature.ToString(_temperatureUnit)).Append(
                                            Environment.NewLine);
                                    sb.Append("    ").Append(Resources.CompensationType).Append(
                                        Resources.NaturalWater25C).Append(Environment.NewLine);
                                    break;
                                case ConductivityTemperatureCompensationType.NaturalWaterGermanDrinkingWaterRegulation20C:
                                    sb.Append("    ").Append(Resources.MeasuredTemp).
                                        Append(operationResult.Temperature.ToString(_temperatureUnit)).Append(
                                            Environment.NewLine);
                                    sb.Append("    ").Append(Resources.CompensationType).Append(
                                        Resources.NaturalWaterGermanDrinkingWaterRegulation20C).Append(Environment.NewLine);
                                    break;
                                case ConductivityTemperatureCompensationType.None:
                                    sb.Append("    ").Append(Resources.MeasuredTemp).
                                        Append(operationResult.Temperature.ToString(_temperatureUnit)).Append(
                                            Environment.NewLine);
                                    sb.Append("    ").Append(Resources.CompensationType).Append(Resources.None).Append(Environment.NewLine);
                                    break;
                            }
                        }


                        // add alarms if we have any
                        if (operationResult.Alarms != ResultAlarms.None)
                        {
                            sb.Append("    ").Append(Resources.DetailAlarms).Append(operationResult.Alarms.GetLocalizedValues()).Append(Environment.NewLine);
                        }

                        if (isRejected)
                        {
                            sb.Append("    ").Append(Resources.Rejected).Append(Environment.NewLine);
                        }

                        // Attach an empty line after each operation result
                        sb.Append(Environment.NewLine);


                    }
                    // Plain-weight entry for the text left in sb after the group's last operation.
                    Printout.Description.Add(new PrintDataContent
                    {
                        Text = sb.ToString()
                    });

                    StringHelper.Clear(sb);
                }
            }
        }

        public void AddDetailedResultForSyringe(SyringeTestResults result, TemperatureUnit temperatureUnit, IBurette burette,
                                                ISyringeTestConfigurationProvider syringeTestConfigurationProvider,
                                                SystemSettings settings)
        {
            // Only result is checked. burette and the configuration provider are used without
            // checks.
            if (result == null)
            {
                return;
            }

            // Syringe header
            Printout.HeaderName.Add(new PrintDataContent
            {
                Text = Resources.DetailedResult + Environment.NewLine,
                IsBold = true,
                IsDoubleHeight = true
            });

            // Some info from result
            var sb = new StringBuilder();
            sb.Append(InstrumentId).Append(" - ").AppendLine(DeviceName).AppendLine(Resources.SyringeVerification).Append(
                "----------------------------------------------------");
            // Instrument, device and label header, closed by a separator.
            Printout.HeaderContent.Add(new PrintDataContent { Text = sb.ToString() });


            // Result of the test all volume tested
            string testStatus = result._syringeTestVolumeResults.Any(item => item.TestStatus == TestStatus.Failed)
                                    ? Resources.SyringeResultFail
                                    : Resources.SyringeResultPass;
            // The latest test time among all volumes, printed with the invariant culture.
            DateTime lastVolumeTestedDateTime = result._syringeTestVolumeResults.Max(item => item.DateTime);
            StringHelper.Clear(sb);
            sb.Append(Environment.NewLine)
                .AppendLineKeyValue(Resources.DateTime, lastVolumeTestedDateTime.ToString(CultureInfo.InvariantCulture))
                .AppendLineKeyValue(Resources.Syringe, result._syringeTestVolumeResults.FirstOrDefault().SyringeType)
                .AppendLineKeyValue(Resources.Operator, result._syringeTestVolumeResults.FirstOrDefault().Operator)
                .AppendLineKeyValue(Resources.SyringeVolume, result._syringeTestVolumeResults.FirstOrDefault().SyringeVolume)
                .AppendLineKeyValue(Resources.BarometricPressure,
                                    result._syringeTestVolumeResults.FirstOrDefault().BarometricPressure)
                .AppendLineKeyValue(Resources.RoomTemperature,
                                    result._syringeTestVolumeResults.FirstOrDefault().RoomTemperature)
                .AppendLineKeyValue(Resources.RoomHumidity,
                                    result._syringeTestVolumeResults.FirstOrDefault().RoomHumidity)
                .AppendLineKeyValue(Resources.TestedVolumes, result._syringeTestVolumeResults.Count);

            Printout.HeaderContent.Add(new PrintDataContent { Text = sb.ToString(), IsSmallFontEnabled = true });
            StringHelper.Clear(sb);
            sb.AppendLineKeyValue(Resources.TestStatus, testStatus);

            // The overall status is printed bold on its own.
            Printout.HeaderContent.Add(new PrintDataContent { Text = sb.ToString(), IsSmallFontEnabled = true, IsBold = true });
            StringHelper.Clear(sb);

            sb.Append(Environment.NewLine);
            // write the different volumes tested
            foreach (var volume in result._syringeTestVolumeResults)
            {
                // The syringe size is that of the currently selected syringe, not one stored with
                // the result. It is the same for every volume.
                double valueSyringe = burette.GetSyringeSize(syringeTestConfigurationProvider.CurrentSettings.SyringeSelected);
                switch (syringeTestConfigurationProvider.CurrentSettings.VolumeUnit)
                {
                    // Percent divides the dispensed volume by the syringe size. For example, 5 mL
                    // on a 10 mL syringe prints 50 with the unit description. A unit other than
                    // Percent or mL adds no volume line.
                    case SyringeVolumeUnit.Percent:
                        sb.Append(Environment.NewLine).AppendKeyValue(Resources.DetailFinal,
                                                                      string.Format("{0} {1}",
                                                                                    (volume.CurrentVolume / valueSyringe * 100),
                                                                                    EnumHelper.GetDescription(syringeTestConfigurationProvider.CurrentSettings.VolumeUnit))).
                            AppendLineKeyValue(Resources.StautsWithSpace,
                                               volume.TestStatus);
                        break;
                    case SyringeVolumeUnit.mL:
                        sb.Append(Environment.NewLine).AppendKeyValue(Resources.DetailFinal,
                                                                      string.Format("{0} {1}", volume.CurrentVolume,
                                                                                    EnumHelper.GetDescription(
                                                                                        syringeTestConfigurationProvider
                                                                                            .CurrentSettings.VolumeUnit))).
                                                                                            AppendLineKeyValue(
                                                                                                Resources.StautsWithSpace,
                                                                                                volume.TestStatus);
                        break;
                }

                // Each volume's headline and status go out as a bold entry.
                Printout.HeaderContent.Add(new PrintDataContent { Text = sb.ToString(), IsSmallFontEnabled = true, IsBold = true });
                StringHelper.Clear(sb);

                // Values are rounded before printing with the invariant culture: the average to 4
                // decimals, the absolute errors to 1 and the percentages to 2. For example, an
                // average of 1.234567 prints as 1.2346.
                sb.AppendLineKeyValue(Resources.AverageVolume, Math.Round(volume.AverageVolume, 4).ToString(CultureInfo.InvariantCulture)).AppendLineKeyValue(
                    Resources.SystematicErrorInAbs, Math.Round(volume.AverageSystematicErrorLimitInuL, 1).ToString(CultureInfo.InvariantCulture)).AppendLineKeyValue(
                        Resources.SystematicErrorInPer,
                        Math.Round(volume.AverageSystematicErrorLimitInPer, 2).ToString(CultureInfo.InvariantCulture)).AppendLineKeyValue(Resources.RandomErrorInAbs,
                                                                                                   Math.Round(
                                                                                                       volume.RandomErrorInuL,
                                                                                                       1).ToString(CultureInfo.InvariantCulture)).AppendLineKeyValue(
                                                                                                           Resources.
                                                                                                               RandomErrorInPer,
                                                                                                           Math.Round(
                                                                                                               volume.
                                                                                                                   RandomErrorInPer,
                                                                                                               2).ToString(CultureInfo.InvariantCulture));
                if (volume.SyringeTestOneReplicateResults.Count > 0)
                {
                    // Replicates are numbered from 1 within each volume.
                    int replicate = 1;
                    sb.Append(Environment.NewLine);
                    foreach (SyringeTestOneReplicateResult oneReplicate in volume.SyringeTestOneReplicateResults)
                    {
                        sb.Append(Environment.NewLine).AppendLineKeyValue(Resources.Replicate, replicate).AppendLineKeyValue(
                            Resources.Volume, oneReplicate.DispensedVolume.CompleteRepresentation).AppendLineKeyValue(
                                Resources.ProbeTemperature, oneReplicate.ProbeTemperature);
                        replicate++;
                    }
                }
                // The statistics and replicate lines follow the headline as a plain-weight entry.
                // Every part of this section goes to HeaderContent.
                Printout.HeaderContent.Add(new PrintDataContent { Text = sb.ToString(), IsSmallFontEnabled = true, IsBold = false });
                StringHelper.Clear(sb);
            }
        }

        public void AddSyringeVolumetric(SyringeVolumetricTestResult syringeVolumetricTest)
        {
            // A null test adds nothing.
            if (syringeVolumetricTest == null)
            {
                return;
            }

            // Syringe header
            Printout.HeaderName.Add(new PrintDataContent
            {
                Text = Resources.SyringeVolumteric,
                IsBold = true,
                IsDoubleHeight = true
            });
            var sb = new StringBuilder();
            // The header pads with fixed runs of spaces rather than widths. DayOfWeek is appended
            // as its enum name, followed by the short date and then the time in the resource time
            // format.
            sb.Append(Environment.NewLine).Append(InstrumentId).Append(
                "    ").Append(DeviceName).Append(" ").Append(" ").Append(syringeVolumetricTest.SoftwareVersion).Append(
                    Environment.NewLine).Append(syringeVolumetricTest.DateTime.DayOfWeek).Append(",").Append(
                        syringeVolumetricTest.DateTime.ToShortDateString()).
                Append("    ").Append("    ").Append("    ").Append("    ").Append("    ").Append(" ").
                Append(syringeVolumetricTest.DateTime.ToString(Resources.TimeFormat, CultureInfo.InvariantCulture)).Append(
                    Environment.NewLine).Append(
                        Resources.BuretteQualityTest).Append(Environment.NewLine).Append(
                            "----------------------------------------------------").Append(Environment.NewLine);
            Printout.HeaderContent.Add(new PrintDataContent
            {
                Text = sb.ToString()
            });
            StringHelper.Clear(sb);

            // Key/value lines with hand-counted spaces after each ": ", so the values start near
            // the same column.
            sb.Append(Resources.TestDate).Append(": ").Append("    ").Append("    ").Append(
                syringeVolumetricTest.DateTime.ToShortDateString()).Append(Environment.NewLine
                ).Append(Resources.TestTime).Append(": ").Append("    ").Append("    ").Append(
                    syringeVolumetricTest.DateTime.ToString(Resources.TimeFormat, CultureInfo.InvariantCulture)).Append(
                        Environment.NewLine
                        ).Append(Resources.SoftwareVersion).Append(": ").Append("    ").Append(" ").
                Append(" ").Append(" ").Append(syringeVolumetricTest.SoftwareVersion).Append(Environment.NewLine).Append(
                    Resources.SerialNumber).Append(": ").Append("    ").Append(DeviceName).Append(Environment.NewLine).Append(
                        Resources.SyringeNumber).Append(": ").Append(" ").Append(" ").Append(" ").Append(
                            syringeVolumetricTest.SyringeId).Append(Environment.NewLine).Append(Resources.SyringeVolume).Append(
                                ": ").Append(" ").Append(" ").Append(" ").Append(syringeVolumetricTest.Syringe.Volume).Append(
                                    Environment.NewLine).Append(Resources.FlowRate).Append(": ").Append("    ").Append("    ").
                Append(syringeVolumetricTest.Syringe.FillingFlowRate).Append(Environment.NewLine).Append(
                    Resources.Liquid).Append(": ").Append("    ").Append("    ").Append(" ").Append(" ").Append(" ").Append(
                        syringeVolumetricTest.LiquidName.Name).Append(Environment.NewLine).Append(
                            Resources.Temperature).Append(": ").Append("    ").Append(" ").Append(" ").Append(
                                syringeVolumetricTest.Temperature.ToString(_temperatureUnit)).Append(Environment.NewLine).Append(
                                    Resources.AirPressure).Append(": ").Append("    ").Append(" ").Append(
                                        syringeVolumetricTest.AirPressure.Value).Append(
                                            Resources.AirPressureUnit).Append(Environment.NewLine).Append(
                                                Resources.CorrectionFactor).Append(": ").Append(
                                                    syringeVolumetricTest.CorrectionFactor).Append(Environment.NewLine);

            // Two-line column heading, with the unit label under the nominal and real values,
            // closed by a separator.
            sb.Append(Environment.NewLine).Append(Resources.Addition).Append("    ").Append(
                Resources.Nominalvalue).Append("    ").Append(" ").Append(Resources.RealValue).Append(
                    "    ").
                Append(" ").Append(Resources.ErrorPercentage).Append(Environment.NewLine).Append("    ").Append("    ").Append(
                    "    ").Append(
                        Resources.SyringeValueV).Append("    ").Append("    ").Append(Resources.SyringeValueV).
                Append(Environment.NewLine).Append(
                    "----------------------------------------------------").Append(
                        Environment.NewLine);

            // Materialized once before the loop.
            var details = syringeVolumetricTest.SyringeVolumeDetails.ToList();
            foreach (SyringeVolumeDetails detail in details)
            {
                // One row per addition: the addition, then the nominal, real and error values as
                // raw numbers.
                sb.Append("    ").Append(detail.Addition).Append("    ").Append("    ").
                    Append(detail.NominalVolume.Value).Append("    ").Append(" ").Append(detail.RealVolume.Value).
                    Append("    ").Append(" ").Append(detail.ErrorPercentage.Value).Append(
                        Environment.NewLine);
            }

            // The parameters, heading and rows go out as one Description entry.
            Printout.Description.Add(new PrintDataContent
            {
                Text = sb.ToString()
            });

            // The curve entry, a fixed image path, is added only when the test has a curve.
            if (syringeVolumetricTest.Curve != null)
            {
                Printout.Description.Add(new PrintDataContent
                {
                    Text = @"\iflash\curve.bmp",
                    IsCurve = true
                });
            }

            StringHelper.Clear(sb);
            if (syringeVolumetricTest.Result != null)
            {
                // Some info about the graph
                sb.Append(Environment.NewLine).Append(Resources.Result).Append(": ").Append(Environment.NewLine).Append(syringeVolumetricTest.Result).Append(Environment.NewLine);
            }
            // FinalResult always receives an entry, which is empty text when the test has no
            // result.
            Printout.FinalResult.Add(new PrintDataContent
            {
                Text = sb.ToString()
            });
        }

        /// <summary>
        /// Prints a Graph describing DataLog observations
        /// </summary>
        /// <param name="x">Horizontal Axis Data</param>
        /// <param name="y">Vertical Axis Data</param>
        /// <param name="xUnit">Horizontal Axis Unit</param>
        /// <param name="yUnit">Vertical Axis Unit</param>
        /// <param name="resultName">Reference Parameter Name analyzed </param>
        /// <param name="applicationName">Application group title</param>
        /// <param name="filterDate">Timeframe used for defining the Observation table</param>
        /// <param name="operatorName">Output responsible</param>
        /// <param name="upperBound">Upper limit exceeding which the observations are notified</param>
        /// <param name="lowerBound">Lower limit preceding which the observations are notified</param>
        /// <param name="active">Defines if Rejection information is to be printed along, according to 
        /// defined limits.</param>
        public void AddGraph(List<double> x, List<double> y, string yUnit, string xUnit, string resultName,
                             string applicationName, string filterDate, string operatorName, double upperBound,
                             double lowerBound, bool active)
        {
            // x, y and the application name are required. Otherwise nothing is added.
            if (x == null || y == null || applicationName == null)
            {
                return;
            }

            // Result Header
            Printout.HeaderName.Add(new PrintDataContent
            {
                Text = Resources.DataLogReport + Environment.NewLine,
                IsBold = true,
                IsDoubleHeight = true
            });
            var sb = new StringBuilder();
            // Labels padded to 14 characters, as in the other data-log headers, so the colons line
            // up.
            sb.Append(InstrumentId + " - " + DeviceName).Append(Environment.NewLine).
                Append(Resources.ApplicationType.PadRight(14)).Append(": ").Append(applicationName).Append(Environment.NewLine).
                Append(Resources.FilterDate.PadRight(14)).Append(": ").Append(filterDate).Append(Environment.NewLine).
                Append((string.Format("{0} {1}", Resources.Operator, Resources.OperatorId)).PadRight(14)).Append(": ").Append(operatorName +
                                                                                                      Environment.NewLine).
                Append("----------------------------------------------------").Append(Environment.NewLine);

            Printout.HeaderContent.Add(new PrintDataContent
            {
                Text = sb.ToString()
            });
            // The parameter name prints bold above the graph.
            Printout.Description.Add(new PrintDataContent
            {
                Text = resultName,
                IsBold = true
            });

            // The graph is drawn into a fixed 830 by 400 area.
            var graphRectangle = new Rectangle(0, 0, 830, 400);
            var graph = new PrinterGraphic(graphRectangle, 2, 1);
           
            // The file name passed here is the same one recorded in CurvePath below, so the
            // printout refers to the graph just requested. Note that yUnit comes before xUnit in
            // both signatures.
            graph.CreateXYCrossGraph(x, y, yUnit, xUnit,
                "DataLogCurve.bmp", upperBound, lowerBound, active, false);
            // This section adds its image to CurvePath, where the other sections add their curve
            // entries to Description.
            Printout.CurvePath.Add(new PrintDataContent
            {
                Text = "DataLogCurve.bmp",
                IsCurve = true
            });
        }


        #endregion
    }
}
