/*
 * Builds the worker objects that carry out one method step, one electrode calibration step or a KF
 * stand-by, picking the concrete worker class from the runtime type of the method or from the
 * probe's parameter id. A titration method usually runs as given, but in a volume calibration run
 * a replacement VolumeCalibrationMethod is assembled from the application's sample, its volume
 * calibration settings and either its analysis titration methods or a titrant's calibration
 * method. The titration debugger, the KF regulation worker, the two titration syringes and the
 * titration data are cached in static fields and created on first request. Later callers get the
 * same instance whatever arguments they pass. ResetTitrationStakeholders clears all of them except
 * the debugger, so the next request builds fresh ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Business.Processes.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ILogger = ElriLix.Geneva.WinCE.Tools.ILogger;
using LoggerSeverity = ElriLix.Geneva.WinCE.Tools.LoggerSeverity;
using Resolution = ElriLix.Geneva.WinCE.Tools.Resolution;


namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
  /// <summary>
  /// Holds no instance state; every cache below is static, so it is shared by all callers in the
  /// process.
  /// </summary>
  internal static class OperationWorkerFactory
  {
    #region Accessor

    /// <summary>
    /// Checks the method's type in a fixed order: titration, then measurement, then the action
    /// subtypes. A method that is none of these throws ArgumentException, and an action method of a
    /// subtype not tested here yields null rather than an exception. A null method throws
    /// ArgumentNullException before any cast.
    /// </summary>
    public static OperationWorker CreateOperationWorker(Toutatis.WinCE.Data.Method method,
                                                 RunContext context,
                                                 ToutatisInstrument instrument,
                                                 IRemoteDebugger remoteDebugger,
                                                 ILogger logger,
                                                 IViewNavigator viewNavigator)
    {
      if (method == null)
      {
        throw new ArgumentNullException("method");
      }


      TitrationMethod titrationMethod = method as TitrationMethod;
      if (titrationMethod != null)
      {
        // Fetched before the calibration check so both titration paths share the one cached
        // debugger; remoteDebugger and logger only matter on the very first call.
        TitrationDebugger titrationDebugger = GetTitrationRemoteDebugger(remoteDebugger, logger);
        // Outside a volume calibration the caller's titration method is run unchanged; everything
        // below replaces it with a synthesized calibration method.
        if (context.VolumeCalibrationType == VolumeCalibrationType.None)
        {
          return new TitrationWorker(titrationMethod, context, instrument, titrationDebugger, viewNavigator);
        }


        // The  titration method in a sample volume calibration must use the 'Sample' solution type
        // otherwise the EQP or the 'end titration' position is not correct wrong
        var applicationParameters = context.Application;
        // The sample is cast to Solution here and below, so a sample of another type throws
        // InvalidCastException. The new limit takes the sample amount's Maximum and Minimum.
        AcceptanceLimit sampleAmountAcceptanceLimit = new AcceptanceLimit()
                                                        {
                                                          Maximum =((Solution)applicationParameters.Sample).AmountAcceptanceLimit.Maximum,Minimum =((Solution)applicationParameters.Sample).AmountAcceptanceLimit.Minimum};
        // Its Value, Unit and Resolution are passed to a new StandardConcentration for the
        // standard solution rather than the object being reused.
        StandardConcentration calibrationSolutionConcentration = applicationParameters.VolumeCalibration.SolutionConcentration;


        // The computed volume is reported with the sample amount's resolution and its unit cast to
        // VolumeUnit. For example, a sample amount in millilitres with two decimals gives a result
        // in the same unit and resolution.
        var amountResult = new VolumeResultParameters()
          {
            Name = Resources.SampleVolume,
            Resolution = ((Solution)applicationParameters.Sample).Amount.Resolution,
            Unit = (VolumeUnit)((Solution)applicationParameters.Sample).Amount.Unit,
            SampleAcceptanceLimit =sampleAmountAcceptanceLimit
          };


        VolumeCalculationParameters volumeParameters = new VolumeCalculationParameters()
                                                         {
                                                           Result =amountResult
                                                         };


        // Built with only a name, result and standard concentration; titrant, electrode, addition,
        // detection and solution type are filled in by one of the branches below, and stay at
        // their defaults if no branch supplies them.
        var volumeCalculation = new VolumeCalibrationMethod()
                                  {
                                    Name = Resources.SampleVolumeCalibration, Calculation = volumeParameters,
                                    StandardSolution =
                                      new StandardSolution()
                                        {
                                          Name = Resources.Standard,
                                          Concentration =
                                            new StandardConcentration(calibrationSolutionConcentration.Value,
                                                                      calibrationSolutionConcentration.Unit,
                                                                      calibrationSolutionConcentration.
                                                                        Resolution)
                                        }
                                  };
        //Sample type

        // The  titration method in a volume calibration must use the same titrant and electrode used for its corresponding analysis
        // otherwise the KF are not valid
        if (context.VolumeCalibrationType == VolumeCalibrationType.Sample)
        {
          // Each analysis titration method overwrites the same fields, so the last one in Methods
          // wins; with methods A1 then A2 the calibration uses A2's titrant, electrode and stirrer
          // speed. With none, only SolutionType is set.
          volumeCalculation.SolutionType = SolutionType.Sample;
          var analysisTitrationMethods = applicationParameters.Methods.OfType<AnalysisTitrationMethod>();
          foreach (var analysisMethod in analysisTitrationMethods)
          {
            volumeCalculation.TitrantUsageId = analysisMethod.TitrantUsageId;
            volumeCalculation.ElectrodeUsageId = analysisMethod.ElectrodeUsageId;
            volumeCalculation.MeasurementType = analysisMethod.MeasurementType;
            volumeCalculation.Addition = analysisMethod.Addition;
            volumeCalculation.Detection = analysisMethod.Detection;
            // Results[0] is read, so each analysis titration method must have at least one result
            // or the indexer throws.
            volumeCalculation.Calculation.Result.EQPIndex = analysisMethod.Calculation.Results[0].EQPIndex;
            volumeCalculation.StirrerSpeed = analysisMethod.StirrerSpeed;
            // The analysis's sample-side electron count becomes the standard side, because in a
            // sample-type calibration the standard takes the place of the sample.
            volumeCalculation.StandardSolution.DirectExchangedElectrons = new StandardStoichiometry()
            {
              Standard = analysisMethod.Calculation.Results[0].DirectExchangedElectrons.Sample,
              Titrant = analysisMethod.Calculation.Results[0].DirectExchangedElectrons.Titrant
            };
            // Molar weight also comes from the first result, so all copied values refer to that
            // one result.
            volumeCalculation.StandardSolution.MolarWeight = analysisMethod.Calculation.Results[0].MolarWeight;

          }
        }
        else
        {
          // Titrant type
          int titrantSelectIndex = context.VolumeCalibrationType == VolumeCalibrationType.Titrant1 ? 0 : 1;

          // The index is 0 for Titrant1 and 1 for any other calibration type. When the application
          // has fewer titrants than that, for example Titrant2 with a single titrant (1 < 1 is
          // false), no fields are filled and the method keeps only its initial values.
          if (titrantSelectIndex < applicationParameters.Titrants.Count)
          {
            // A titrant without a calibration method likewise leaves the synthesized method
            // unfilled.
            TitrantCalibrationMethod titrantCalibrationParameters = applicationParameters.Titrants[titrantSelectIndex].CalibrationMethod;

            if (titrantCalibrationParameters != null)
            {
              // Re-assigns the same name the initializer already set.
              volumeCalculation.Name = Resources.SampleVolumeCalibration;
              // Titrant1 maps to Standard1 and every other value that reaches here maps to
              // Standard2, matching the index choice above.
              volumeCalculation.SolutionType =
                context.VolumeCalibrationType == VolumeCalibrationType.Titrant1
                  ? SolutionType.Standard1
                  : SolutionType.Standard2;
              volumeCalculation.TitrantUsageId = titrantCalibrationParameters.TitrantUsageId;
              volumeCalculation.ElectrodeUsageId = titrantCalibrationParameters.ElectrodeUsageId;
              volumeCalculation.MeasurementType = titrantCalibrationParameters.MeasurementType;
              volumeCalculation.Addition = titrantCalibrationParameters.Addition;
              volumeCalculation.Detection = titrantCalibrationParameters.Detection;
              // The calibration's stoichiometry is assigned directly here, whereas the sample
              // branch builds a new one with the sides swapped.
              volumeCalculation.StandardSolution.DirectExchangedElectrons = titrantCalibrationParameters.StandardSolution.DirectExchangedElectrons;
              volumeCalculation.StandardSolution.MolarWeight = titrantCalibrationParameters.StandardSolution.MolarWeight;
              // As in the sample branch, only the first calculation result supplies the EQP index.
              volumeCalculation.Calculation.Result.EQPIndex = titrantCalibrationParameters.Calculation.Results[0].EQPIndex;
              volumeCalculation.StirrerSpeed = titrantCalibrationParameters.StirrerSpeed;
            }
          }
        }




        // The worker receives the synthesized calibration method, not the titration method that
        // was passed in.
        return new TitrationWorker(volumeCalculation, context, instrument, titrationDebugger, viewNavigator);
      }

      MeasurementMethod measurementMethod = method as MeasurementMethod;
      if (measurementMethod != null)
      {
        // The stability computer depends on the measure provider's parameter id, not on the
        // method. It may be null for unmanaged ids, and LDO, calcium or sodium throw
        // NotImplementedException. The stirring delay passed below is always 0 for an analysis
        // measurement.
        StabilityComputer stabilityComputer = GetAnalysisStabilityComputer(measurementMethod, context.MeasureProvider.ParameterId, context.Logger);
        return new MeasurementWorker(context, instrument.CommunicationManager, measurementMethod.Result,
                                  stabilityComputer, instrument.Stirrer, measurementMethod.StirrerSpeed, 0,
                                  remoteDebugger, viewNavigator);
      }

      // From here the method must be an action method. Each branch passes the worker only the
      // hardware it needs: the stirrer, the pumps container, or the whole instrument.
      ActionMethod actionMethod = method as ActionMethod;
      if (actionMethod == null)
      {
        throw new ArgumentException("Action method was expected","method");
      }
      if (method is AgitationMethod)
      {
        return new StirringWorker(actionMethod, context, instrument.Stirrer);
      }
      if (method is LevelingMethod)
      {
        return new LevelingWorker(actionMethod, context, instrument.PumpsContainer);
      }
      if (method is AuxiliaryAdditionMethod)
      {
        return new AuxiliaryAdditionWorker(actionMethod, context, instrument);
      }
      if (method is ExcessTitrantAdditionMethod)
      {
        return new ExcessTitrantAdditionWorker(actionMethod, context, instrument);
      }
      if (method is MessageMethod)
      {
        return new MessageWorker(actionMethod, context, instrument.Stirrer);
      }
      if (method is InputValueMethod)
      {
        return new InputValueWorker(actionMethod, context, instrument.Stirrer);
      }
      // Reached by action methods of any subtype not tested above; callers must handle the null.
      return null;

    }



    #endregion

    #region Titration remote debugger management

    /// <summary>
    /// Cached for the life of the process; no reset method in this class clears it.
    /// </summary>
    private static TitrationDebugger _titrationRemoteDebugger;

    /// <summary>
    /// Creates the debugger on the first call only; later arguments are ignored.
    /// </summary>
    public static TitrationDebugger GetTitrationRemoteDebugger(IRemoteDebugger remoteDebugger, ILogger logger)

    {
      return _titrationRemoteDebugger ?? (_titrationRemoteDebugger = new TitrationDebugger(remoteDebugger, logger));
    }

    #endregion

    #region Calibration stirring worker

    /// <summary>
    /// Returns a worker only for pH probes; every other parameter id yields null, after the
    /// stability computer has been built. The lookup is keyed by the run's application. On a miss,
    /// calibrationParameters stays null, and for pH, conductivity, ammonium or nitrate probes the
    /// stability computer reads it.
    /// </summary>
    public static StirringDelayWorker CreateCalibrationStirringWorker(RunContext context,
                                                                     CalibrableSmartProbeData probeToCalibrate,
                                                                     string measurementResultName,
                                                                     IStirrer stirrer,
                                                                     int stirrerSpeed,
                                                                     IRemoteDebugger remoteDebugger,
                                                                     IViewNavigator viewNavigator)
    {
      ElectrodeCalibrationParameters calibrationParameters;
      // The TryGetValue result is not checked; a missing entry simply leaves calibrationParameters
      // null.
      probeToCalibrate.Parameters.TryGetValue(context.Application, out calibrationParameters);

      ParameterId parameterId = probeToCalibrate.CalibrableSmartProbe.ParameterId;
      StabilityComputer stabilityComputer = GetCalibrationStabilityComputer(calibrationParameters, parameterId, context.Logger);

      // This method is used in both maintenance and method execution; however, only maintenance will read the following field
      var result = new MeasurementResultParameters()
      {
        Name = measurementResultName,
        QcAcceptanceLimit = null,
        SampleAcceptanceLimit = null,
        FinalVolumeResult = FinalVolumeResult.None,
        GlobalResult = GlobalResult.None,
        Hide = false,
        Resolution = Resolution.OneDecimal
      };


      if (parameterId == ParameterId.pH)
      {
        var pHCalibrationParameters = calibrationParameters as pHCalibrationParameters;
        // A delay of 0 is used when the parameters are missing or are not pH calibration
        // parameters.
        int stirringDelay = pHCalibrationParameters == null ? 0 : pHCalibrationParameters.StirringDelay;

        return new StirringDelayWorker(
          context, result, stabilityComputer, stirrer, stirrerSpeed,
          stirringDelay,
          remoteDebugger, viewNavigator);
      }

      return null;
    }

    /// <summary>
    /// Unlike the stirring variant, this returns a worker for every parameter id. Only pH probes
    /// get a non-zero stirring delay, and ORP, PtPt or Turbidity probes receive a null stability
    /// computer.
    /// </summary>
    public static MeasurementWorker CreateCalibrationMeasurementWorker(RunContext context,
                                                                     IExternalCommunicationManager externalCommunicationManager,
                                                                     CalibrableSmartProbeData probeToCalibrate,
                                                                     string measurementResultName,
                                                                     IStirrer stirrer,
                                                                     int stirrerSpeed,
                                                                     IRemoteDebugger remoteDebugger,
                                                                     IViewNavigator viewNavigator)
    {
      ElectrodeCalibrationParameters calibrationParameters;
      probeToCalibrate.Parameters.TryGetValue(context.Application, out calibrationParameters);

      ParameterId parameterId = probeToCalibrate.CalibrableSmartProbe.ParameterId;
      StabilityComputer stabilityComputer = GetCalibrationStabilityComputer(calibrationParameters, parameterId, context.Logger);

      // This method is used in both maintenance and method execution; however, only maintenance will read the following field
      var result = new MeasurementResultParameters()
             {
               Name = measurementResultName,
               QcAcceptanceLimit = null,
               SampleAcceptanceLimit = null,
               FinalVolumeResult = FinalVolumeResult.None,
               GlobalResult = GlobalResult.None,
               Hide = false,
               Resolution = Resolution.OneDecimal
             };
      int stirringDelay = 0;
      if (parameterId == ParameterId.pH)
      {
        var pHCalibrationParameters = calibrationParameters as pHCalibrationParameters;
        stirringDelay = pHCalibrationParameters == null ? 0 : pHCalibrationParameters.StirringDelay;
      }

      return new MeasurementWorker(
        context, externalCommunicationManager, result,
        stabilityComputer, stirrer, stirrerSpeed, stirringDelay,
        remoteDebugger, viewNavigator);
    }

    #endregion

    #region Specialized Electrode Calibration Worker

    /// <summary>
    /// Only pH and conductivity probes get a worker; each is cast to its specific probe interface,
    /// which throws InvalidCastException if the probe does not implement it. ISE, LDO, ORP, PtPt,
    /// Turbidity and any unlisted id return null.
    /// </summary>
    public static SpecializedElectrodeCalibrationWorker CreateSpecializedElectrodeCalibrationWorker(
      ILogger logger,
      ICalibrableSmartProbe smartProbe,
      ElectrodeCalibrationData calibrationData,
      ElectrodeCalibrationParameters calibrationParameters,
      NumericInput<double> numericInput,
      TemperatureUnit temperatureUnit)
    {
      SpecializedElectrodeCalibrationWorker worker = null;

      switch (smartProbe.ParameterId)
      {
        case ParameterId.pH:
          worker = new pHCalibrationWorker(logger, (IpHCalibrableSmartProbe)smartProbe, calibrationData,
                                           calibrationParameters, numericInput, temperatureUnit);
          break;
        case ParameterId.Conductivity:
          worker = new ConductivityCalibrationWorker(logger, (IConductivityCalibrableSmartProbe)smartProbe, calibrationData,
                                                   calibrationParameters, numericInput, temperatureUnit);
          break;
        case ParameterId.ISEAmmonium:
        case ParameterId.ISECalcium:
        case ParameterId.ISEChloride:
        case ParameterId.ISENitrate:
        case ParameterId.ISEPotassium:
        case ParameterId.ISESodium:
          break;
        case ParameterId.LDO:
        case ParameterId.ORP:
        case ParameterId.PtPt:
        case ParameterId.Turbidity:
        // No calibration for these
          break;

      }

      return worker;
    }

    #endregion

    #region Specialized Operation Worker

    /// <summary>
    /// Never returns null: no matching requirement, or measurement parameters of an unhandled type,
    /// both give a NullSpecializedOperationWorker. Conductivity and PtPt workers receive their
    /// measurement parameters; the pH worker takes none.
    /// </summary>
    public static SpecializedOperationWorker CreateSpecializedOperationWorker(Toutatis.WinCE.Data.Method currentMethod,IEnumerable<ElectrodeRequirement> requirements)
    {

      ElectrodeRequirement elementRequirements = ElectrodeResolver.SelectElectrodeRequirementForMethod(currentMethod,requirements);

      if (elementRequirements == null)
        return new NullSpecializedOperationWorker();


      ElectrodeMeasurementParameters measurementParameter = elementRequirements.Measurement;
      if (measurementParameter is pHMeasurementParameters)
        return new pHSpecializedOperationWorker();

      if (measurementParameter is ConductivityMeasurementParameters)
        return new ConductivitySpecializedOperationWorker(measurementParameter as ConductivityMeasurementParameters);

      if (measurementParameter is PtPtMeasurementParameters)
        return new PtPtSpecializedOperationWorker(measurementParameter as PtPtMeasurementParameters);

      return new NullSpecializedOperationWorker();

    }

    #endregion

    #region KF stand-by worker

    public static KFCellStandbyWorker CreateKFStandbyWorker(RunContext context,
                                                          TitrationMethod titrationMethod,
                                                          IBurette burette,
                                                          IStirrer stirrer,
                                                          IEnumerable<ElectrodeRequirement> electrodesRequirement,
                                                          IRemoteDebugger remoteDebugger)
    {
      // Uses the same requirement selection as any other titration method, so stand-by gets the
      // electrode-specific behaviour of the method it stands by for.
      var operationWorker = CreateSpecializedOperationWorker(titrationMethod, electrodesRequirement);

      return new KFCellStandbyWorker(context, titrationMethod, operationWorker, burette, stirrer, remoteDebugger);
    }

    #endregion

    #region KF regulation worker

    /// <summary>
    /// Shared between callers until ResetTitrationStakeholders clears it.
    /// </summary>
    private static KFRegulationWorker _kfRegulationWorker;

    /// <summary>
    /// Only the first call's titration data, addition parameters, overflow manager, syringe,
    /// debugger and logger are used; later calls return that worker unchanged, even with different
    /// arguments.
    /// </summary>
    public static KFRegulationWorker GetKFRegulationWorker(TitrationData titrationData,
                                                           KFAdditionParameters kfAddition,
                                                           CellOverflowManager overflowManager,
                                                           TitrationSyringe syringe,
                                                           TitrationDebugger titrationDebugger,
                                                           ILogger logger)
    {
      if (_kfRegulationWorker != null)
      {
        return _kfRegulationWorker;
      }
      _kfRegulationWorker = new KFRegulationWorker(titrationData, kfAddition, overflowManager,
                                                   syringe, titrationDebugger, logger);
      return _kfRegulationWorker;
    }

    private static void ResetKFRegulationWorker()
    {
      _kfRegulationWorker = null;
    }

    #endregion

    #region Titration Syringe

    private static TitrationSyringe _titrationSyringe1;
    private static TitrationSyringe _titrationSyringe2;

    /// <summary>
    /// SyringeId.One uses the first slot and any other id the second. The burette is only used when
    /// the slot is empty, so a cached syringe keeps the burette it was built with.
    /// </summary>
    public static TitrationSyringe GetTitrationSyringe(IBurette burette, SyringeId syringe)
    {
      if (syringe == SyringeId.One)
      {
        return _titrationSyringe1 ?? (_titrationSyringe1 = new TitrationSyringe(burette, syringe));
      }
      return _titrationSyringe2 ?? (_titrationSyringe2 = new TitrationSyringe(burette, syringe));

    }

    /// <summary>
    /// Terminate is called on the cached syringe before the slot is cleared; the next
    /// GetTitrationSyringe for that id then builds a new one.
    /// </summary>
    private static void ResetTitrationSyringe(SyringeId syringe)
    {
      if (syringe == SyringeId.One)
      {
        if (_titrationSyringe1 != null)
        {
          _titrationSyringe1.Terminate();
        }
        _titrationSyringe1 = null;
      }
      else
      {
        if (_titrationSyringe2 != null)
        {
          _titrationSyringe2.Terminate();
        }
        _titrationSyringe2 = null;

      }
    }

    #endregion

    #region TitrationData

    private static TitrationData _titrationData;

    /// <summary>
    /// Every caller shares one TitrationData until ResetTitrationData runs.
    /// </summary>
    public static TitrationData GetTitrationData()
    {
      return _titrationData ?? (_titrationData = new TitrationData());
    }

    private static void ResetTitrationData()
    {
      _titrationData = null;
    }

    /// <summary>
    /// All of these are cleared together because the cached KF regulation worker is built from a
    /// titration data object and a syringe. Clearing only some of them would let the next
    /// GetKFRegulationWorker return a worker still bound to the old data or syringe.
    /// </summary>
    public static void ResetTitrationStakeholders()
    {
      ResetKFRegulationWorker();
      ResetTitrationData();
      ResetTitrationSyringe(SyringeId.One);
      ResetTitrationSyringe(SyringeId.Two);
    }

    #endregion

    #region Stability Computers

    /// <summary>
    /// pH, ORP, Turbidity and the nitrate, ammonium and fluoride ISEs use the pH computer, and
    /// conductivity uses its own. LDO, calcium and sodium throw. Any other id, such as PtPt, logs
    /// an error and returns null without the verbose creation log. Both computers take the method's
    /// variation and maximum-time criteria.
    /// </summary>
    private static StabilityComputer GetAnalysisStabilityComputer(MeasurementMethod method,ParameterId parameterId, ILogger logger)
    {
      StabilityComputer stabilityComputer;

      switch (parameterId)
      {
        case ParameterId.pH:
        case ParameterId.ORP:
        case ParameterId.Turbidity:
        case ParameterId.ISENitrate:
        case ParameterId.ISEAmmonium:
        case ParameterId.ISEFluoride:
          // Even if not used, the stability computer is created to trace the timeout if it appends
          stabilityComputer = new pHStabilityComputer(method.StabilityCriteriaVariation, method.StabilityCriteriaMaxTime);
          break;
        case ParameterId.Conductivity:
          // Even if not used, the stability computer is created to trace the timeout if it appends
          stabilityComputer = new ConductivityStabilityComputer(method.StabilityCriteriaVariation, method.StabilityCriteriaMaxTime);
          break;
        case ParameterId.LDO:
        case ParameterId.ISECalcium:
        case ParameterId.ISESodium:
          throw new NotImplementedException("OperationWorkerFactory.GetAnalysisStabilityComputer: LDO stability computer does not exist.");
        default:
          {
            logger.Log(LoggerSeverity.Error, "GetAnalysisStabilityComputer: Unmanaged parameter id= " + parameterId, "RUN");
            return null;
          }

      }
      logger.Log(LoggerSeverity.Verbose, "GetAnalysisStabilityComputer: Create stability computer of type " + parameterId, "CTOR");
      return stabilityComputer;
    }

    /// <summary>
    /// Reads the criteria from the calibration parameters, so these must be non-null for every id
    /// that builds a computer. The mapping differs from the analysis one: fluoride, calcium and
    /// sodium fall to the default and return null here, and ORP, PtPt and Turbidity are logged as
    /// uncalibrable.
    /// </summary>
    private static StabilityComputer GetCalibrationStabilityComputer(ElectrodeCalibrationParameters calibrationParameters, ParameterId parameterId, ILogger logger)
    {
      StabilityComputer stabilityComputer;

      switch (parameterId)
      {
        case ParameterId.pH:
          stabilityComputer = new pHStabilityComputer(calibrationParameters.StabilityCriteriaVariation, calibrationParameters.StabilityCriteriaMaxTime);
          break;
        case ParameterId.Conductivity:
          stabilityComputer = new ConductivityStabilityComputer(calibrationParameters.StabilityCriteriaVariation, calibrationParameters.StabilityCriteriaMaxTime);
          break;
        case ParameterId.LDO:
          throw new NotImplementedException("OperationWorkerFactory.GetCalibrationStabilityComputer: LDO stability computer does not exist.");
        // Ammonium and nitrate calibrations reuse the pH stability computer with the calibration's
        // own criteria.
        case ParameterId.ISEAmmonium:
        case ParameterId.ISENitrate:
          stabilityComputer = new pHStabilityComputer(calibrationParameters.StabilityCriteriaVariation, calibrationParameters.StabilityCriteriaMaxTime);
          break;
        case ParameterId.ORP:
        case ParameterId.PtPt:
        case ParameterId.Turbidity:
          logger.Log(LoggerSeverity.Error, "GetCalibrationStabilityComputer: Uncalibrable electrode; parameter id= " + parameterId, "RUN");
          return null;
        default:
          {
            logger.Log(LoggerSeverity.Error, "GetCalibrationStabilityComputer: Unmanaged parameter id= " + parameterId, "RUN");
            return null;
          }

      }
      logger.Log(LoggerSeverity.Verbose, "GetCalibrationStabilityComputer: Create stability computer of type " + parameterId, "CTOR");
      return stabilityComputer;
    }

    #endregion
  }
}
