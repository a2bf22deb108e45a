/*
 * Fills a property group with the editable settings of each non-titration method type, plus the
 * Pt-Pt electrode settings. Each helper appends EditableProperty items to the group it is given. A
 * property pairs a getter lambda, which formats the current value with DisplayCulture, with an
 * optional setter lambda that writes into the model object. Numeric modifiers carry minimum and
 * maximum bounds, and sometimes a resolution. Expert mode decides whether some settings are shown
 * or editable. The Pt-Pt helper adds fields for imposed current or imposed voltage depending on
 * the working mode it reads when it runs.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Data;
using System.Linq;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    internal static partial class ApplicationPropertiesExtractor
    {
        /// <summary>
        /// Adds five settings in a fixed order: addition duration, stirrer speed, stirring
        /// duration, preparation duration and pump.
        /// </summary>
        private static void GetSampleBatchPreparationMethodProperties(SampleBatchPreparationMethod method, ICollection<EditableProperty> group)
        {
            // The addition duration is an integer from 0 to 300 seconds.
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_AdditionDuration,
                Description = Resources.ApplicationEdit_AdditionDurationHelp,
                Modifier = new IntegerPropertyModifier(
                    () => method.AdditionDuration.ToString(DisplayCulture),
                    duration => method.AdditionDuration = duration)
                    {
                        Maximum = 300,
                        Minimum = 0
                    },
                Unit = "s"
            });

            // The stirrer speed is a percentage from 0 to 100.
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_StirrerSpeed,
                Description = Resources.ApplicationEdit_StirrerSpeedHelp,
                Modifier = new IntegerPropertyModifier(
                    () => method.StirrerSpeed.ToString(DisplayCulture),
                    speed => method.StirrerSpeed = speed)
                    {
                        Maximum = 100,
                        Minimum = 0
                    },
                Unit = "%"
            });

            // The stirring duration uses the same 0 to 300 second range as the addition duration,
            // but has its own help text.
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_StirringDuration,
                Description = Resources.ApplicationEdit_StirringDurationForPreparationHelp,
                Modifier = new IntegerPropertyModifier(
                    () => method.StirrerDuration.ToString(DisplayCulture),
                    duration => method.StirrerDuration = duration)
                    {
                        Maximum = 300,
                        Minimum = 0
                    },
                Unit = "s"
            });

            // The preparation duration allows a longer range, 0 to 900 seconds.
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_PreparationDuration,
                Description = Resources.ApplicationEdit_PreparationDurationHelp,
                Modifier = new IntegerPropertyModifier(
                    () => method.PreparationDuration.ToString(DisplayCulture),
                    duration => method.PreparationDuration = duration)
                    {
                        Maximum = 900,
                        Minimum = 0
                    },
                Unit = "s"
            });
            // The pump is shown by its enum description, and the chosen description is turned back
            // into a PumpId through EnumHelper.FromDescription.
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_PumpId,
                Description = Resources.ApplicationEdit_PumpIdHelp,
                Modifier = new EnumPropertyModifier(
                    () => method.PumpId.GetDescription(),
                    value => method.PumpId = (PumpId)EnumHelper.FromDescription(PumpId.One, value),
                    null, PumpId.One.EnumerateDescription())
            });
        }

        /// <summary>
        /// The message, stirrer speed, hide flag and both acceptance limits are always added; the
        /// resolution choice is added only in expert mode.
        /// </summary>
        private static void GetInputValueMethodProperties(InputValueMethod method, ICollection<EditableProperty> group, bool expertMode)
        {
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_Message,
                Description = Resources.ApplicationEdit_MessageHelp,
                Modifier = new StringPropertyModifier(() => method.Message)
            });

            // The method name is formatted into the help text once, when the property is built, so
            // a later name change does not show here until the group is built again.
            string message = string.Format(Resources.ApplicationEdit_StirrerMessageMethodSpeedHelp, method.Name);
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_StirrerSpeed,
                Description = message,
                Modifier = new IntegerPropertyModifier(
                    () => method.StirrerSpeed.ToString(DisplayCulture),
                    speed => method.StirrerSpeed = speed)
                    {
                        Maximum = 100,
                        Minimum = 0
                    },
                Unit = "%"
            });

            // Only expert users see the resolution setting; it also sets the resolution of the
            // acceptance-limit fields below.
            if (expertMode)
            {
                group.Add(new EditableProperty
                {
                    Name = Resources.ApplicationEdit_InputValueResolution,
                    Description = Resources.ApplicationEdit_InputValueResolutionHelp,
                    Modifier = new EnumPropertyModifier(
                        () => method.Resolution.GetDescription(),
                        resolution => method.Resolution = (Resolution)EnumHelper.FromDescription(Resolution.OneDecimal, resolution),
                        null, Resolution.OneDecimal.EnumerateDescription())
                });
            }

            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_Hide,
                Description = Resources.ApplicationEdit_ResultHideHelp,
                Modifier = new BooleanPropertyModifier(
                    () => method.Hide ? Resources.Yes : Resources.No,
                    hide => method.Hide = hide)
            });

            // In expert mode the minimum limit is editable from 0 up to the current maximum;
            // otherwise only a getter is supplied. The bounds are copied when the modifier is
            // built, so with a maximum of 50 the minimum stays capped at 50 until the group is
            // built again.
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_InputValueAcceptanceMinLimit,
                Description = Resources.ApplicationEdit_InputValueAcceptanceMinLimitHelp,
                Modifier = expertMode
                    ? new DoublePropertyModifier(
                          () => method.AcceptanceLimit.Minimum.ToString(DisplayCulture),
                          minimum => method.AcceptanceLimit.Minimum = minimum)
                          {
                              Minimum = 0,
                              Maximum = method.AcceptanceLimit.Maximum,
                              Resolution = method.Resolution
                          }
                    : new DoublePropertyModifier(() => method.AcceptanceLimit.Minimum.ToString(DisplayCulture)),
                Unit = MeasurementUnit.GetMeasurementUnit(method.MeasureId)
            });
            // The maximum limit runs from the current minimum to 99999, so, for example, a minimum
            // of 2 keeps the maximum at 2 or above. Both limits use the unit that MeasurementUnit
            // gives for the method's MeasureId.
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_InputValueAcceptanceMaxLimit,
                Description = Resources.ApplicationEdit_InputValueAcceptanceMaxLimitHelp,
                Modifier = expertMode
                    ? new DoublePropertyModifier(
                        () => method.AcceptanceLimit.Maximum.ToString(DisplayCulture),
                        maximum => method.AcceptanceLimit.Maximum = maximum)
                        {
                            Minimum = method.AcceptanceLimit.Minimum,
                            Maximum = 99999,
                            Resolution = method.Resolution
                        }
                    : new DoublePropertyModifier(() => method.AcceptanceLimit.Maximum.ToString(DisplayCulture)),
                Unit = MeasurementUnit.GetMeasurementUnit(method.MeasureId)
            });
        }

        /// <summary>
        /// Holds the same message and stirrer speed pair as the input value method, without the
        /// expert-only and acceptance settings.
        /// </summary>
        private static void GetMessageMethodProperties(MessageMethod method, ICollection<EditableProperty> group)
        {
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_Message,
                Description = Resources.ApplicationEdit_MessageHelp,
                Modifier = new StringPropertyModifier(() => method.Message)
            });

            string message = string.Format(Resources.ApplicationEdit_StirrerMessageMethodSpeedHelp, method.Name);
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_StirrerSpeed,
                Description = message,
                Modifier = new IntegerPropertyModifier(
                    () => method.StirrerSpeed.ToString(DisplayCulture),
                    speed => method.StirrerSpeed = speed)
                    {
                        Maximum = 100,
                        Minimum = 0
                    },
                Unit = "%"
            });
        }

        /// <summary>
        /// The duration is a double from 0 to 300 with one decimal, and its unit text comes from
        /// the description of the method's Time unit.
        /// </summary>
        private static void GetAgitationMethodProperties(AgitationMethod method, ICollection<EditableProperty> group)
        {
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_Duration,
                Description = Resources.ApplicationEdit_DurationStirringHelp,
                Modifier = new DoublePropertyModifier(
                    () => method.Time.Value.ToString(DisplayCulture),
                    value => method.Time.Value = value)
                    {
                        Minimum = 0,
                        Maximum = 300,
                        Resolution = Resolution.OneDecimal
                    },
                Unit = method.Time.Unit.GetDescription()
            });

            // The stirrer speed is an integer percentage from 0 to 100.
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_StirrerSpeed,
                Description = Resources.ApplicationEdit_StirrerSpeedHelp,
                Modifier = new IntegerPropertyModifier(
                    () => method.StirrerSpeed.ToString(DisplayCulture),
                    speed => method.StirrerSpeed = speed)
                    {
                        Maximum = 100,
                        Minimum = 0
                    },
                Unit = "%"
            });

            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_Message,
                Description = Resources.ApplicationEdit_MessageHelp,
                Modifier = new StringPropertyModifier(() => method.Message)
            });
        }

        /// <summary>
        /// Adds the reagent name, the pump, the duration and the stirrer speed in that order.
        /// </summary>
        private static void GetAuxiliaryMethodProperties(AuxiliaryAdditionMethod method, ICollection<EditableProperty> group, bool expertMode, IModelParameters modelParameters)
        {
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_Reagent,
                Description = Resources.ApplicationEdit_ReagentHelp,
                Modifier = new StringPropertyModifier(
                    () => method.AuxiliaryName,
                    value => method.AuxiliaryName = value)
            });
            // The pump is editable only in expert mode on a model with at least one internal
            // peristaltic pump. In all other cases the modifier gets only a getter that shows the
            // current pump. The editable list is built from InternalPumpId descriptions.
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_PumpId,
                Description = Resources.ApplicationEdit_PumpIdHelp,
                Modifier = expertMode && modelParameters.NumberOfInternalPeristaticPumps > 0
                    ? new EnumPropertyModifier(
                        () => method.PumpId.GetDescription(),
                        pump => method.PumpId = (PumpId)EnumHelper.FromDescription(PumpId.One, pump),
                        null, InternalPumpId.Two.EnumerateDescription())
                    : new EnumPropertyModifier(() => method.PumpId.GetDescription())
            });

            // The addition duration allows 0 to 150 with one decimal, in the unit described by
            // Time.Unit.
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_Duration,
                Description = Resources.ApplicationEdit_DurationHelp,
                Modifier = new DoublePropertyModifier(
                    () => method.Time.Value.ToString(DisplayCulture),
                    value => method.Time.Value = value)
                    {
                        Minimum = 0,
                        Maximum = 150,
                        Resolution = Resolution.OneDecimal
                    },
                Unit = method.Time.Unit.GetDescription()
            });


            // Uses the addition-specific help text for stirrer speed, with the usual 0 to 100
            // percent range.
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_StirrerSpeed,
                Description = Resources.ApplicationEdit_StirrerSpeedAdditionHelp,
                Modifier = new IntegerPropertyModifier(
                    () => method.StirrerSpeed.ToString(DisplayCulture),
                    speed => method.StirrerSpeed = speed)
                    {
                        Maximum = 100,
                        Minimum = 0
                    },
                Unit = "%"
            });
        }

        /// <summary>
        /// Leveling has a single duration setting, from 0 to 60 with integer resolution.
        /// </summary>
        private static void GetLevelingMethodProperties(LevelingMethod method, ICollection<EditableProperty> group)
        {
            group.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_Duration,
                Description = Resources.ApplicationEdit_DurationHelp,
                Modifier = new DoublePropertyModifier(
                    () => method.Time.Value.ToString(DisplayCulture),
                    value => method.Time.Value = value)
                    {
                        Minimum = 0,
                        Maximum = 60,
                        Resolution = Resolution.Integer
                    },
                Unit = method.Time.Unit.GetDescription()
            });
        }

        /// <summary>
        /// Adds nothing unless the electrode's measurement parameters are Pt-Pt parameters and
        /// expert mode is on. After that it adds a working-mode choice and then the imposed current
        /// or imposed voltage fields that match the mode.
        /// </summary>
        private static void GetPtPtMeasurementParameters(ElectrodeRequirement electrode, ToutatisApplication application, ICollection<EditableProperty> group, bool expertMode)
        {
            // The 'as' cast gives null for any other parameter type, and the check below then ends
            // the method.
            PtPtMeasurementParameters ptPtMeasurementParameters = electrode.Measurement as PtPtMeasurementParameters;

            if (ptPtMeasurementParameters is null)
            {
                return;
            }

            if (!expertMode)
            {
                return;
            }

            // A Celsius measurement offers the imposed-voltage modes, and any other measurement
            // type offers the imposed-current modes. The setter maps the chosen description back
            // to a PtPtWorkingMode through PtPtWorkingModeHelper.
            if (electrode.Selection.MeasurementType == MeasureId.Celsius)
            {
                group.Add(new EditableProperty
                {
                    Name = Resources.ApplicationEdit_PtPtWorkingMode,
                    Description = Resources.ApplicationEdit_PtPtVoltageModeHelp,
                    Modifier = new EnumPropertyModifier(
                        () => ptPtMeasurementParameters.WorkingMode.PtPtWorkingModeToPtPtVoltageMode().GetDescription(),
                        mode => ptPtMeasurementParameters.WorkingMode = PtPtWorkingModeHelper.PtPtVoltageModeToPtPtWorkingMode(PtPtVoltageMode.ContinuousImposedVoltage, mode),
                        null, PtPtVoltageMode.ContinuousImposedVoltage.EnumerateDescription())
                });
            }
            else
            {
                group.Add(new EditableProperty
                {
                    Name = Resources.ApplicationEdit_PtPtWorkingMode,
                    Description = Resources.ApplicationEdit_PtPtCurrentModeHelp,
                    Modifier = new EnumPropertyModifier(
                        () => ptPtMeasurementParameters.WorkingMode.PtPtWorkingModeToPtPtCurrentMode().GetDescription(),
                        mode => ptPtMeasurementParameters.WorkingMode = PtPtWorkingModeHelper.PtPtCurrentModeToPtPtWorkingMode(PtPtCurrentMode.ContinuousImposedCurrent, mode),
                        null, PtPtCurrentMode.ContinuousImposedCurrent.EnumerateDescription())
                }
                    );
            }
            // True when any titrant has a calibration method; an empty titrant list gives false,
            // and the calibration-specific fields are then left out.
            bool isPowerFunctionApplication = application.Titrants.Any(titrant => !ReferenceEquals(titrant.CalibrationMethod, null));

            // The working mode is read once here, so changing it through the property above does
            // not swap the current and voltage fields until the group is built again.
            PtPtWorkingMode workingMode = ptPtMeasurementParameters.WorkingMode;

            switch (workingMode)
            {
                // Both current modes share one imposed current field, an integer from -200 to 200
                // in the unit described by CurrentUnit.uA.
                case PtPtWorkingMode.ContinuousImposedCurrent:
                case PtPtWorkingMode.AlternatingImposedCurrent:
                    {
                        group.Add(new EditableProperty
                        {
                            Name = Resources.ApplicationEdit_PtPtImposedCurrent,
                            Description = Resources.ApplicationEdit_PtPtImposedCurrentHelp,
                            Modifier = new IntegerPropertyModifier(
                                () => ptPtMeasurementParameters.ImposedCurrentValue.ToString(DisplayCulture),
                                x => ptPtMeasurementParameters.ImposedCurrentValue = x)
                            {
                                Minimum = -200,
                                Maximum = 200
                            },
                            Unit = CurrentUnit.uA.GetDescription()
                        });
                        // A second current field, for titrant calibration, is added only when some
                        // titrant has a calibration method.
                        if (isPowerFunctionApplication)
                        {
                            group.Add(new EditableProperty
                            {
                                Name = Resources.ApplicationEdit_PtPtImposedCurrentOnTitrantCalibration,
                                Description = Resources.ApplicationEdit_PtPtImposedCurrentOnTitrantCalibrationHelp,
                                Modifier = new IntegerPropertyModifier(
                                    () => ptPtMeasurementParameters.ImposedCurrentValueCalibration.ToString(DisplayCulture),
                                    x => ptPtMeasurementParameters.ImposedCurrentValueCalibration = x)
                                {
                                    Minimum = -200,
                                    Maximum = 200
                                },
                                Unit = CurrentUnit.uA.GetDescription()
                            });
                        }
                        break;
                    }
                // All three voltage modes share an imposed voltage field from -1500 to 1500 mV.
                case PtPtWorkingMode.AlternatingImposedVoltage:
                case PtPtWorkingMode.ContinuousImposedVoltage:
                case PtPtWorkingMode.ContinuousSwitchImposedVoltage:
                    {
                        group.Add(new EditableProperty
                        {
                            Name = Resources.ApplicationEdit_PtPtImposedVoltage,
                            Description = Resources.ApplicationEdit_PtPtImposedVoltageHelp,
                            Modifier = new IntegerPropertyModifier(
                                () => ptPtMeasurementParameters.ImposedVoltageValue.ToString(DisplayCulture),
                                x => ptPtMeasurementParameters.ImposedVoltageValue = x)
                            {
                                Minimum = -1500,
                                Maximum = 1500
                            },
                            Unit = VoltageUnit.mV.GetDescription()
                        });
                        // As with current, the calibration voltage field appears only when some
                        // titrant has a calibration method.
                        if (isPowerFunctionApplication)
                        {
                            group.Add(new EditableProperty
                            {
                                Name = Resources.ApplicationEdit_PtPtImposedVoltageOnTitrantCalibration,
                                Description = Resources.ApplicationEdit_PtPtImposedVoltageOnTitrantCalibrationHelp,
                                Modifier = new IntegerPropertyModifier(
                                    () => ptPtMeasurementParameters.ImposedVoltageValueCalibration.ToString(DisplayCulture),
                                    x => ptPtMeasurementParameters.ImposedVoltageValueCalibration = x)
                                {
                                    Minimum = -1500,
                                    Maximum = 1500
                                },
                                Unit = VoltageUnit.mV.GetDescription()
                            });
                        }
                        break;
                    }

                // Any other working mode adds no value fields, so the group then holds only the
                // working-mode choice.
                default:
                    break;
            }
        }
    }
}
