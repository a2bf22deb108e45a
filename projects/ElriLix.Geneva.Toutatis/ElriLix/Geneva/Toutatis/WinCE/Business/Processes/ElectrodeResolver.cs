/*
 * Matches the electrode requirements of applications with the connected smart probes.
 * CheckCompatibility gates a probe by measurement type against its parameter id, then by preferred
 * name or part of name. Find uses it to pick the probes for one requirement, deciding from the
 * first two compatibility results, and also writes each probe's calibration reminder.
 * CheckRequiredElectrodes and SelectElectrodesForMethod clear and refill a static list of missing
 * selections, which MissingElectrodes and NotConnectedMessage read, so a message must be built
 * after the check it reports and before the next one. The calibration helpers group calibrable
 * probes with each application's calibration parameters and flag applications whose calibrations
 * for a probe differ.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public static class ElectrodeResolver
    {
        internal static bool CheckRequiredElectrodes(ToutatisApplication application, IEnumerable<ISmartProbe> smartProbes)
        {
            // Each call starts from an empty missing list; a null application or one with no
            // requirements returns false with the list left empty.
            _missingElectrodes.Clear();

            if ((application == null) || (application.Electrodes.Count == 0))
            {
                return false;
            }

            foreach (var electrodeRequirement in application.Electrodes)
            {
                // Find also sets the Reminder of the probes it checks, so this check changes probe
                // state.
                var electrodes = Find(electrodeRequirement, smartProbes);

                if (!electrodes.Any())
                {
                    _missingElectrodes.Add(electrodeRequirement.Selection);
                }
            }

            // True only when every requirement found at least one probe.
            return _missingElectrodes.Count == 0;
        }

        internal static IEnumerable<ISmartProbe> SelectElectrodesForMethod(Method method, ToutatisApplication application, IEnumerable<ISmartProbe> smartProbes)
        {
            _missingElectrodes.Clear();

            // An empty result with an empty missing list means no electrode is needed or no
            // requirement carries this usage id. An empty result with one entry means the required
            // electrode is not connected.
            if (string.IsNullOrEmpty(method.ElectrodeUsageId))
            {
                return new List<ISmartProbe>();
            }

            var electrodeRequirement = SelectElectrodeRequirementForMethod(method, application.Electrodes);
            if (electrodeRequirement == null)
            {
                return new List<ISmartProbe>();
            }

            var electrodes = Find(electrodeRequirement, smartProbes);

            if (electrodes.Count == 0)
            {
                _missingElectrodes.Add(electrodeRequirement.Selection);
            }

            return electrodes;
        }

        internal static ElectrodeRequirement SelectElectrodeRequirementForMethod(Method method, IEnumerable<ElectrodeRequirement> electrodeRequirements)
        {
            // When several requirements share the usage id, the first one wins; none gives null.
            return electrodeRequirements.FirstOrDefault(requirement => requirement.UsageId == method.ElectrodeUsageId);
        }

        public static IEnumerable<CalibrableSmartProbeData> SelectElectrodesToCalibrate(IEnumerable<ToutatisApplication> applications, IEnumerable<ISmartProbe> smartProbes)
        {
            var calibrableSmartProbesData = new List<CalibrableSmartProbeData>();
            // Materialized once because the applications are walked again for every probe.
            var applicationList = applications as IList<ToutatisApplication> ?? applications.ToList();

            foreach (var smartProbe in smartProbes)
            {
                var calibrableSmartProbeData = new CalibrableSmartProbeData();

                foreach (var application in applicationList)
                {
                    foreach (var electrodeRequirement in application.Electrodes)
                    {
                        // For each application, the first requirement that fits the probe and has
                        // calibration parameters is taken, and the break moves to the next
                        // application, so a probe gets at most one entry per application.
                        var compatibility = CheckCompatibility(smartProbe, electrodeRequirement.Selection);

                        if (compatibility == CompatibilityResult.Incompatible)
                        {
                            continue;
                        }

                        var calibrableSmartProbe = smartProbe as ICalibrableSmartProbe;
                        // A probe that is not calibrable gets no entry, whatever the requirements.
                        if (calibrableSmartProbe == null || !calibrableSmartProbe.IsCalibrable)
                        {
                            continue;
                        }

                        var calibrationParameters = electrodeRequirement.Calibration;

                        if (calibrationParameters == null)
                        {
                            continue;
                        }

                        // New calibrable smart probe or same calibrable smart probe
                        if (calibrableSmartProbeData.CalibrableSmartProbe == null)
                        {
                            // first calibrable smart probe corresponding to the probe
                            calibrableSmartProbeData.CalibrableSmartProbe = calibrableSmartProbe;
                        }

                        calibrableSmartProbeData.Parameters.Add(application, electrodeRequirement.Calibration);

                        break;
                    }
                }

                // Only probes that at least one application wants calibrated are returned.
                if (calibrableSmartProbeData.CalibrableSmartProbe != null)
                {
                    calibrableSmartProbesData.Add(calibrableSmartProbeData);
                }
            }

            return calibrableSmartProbesData;
        }

        internal static IEnumerable<ToutatisApplication> SelectConflictingApplicationsForElectrodeCalibration(CalibrableSmartProbeData probeData)
        {
        	// Since this is an iterator, this call and the hashing below run only when the result
        	// is enumerated.
        	DebugWrite(probeData);

            var calibrationHashCodes = new List<int>(probeData.Parameters.Count);

            // Build all possible calibration hash codes
            foreach (var calibration in probeData.Parameters.Values)
            {
                // Calibrations are told apart by hash code alone: two parameter sets with equal
                // hashes count as the same calibration.
                var calibrationHashCode = calibration.GetHashCode();
                bool found = calibrationHashCodes.Any(hashCode => hashCode == calibrationHashCode);
                if (!found)
                {
                    calibrationHashCodes.Add(calibrationHashCode);
                }
            }

            // If only one calibration, no conflicts
            if (calibrationHashCodes.Count < 2)
            {
                yield break;
            }

            // Conflicting applications
            foreach (var pair in probeData.Parameters)
            {
                // With two or more distinct calibrations, every application of the probe is
                // returned, not just the differing ones: three applications with hashes A, A and B
                // yield all three.
                yield return pair.Key;
            }
        }

        /// <summary>
        /// Calls are kept only when DEBUG_PROBEDATA is defined. The body formats each calibration
        /// hash of the probe's applications and drops the text, so it never changes a result.
        /// </summary>
        [Conditional("DEBUG_PROBEDATA")]
        static void DebugWrite(CalibrableSmartProbeData probeData)
        {
        	foreach (var parameters in probeData.Parameters)
			{
                foreach (var electrodeRequirement in parameters.Key.Electrodes)
                {
                    var calibration = electrodeRequirement.Calibration;
                    if (calibration != null)
                    {
                        var hash = calibration.GetHashCode();
                        hash.ToString(CultureInfo.InvariantCulture);
                    }
                }
			}
        }

        /// <summary>
        /// Returns the shared list itself, so its content changes with the next check; copy it to
        /// keep it.
        /// </summary>
        internal static IEnumerable<ElectrodeSelectionParameters> MissingElectrodes { get { return _missingElectrodes; } }

        /// <summary>
        /// The message that electrodes needed are not connected (RequiredElectrodeIsNotConnected, RequiredElectrodesAreNotConnected),
        /// with the electrodes needed ({0}, the missing ones when none are given) and the probes connected ({1}).
        /// </summary>
        internal static string NotConnectedMessage(string message, IEnumerable<ISmartProbe> connectedProbes, params string[] electrodes)
        {
            // Explicit electrode names win. With none given, {0} lists the MeasurementType of each
            // missing selection from the last check; {1} lists the names of the connected probes,
            // both through ToCsvText.
            var needed = electrodes.Length > 0 ? electrodes : _missingElectrodes.Select(electrode => electrode.MeasurementType.ToString());
            return string.Format(CultureInfo.CurrentCulture, message, needed.ToCsvText(), connectedProbes.Select(probe => probe.Name).ToCsvText());
        }

        internal static bool CheckPtPtTitrantCalibrationMeasureRequirements(ToutatisApplication applicationFirst, ToutatisApplication applicationSecond)
        {
            // True only when every Pt-Pt measurement of the second application is
            // CalibrationEquals to every Pt-Pt measurement of the first; if either has none, the
            // result is true.
            foreach (var electrodeToCheck in applicationFirst.Electrodes.Select(electrode => electrode.Measurement).OfType<PtPtMeasurementParameters>())
            {
                var electrodes = applicationSecond.Electrodes.Select(requirement => requirement.Measurement).OfType<PtPtMeasurementParameters>();
                if (electrodes.Any(measurementParameters => !measurementParameters.CalibrationEquals(electrodeToCheck)))
                {
                    return false;
                }
            }

            return true;
        }

        public static string GetUsageId(ToutatisApplication application, ISmartProbe probe)
        {
            // First name first...
            var name = probe.Name;
            // Unlike CheckCompatibility, neither loop checks the measurement type; an exact
            // PreferredName match is looked for first.
            foreach (var requirement in application.Electrodes.Where(requirement => requirement.Selection.PreferredName == name))
            {
                return requirement.UsageId;
            }

            // Part of name then (no partial name = no restrictions, as in CheckCompatibility)...
            foreach (var requirement in application.Electrodes.Where(requirement => name.Contains(requirement.Selection.PartOfName ?? string.Empty)))
            {
                // A null or empty PartOfName is contained in every name, so the first such
                // requirement matches any probe; for a probe named ProbeA2, a PartOfName of ProbeA
                // also matches.
                return requirement.UsageId;
            }

            return string.Empty;
        }


        private static List<ISmartProbe> Find(ElectrodeRequirement electrodeRequirement, IEnumerable<ISmartProbe> smartProbes)
        {
            var result = new List<ISmartProbe>();

            var selectionParameters = electrodeRequirement.Selection;

            if (selectionParameters == null)
            {
                return result;
            }

            // Materialized once, since the probes are read again by First and Last below.
            var probes = (smartProbes as ISmartProbe[]) ?? smartProbes.ToArray();
            var count = probes.Count();

            if (count == 0)
            {
                return result;
            }

            var compatibilities = new CompatibilityResult[count];

            int i = 0;
            foreach (var probe in probes)
            {
                compatibilities[i] = CheckCompatibility(probe, selectionParameters);

                // With calibration parameters, only non-incompatible probes get its reminder;
                // without them, every probe passed in, compatible or not, gets reminder 0.
                if (electrodeRequirement.Calibration != null)
                {
                    if (compatibilities[i] != CompatibilityResult.Incompatible)
                    {
                        probe.Reminder = electrodeRequirement.Calibration.Reminder;
                    }
                }
                else
                {
                    probe.Reminder = 0;
                }

                ++i;
            }

            // A lone probe is taken if compatible. Otherwise the first two results decide: a
            // Preferred one among two compatible results is taken alone, two plain Compatible
            // results give the first and last probes, and a single compatible result gives that
            // probe. With two probes, Compatible and Preferred yield only the second.
            if (count == 1)
            {
                if (compatibilities[0] != CompatibilityResult.Incompatible)
                {
                    result.Add(probes.First());
                }
            }
            else if ((compatibilities[0] != CompatibilityResult.Incompatible) && (compatibilities[1] != CompatibilityResult.Incompatible))
            {
                if (compatibilities[0] == CompatibilityResult.Preferred)
                {
                    result.Add(probes.First());
                }
                else if (compatibilities[1] == CompatibilityResult.Preferred)
                {
                    result.Add(probes.Last());
                }
                else
                {
                    result.Add(probes.First());
                    result.Add(probes.Last());
                }
            }
            else if (compatibilities[0] != CompatibilityResult.Incompatible)
            {
                result.Add(probes.First());
            }
            else if (compatibilities[1] != CompatibilityResult.Incompatible)
            {
                result.Add(probes.Last());
            }

            return result;
        }

        private static CompatibilityResult CheckCompatibility(IElectrodeDescription connectedSmartProbe, ElectrodeSelectionParameters selectionParameters)
        {
            var measurementType = selectionParameters.MeasurementType;
            var parameterId = connectedSmartProbe.ParameterId;

            // Only mV, Current, Conductivity and pH are gated, to ORP, Pt-Pt, conductivity and pH
            // probes; any other measurement type passes on to the name checks.
            if (((measurementType == MeasureId.mV) && (parameterId != ParameterId.ORP))
                || ((measurementType == MeasureId.Current) && (parameterId != ParameterId.PtPt))
                || ((measurementType == MeasureId.Conductivity) && (parameterId != ParameterId.Conductivity))
                || ((measurementType == MeasureId.pH) && (parameterId != ParameterId.pH)))
            {
                return CompatibilityResult.Incompatible;
            }

            // An exact preferred name wins before PartOfName is looked at, so it need not contain
            // the part.
            if (connectedSmartProbe.Name == selectionParameters.PreferredName)
            {
                return CompatibilityResult.Preferred;
            }

            // No partial name = no restrictions.
            if (string.IsNullOrEmpty(selectionParameters.PartOfName))
            {
                return CompatibilityResult.Compatible;
            }

            // string.Contains is ordinal, so the part must match case exactly.
            return connectedSmartProbe.Name.Contains(selectionParameters.PartOfName) ? CompatibilityResult.Compatible : CompatibilityResult.Incompatible;
        }

        private enum CompatibilityResult
        {
            Compatible,
            Incompatible,
            Preferred
        }

        /// <summary>
        /// Shared by every caller of this static class; both checks clear it on entry.
        /// </summary>
        private static readonly List<ElectrodeSelectionParameters> _missingElectrodes = new List<ElectrodeSelectionParameters>();
    }
}
