/*
 * Presents a legacy probe through the Intellical interface. A background Modbus transaction reads
 * the voltage, a clock tick and the temperature, and each answer raises a measurement event
 * through one shared _measArgs object. Most calibration operations only log a warning, and both
 * compensation methods return NaN. SetToStandardIntellical rewrites the probe as a pH, ORP or ISE
 * Intellical. It first stores the name and manual temperature, which the Create methods then read.
 * Those methods fill the probe definition and write hard-coded calibration data in a fixed order
 * of saves.
 */
namespace ElriLix.Geneva.Measurement
{
    using System;
    using ElriLix.Geneva.Common.Data;
    using ElriLix.Geneva.Modbus;
    using ElriLix.Geneva.WinCE.Tools;
    using Toutatis.WinCE.Data;
    
    public class LegacyIntellical : Intellical
    {
        /// <summary>
        /// Used both as the log tag and as the ToString result.
        /// </summary>
        private const string Header = "Intellical<Legacy>";

        /// <summary>
        /// These are pH temperature limits, used for measurement location 2 and returned by the
        /// range getters for pH and any unlisted parameter.
        /// </summary>
        private const float OverRangeTemperaturePh = 110f;

        private const float UnderRangeTemperaturePh = -10f;
        
        /// <summary>
        /// ORP temperature limits, used by CreateOrpProbe and the range getters.
        /// </summary>
        private const float OverRangeTemperatureOrp = 80f;

        private const float UnderRangeTemperatureOrp = 0f;
        
        /// <summary>
        /// ISE temperature limits, used by CreateIseProbe and the range getters.
        /// </summary>
        private const float OverRangeTemperatureIse = 50f;

        private const float UnderRangeTemperatureIse = 0f;
        
        /// <summary>
        /// One instance is mutated and passed to every measurement event, so a subscriber that
        /// keeps the reference sees its values overwritten by the next answer.
        /// </summary>
        private readonly IntellicalMeasurementEventArgs _measArgs = new IntellicalMeasurementEventArgs();
        /// <summary>
        /// Set by SetToStandardIntellical and copied into ProbeDefinition.ProbeName by each Create
        /// method.
        /// </summary>
        private string _probeName;
        /// <summary>
        /// Assigned by StartMeasurement; StopMeasurement and Disconnect remove whatever instance it
        /// holds.
        /// </summary>
        private ModbusTransaction _measurementTransaction;

        internal LegacyIntellical(IModbusTransactionManager manager, ProbeDefinition probeDef)
            : base(manager, probeDef)
        {
            Logger.Log(LoggerSeverity.Information, Header, "CTOR");
        }

        internal override bool Initialize()
        {
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.Initialize", Header);
            // The base initialization runs, but this override reports true regardless of its
            // outcome.
            base.Initialize();            
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.Initialize OK", Header);
            return true;
        }

        /// <summary>
        /// Sets no limits for the legacy probe, leaving them as they already are.
        /// </summary>
        protected override void SetMeasurementLimits()
        {
        }

        public override void StartMeasurement()
        {
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.StartMeasurement", Header);
            
            // create the transaction to run in the background once. It is never restarted.
            _measurementTransaction = new ReadHoldingRegistersTransaction(19, 6, answer =>
                                                                                      {
                                                                                          // A null or wrongly sized answer disconnects the
                                                                                          // probe, and no measurement event is raised.
                                                                                          if (answer == null || answer.Length != 6)
                                                                                          {
                                                                                              Disconnect();
                                                                                              return;
                                                                                          }

                                                                                          // The raw voltage has no conversion here, so it
                                                                                          // serves as both the main and the secondary
                                                                                          // magnitude.
                                                                                          _measArgs.MainMagnitude =
                                                                                              new Voltage(DataConverter.ToFloatRegister(answer, 0));
                                                                                          _measArgs.SecondaryMagnitude = _measArgs.MainMagnitude;

                                                                                          float clockTickTime = DataConverter.ToFloatRegister(answer, 2);
                                                                                          // The float is scaled by 1000 and truncated; for
                                                                                          // example, 12.3456 becomes 12345.
                                                                                          _measArgs.IntellicalClockTickCount = (int) (1000 * clockTickTime);
                                                                                          
                                                                                          _measArgs.Temperature = new Celsius(DataConverter.ToFloatRegister(answer, 4));
                                                                                          // A reading below -50 is replaced by
                                                                                          // LegacyManualTemperature; for example, -60 becomes
                                                                                          // the manual value. Only this branch clears
                                                                                          // TemperatureOutOfRange, so otherwise the flag keeps
                                                                                          // whatever value the shared args already held.
                                                                                          if (_measArgs.Temperature.Value < -50)
                                                                                          {
                                                                                              _measArgs.Temperature = new Celsius(LegacyManualTemperature);
                                                                                              _measArgs.TemperatureOutOfRange = false;
                                                                                          }
                                                                                          
                                                                                          OnMeasurementReceived(_measArgs);
                                                                                      });
            
            // From here the manager runs the transaction and delivers each answer to the callback
            // above.
            TransactionManager.AddBackgroundTransaction(_measurementTransaction);
        }

        public override void StopMeasurement()
        {
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.StopMeasurement", Header);
            // Removes the transaction instance stored by the most recent StartMeasurement.
            TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
        }

        /// <summary>
        /// This and the following overrides only log a warning and perform no device access.
        /// </summary>
        protected override void ReadCurrentCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCurrentCalibrationResult ignored", Header);
        }

        /// <summary>
        /// Returns false so that callers learn nothing was saved.
        /// </summary>
        public override bool SaveCurrentCalibrationResult(bool updateCalibrationHistory)
        {
            Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.SaveCurrentCalibrationResult ignored", Header);
            return false;
        }

        protected override void ReadCalibrationHistory()
        {
            Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadCalibrationHistory ignored", Header);
        }

        /// <summary>
        /// Reports success even though no file is read.
        /// </summary>
        protected override bool ReadSpecificProbeDefinitionFile()
        {
            Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.ReadSpecificProbeDefinitionFile ignored", Header);
            return true;
        }

        public override void UseCurrentCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.UseCurrentCalibrationResult ignored", Header);
        }

        public override void UseFactoryCalibrationResult()
        {
            Logger.Log(LoggerSeverity.Warning, "PROBE", "{0}.UseFactoryCalibrationResult ignored", Header);
        }

        /// <summary>
        /// Always NaN, because this class holds no calibration to compensate with.
        /// </summary>
        public override double CalculateCompensatedMeasurement(double potential, Celsius temperature)
        {
            return double.NaN;
        }

        /// <summary>
        /// Always NaN for the same reason as the compensated variant.
        /// </summary>
        public override double CalculateDecompensatedMeasurement(double pHSample, Celsius temperature)
        {
            return double.NaN;
        }

        public sealed override string ToString()
        {
            return Header;
        }
        
        /// <summary>
        /// The manual temperature and name must be stored before dispatching, because the Create
        /// methods read LegacyManualTemperature and _probeName. An unknown parameter id returns
        /// false before anything is written to the probe. Any failure is logged as KO and returned.
        /// </summary>
        public bool SetToStandardIntellical(LegacyDataArguments arguments)
        {
            Logger.Log(LoggerSeverity.Information, "PROBE", "{0}.SetToStandardIntellical entering: args={1},{2}", Header, arguments.ParameterId, arguments.Name);
            LegacyManualTemperature = arguments.ManualTemperature;
            _probeName = arguments.Name;

            bool ok;
            
            switch (arguments.ParameterId)
            {
                case ParameterId.pH:
                    ok =  CreatepHProbe(arguments.PhIso);
                    break;
                    
                case ParameterId.ORP:
                    ok = CreateOrpProbe();
                    break;
                    
                case ParameterId.ISE:
                    ok = CreateIseProbe();
                    break;
                
                default:
                    Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.SetToStandardIntellical - Unknown parameter id= {1}", Header, arguments.ParameterId);
                    return false;
            }
            
            if (!ok)
            {
                Logger.Log(LoggerSeverity.Error, "PROBE", "{0}.SetToStandardIntellical KO", Header);
            }
            return ok;
        }

        /// <summary>
        /// ISE gives 50 and ORP gives 80; pH and every other id fall back to 110.
        /// </summary>
        public static float GetOverRangeTemperature(ParameterId parameterId)
        {
            switch (parameterId)
            {
                case ParameterId.ISE:
                    return OverRangeTemperatureIse;
                case ParameterId.ORP:
                    return OverRangeTemperatureOrp;
                default:
                    return OverRangeTemperaturePh;
            }
        }

        /// <summary>
        /// ISE and ORP give 0; pH and every other id fall back to -10.
        /// </summary>
        public static float GetUnderRangeTemperature(ParameterId parameterId)
        {
            switch (parameterId)
            {
                case ParameterId.ISE:
                    return UnderRangeTemperatureIse;
                case ParameterId.ORP:
                    return UnderRangeTemperatureOrp;
                default:
                    return UnderRangeTemperaturePh;
            }
        }

        /// <summary>
        /// Rewrites the probe definition as pH with two forms, pH then potential, and two
        /// measurements, potential at location 1 and temperature at location 2. It then builds a
        /// hard-coded calibration, a one-entry history and a specific definition, and saves all of
        /// them.
        /// </summary>
        private bool CreatepHProbe(double pHiso)
        {
            ProbeDefinition.ProbeName = _probeName;
            // The break at the end means only the first parameter is rewritten. With an empty
            // Parameters list nothing is changed, but the saves below still run.
            foreach (ProbeDefinitionParameter parameter in ProbeDefinition.Parameters)
            {
                parameter.ParameterId = (int) ParameterId.pH;
                parameter.Forms.Clear();
                parameter.Forms.Add(new ProbeDefinitionForm
                {
                    OverRange = DefaultMaximumpH,
                    UnderRange = DefaultMinimumpH,
                    MaxResolution = 3
                });
                parameter.Forms.Add(new ProbeDefinitionForm
                {
                    OverRange = DefaultMaximumPotential,
                    UnderRange = DefaultMinimumPotential,
                    MaxResolution = 1
                });
                parameter.Measurements.Clear();
                parameter.Measurements.Add(new ProbeDefinitionMeasurement
                {
                    BoardLocation = 1,
                    MeasurementLocation = 1,
                    MaxResolution = 1,
                    OverRange = DefaultMaximumPotential,
                    UnderRange = DefaultMinimumPotential,
                });
                parameter.Measurements.Add(new ProbeDefinitionMeasurement
                {
                    BoardLocation = 1,
                    MeasurementLocation = 2,
                    MaxResolution = 1,
                    OverRange = OverRangeTemperaturePh,
                    UnderRange = UnderRangeTemperaturePh,
                });
                break;
            }
            
            // The calibration date becomes the current time, and pHIso comes from the caller,
            // narrowed to float.
            pHIntellicalCalibrationResult calibrationResult = pHIntellicalCalibrationResult.CreateWithHardCodedValues();
            calibrationResult.Date = DateTime.Now;
            calibrationResult.pHIso = (float) pHiso;
            
            // The history's single entry mirrors the new calibration's date, offset and slope.
            pHCalibrationHistory calibHistory = new pHCalibrationHistory{new pHIntellicalLightCalibrationResult
                                                                        {
                                                                            Date = calibrationResult.Date,
                                                                            Offset = calibrationResult.Offset,
                                                                            Slope = calibrationResult.Slope
                                                                        }};

            pHSpecificProbeDefinition specDef = pHSpecificProbeDefinition.CreateWithHardCodedValues();
            // The manual temperature stored by SetToStandardIntellical goes into the specific
            // definition.
            specDef.ManualTemperatureValue = (float) LegacyManualTemperature;

            // The saves run in order: probe definition, current calibration, history, specific
            // definition. The first failure skips every later save, and steps already written are
            // not undone.
            bool ok = SaveProbeDefinition();
            if (ok)
            {
                ok = SaveCurrentCalibration(calibrationResult.ToUshortArray());
            }
            if (ok)
            {
                ok = SaveCalibrationHistory(calibHistory.ToUshortArray());
            }
            if (ok)
            {
                ok = SaveSpecificProbeDefinition(specDef.ToUshortArray());
            }

            return ok;
        }

        /// <summary>
        /// Same sequence as CreatepHProbe, but with a single potential form and an offset-only
        /// calibration and history.
        /// </summary>
        private bool CreateOrpProbe()
        {
            ProbeDefinition.ProbeName = _probeName;
            foreach (ProbeDefinitionParameter parameter in ProbeDefinition.Parameters)
            {
                parameter.ParameterId = (int) ParameterId.ORP;
                parameter.Forms.Clear();
                parameter.Forms.Add(new ProbeDefinitionForm
                {
                    OverRange = DefaultMaximumPotential,
                    UnderRange = DefaultMinimumPotential,
                    MaxResolution = 1
                });
                parameter.Measurements.Clear();
                parameter.Measurements.Add(new ProbeDefinitionMeasurement
                {
                    BoardLocation = 1,
                    MeasurementLocation = 1,
                    MaxResolution = 1,
                    OverRange = DefaultMaximumPotential,
                    UnderRange = DefaultMinimumPotential,
                });
                parameter.Measurements.Add(new ProbeDefinitionMeasurement
                {
                    BoardLocation = 1,
                    MeasurementLocation = 2,
                    MaxResolution = 1,
                    OverRange = OverRangeTemperatureOrp,
                    UnderRange = UnderRangeTemperatureOrp,
                });
                break;
            }

            // Only the date is replaced; the offset keeps its hard-coded value and is copied into
            // the history below.
            OrpIntellicalCalibrationResult calibrationResult = OrpIntellicalCalibrationResult.CreateWithHardCodedValues();
            calibrationResult.Date = DateTime.Now;
            
            OrpCalibrationHistory calibHistory = new OrpCalibrationHistory{new OrpIntellicalLightCalibrationResult
                                                                        {
                                                                            Date = calibrationResult.Date,
                                                                            Offset = calibrationResult.Offset,
                                                                        }};

            // Unlike the pH path, the hard-coded values are applied to a new instance through
            // SetHardCodedSpecificProbeDefinition.
            OrpSpecificProbeDefinition specDef = new OrpSpecificProbeDefinition();
            specDef.SetHardCodedSpecificProbeDefinition();
            specDef.ManualTemperatureValue = (float) LegacyManualTemperature;

            // Uses the same stop-at-first-failure chain as CreatepHProbe.
            bool ok = SaveProbeDefinition();
            if (ok)
            {
                ok = SaveCurrentCalibration(calibrationResult.ToUshortArray());
            }
            if (ok)
            {
                ok = SaveCalibrationHistory(calibHistory.ToUshortArray());
            }
            if (ok)
            {
                ok = SaveSpecificProbeDefinition(specDef.ToUshortArray());
            }

            return ok;
        }

        /// <summary>
        /// Same sequence as the other Create methods. Its first form spans 0.014 to 14000 at
        /// resolution 3, and its second form spans the potential range.
        /// </summary>
        private bool CreateIseProbe()
        {
            ProbeDefinition.ProbeName = _probeName;
            foreach (ProbeDefinitionParameter parameter in ProbeDefinition.Parameters)
            {
                parameter.ParameterId = (int) ParameterId.ISE;
                parameter.Forms.Clear();
                parameter.Forms.Add(new ProbeDefinitionForm
                {
                    UnderRange = 0.014f,
                    OverRange = 14000f,
                    MaxResolution = 3
                });
                parameter.Forms.Add(new ProbeDefinitionForm
                {
                    OverRange = DefaultMaximumPotential,
                    UnderRange = DefaultMinimumPotential,
                    MaxResolution = 1
                });
                parameter.Measurements.Clear();
                parameter.Measurements.Add(new ProbeDefinitionMeasurement
                {
                    BoardLocation = 1,
                    MeasurementLocation = 1,
                    MaxResolution = 1,
                    OverRange = DefaultMaximumPotential,
                    UnderRange = DefaultMinimumPotential,
                });
                parameter.Measurements.Add(new ProbeDefinitionMeasurement
                {
                    BoardLocation = 1,
                    MeasurementLocation = 2,
                    MaxResolution = 1,
                    OverRange = OverRangeTemperatureIse,
                    UnderRange = UnderRangeTemperatureIse,
                });
                break;
            }

            // The history entry copies SensivityAt25C_S25PC, StandarElectrodePotencial_E0 and
            // DetectionLimit_C0 from this hard-coded result.
            ISEIntellicalCalibrationResult calibrationResult = ISEIntellicalCalibrationResult.CreateHardCodedCalibrationResult();
            calibrationResult.Date = DateTime.Now;
            
            ISECalibrationHistory calibHistory = new ISECalibrationHistory{new ISEIntellicalLightCalibrationResult
                                                                        {
                                                                            Date = calibrationResult.Date,
                                                                            SensivityAt25C_S25PC = calibrationResult.SensivityAt25C_S25PC,
                                                                            StandarElectrodePotencial_E0 = calibrationResult.StandarElectrodePotencial_E0,
                                                                            DetectionLimit_C0 = calibrationResult.DetectionLimit_C0,
                                                                        }};

            ISESpecificProbeDefinition specDef = new ISESpecificProbeDefinition();
            specDef.SetHardCodedSpecificProbeDefinition();
            specDef.ManualTemperatureValue = (float) LegacyManualTemperature;

            // Uses the same stop-at-first-failure chain as CreatepHProbe.
            bool ok = SaveProbeDefinition();
            if (ok)
            {
                ok = SaveCurrentCalibration(calibrationResult.ToUshortArray());
            }
            if (ok)
            {
                ok = SaveCalibrationHistory(calibHistory.ToUshortArray());
            }
            if (ok)
            {
                ok = SaveSpecificProbeDefinition(specDef.ToUshortArray());
            }

            return ok;
        }

        /// <summary>
        /// Also called from the measurement callback on a bad answer. It removes the transaction
        /// before raising the disconnected event.
        /// </summary>
        public override void Disconnect()
        {
            TransactionManager.RemoveBackgroundTransaction(_measurementTransaction);
            OnDisconnected();
        }
    }
}
