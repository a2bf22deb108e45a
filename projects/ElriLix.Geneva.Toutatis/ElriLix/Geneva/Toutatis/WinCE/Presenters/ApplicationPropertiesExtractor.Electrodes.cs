/*
 * Builds one editable properties section per electrode requirement of an application and returns
 * the sections in electrode order. Each section gets rows in this order: selection, generic
 * calibration, conductivity or pH calibration (found by type tests), fixed buffers, then
 * measurement rows from GetPtPtMeasurementParameters and conductivity temperature compensation.
 * expertMode decides which rows exist and whether each row gets a setter; a row built with only a
 * getter cannot write back. Several rows depend on values read while building, so a section shows
 * a changed type only after it is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using static ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    #region ApplicationPropertiesExtractor

    internal static partial class ApplicationPropertiesExtractor
    {
		#region Electrodes

		/// <summary>
		/// An application with no electrodes yields an empty list. The temperature unit is used
		/// only for the pH maximum temperature variation row.
		/// </summary>
		private static IEnumerable<PropertiesGroup> GetElectrodesProperties(ToutatisApplication application, Boolean expertMode, TemperatureUnit temperatureUnit)
		{
			List<PropertiesGroup> result = new List<PropertiesGroup>();

			foreach (ElectrodeRequirement electrode in application.Electrodes)
			{
				// Selection section
				ElectrodeSelectionParameters selection = electrode.Selection;

				// The section is added to the result before it is filled, and every later row for
				// this electrode goes into it.
				PropertiesGroup electrodeSection = new PropertiesGroup
				{
					Name = ApplicationEdit_ElectrodeSection,
					Type = TypeOfPropertyGroup.Editable
				};
				result.Add(electrodeSection);

				// The measurement type is shown through its description and never gets a setter in
				// either mode.
				electrodeSection.Add(new EditableProperty
                {
                    Name = ApplicationEdit_Type,
                    Description = ApplicationEdit_TypeProbeHelp,
					Modifier = new StringPropertyModifier(() => selection.MeasurementType.GetDescription())
				});

				if (expertMode)
				{
					electrodeSection.Add(new EditableProperty
					{
						Name = ApplicationEdit_PartOfName,
						Description = ApplicationEdit_PartOfNameHelp,
						Modifier = new StringPropertyModifier(() => selection.PartOfName)
					});
				}

				// The preferred name gets a setter only in expert mode; otherwise the same value
				// is displayed with no setter.
				electrodeSection.Add(new EditableProperty
				{
					Name = ApplicationEdit_PreferredName,
                    Description = ApplicationEdit_PreferredNameHelp,
                    Modifier = expertMode
						? new StringPropertyModifier(() => selection.PreferredName,
							preferredName => { selection.PreferredName = preferredName; })
						: new StringPropertyModifier(() => selection.PreferredName)
				});

				// Calibration section
				if (electrode.Calibration != null)
				{
					// When Calibration is null, this block is skipped. Both the conductivity and
					// pH casts below then give null too, so the section keeps only its selection
					// and measurement rows.
					ElectrodeCalibrationParameters calibration = electrode.Calibration;

					// The reminder is an integer count of days from 0 to 999, editable in both
					// modes, as is the stirrer speed from 0 to 100 percent below.
					electrodeSection.Add(new EditableProperty
					{
						Name = ApplicationEdit_CalibrationReminder,
                        Description = ApplicationEdit_CalibrationReminderHelp,
                        Modifier = new IntegerPropertyModifier(() => calibration.Reminder.ToString(DisplayCulture),
							days => { calibration.Reminder = days; }) {Minimum = 0, Maximum = 999},
						Unit = ApplicationEdit_Days
					});

					// The criteria unit is read once per electrode and becomes the unit label of
					// the stability variation row.
					String criteriaUnit = electrode.CriteriaUnit();
					if (expertMode)
					{
						electrodeSection.Add(new EditableProperty
						{
							Name = ApplicationEdit_MaxStabilityCriteriaVariation,
                            Description = ApplicationEdit_MaxStabilityCriteriaVariationHelp,
                            Modifier = new DoublePropertyModifier(() => calibration.StabilityCriteriaVariation.ToString(DisplayCulture), criteriaVariation => { calibration.StabilityCriteriaVariation = criteriaVariation; }),
							Unit = criteriaUnit
						});
						// The maximum stability time is bounded from 0 to 600 seconds, while the
						// variation row above has no bounds set.
						electrodeSection.Add(new EditableProperty
						{
							Name = ApplicationEdit_MaxStabilityCriteriaTime,
                            Description = ApplicationEdit_MaxStabilityCriteriaTimeHelp,
                            Modifier = new IntegerPropertyModifier(() => calibration.StabilityCriteriaMaxTime.ToString(DisplayCulture), maxTime => { calibration.StabilityCriteriaMaxTime = maxTime; }) {Minimum = 0, Maximum = 600},
							Unit = "s"
						});
					}
					electrodeSection.Add(new EditableProperty
					{
						Name = ApplicationEdit_StirrerSpeed,
                        Description = ApplicationEdit_StirrerElectrodeCalibrationSpeedHelp,
                        Modifier = new IntegerPropertyModifier(() => calibration.StirrerSpeed.ToString(DisplayCulture), speed => { calibration.StirrerSpeed = speed; }) {Maximum = 100, Minimum = 0},
						Unit = "%"
					});
				}

				// Conductivity calibration parameters
				var conductivityCalibrationParameters = electrode.Calibration as ConductivityCalibrationParameters;
				// The as cast yields null both for non-conductivity calibrations and for a null
				// Calibration, so this block runs only for conductivity parameters.
				if (conductivityCalibrationParameters != null)
				{
					// Calibration type is a choice list in expert mode and a getter-only display
					// otherwise. The picked description is mapped back to
					// ConductivityCalibrationType, with Fixed selecting the enum type.
					electrodeSection.Add(new EditableProperty
					{
						Name = ApplicationEdit_CalibrationType,
                        Description = ApplicationEdit_CalibrationTypeHelp,
                        Modifier = expertMode
                        ? new EnumPropertyModifier(() => conductivityCalibrationParameters.CalibrationType.GetDescription(), type => { conductivityCalibrationParameters.CalibrationType = (ConductivityCalibrationType)EnumHelper.FromDescription(ConductivityCalibrationType.Fixed, type); }, null, ConductivityCalibrationType.Fixed.EnumerateDescription())
						: new EnumPropertyModifier(() => conductivityCalibrationParameters.CalibrationType.GetDescription())
					});

					String typeDescription = conductivityCalibrationParameters.FixedStandardType.GetDescription();
					String currentBufferShortDescription;
					try
					{
						// The short form keeps the text before the first comma and adds an
						// ellipsis, so a description "A, B" shows as "A...". With no comma,
						// IndexOf returns -1 and Substring throws; a null description also throws.
						// In both cases the catch keeps the description unchanged.
						currentBufferShortDescription = typeDescription.Substring(0, typeDescription.IndexOf(',')) + "...";
					}
					catch (Exception)
					{
						currentBufferShortDescription = typeDescription;
					}
					// The getter returns the short text captured when the section was built. After
					// a new standard type is picked, the shown value and the full description in
					// the help text change only on rebuild.
					electrodeSection.Add(new EditableProperty
					{
						Name = ApplicationEdit_CalibrationFixedStandardType,
						Description = ApplicationEdit_CalibrationFixedStandardTypeHelp + Environment.NewLine + ApplicationEdit_BufferSetHelpPart2 + conductivityCalibrationParameters.FixedStandardType.GetDescription(),
						Modifier = new EnumPropertyModifier(() => currentBufferShortDescription, type => { conductivityCalibrationParameters.FixedStandardType = (ConductivityStandardType)EnumHelper.FromDescription(ConductivityStandardType.KCl_1D, type); }, null, ConductivityStandardType.KCl_1D.EnumerateDescription())
					});

					electrodeSection.Add(new EditableProperty
					{
						Name = ApplicationEdit_CellConstantMin,
                        Description = ApplicationEdit_CellConstantMinMaxHelp,
                        Modifier = expertMode
						? new DoublePropertyModifier(
							() => conductivityCalibrationParameters.CellConstantLimit.Minimum.ToString(DisplayCulture),
							min => { conductivityCalibrationParameters.CellConstantLimit.Minimum = min; })
						{
							// The minimum's upper bound is the current maximum, copied at build
							// time. For example, with limits 0.5 and 2.0, the minimum may rise to
							// 2.0 and the maximum row below may fall to 0.5. Both rows use three
							// decimals.
							Maximum = conductivityCalibrationParameters.CellConstantLimit.Maximum,
							Resolution = ElriLix.Geneva.WinCE.Tools.Resolution.ThreeDecimals
						}
                        : new DoublePropertyModifier(() => conductivityCalibrationParameters.CellConstantLimit.Minimum.ToString(DisplayCulture)),
						Unit = CellConstantUnit.PerCm.GetDescription()
					});

					electrodeSection.Add(new EditableProperty
					{
						Name = ApplicationEdit_CellConstantMax,
                        Description = ApplicationEdit_CellConstantMinMaxHelp,
                        Modifier = expertMode
						? new DoublePropertyModifier(
							() => conductivityCalibrationParameters.CellConstantLimit.Maximum.ToString(DisplayCulture),
							max => { conductivityCalibrationParameters.CellConstantLimit.Maximum = max; })
						{
							Minimum = conductivityCalibrationParameters.CellConstantLimit.Minimum,
							Resolution = ElriLix.Geneva.WinCE.Tools.Resolution.ThreeDecimals
						}
                        : new DoublePropertyModifier(() => conductivityCalibrationParameters.CellConstantLimit.Maximum.ToString(DisplayCulture)),
						Unit = CellConstantUnit.PerCm.GetDescription()
					});
				}

				// pH calibration parameters
				var pHParameters = electrode.Calibration as pHCalibrationParameters;
				// pH calibrations get stirring delay and temperature variation in expert mode,
				// then slope and offset limits, the calibration type and, for Auto, the buffer
				// set.
				if (pHParameters != null)
				{
					if (expertMode)
					{
						// Stirring delay is an integer from 0 to 300, labelled with _durationUnit.
						electrodeSection.Add(new EditableProperty
						{
							Name = ApplicationEdit_StirringDuration,
							Description = ApplicationEdit_StirringDurationHelp,
							Modifier = new IntegerPropertyModifier(() => pHParameters.StirringDelay.ToString(DisplayCulture),
								stirringDelay => { pHParameters.StirringDelay = stirringDelay; }) {Maximum = 300, Minimum = 0},
							Unit = _durationUnit
						});
						// The temperature variation is shown converted to the caller's temperature
						// unit and has no setter, even in expert mode.
						electrodeSection.Add(new EditableProperty
						{
							Name = ApplicationEdit_MaxTemperatureVariation,
                            Description = ApplicationEdit_MaxTemperatureVariationHelp,
                            Modifier = new DoublePropertyModifier(() => pHParameters.GetMaximumTemperatureVariation(temperatureUnit).ToString(DisplayCulture)),
							Unit = temperatureUnit.GetDescription()
						});
					}

					// Slope
					electrodeSection.Add(new EditableProperty
					{
						Name = ApplicationEdit_CalibrationMinSlope,
                        Description = ApplicationEdit_CalibrationMinMaxSlopeHelp,
                        Modifier = expertMode
						? new DoublePropertyModifier(() => pHParameters.SlopeLimit.Minimum.ToString(DisplayCulture),
							minimum => { pHParameters.SlopeLimit.Minimum = minimum; })
						{
							// Slope limits are whole percentages. The minimum lies between 90 and
							// the current maximum, and the maximum between the current minimum and
							// 110. Both partner bounds are snapshots taken when the rows are
							// built.
							Minimum = 90,
							Maximum = pHParameters.SlopeLimit.Maximum,
							Resolution = ElriLix.Geneva.WinCE.Tools.Resolution.Integer
						}
                        : new DoublePropertyModifier(() => pHParameters.SlopeLimit.Minimum.ToString(DisplayCulture)),
						Unit = "%"
					});
					electrodeSection.Add(new EditableProperty
					{
						Name = ApplicationEdit_CalibrationMaxSlope,
                        Description = ApplicationEdit_CalibrationMinMaxSlopeHelp,
                        Modifier = expertMode
						? new DoublePropertyModifier(() => pHParameters.SlopeLimit.Maximum.ToString(DisplayCulture),
							maximum => { pHParameters.SlopeLimit.Maximum = maximum; })
						{
							Minimum = pHParameters.SlopeLimit.Minimum,
							Maximum = 110,
							Resolution = ElriLix.Geneva.WinCE.Tools.Resolution.Integer
						}
                        : new DoublePropertyModifier(() => pHParameters.SlopeLimit.Maximum.ToString(DisplayCulture)),
						Unit = "%"
					});

					// Offset
					electrodeSection.Add(new EditableProperty
					{
						Name = ApplicationEdit_CalibrationMinOffset,
                        Description = ApplicationEdit_CalibrationMinMaxOffsetHelp,
                        Modifier = expertMode
						? new DoublePropertyModifier(() => pHParameters.OffsetLimit.Minimum.ToString(DisplayCulture),
							x => { pHParameters.OffsetLimit.Minimum = x; })
						{
							// Offset limits use two decimals in mV. The minimum runs from -120 up
							// to the current maximum, and the maximum from the current minimum up
							// to 120. Non-expert rows show the values with no bounds and no
							// setter.
							Minimum = -120,
							Maximum = pHParameters.OffsetLimit.Maximum,
							Resolution = ElriLix.Geneva.WinCE.Tools.Resolution.TwoDecimals
						}
                        : new DoublePropertyModifier(() => pHParameters.OffsetLimit.Minimum.ToString(DisplayCulture)),
						Unit = "mV"
					});
					electrodeSection.Add(new EditableProperty
					{
						Name = ApplicationEdit_CalibrationMaxOffset,
                        Description = ApplicationEdit_CalibrationMinMaxOffsetHelp,
                        Modifier = expertMode
						? new DoublePropertyModifier(() => pHParameters.OffsetLimit.Maximum.ToString(DisplayCulture),
							x => { pHParameters.OffsetLimit.Maximum = x; })
						{
							Minimum = pHParameters.OffsetLimit.Minimum,
							Maximum = 120,
							Resolution = ElriLix.Geneva.WinCE.Tools.Resolution.TwoDecimals
						}
                        : new DoublePropertyModifier(() => pHParameters.OffsetLimit.Maximum.ToString(DisplayCulture)),
						Unit = "mV"
					});

					// Buffer set
					String typeDescription = pHParameters.BufferSet.GetDescription();
					String currentBufferShortDescription;
					try
					{
						// This is the same shortening as for the conductivity standard: the text
						// up to the first comma plus an ellipsis, or the whole description when
						// there is no comma.
						currentBufferShortDescription = typeDescription.Substring(0, typeDescription.IndexOf(',')) + "...";
					}
					catch (Exception)
					{
						currentBufferShortDescription = typeDescription;
					}
					electrodeSection.Add(new EditableProperty
					{
						Name = ApplicationEdit_CalibrationType,
                        Description = ApplicationEdit_CalibrationTypeHelp,
                        Modifier = expertMode
                        ? new EnumPropertyModifier(() => pHParameters.CalibrationType.GetDescription(), type => { pHParameters.CalibrationType = (pHCalibrationType)EnumHelper.FromDescription(pHCalibrationType.Manual, type); }, null, pHCalibrationType.Manual.EnumerateDescription())
						: new EnumPropertyModifier(() => pHParameters.CalibrationType.GetDescription())
					});

					// The buffer set row is added only if the type is Auto at build time, so
					// choosing Auto in the row above shows it only after the section is rebuilt.
					if (pHParameters.CalibrationType == pHCalibrationType.Auto)
					{
						electrodeSection.Add(new EditableProperty
						{
							Name = ApplicationEdit_BufferSet,
							Description = ApplicationEdit_BufferSetHelp + Environment.NewLine + ApplicationEdit_BufferSetHelpPart2 + pHParameters.BufferSet.GetDescription(),
							Modifier = new EnumPropertyModifier(() => currentBufferShortDescription,
								@set => { pHParameters.BufferSet = (pHBufferSet)EnumHelper.FromDescription(pHBufferSet.DIN, @set); }, null, pHBufferSet.DIN.EnumerateDescription())
						});
					}
				}

				int i;
				// Fixed buffers are edited only in expert mode for Manual pH calibrations. Because
				// of the short-circuit, pHParameters is checked for null before its type is read.
				if (expertMode && (pHParameters != null) && (pHParameters.CalibrationType == pHCalibrationType.Manual))
				{
					// The count runs from 1 to 5. The setter replaces the whole list from
					// pHFixedBufferHelper.GetList only when the count differs, so entering the
					// current count again keeps the chosen buffer types. The per-buffer rows below
					// follow a new count only after a rebuild.
					electrodeSection.Add(new EditableProperty
					{
						Name = ApplicationEdit_NumberOfFixedBuffers,
                        Description = ApplicationEdit_NumberOfFixedBuffersHelp,
                        Modifier = new IntegerPropertyModifier(() => pHParameters.FixedBufferTypes.Count.ToString(DisplayCulture),
							numberOfBuffers => { if (numberOfBuffers != (pHParameters.FixedBufferTypes.Count)) { pHParameters.FixedBufferTypes = pHFixedBufferHelper.GetList(numberOfBuffers); } }) {Maximum = 5, Minimum = 1},
						Unit = String.Empty
					});
					for (i = 0; i < pHParameters.FixedBufferTypes.Count; i++)
					{
						// Each lambda captures copy, which is fixed for this iteration. Capturing
						// i would make every row use its final value, Count, which is past the
						// last index. Rows are numbered from 1, so index 0 is named "#1".
						int copy = i;
						electrodeSection.Add(new EditableProperty
						{
							Name = String.Format(DisplayCulture, "{0} #{1}", ApplicationEdit_FixedBufferType, copy + 1),
                            Description = ApplicationEdit_FixedBufferTypeHelp,
                            Modifier = new EnumPropertyModifier(() => pHParameters.FixedBufferTypes[copy].GetDescription(), type => { pHParameters.FixedBufferTypes[copy] = (pHBufferType)EnumHelper.FromDescription(pHBufferType.DIN4, type); }, null, pHBufferType.DIN4.EnumerateDescription())
						});
					}
				}

				// Measurement section
				GetPtPtMeasurementParameters(electrode, application, electrodeSection, expertMode);
				// The pattern test binds the measurement as conductivity parameters. Other
				// measurement types add nothing here, and every row below is expert-only.
				if (electrode.Measurement is ConductivityMeasurementParameters conductivityMeasurementParameters)
				{
					if (expertMode)
					{
						// The help text is chosen by DescriptionTemperatureCompensation from the
						// compensation type at build time, so it does not follow a later change
						// until rebuild.
						electrodeSection.Add(new EditableProperty
						{
							Name = ApplicationEdit_TemperatureCompensationType,
							Description = DescriptionTemperatureCompensation(conductivityMeasurementParameters.TemperatureCompensationType),
							Modifier = new EnumPropertyModifier(() => conductivityMeasurementParameters.TemperatureCompensationType.GetDescription(), comp => { conductivityMeasurementParameters.TemperatureCompensationType = (ConductivityTemperatureCompensationType)EnumHelper.FromDescription(ConductivityTemperatureCompensationType.Linear, comp); }, null, ConductivityTemperatureCompensationType.Linear.EnumerateDescription())
						});

						// Linear compensation adds a coefficient and a reference temperature, each
						// from 0 to 999 with one decimal. The reference is always labelled in
						// Celsius, not in the caller's temperature unit.
						if (conductivityMeasurementParameters.TemperatureCompensationType == ConductivityTemperatureCompensationType.Linear)
						{
							electrodeSection.Add(new EditableProperty
							{
								Name = ApplicationEdit_LinearTemperatureCompensationCoefficient,
								Description = ApplicationEdit_LinearTemperatureCompensationCoefficientHelp,
								Modifier = new DoublePropertyModifier(() => conductivityMeasurementParameters.CoefficientForLinearTemperatureCompensation.ToString(DisplayCulture), coef => { conductivityMeasurementParameters.CoefficientForLinearTemperatureCompensation = coef; })
								{
									Minimum = 0,
									Maximum = 999,
									Resolution = ElriLix.Geneva.WinCE.Tools.Resolution.OneDecimal
								},
								Unit = "%/°C"
							});
							electrodeSection.Add(new EditableProperty
							{
								Name = ApplicationEdit_LinearTemperatureCompensationReference,
								Description = ApplicationEdit_LinearTemperatureCompensationReferenceHelp,
								Modifier = new DoublePropertyModifier(() => conductivityMeasurementParameters.ReferenceTemperatureForLinearTemperatureCompensation.ToString(DisplayCulture), compRef => { conductivityMeasurementParameters.ReferenceTemperatureForLinearTemperatureCompensation = compRef; })
								{
									Minimum = 0,
									Maximum = 999,
									Resolution = ElriLix.Geneva.WinCE.Tools.Resolution.OneDecimal
								},
								Unit = TemperatureUnit.Celsius.GetDescription()
							});
						}
					}
				}
			}

			return result;
		}
		#endregion

    }
    #endregion
}
