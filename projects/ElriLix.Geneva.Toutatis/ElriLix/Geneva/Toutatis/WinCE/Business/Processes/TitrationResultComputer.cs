/*
 * Turns the equivalence points detected during a titration run into result objects for one of
 * three method kinds: sample analysis (including defining a blank), titrant calibration and volume
 * calibration. ComputeResults checks its arguments and stores the logger in a static field. It
 * then dispatches on the runtime type of the method to one private computer. That computer reads
 * titrant concentrations from the concentration manager, applies blank and volume-by-difference
 * corrections, converts units through chained multiplication factors and runs the alarm checks in
 * ResultValidation. The static TiterValue property is updated as a side effect, and sample
 * analysis results may also be published to GlobalVariable and FinalVolume.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;

using EnumHelper = ElriLix.Geneva.WinCE.Tools.EnumHelper;
using ILogger = ElriLix.Geneva.WinCE.Tools.ILogger;
using LoggerSeverity = ElriLix.Geneva.WinCE.Tools.LoggerSeverity;
using Resolution = ElriLix.Geneva.WinCE.Tools.Resolution;
using ResolutionHelper = ElriLix.Geneva.WinCE.Tools.ResolutionHelper;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Holds no instance state; the logger and TiterValue are static and shared by every call, so
    /// TiterValue reflects whichever computation ran last.
    /// </summary>
    static class TitrationResultComputer
    {
        /// <summary>
        /// Used instead of the configured molar weight whenever the method's detection is
        /// KFDetectionParameters, in direct sample analysis and in both calibrations.
        /// </summary>
        private const double WaterMolarWeight = 18.0153; // g/mol
        private const string ClassName = "TitrationResultComputer";
        /// <summary>
        /// Assigned when enumeration of ComputeResults begins and then used by the private
        /// computers for their debug lines, so they rely on ComputeResults having set it first.
        /// </summary>
        private static ILogger _logger;

        /// <summary>
        /// Set to the titrant concentration value by blank and sample analysis, to NaN before a
        /// titrant calibration (which does not assign it again), and to the titrant concentration
        /// by a volume calibration; sample analysis also passes it to EquationResultComputer.
        /// </summary>
        internal static double TiterValue { get; private set; }

        /// <summary>
        /// Because this is an iterator, none of its body runs until the caller starts enumerating,
        /// including the null checks and the logger assignment; a caller that never enumerates gets
        /// neither an exception nor results. A blank definition yields one result, sample analysis
        /// yields its titration results and then its equation results, each calibration yields one
        /// result, and any other method type yields nothing after logging an error. Every branch
        /// except the error path dereferences concentrationManager, so it must be non-null.
        /// </summary>
        public static IEnumerable<OperationResult> ComputeResults(Solution sample,
                                                                  Method method,
                                                                  IList<EquivalencePoint> equivalencePoints,
                                                                  ResultAlarms alarms,
                                                                  Duration duration,
                                                                  Celsius temperature,
                                                                  Volume finalVolume,
                                                                  ITitrantConcentrationManager concentrationManager,
                                                                  SampleAnalysisType sampleAnalysisType,
                                                                  ToutatisResult blank,
                                                                  ILogger logger)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }
            if (equivalencePoints == null)
            {
                throw new ArgumentNullException("equivalencePoints");
            }
            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }
            // Overwrites the shared logger on each enumeration; the private methods log through
            // whichever logger was assigned last.
            _logger = logger;

            // The runtime type of the method picks the branch, and the casts are tried in this
            // order, so a method that matches the first cast is always handled as a sample
            // analysis.
            var sampleAnalysisMethod = method as AnalysisTitrationMethod;
            if (sampleAnalysisMethod != null)
            {
                // Handle sample analysis
                if (sampleAnalysisType == SampleAnalysisType.DefineBlank)
                {
                    // DefineBlank produces a single volume result instead of concentration
                    // results; the blank argument is not used on this path.
                    yield return ComputeBlankResults(sample, sampleAnalysisMethod, equivalencePoints, alarms, duration, temperature, finalVolume, concentrationManager);
                }
                else
                {
                    // The inner sequence is itself lazy, so its side effects (TiterValue, global
                    // variables) happen as the caller pulls results.
                    foreach (var result in ComputeSampleAnalysisResults(sample, sampleAnalysisMethod, equivalencePoints, alarms, duration, temperature, finalVolume, concentrationManager, sampleAnalysisType, blank))
                    {
                        yield return result;
                    }
                }
            }
            else
            {
                var titrantCalMethod = method as TitrantCalibrationMethod;
                if (titrantCalMethod != null)
                {
                    // Reset before the calibration so that TiterValue reads NaN afterwards, since
                    // ComputeTitrantCalibrationResults does not assign it.
                    TiterValue = Double.NaN;
                    // Handle titrant calibration
                    bool usesBlank = sampleAnalysisType.UsesBlank();
                    // Only the UsesBlank flag of the analysis type is passed on; the blank volume
                    // is subtracted only when blank is also non-null.
                    var result = ComputeTitrantCalibrationResults(sample, titrantCalMethod, equivalencePoints, alarms, duration, temperature, concentrationManager, usesBlank, blank);
                    yield return result;
                }
                else
                {
                    // Volume calibration takes neither the sample, the final volume nor the blank;
                    // it derives a volume from the titrant concentration and the standard
                    // solution.
                    var volumeCalibrationMethod = method as VolumeCalibrationMethod;
                    if (volumeCalibrationMethod != null)
                    {
                        // Handle volume calibration
                        var result = ComputeVolumeCalibrationResults(volumeCalibrationMethod, equivalencePoints, alarms, duration, temperature, concentrationManager);
                        yield return result;
                    }
                    else
                    {
                        // Reached when the method is none of the three handled types; the sequence
                        // then ends empty without throwing.
                        _logger.Log(LoggerSeverity.Error, "RUN", "{0}.ComputeResults - No calibration method", ClassName);
                    }
                }
            }
        }

        /// <summary>
        /// Yields one TitrationResult per configured calculation result whose EQPIndex is in range,
        /// buffered and yielded together, followed by one EquationResult per configured equation.
        /// The buffering matters because EquationResultComputer receives the whole list of
        /// titration results, so any equation can refer to any of them.
        /// </summary>
        private static IEnumerable<OperationResult> ComputeSampleAnalysisResults(Solution sample,
                                                                                 AnalysisTitrationMethod method,
                                                                                 IList<EquivalencePoint> equivalencePoints,
                                                                                 ResultAlarms titrationAlarms,
                                                                                 Duration duration,
                                                                                 Celsius temperature,
                                                                                 Volume finalVolume,
                                                                                 ITitrantConcentrationManager concentrationManager,
                                                                                 SampleAnalysisType sampleAnalysisType,
                                                                                 ToutatisResult blank)
        {
            var titrationResults = new List<TitrationResult>();
            // Read once and shared by every result: its Unit selects the conversion factor in
            // direct titration and its Value scales the volume.
            var titrantConcentration = concentrationManager.GetConcentration(method.TitrantUsageId);
            TiterValue = titrantConcentration.Value;

            if (method.Calculation.Results.Count > 0)
            {
                // Micro-litres and milligrams are scaled by 0.001 so the amount is in mL or g;
                // every other unit is used as stored. For example 500 mg becomes 0.5, while 2 mL
                // stays 2. The amount is only used as a divisor for per-amount output units.
                var sampleAmount = sample.Amount.Value;
                switch (sample.Amount.Unit)
                {
                    case AmountUnit.uL:
                        sampleAmount *= 0.001;
                        break;
                    case AmountUnit.mg:
                        sampleAmount *= 0.001;
                        break;
                }

                // Sorted by ascending volume in mL. The blank and by-difference corrections below
                // are applied to the entries of this list, and the per-result volume is read from
                // it, while the status lookup further down reads the caller's list.
                var orderedEquivalencePoints = equivalencePoints.OrderBy(eqp => eqp.Volume.TomL()).Select(eqp => (EquivalencePoint)eqp.Clone()).ToList();

                if (sampleAnalysisType.UsesBlank() && blank != null)
                {
                    // Once the blank point is reached in volume order, blankExists stays true
                    // through the |=. That point and every later (larger-volume) point get the
                    // blank volume subtracted, while earlier points keep their volume. Example:
                    // blank volume 0.2 mL, BlankEQPIndex 1, sorted volumes 3.0, 5.0 and 8.0 with
                    // indices 0, 1 and 2 give 3.0, 4.8 and 7.8.
                    bool blankExists = false;
                    foreach (var eqp in orderedEquivalencePoints)
                    {
                        blankExists |= (eqp.EQPIndex == method.Calculation.BlankEQPIndex);
                        if (blankExists)
                        {
                            // In a back titration the loop stops at the blank point without
                            // changing any volume; the blank enters the back-titration formula
                            // through blankVolume instead.
                            if (method.BackTitration != null)
                            {
                                break; // Skip
                            }

                            // Correct blank value only for direct titration
                            eqp.Volume = new Volume(eqp.Volume.TomL() - blank.AnalysisResults.Final.GetAsBlankVolume().TomL(), VolumeUnit.mL);
                        }
                    }
                }

                // Runs after the blank correction and on the volume-sorted list, so each point's
                // volume becomes its increment over the previous point's corrected volume.
                if (method.Calculation.VolumeCalculation == TitrationVolumeCalculation.ByDifference)
                {
                    orderedEquivalencePoints.ToVolumeByDifference();
                }

                foreach (var result in method.Calculation.Results)
                {
                    // Each result starts from the run-wide alarms and adds only its own flags, so
                    // one result's missing point does not mark the others.
                    var titrationAlarmsUsed = titrationAlarms;
                    ResultConcentrationUnit outputUnit = result.Unit;
                    Volume volume;

                    var eqpIndex = result.EQPIndex;
                    // The range test compares the configured index with the number of points,
                    // while the lookup below matches on the EQPIndex property. When the index is
                    // out of range the whole block is skipped, so that configured result produces
                    // no TitrationResult and sets no global variable.
                    if (eqpIndex >= 0 && eqpIndex <= equivalencePoints.Count - 1)
                    {
                        // If no point carries this index, the first point with status NotDetected
                        // is attached instead, and First throws InvalidOperationException when
                        // there is none. Such a point never passes the status test below, so its
                        // volume is taken as 0 with an EquivalencePointNotFound alarm.
                        var eqp = equivalencePoints.FirstOrDefault(e => e.EQPIndex == eqpIndex);
                        if (eqp == null)
                        {
                            eqp = equivalencePoints.First(eqp2 => eqp2.Status == EquivalencePoint.States.NotDetected);
                        }

                        var status = eqp.Status;
                        if (status == EquivalencePoint.States.Accepted || status == EquivalencePoint.States.TempNotReached)
                        {
                            // The volume comes from the corrected, sorted list rather than from
                            // the caller's point, so blank and by-difference corrections apply.
                            // TempNotReached still gives a value but flags that the temperature
                            // was unknown.
                            volume = orderedEquivalencePoints.First(e => e.EQPIndex == eqpIndex).Volume;

                            if (status == EquivalencePoint.States.TempNotReached)
                            {
                                titrationAlarmsUsed |= ResultAlarms.MeasureTemperatureUnknown;
                            }
                        }
                        else
                        {
                            // A rejected or undetected point gives a volume of 0. The value is
                            // then computed from zero (or, in back titration, from the excess term
                            // alone) and carries EquivalencePointNotFound.
                            volume = new Volume(0.0);
                            titrationAlarmsUsed |= ResultAlarms.EquivalencePointNotFound;
                        }

                        double value;
                        // mL and uL outputs report the titrated volume itself; every other unit is
                        // converted through the titrant concentration, either directly or by back
                        // titration.
                        switch (outputUnit)
                        {
                            case ResultConcentrationUnit.mL:
                                value = volume.TomL();
                                break;
                            case ResultConcentrationUnit.uL:
                                value = volume.TouL();
                                break;
                            default:
                                double titrantMolarWeight;

                                // Direct titration: value = volume in mL × titrant concentration ×
                                // factor, divided by the sample amount only for per-amount units.
                                // titrantMolarWeight is a combined factor built in two steps,
                                // first from the titrant unit and then from the output unit.
                                if (method.BackTitration == null)
                                {
                                    var sampleMolarWeight = (method.Detection is KFDetectionParameters) ? WaterMolarWeight : result.MolarWeight;
                                    // The titrant-unit factor turns volume × concentration into
                                    // equivalents. mol-based units multiply by the titrant's
                                    // exchanged electrons, eq-based units use 1 or 0.001, and
                                    // mg/mL divides by the analyte's molar weight.
                                    switch (titrantConcentration.Unit)
                                    {
                                        case TitrantUnit.mmolPerL:
                                            titrantMolarWeight = result.DirectExchangedElectrons.Titrant * 0.001;
                                            break;
                                        case TitrantUnit.molPerL:
                                            titrantMolarWeight = result.DirectExchangedElectrons.Titrant;
                                            break;
                                        case TitrantUnit.meqPerL:
                                            titrantMolarWeight = 0.001;
                                            break;
                                        case TitrantUnit.eqPerL:
                                            titrantMolarWeight = 1.0;
                                            break;
                                        case TitrantUnit.mgPermL:
                                            titrantMolarWeight = 1.0 / sampleMolarWeight;
                                            break;
                                        default:
                                            throw new ArgumentOutOfRangeException();
                                    }

                                    // Decides whether the value is divided by the sample amount:
                                    // it stays true for concentration-type outputs and is cleared
                                    // for the absolute amounts mol, mmol, g, mg and ug.
                                    var mulByVolume = true;

                                    // Each case scales the factor for its unit and then jumps with
                                    // goto case to the shared mL branch, which does the
                                    // arithmetic; eqPerL and eqPerKg reach that branch directly
                                    // with no extra scaling. Example: 10 mL of 0.1 mol/L titrant
                                    // with one exchanged electron on each side and mg output with
                                    // molar weight 50 gives a factor of 1 × 50 / 1 = 50. The value
                                    // is then 10 × 0.1 × 50 = 50, not divided by the amount.
                                    switch (outputUnit)
                                    {
                                        case ResultConcentrationUnit.meqPerL:
                                            titrantMolarWeight *= 1000.0;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.mol:
                                            mulByVolume = false;
                                            // Millilitres times a mol/L concentration give mmol,
                                            // hence the extra 0.001 for mol and none for mmol;
                                            // both divide by the sample's exchanged electrons.
                                            titrantMolarWeight *= 0.001 / result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.mmol:
                                            mulByVolume = false;
                                            titrantMolarWeight /= result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.g:
                                            mulByVolume = false;
                                            titrantMolarWeight *= sampleMolarWeight * 0.001 / result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.mg:
                                            mulByVolume = false;
                                            titrantMolarWeight *= sampleMolarWeight / result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.ug:
                                            mulByVolume = false;
                                            titrantMolarWeight *= sampleMolarWeight * 1000.0 / result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.molPerL:
                                            titrantMolarWeight /= result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.mmolPerL:
                                            titrantMolarWeight *= 1000.0 / result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.gPerL:
                                        case ResultConcentrationUnit.mgPermL:
                                            titrantMolarWeight *= sampleMolarWeight / result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.ugPerL:
                                            titrantMolarWeight *= 1000000.0 * sampleMolarWeight / result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.mgPerL:
                                        case ResultConcentrationUnit.ugPermL:
                                            titrantMolarWeight *= sampleMolarWeight * 1000.0 / result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.meqPerKg:
                                            titrantMolarWeight *= 1000.0;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.molPerKg:
                                            titrantMolarWeight /= result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.mmolPerKg:
                                            titrantMolarWeight *= 1000.0 / result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.mgPerKg:
                                        case ResultConcentrationUnit.ppm:
                                        case ResultConcentrationUnit.ugPerG:
                                            titrantMolarWeight *= sampleMolarWeight * 1000.0 / result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.ppb:
                                            titrantMolarWeight *= 1000000.0 * sampleMolarWeight / result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.mgPerG:
                                        case ResultConcentrationUnit.gPerKg:
                                            titrantMolarWeight *= sampleMolarWeight / result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        case ResultConcentrationUnit.percent:
                                            titrantMolarWeight *= sampleMolarWeight * 0.1 / result.DirectExchangedElectrons.Sample;
                                            goto case ResultConcentrationUnit.mL;
                                        default:
                                            throw new ArgumentOutOfRangeException();

                                        // mL and uL only arrive in this branch through goto, since
                                        // the outer switch already handles them. Example with
                                        // mulByVolume true: 10 mL × 0.1 mol/L = 1, divided by a
                                        // sample amount of 2 gives 0.5, and multiplied by the
                                        // mmolPerL factor 1 × 1000 / 1 = 1000 gives 500.
                                        case ResultConcentrationUnit.mL:
                                        case ResultConcentrationUnit.uL:
                                        case ResultConcentrationUnit.eqPerL:
                                        case ResultConcentrationUnit.eqPerKg:
                                            value = volume.TomL() * titrantConcentration.Value;
                                            if (mulByVolume)
                                            {
                                                value /= sampleAmount;
                                            }
                                            value *= titrantMolarWeight;
                                            break;
                                    }
                                }
                                else
                                {
                                    // A manual excess titrant uses its entered titer value with
                                    // the unit of its nominal concentration and the titer's
                                    // resolution; an automatic one is read from the concentration
                                    // manager like the main titrant.
                                    var excessConcentration = method.BackTitration.Type == BackTitrationType.Manual
                                                                  ? new TitrantConcentration(method.BackTitration.ManualTitrant.Titer.Value,
                                                                                             method.BackTitration.ManualTitrant.NominalConcentration.Unit,
                                                                                             method.BackTitration.ManualTitrant.Titer.Resolution)
                                                                  : concentrationManager.GetConcentration(method.BackTitration.AutomaticTitrant);

                                    double blankVolume;
                                    // With a blank, the blank result's volume replaces the
                                    // configured excess volume. Otherwise the excess volume is
                                    // brought to mL by dividing micro-litres by 1000, so 500 uL
                                    // becomes 0.5.
                                    if (sampleAnalysisType.UsesBlank() && blank != null)
                                    {
                                        blankVolume = blank.AnalysisResults.Final.GetAsBlankVolume().TomL();
                                    }
                                    else
                                    {
                                        blankVolume = method.BackTitration.ExcessVolume.Value;
                                        if (method.BackTitration.ExcessVolume.Unit == VolumeUnit.uL)
                                        {
                                            blankVolume /= 1000.0;
                                        }
                                    }

                                    // Read from BackExchangedElectrons: Titrant scales the main
                                    // titrant's factor, Excess scales the excess titrant's factor,
                                    // and Sample divides the output factor.
                                    var excessTitrantMolarWeight = method.BackTitration.BackExchangedElectrons.Titrant;
                                    var excessMolarWeight = method.BackTitration.BackExchangedElectrons.Excess;
                                    var excessSampleMolarWeight = method.BackTitration.BackExchangedElectrons.Sample;

                                    var sampleMolarWeight = result.MolarWeight;

                                    // titrantMolarWeight is reused in turn for three factors:
                                    // first the excess titrant's unit factor, then the main
                                    // titrant's unit factor, then the output-unit factor. An mg/mL
                                    // unit on either titrant throws InvalidOperationException.
                                    switch (excessConcentration.Unit)
                                    {
                                        case TitrantUnit.mmolPerL:
                                            titrantMolarWeight = excessMolarWeight * 0.001;
                                            break;
                                        case TitrantUnit.molPerL:
                                            titrantMolarWeight = excessMolarWeight;
                                            break;
                                        case TitrantUnit.meqPerL:
                                            titrantMolarWeight = 0.001;
                                            break;
                                        case TitrantUnit.eqPerL:
                                            titrantMolarWeight = 1.0;
                                            break;
                                        case TitrantUnit.mgPermL:
                                            throw new InvalidOperationException("Excess titrant unit 'mg/mL' is forbidden in back titrations");
                                        default:
                                            throw new ArgumentOutOfRangeException();
                                    }
                                    // Equivalents per mL of excess titrant; with 0.1 mol/L and an
                                    // Excess count of 1 this is 0.1.
                                    var excessFactor = excessConcentration.Value * titrantMolarWeight;

                                    switch (titrantConcentration.Unit)
                                    {
                                        case TitrantUnit.mmolPerL:
                                            titrantMolarWeight = excessTitrantMolarWeight * 0.001;
                                            break;
                                        case TitrantUnit.molPerL:
                                            titrantMolarWeight = excessTitrantMolarWeight;
                                            break;
                                        case TitrantUnit.meqPerL:
                                            titrantMolarWeight = 0.001;
                                            break;
                                        case TitrantUnit.eqPerL:
                                            titrantMolarWeight = 1.0;
                                            break;
                                        case TitrantUnit.mgPermL:
                                            throw new InvalidOperationException("Excess titrant unit 'mg/mL' is forbidden in back titrations");
                                        default:
                                            throw new ArgumentOutOfRangeException();
                                    }
                                    var titrantFactor = titrantConcentration.Value * titrantMolarWeight;

                                    // When a blank supplied blankVolume, the excess term uses the
                                    // main titrant's factor as well, so both terms share one
                                    // concentration.
                                    if (sampleAnalysisType.UsesBlank() && blank != null)
                                    {
                                        excessFactor = titrantFactor;
                                    }

                                    // sampleAmountUseless stays true for per-amount outputs and
                                    // then causes division by the sample amount; it is set false
                                    // for mol, mmol, g, mg and ug. Any unit not listed gets a
                                    // factor of 0 and therefore a value of 0; mL and uL cannot
                                    // reach this switch.
                                    var sampleAmountUseless = true;
                                    switch (outputUnit)
                                    {
                                        case ResultConcentrationUnit.mol:
                                            sampleAmountUseless = false;
                                            titrantMolarWeight = 0.001 / excessSampleMolarWeight;
                                            break;
                                        case ResultConcentrationUnit.mmol:
                                            sampleAmountUseless = false;
                                            titrantMolarWeight = 1.0 / excessSampleMolarWeight;
                                            break;
                                        case ResultConcentrationUnit.g:
                                            sampleAmountUseless = false;
                                            titrantMolarWeight = sampleMolarWeight * 0.001 / excessSampleMolarWeight;
                                            break;
                                        case ResultConcentrationUnit.mg:
                                            sampleAmountUseless = false;
                                            titrantMolarWeight = sampleMolarWeight / excessSampleMolarWeight;
                                            break;
                                        case ResultConcentrationUnit.ug:
                                            sampleAmountUseless = false;
                                            titrantMolarWeight = sampleMolarWeight * 1000.0 / excessSampleMolarWeight;
                                            break;
                                        case ResultConcentrationUnit.eqPerL:
                                        case ResultConcentrationUnit.eqPerKg:
                                            titrantMolarWeight = 1.0;
                                            break;
                                        case ResultConcentrationUnit.meqPerL:
                                        case ResultConcentrationUnit.meqPerKg:
                                            titrantMolarWeight = 1000.0;
                                            break;
                                        case ResultConcentrationUnit.molPerL:
                                        case ResultConcentrationUnit.molPerKg:
                                            titrantMolarWeight = 1.0 / excessSampleMolarWeight;
                                            break;
                                        case ResultConcentrationUnit.mmolPerL:
                                        case ResultConcentrationUnit.mmolPerKg:
                                            titrantMolarWeight = 1000.0 / excessSampleMolarWeight;
                                            break;
                                        case ResultConcentrationUnit.gPerL:
                                        case ResultConcentrationUnit.mgPermL:
                                        case ResultConcentrationUnit.mgPerG:
                                        case ResultConcentrationUnit.gPerKg:
                                            titrantMolarWeight = sampleMolarWeight / excessSampleMolarWeight;
                                            break;
                                        case ResultConcentrationUnit.mgPerL:
                                        case ResultConcentrationUnit.ugPermL:
                                        case ResultConcentrationUnit.mgPerKg:
                                        case ResultConcentrationUnit.ppm:
                                        case ResultConcentrationUnit.ugPerG:
                                            titrantMolarWeight = sampleMolarWeight * 1000.0 / excessSampleMolarWeight;
                                            break;
                                        case ResultConcentrationUnit.ugPerL:
                                            titrantMolarWeight = 1000000.0 * sampleMolarWeight / excessSampleMolarWeight;
                                            break;
                                        case ResultConcentrationUnit.ppb:
                                            titrantMolarWeight = sampleMolarWeight * 1000000.0 / excessSampleMolarWeight;
                                            break;
                                        case ResultConcentrationUnit.percent:
                                            titrantMolarWeight = sampleMolarWeight * 0.1 / excessSampleMolarWeight;
                                            break;
                                        default:
                                            titrantMolarWeight = 0.0;
                                            break;
                                    }

                                    // Excess added minus the part consumed by the titrant.
                                    // Example: blankVolume 20 mL × 0.1 minus 8 mL × 0.1 is 1.2.
                                    // For mmol output with a Sample count of 1 the factor is 1, so
                                    // the result is 1.2, not divided by the amount.
                                    value = (blankVolume * excessFactor) - (volume.TomL() * titrantFactor);

                                    if (sampleAmountUseless)
                                    {
                                        value /= sampleAmount;
                                    }
                                    value *= titrantMolarWeight;
                                }
                                break;
                        }

                        // The resolution is chosen from the value and the configured resolution
                        // before the alarm check, and the acceptance range depends on whether the
                        // run is QC. CheckSampleAnalysisAlarms takes value and alarms by ref and
                        // can change both, so the stored concentration is the checked value.
                        var finalResolution = ResolutionHelper.GetOptimalResolution(value, result.Resolution);
                        var acceptedRange = (sampleAnalysisType == SampleAnalysisType.QC) ? result.QcAcceptanceLimit : result.SampleAcceptanceLimit;
                        ResultValidation.CheckSampleAnalysisAlarms(acceptedRange, ref value, ref titrationAlarmsUsed, finalResolution);
                        var concentration = new ResultConcentration(value, outputUnit) {Resolution = finalResolution};

                        // The result keeps the point found in the caller's list (possibly the
                        // NotDetected fallback) alongside the value computed from the corrected
                        // list.
                        var titrationResult = new TitrationResult(result.Name, concentration, eqp, temperature, duration, finalVolume)
                                                  {
                                                      Alarms = titrationAlarmsUsed,
                                                      Hide = result.Hide
                                                  };

                        titrationResults.Add(titrationResult);
                        // Publishing to GlobalVariable and FinalVolume happens as each result is
                        // computed, so these values are set before the caller receives the first
                        // result.
                        if (result.GlobalResult != GlobalResult.None)
                        {
                            GlobalVariable.SetValue(result.GlobalResult, new VariableInformation {MeasurementValue = titrationResult.Result, Alarms = titrationAlarmsUsed});
                        }
                        if (result.FinalVolumeResult != FinalVolumeResult.None)
                        {
                            FinalVolume.SetValue(result.FinalVolumeResult, new VolumeInformation {VolumeValue = titrationResult.FinalVolume, Alarms = titrationAlarmsUsed});
                        }
                        _logger.Log(LoggerSeverity.Debug, "RUN", "{0}.ComputeSampleAnalysisResults - Result: {1}, alarm={2}.", ClassName, titrationResult, EnumHelper.GetDescription(titrationResult.Alarms));
                    }
                }
                // Yielded only after every configured result has been computed, because the same
                // list is handed to the equation computer below.
                foreach (var result in titrationResults)
                {
                    yield return result;
                }
            }

            // Equations run even when no calculation results are configured, in which case the
            // equation computer receives an empty list.
            if (method.Calculation.Equations.Count > 0)
            {
                var equationResultComputer = new EquationResultComputer(titrationResults, equivalencePoints, TiterValue, sample.Amount);

                foreach (var equation in method.Calculation.Equations)
                {
                    double value;
                    ResultAlarms equationAlarms = 0;
                    ResultAlarms computeAlarms;
                    // Compute reports failure through its return value while still providing a
                    // value and alarms. A failure adds EquationCalculationError, but the value is
                    // still checked and reported.
                    var success = equationResultComputer.Compute(equation.Equation, equation.Factor, out value, out computeAlarms);
                    equationAlarms |= computeAlarms;
                    if (!success)
                    {
                        equationAlarms |= ResultAlarms.EquationCalculationError;
                    }

                    var finalResolution = ResolutionHelper.GetOptimalResolution(value, equation.Resolution);
                    var acceptedRange = (sampleAnalysisType == SampleAnalysisType.QC) ? equation.QcAcceptanceLimit : equation.SampleAcceptanceLimit;
                    // The value is passed by value here, so unlike the titration results the
                    // acceptance check can add alarms but cannot alter the value.
                    ResultValidation.CheckAcceptanceLimit(acceptedRange, value, ref equationAlarms, finalResolution);

                    var magnitude = new EquationMagnitude(value, equation.Unit, finalResolution);
                    var result = new EquationResult(equation.Name, magnitude, temperature, duration) {Hide = equation.Hide, Alarms = equationAlarms};
                    // Each equation result is published and yielded one at a time rather than
                    // buffered.
                    if (equation.GlobalResult != GlobalResult.None)
                    {
                        GlobalVariable.SetValue(equation.GlobalResult, new VariableInformation {MeasurementValue = magnitude, Alarms = equationAlarms});
                    }

                    _logger.Log(LoggerSeverity.Debug, "RUN", "{0}.ComputeSampleAnalysisResults - Equation: {1}, alarm={2}.", ClassName, result, result.Alarms);
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Defines a blank by reporting the volume of the point whose EQPIndex equals BlankEQPIndex
        /// as a millilitre result named after the sample; that point's status is not checked. If no
        /// point matches, a placeholder of 0 mL is used and EquivalencePointNotFound is added.
        /// TiterValue is set from the titrant concentration, but the concentration does not enter
        /// the value.
        /// </summary>
        private static OperationResult ComputeBlankResults(Solution sample,
                                                           TitrationMethod method,
                                                           IEnumerable<EquivalencePoint> equivalencePoints,
                                                           ResultAlarms alarms,
                                                           Duration duration,
                                                           Celsius temperature,
                                                           Volume finalVolume,
                                                           ITitrantConcentrationManager concentrationManager)
        {
            var eqp = equivalencePoints.FirstOrDefault(eqp2 => eqp2.EQPIndex == method.Calculation.BlankEQPIndex);

            if (eqp == null)
            {
                eqp = new EquivalencePoint(new ResultConcentration(0.0, ResultConcentrationUnit.mL));
                alarms |= ResultAlarms.EquivalencePointNotFound;
            }

            var titrant = concentrationManager.GetConcentration(method.TitrantUsageId);
            TiterValue = titrant.Value;

            var value = eqp.Volume.TomL();
            var resolution = eqp.Volume.Resolution;

            // The resolution is optimised only when the method defines at least one calculation
            // result; otherwise the point's own volume resolution is kept.
            if (method.Calculation.Results.Any())
            {
                resolution = ResolutionHelper.GetOptimalResolution(value, resolution);
            }

            // Called with a null acceptance range; value and alarms go by ref and may still be
            // changed by the check.
            ResultValidation.CheckSampleAnalysisAlarms(null, ref value, ref alarms, resolution);

            var concentration = new ResultConcentration(value, ResultConcentrationUnit.mL, resolution);
            var result = new TitrationResult(sample.Name, concentration, eqp, temperature, duration, finalVolume) {Alarms = alarms};
            _logger.Log(LoggerSeverity.Debug, "RUN", "{0}.ComputeBlankResults - Blank: {1}, alarm={2}.", ClassName, result, result.Alarms);
            return result;
        }

        /// <summary>
        /// Converts the titrated volume of a standard into the titrant's titer, expressed in the
        /// titrant's own concentration unit, using only the first configured calculation result.
        /// The titer is standard concentration × sample amount / volume, multiplied by a factor
        /// built from the standard's unit, the amount unit and the titrant unit. Example: a 0.1
        /// mol/L standard, a 10 mL amount, 5 mL titrated and one exchanged electron on each side
        /// give 0.1 × 10 / 5 = 0.2 and a factor of 1, so 0.2 mol/L.
        /// </summary>
        private static TitrationResult ComputeTitrantCalibrationResults(Solution sample,
                                                                        TitrantCalibrationMethod method,
                                                                        IList<EquivalencePoint> equivalencePoints,
                                                                        ResultAlarms alarms,
                                                                        Duration duration,
                                                                        Celsius temperature,
                                                                        ITitrantConcentrationManager concentrationManager,
                                                                        bool usesBlank,
                                                                        ToutatisResult blank)
        {
            var standardSolution = method.StandardSolution;
            // Only g and mg count as mass here; this picks percent over mg/mL when the titrant is
            // given in mg/mL.
            var sampleAmountIsMass = standardSolution.Amount.Unit == AmountUnit.g || standardSolution.Amount.Unit == AmountUnit.mg;

            var outputUnit = standardSolution.Concentration.Unit;
            var titrantUsageType = concentrationManager.GetConcentrationUnit(method.TitrantUsageId);
            // For an mg/mL titrant the standard's concentration unit is replaced, so the factor
            // switch below runs on percent or mgPermL.
            if (titrantUsageType == TitrantUnit.mgPermL)
            {
                outputUnit = sampleAmountIsMass ? StandardConcentrationUnit.percent : StandardConcentrationUnit.mgPermL;
            }

            var result = method.Calculation.Results[0];

            var sampleMolarWeight = (method.Detection is KFDetectionParameters) ? WaterMolarWeight : standardSolution.MolarWeight;
            var eqpIndex = result.EQPIndex;

            double value;
            EquivalencePoint eqp;

            // The index is used as a list position, both for the range test and for the lookup,
            // unlike sample analysis, which matches on EQPIndex; the volume is then read again at
            // position eqp.EQPIndex. An out-of-range index leaves eqp null and the value NaN.
            if (eqpIndex < 0 || eqpIndex > equivalencePoints.Count - 1)
            {
                eqp = null;
                value = Double.NaN;
                alarms |= ResultAlarms.EquivalencePointNotFound;
            }
            else
            {
                eqp = equivalencePoints[eqpIndex];
                if (eqp.Status == EquivalencePoint.States.Accepted || eqp.Status == EquivalencePoint.States.TempNotReached)
                {
                    value = equivalencePoints[eqp.EQPIndex].Volume.TomL();
                    if (eqp.Status == EquivalencePoint.States.TempNotReached)
                    {
                        alarms |= ResultAlarms.MeasureTemperatureUnknown;
                    }
                }
                else
                {
                    value = Double.NaN;
                    alarms |= ResultAlarms.EquivalencePointNotFound;
                }
            }

            // A NaN volume skips the blank subtraction and makes the titer NaN too; the alarm set
            // above marks the cause.
            if (!Double.IsNaN(value))
            {
                if (usesBlank && blank != null)
                {
                    // Correct blank value
                    value -= blank.AnalysisResults.Final.GetAsBlankVolume().TomL();
                }
            }

            var titer = standardSolution.Concentration.Value * sample.Amount.Value / value;

            double titrantExchangeFactor;
            // Turns the standard's concentration into equivalents per unit amount. eq units use 1
            // or 0.001, mol units multiply by the standard's exchanged electrons, and mass units
            // also divide by the molar weight, which is water's molar weight for KF detection.
            switch (outputUnit)
            {
                case StandardConcentrationUnit.eqPerKg:
                case StandardConcentrationUnit.eqPerL:
                    titrantExchangeFactor = 1.0;
                    break;
                case StandardConcentrationUnit.meqPerKg:
                case StandardConcentrationUnit.meqPerL:
                    titrantExchangeFactor = 0.001;
                    break;
                case StandardConcentrationUnit.molPerKg:
                case StandardConcentrationUnit.molPerL:
                    titrantExchangeFactor = standardSolution.DirectExchangedElectrons.Standard;
                    break;
                case StandardConcentrationUnit.mmolPerKg:
                case StandardConcentrationUnit.mmolPerL:
                    titrantExchangeFactor = standardSolution.DirectExchangedElectrons.Standard * 0.001;
                    break;
                case StandardConcentrationUnit.mgPerKg:
                case StandardConcentrationUnit.mgPerL:
                    titrantExchangeFactor = standardSolution.DirectExchangedElectrons.Standard * 0.001 / sampleMolarWeight;
                    break;
                case StandardConcentrationUnit.mgPerg:
                case StandardConcentrationUnit.gPerL:
                case StandardConcentrationUnit.mgPermL:
                    titrantExchangeFactor = standardSolution.DirectExchangedElectrons.Standard / sampleMolarWeight;
                    break;
                case StandardConcentrationUnit.percent:
                    titrantExchangeFactor = standardSolution.DirectExchangedElectrons.Standard * 10 / sampleMolarWeight;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Amounts in uL or mg are divided by 1000 here to bring them to mL or g. Example: a
            // factor of 1 with a 500 mg amount becomes 0.001.
            if (standardSolution.Amount.Unit == AmountUnit.uL || standardSolution.Amount.Unit == AmountUnit.mg)
            {
                titrantExchangeFactor /= 1000.0;
            }

            ResultConcentrationUnit resultUnit;
            // The titrant unit sets the result unit and the last factor: mol units divide by the
            // titrant's exchanged electrons and meq multiplies by 1000. mg/mL multiplies by molar
            // weight over the standard's electrons, which cancels the division made for mgPermL
            // above and leaves 10 for percent.
            switch (titrantUsageType)
            {
                case TitrantUnit.molPerL:
                    titrantExchangeFactor /= standardSolution.DirectExchangedElectrons.Titrant;
                    resultUnit = ResultConcentrationUnit.molPerL;
                    break;
                case TitrantUnit.mmolPerL:
                    titrantExchangeFactor *= 1000.0 / standardSolution.DirectExchangedElectrons.Titrant;
                    resultUnit = ResultConcentrationUnit.mmolPerL;
                    break;
                case TitrantUnit.eqPerL:
                    resultUnit = ResultConcentrationUnit.eqPerL;
                    break;
                case TitrantUnit.meqPerL:
                    titrantExchangeFactor *= 1000.0;
                    resultUnit = ResultConcentrationUnit.meqPerL;
                    break;
                case TitrantUnit.mgPermL:
                    titrantExchangeFactor *= sampleMolarWeight / standardSolution.DirectExchangedElectrons.Standard;
                    resultUnit = ResultConcentrationUnit.mgPermL;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            titer *= titrantExchangeFactor;

            // The check always uses SampleAcceptanceLimit and may change titer and alarms through
            // ref.
            var finalResolution = ResolutionHelper.GetOptimalResolution(titer, result.Resolution);
            ResultValidation.CheckCalibrationAlarms(result.SampleAcceptanceLimit, ref titer, ref alarms, finalResolution);

            var magnitude = new ResultConcentration(titer, resultUnit) {Resolution = finalResolution};
            // Calibration results carry an empty Volume as final volume, and eqp is null when the
            // index was out of range.
            var titrationResult = new TitrationResult(result.Name, magnitude, eqp, temperature, duration, new Volume()) {Alarms = alarms};
            _logger.Log(LoggerSeverity.Debug, "RUN", "{0}.ComputeTitrantCalibrationResults - Result: {1}, alarm={2}.", ClassName, titrationResult, titrationResult.Alarms);
            return titrationResult;
        }

        /// <summary>
        /// Derives a volume from the titrated volume, the titrant concentration and the standard's
        /// concentration: value = volume × titer / standard concentration, then divided by a unit
        /// factor. It sets TiterValue to the titrant concentration. Unlike titrant calibration,
        /// unknown units give NaN instead of throwing, and the configured resolution is used
        /// unchanged. Example: 10 mL of 0.1 mol/L titrant against a 0.1 mol/L standard with one
        /// electron on each side gives 10 × 0.1 / 0.1 = 10 and a factor of 1, so 10 mL.
        /// </summary>
        private static VolumeCalibrationResult ComputeVolumeCalibrationResults(VolumeCalibrationMethod method,
                                                                               IList<EquivalencePoint> equivalencePoints,
                                                                               ResultAlarms alarms,
                                                                               Duration duration,
                                                                               Celsius temperature,
                                                                               ITitrantConcentrationManager concentrationManager)
        {
            var standardSolution = method.StandardSolution;
            var outputUnit = standardSolution.Concentration.Unit;
            var titrantUsageType = concentrationManager.GetConcentrationUnit(method.TitrantUsageId);

            var result = method.Calculation.Result;

            var sampleMolarWeight = (method.Detection is KFDetectionParameters) ? WaterMolarWeight : standardSolution.MolarWeight;

            var eqpIndex = result.EQPIndex;
            double value;
            EquivalencePoint eqp;
            // Same position-based lookup as titrant calibration; an invalid or rejected point
            // makes the value NaN, which carries through to the final result.
            if (eqpIndex < 0 || eqpIndex > equivalencePoints.Count - 1)
            {
                eqp = null;
                value = Double.NaN;
                alarms |= ResultAlarms.EquivalencePointNotFound;
            }
            else
            {
                eqp = equivalencePoints[eqpIndex];
                if (eqp.Status == EquivalencePoint.States.Accepted || eqp.Status == EquivalencePoint.States.TempNotReached)
                {
                    value = equivalencePoints[eqp.EQPIndex].Volume.TomL();
                    if (eqp.Status == EquivalencePoint.States.TempNotReached)
                    {
                        alarms |= ResultAlarms.MeasureTemperatureUnknown;
                    }
                }
                else
                {
                    value = Double.NaN;
                    alarms |= ResultAlarms.EquivalencePointNotFound;
                }
            }

            var titrantConcentration = concentrationManager.GetConcentration(method.TitrantUsageId);
            var titer = titrantConcentration.Value;
            TiterValue = titer;

            value = value * titer / standardSolution.Concentration.Value;

            double titrantExchangeFactor;
            // Only per-litre standard units are handled; any other unit makes the factor, and so
            // the result, NaN.
            switch (outputUnit)
            {
                case StandardConcentrationUnit.eqPerL:
                    titrantExchangeFactor = 1.0;
                    break;
                case StandardConcentrationUnit.meqPerL:
                    titrantExchangeFactor = 0.001;
                    break;
                case StandardConcentrationUnit.molPerL:
                    titrantExchangeFactor = standardSolution.DirectExchangedElectrons.Standard;
                    break;
                case StandardConcentrationUnit.mmolPerL:
                    titrantExchangeFactor = standardSolution.DirectExchangedElectrons.Standard * 0.001;
                    break;
                case StandardConcentrationUnit.mgPerL:
                    titrantExchangeFactor = standardSolution.DirectExchangedElectrons.Standard * 0.001 / sampleMolarWeight;
                    break;
                case StandardConcentrationUnit.gPerL:
                case StandardConcentrationUnit.mgPermL:
                    titrantExchangeFactor = standardSolution.DirectExchangedElectrons.Standard / sampleMolarWeight;
                    break;
                default:
                    titrantExchangeFactor = Double.NaN;
                    break;
            }

            // eqPerL leaves the factor unchanged; an unhandled titrant unit also gives NaN.
            switch (titrantUsageType)
            {
                case TitrantUnit.molPerL:
                    titrantExchangeFactor /= standardSolution.DirectExchangedElectrons.Titrant;
                    break;
                case TitrantUnit.mmolPerL:
                    titrantExchangeFactor *= 1000.0 / standardSolution.DirectExchangedElectrons.Titrant;
                    break;
                case TitrantUnit.meqPerL:
                    titrantExchangeFactor *= 1000.0;
                    break;
                case TitrantUnit.mgPermL:
                    titrantExchangeFactor *= sampleMolarWeight / standardSolution.DirectExchangedElectrons.Standard;
                    break;
                case TitrantUnit.eqPerL:
                    break;
                default:
                    titrantExchangeFactor = Double.NaN;
                    break;
            }

            // Divides by the combined factor, where titrant calibration multiplies by it, giving
            // the reported volume in mL.
            value /= titrantExchangeFactor;

            // The configured resolution is passed unchanged, without GetOptimalResolution; value
            // and alarms may be changed through ref.
            ResultValidation.CheckCalibrationAlarms(result.SampleAcceptanceLimit, ref value, ref alarms, result.Resolution);
            var finalResult = new ResultVolume(value, VolumeUnit.mL, result.Resolution);

            // SolutionType is copied from the method onto the result.
            var calibrationResult = new VolumeCalibrationResult(result.Name, finalResult, eqp, temperature, duration) {SolutionType = method.SolutionType, Alarms = alarms};
            _logger.Log(LoggerSeverity.Debug, "RUN", "{0}.ComputeVolumeCalibrationResults - Result: {1}, alarm={2}.", ClassName, calibrationResult, calibrationResult.Alarms);
            return calibrationResult;
        }

        /// <summary>
        /// Replaces each point's volume, in enumeration order, with its increase over the previous
        /// point's original volume, while the first point keeps its own. Example: 2, 5 and 9 mL
        /// become 2, 3 and 4 mL. The items are changed in place, and the order of the sequence is
        /// the order of subtraction, so callers pass points already sorted by volume.
        /// </summary>
        internal static void ToVolumeByDifference(this IEnumerable<EquivalencePoint> listEqp)
        {
            Volume oldVolume = null;
            foreach (var eqp in listEqp)
            {
                if (oldVolume != null)
                {
                    var difference = new Volume(eqp.Volume.TomL() - oldVolume.TomL(), VolumeUnit.mL);
                    // oldVolume is taken before the replacement so the next difference is against
                    // the previous cumulative volume, not against the previous difference.
                    oldVolume = eqp.Volume;
                    eqp.Volume = difference;
                }
                else
                {
                    oldVolume = eqp.Volume;
                }
            }
        }
    }
}
