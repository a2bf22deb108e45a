/*
 * Helpers that append editor rows to a group the caller owns. They cover stability, stirrer and
 * result rows for a measurement method, predose rows for a titration method, and two string
 * lookups. Each row wraps getter and setter lambdas over the captured model objects. expertMode
 * decides which rows exist, whether they get a setter, and which bounds apply. Units and bounds
 * are worked out once, when the rows are built, from the electrode the method uses or from the
 * ordinate parameters the caller passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
	internal static partial class ApplicationPropertiesExtractor
	{
	    /// <summary>
	    /// The electrode is the first requirement whose UsageId equals the method's
	    /// ElectrodeUsageId, so if UsageIds repeat, only the first match counts. If none matches,
	    /// the criteria and result units stay empty strings, and the bounds below fall back to
	    /// their non-conductivity, non-pH values.
	    /// </summary>
	    private static void GetMeasurementMethodProperties(MeasurementMethod method,
	                                                       ICollection<EditableProperty> group,
	                                                       bool expertMode,
														   IEnumerable<ElectrodeRequirement> electrodes)
		{
	        var criteriaUnit = string.Empty;
	        var resultUnit = string.Empty;
	        var electrode = electrodes.FirstOrDefault(electrodeRequirement => method.ElectrodeUsageId == electrodeRequirement.UsageId);
	        if (electrode != null)
	        {
	            criteriaUnit = electrode.CriteriaUnit();
	            resultUnit = MeasurementUnit.GetMeasurementUnit(electrode.Selection.MeasurementType);
	        }

	        if (expertMode)
			{
                // Expert mode makes the maximum stability time editable from 0 to 300.
                group.Add(new EditableProperty
                {
                    Name = Resources.ApplicationEdit_MaxStabilityCriteriaTime,
                    Description = Resources.ApplicationEdit_MaxStabilityCriteriaTimeHelp,
                    Modifier = new IntegerPropertyModifier(() => method.StabilityCriteriaMaxTime.ToString(DisplayCulture),
                                                           maxTime => method.StabilityCriteriaMaxTime = maxTime)
                    {
                        Minimum = 0,
                        Maximum = 300
                    },
                    Unit = _durationUnit
                });
				// Variation bounds depend on the electrode: 0.1 to 10.0 for conductivity,
				// otherwise 0.0017 to 0.1, including when no electrode matched. For example, 0.05
				// is out of range for a conductivity electrode but allowed for a pH one. Values
				// use four decimals.
				var minimumValue = electrode != null && electrode.Selection.MeasurementType == MeasureId.Conductivity ? 0.1 : 0.0017;
                var maximumValue = electrode != null && electrode.Selection.MeasurementType == MeasureId.Conductivity ? 10.0 : 0.1;
                group.Add(new EditableProperty
				{
					Name = Resources.ApplicationEdit_MaxStabilityCriteriaVariation,
					Description = Resources.ApplicationEdit_MaxStabilityCriteriaVariationHelp,
					Modifier = new DoublePropertyModifier(() => method.StabilityCriteriaVariation.ToString(DisplayCulture),
														  criteriaVariation => method.StabilityCriteriaVariation = criteriaVariation)
					{
						Minimum = minimumValue,
                        Maximum = maximumValue,
                        Resolution = Resolution.FourDecimals
					},
                    Unit = criteriaUnit
				});
			}
			else
			{
				// Outside expert mode, both stability rows are built without a setter. The 0 to 99
				// bounds are set on a time row that has no setter to apply them to.
				group.Add(new EditableProperty
				{
					Name = Resources.ApplicationEdit_MaxStabilityCriteriaTime,
                    Description = Resources.ApplicationEdit_MaxStabilityCriteriaTimeHelp,
					Modifier = new IntegerPropertyModifier(() => method.StabilityCriteriaMaxTime.ToString(DisplayCulture))
					{
						Minimum = 0,
						Maximum = 99
					},
					Unit = _durationUnit
				});
				group.Add(new EditableProperty
				{
					Name = Resources.ApplicationEdit_MaxStabilityCriteriaVariation,
                    Description = Resources.ApplicationEdit_MaxStabilityCriteriaVariationHelp,
					Modifier = new DoublePropertyModifier(() => method.StabilityCriteriaVariation.ToString(DisplayCulture)),
					Unit = criteriaUnit
				});
			}

		    // Stirrer speed is editable in every mode, from 0 to 100 percent.
		    group.Add(new EditableProperty
		    {
		        Name = Resources.ApplicationEdit_StirrerSpeed,
                Description = Resources.ApplicationEdit_StirrerSpeedMeasHelp,
		        Modifier = new IntegerPropertyModifier(() => method.StirrerSpeed.ToString(DisplayCulture),
		                                               speed => method.StirrerSpeed = speed)
		        {
		            Maximum = 100,
		            Minimum = 0
		        },
		        Unit = "%"
		    });

			// A method without a result gets only the stability and stirrer rows.
			var result = method.Result;
			if (result != null)
			{
				// Result row names are formatted with the number 1, as the method carries a single
				// Result.
				group.Add(new EditableProperty
							{
                                Name = string.Format(DisplayCulture, Resources.ApplicationEdit_ResultName, 1),
								Description = Resources.ApplicationEdit_ResultNameHelp,
								Modifier = new StringPropertyModifier(() => result.Name, name => result.Name = name)
							});
				if (expertMode)
				{
					// The resolution choices are every Resolution description. The limit rows
					// below copy result.Resolution when they are built, so a new choice reaches
					// them only after a rebuild.
					group.Add(new EditableProperty
								{
                                    Name = string.Format(DisplayCulture, Resources.ApplicationEdit_ResultResolution, 1),
									Description = Resources.ApplicationEdit_ResultResolutionHelp,
									Modifier = new EnumPropertyModifier(() => result.Resolution.GetDescription(),
                                                                        unit => result.Resolution = (Resolution)((Resolution.TooManyDecimals).FromDescription(unit)),
                                                                        null,
																		EnumHelper.EnumerateDescription(Resolution.TooManyDecimals))
								});
				}
				// Hide is a yes/no row in every mode; the getter maps the flag to the Yes or No
				// resource text.
				group.Add(new EditableProperty
							{
                                Name = string.Format(DisplayCulture, Resources.ApplicationEdit_ResultHide, 1),
								Description = Resources.ApplicationEdit_ResultHideHelp,
								Modifier = new BooleanPropertyModifier(() => result.Hide ? Resources.Yes : Resources.No, hide => result.Hide = hide)
							});
			    if (expertMode)
			    {
                    // Only expert mode can switch the sample acceptance check on or off.
                    group.Add(new EditableProperty
                              {
                                  Name = string.Format(DisplayCulture, Resources.ApplicationEdit_ResultBoundaryCheck, 1),
                                  Description = Resources.ApplicationEdit_ResultBoundaryCheckHelp,
                                  Modifier =
                                      new BooleanPropertyModifier(
                                          () => result.SampleAcceptanceLimit.Active ? Resources.Yes : Resources.No,
                                          active => result.SampleAcceptanceLimit.Active = active)
                              });
			    }
                // Limits are bounded by 14 when the electrode measures pH, and by 99999 otherwise,
                // including when no electrode matched.
                var maximumRangeBound = electrode != null && electrode.Selection.MeasurementType == MeasureId.pH ? 14 : 99999;
				// Sample limit rows appear only when the check is active at build time, so
				// toggling it above shows or hides them after a rebuild.
				if (result.SampleAcceptanceLimit.Active)
				{
					// In expert mode, a limit lies between 0.0 and maximumRangeBound at the
					// result's Resolution; otherwise the row has neither setter nor bounds.
					group.Add(new EditableProperty
								{
                                    Name = string.Format(DisplayCulture, Resources.ApplicationEdit_ResultAcceptanceMinLimit, 1),
									Description = Resources.ApplicationEdit_ResultAcceptanceMinLimitHelp,
									Modifier = (!expertMode	? 
									new DoublePropertyModifier(() => result.SampleAcceptanceLimit.Minimum.ToString(DisplayCulture))
									: new DoublePropertyModifier(() => result.SampleAcceptanceLimit.Minimum.ToString(DisplayCulture), minimum => result.SampleAcceptanceLimit.Minimum = minimum)
									{
										Minimum = 0.0,
										Maximum = maximumRangeBound,
										Resolution = result.Resolution
									}),
                                    Unit = resultUnit
								});
					// The maximum row mirrors the minimum. For a pH electrode, both limits must
					// lie within 0 to 14.
					group.Add(new EditableProperty
								{
                                    Name = string.Format(DisplayCulture, Resources.ApplicationEdit_ResultAcceptanceMaxLimit, 1),
									Description = Resources.ApplicationEdit_ResultAcceptanceMaxLimitHelp,
									Modifier = (!expertMode
								    ? new DoublePropertyModifier(() => result.SampleAcceptanceLimit.Maximum.ToString(DisplayCulture))
                                    : new DoublePropertyModifier(() => result.SampleAcceptanceLimit.Maximum.ToString(DisplayCulture), maximum => result.SampleAcceptanceLimit.Maximum = maximum)
									{
										Minimum = 0.0,
										Maximum = maximumRangeBound,
										Resolution = result.Resolution
									}),
                                    Unit = resultUnit
								});
				}
				// QC limits are shown whether or not the sample check is active, with the same
				// bounds and resolution rules as the sample limits.
				group.Add(new EditableProperty
							{
                                Name = string.Format(DisplayCulture, Resources.ApplicationEdit_ResultAcceptanceQCMinLimit, 1),
								Description = Resources.ApplicationEdit_ResultAcceptanceQCMinLimitHelp,
								Modifier = (!expertMode	? 
								new DoublePropertyModifier(() => result.QcAcceptanceLimit.Minimum.ToString(DisplayCulture))
								: new DoublePropertyModifier(() => result.QcAcceptanceLimit.Minimum.ToString(DisplayCulture), minimum => result.QcAcceptanceLimit.Minimum = minimum)
								{
									Minimum = 0.0,
									Maximum = maximumRangeBound,
									Resolution = result.Resolution
								}),
                                Unit = resultUnit
							});
				// As with the QC minimum, outside expert mode this maximum is a display with no
				// setter.
				group.Add(new EditableProperty
							{
                                Name = string.Format(DisplayCulture, Resources.ApplicationEdit_ResultAcceptanceQCMaxLimit, 1),
								Description = Resources.ApplicationEdit_ResultAcceptanceQCMaxLimitHelp,
								Modifier = (!expertMode
								? new DoublePropertyModifier(() => result.QcAcceptanceLimit.Maximum.ToString(DisplayCulture))
								: new DoublePropertyModifier(() => result.QcAcceptanceLimit.Maximum.ToString(DisplayCulture), maximum => result.QcAcceptanceLimit.Maximum = maximum)
								{
									Minimum = 0.0,
									Maximum = maximumRangeBound,
									Resolution = result.Resolution
								}),
                                Unit = resultUnit
							});
			}
		}

        /// <summary>
        /// The caller supplies the ordinate parameters that bound an ordinate predose and says
        /// whether the method is a titrant calibration, which only selects the volume help text.
        /// </summary>
        private static void GetPredoseProperties(ICollection<EditableProperty> group, TitrationMethod method, AnalysisMethod.OrdinateParameters ordinateParameters, bool titrantCalibration, bool expertMode )
        {
            if (expertMode)
            {
                // The choices come from the PredoseType descriptions. The picked description is
                // mapped back with None selecting the enum type.
                group.Add(new EditableProperty
                {
                    Name = Resources.ApplicationEdit_PredoseType,
                    Description = Resources.ApplicationEdit_PredoseTypeHelp,
                    Modifier = new EnumPropertyModifier(
                        () => method.Addition.Predose.Type.GetDescription(),
                        type => method.Addition.Predose.Type = (PredoseType)((PredoseType.None).FromDescription(type)), 
                        null, 
                        PredoseType.Volume.EnumerateDescription()),
                    Unit = String.Empty
                });
            }
            // The switch reads the type at build time. Only Volume and Ordinate add rows; any
            // other type leaves just the type row in expert mode, or nothing outside it.
            switch (method.Addition.Predose.Type)
            {
                case PredoseType.Volume:
                    // The volume is bounded by the stop mode's MaximumVolume, read at build time,
                    // and uses three decimals.
                    group.Add(new EditableProperty
                    {
                        Name = Resources.ApplicationEdit_PredoseVolume,
                        Description = titrantCalibration ? Resources.ApplicationEdit_PredoseVolumeTitrantCalibrationHelp : Resources.ApplicationEdit_PredoseVolumeHelp,
                        Modifier = new DoublePropertyModifier(() => method.Addition.Predose.Volume.ToString(DisplayCulture), volume => method.Addition.Predose.Volume = volume)
                                   {
                                       Minimum = 0.0,
                                       Maximum = method.Addition.StopMode.MaximumVolume,
                                       Resolution = Resolution.ThreeDecimals
                                   },
                        Unit = _volumeUnit
                    });
                    break;
                case PredoseType.Ordinate:
                    // An ordinate predose takes its bounds, resolution and unit from the ordinate
                    // parameters the caller supplies, so the value stays within that ordinate's
                    // scale.
                    group.Add(new EditableProperty
                              {
                                  Name = Resources.ApplicationEdit_PredoseOrdinate,
                                  Description = Resources.ApplicationEdit_PredoseOrdinateHelp,
                                  Modifier = new DoublePropertyModifier(() =>
                                                                        method.Addition.Predose.Ordinate.Value.
                                                                            ToString(DisplayCulture),
                                                                        ordinateValue =>
                                                                        method.Addition.Predose.Ordinate.Value =
                                                                            ordinateValue)
                                             {
                                                 Minimum = ordinateParameters.Scale.Minimum,
                                                 Maximum = ordinateParameters.Scale.Maximum,
                                                 Resolution = ordinateParameters.Resolution
                                             },
                                  Unit = ordinateParameters.Unit
                              });
                    if(expertMode)
                    {
                        // Expert mode adds the predose speed, from 0.01 to 40.0 mL/min with two
                        // decimals.
                        group.Add(new EditableProperty
                                  {
                                      Name = Resources.ApplicationEdit_PredoseOrdinateSpeed,
                                      Description = Resources.ApplicationEdit_PredoseOrdinateSpeedHelp,
                                      Modifier =
                                          new DoublePropertyModifier(
                                              () =>
                                              method.Addition.Predose.Ordinate.Speed.ToString(
                                                  DisplayCulture),
                                              speed => method.Addition.Predose.Ordinate.Speed = speed)
                                          {
                                              Minimum = 0.01,
                                              Maximum = 40.0,
                                              Resolution = Resolution.TwoDecimals
                                          },
                                      Unit = "mL/min"
                                  });
                    }
                    break;
            }
        }

	    /// <summary>
	    /// Maps a compensation type to its help text; any value not listed here falls to the None
	    /// help text.
	    /// </summary>
	    private static string DescriptionTemperatureCompensation(ConductivityTemperatureCompensationType temperatureCompensationType)
		{
			switch(temperatureCompensationType)
			{
				case ConductivityTemperatureCompensationType.Linear:
					return Resources.ApplicationEdit_TemperatureCompensationTypeLinearHelp;
				case ConductivityTemperatureCompensationType.NaturalWater25C:
					return Resources.ApplicationEdit_TemperatureCompensationTypeNaturalWater25CHelp;
				case ConductivityTemperatureCompensationType.NaturalWaterGermanDrinkingWaterRegulation20C:
					return Resources.ApplicationEdit_TemperatureCompensationTypeNaturalWater20CHelp;
				default:
					return Resources.ApplicationEdit_TemperatureCompensationTypeNoneHelp;
			}
		}

        /// <summary>
        /// Builds the stability criteria unit from the ordinate unit. For example, "pH" becomes
        /// "mpH/min" and "mV" becomes "mV/min". The match is exact, so "PH" gets no prefix, and a
        /// null unit gives "/min".
        /// </summary>
        private static string GetStabilityCriteriaUnit(string ordinateUnit)
        {
            var unit = ordinateUnit;
            if (ordinateUnit == "pH")
            {
                unit = "m" + unit;
            }
            unit += "/min";
            return unit;
        }
	}
}
