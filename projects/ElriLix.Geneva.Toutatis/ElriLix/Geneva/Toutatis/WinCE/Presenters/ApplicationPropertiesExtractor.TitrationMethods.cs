/*
 * Builds the ordered list of editable settings rows for one titration method and appends them to
 * the caller's group collection. Each row pairs a resource name and help text with a modifier. The
 * modifier's getter lambda reads the live method object each time it is called. Its optional
 * setter writes the edited value straight back into that object. Which rows appear depends on the
 * runtime types of method.Addition and method.Detection, on expertMode, and on flags read while
 * the list is built. Numeric bounds are evaluated when each modifier is created, so a bound taken
 * from another setting reflects that setting only as of build time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters {
  internal static partial class ApplicationPropertiesExtractor {
    /// <summary>
    /// Appends rows in a fixed sequence: general stirring, addition and stop settings,
    /// KFAdditionParameters settings, incremental regulation, back titration, detection, calculated
    /// results, then equations. Nothing is returned; the only output is what gets added to group.
    /// Three parameters each have a single use. application serves only to look up the back
    /// titration titrant. solution only supplies result unit choices. modelParameters only supplies
    /// the model name check for the back titration mode row.
    /// </summary>
    private static void GetTitrationMethodsProperties(ToutatisApplication application, AnalysisTitrationMethod method, Solution solution, ICollection<EditableProperty> group,
                                                      bool expertMode, IModelParameters modelParameters) {

      // Added unconditionally, so every method's list starts with this row. The integer modifier
      // accepts 0 to 100, and the getter formats through DisplayCulture so the text matches the
      // display locale used by all other rows.
      group.Add(new EditableProperty() {

        Name = Resources.ApplicationEdit_StirrerSpeed,
        Description = Resources.ApplicationEdit_StirrerSpeedTitrationHelp,
        Modifier = new IntegerPropertyModifier(() => method.StirrerSpeed.ToString(DisplayCulture), speed => method.StirrerSpeed = speed) {Maximum = 100, Minimum = 0},
        Unit = "%"
      });
      // Built with only a getter and no setter, so in expert mode this row shows the measurement
      // type's description without offering a way to write it back; outside expert mode it is
      // omitted entirely.
      if (expertMode) {
        group.Add(new EditableProperty() {
          Name = Resources.ApplicationEdit_MeasurementType,
          Description = Resources.ApplicationEdit_MeasurementTypeHelp,
          Modifier = new EnumPropertyModifier(() => method.MeasurementType.GetDescription())
        });
      }

      // The as cast yields null for any addition that is not KFAdditionParameters. This one
      // variable steers most of the method: predose rows and the ordinate and stop rows appear
      // only when it is null, the block at the KF section only when it is set, and it also selects
      // titrant unit choices and result unit descriptions further down.
      var kfAdditionParameters = method.Addition as KFAdditionParameters;
      // Read once and reused. Its Scale, Resolution and Unit supply the bounds, precision and unit
      // label for the ordinate scale, stop point, EP ordinates, IP ordinates and angle EQP window
      // rows. It is fetched even for KF additions, where the ordinate rows are skipped.
      var ordinateParameters = method.GetOrdinateParameters();

      // Predose rows are produced elsewhere but appended at this exact point, so they sit between
      // the measurement type and the delay row; the false argument is passed through unchanged.
      if (kfAdditionParameters == null)
        GetPredoseProperties(group, method, ordinateParameters, false, expertMode);

      // Applies to every addition type through the base Addition property. Values from 0 to 999
      // are accepted with integer resolution, in seconds. Both lambdas dereference method.Addition
      // on every call, so they follow the addition object currently attached to the method.
      group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_DelayBeforeTitration,
                      Description = Resources.ApplicationEdit_DelayBeforeTitrationHelp,
                      Modifier = new DoublePropertyModifier(() => method.Addition.Delay.ToString(DisplayCulture),
                                                            delay => method.Addition.Delay = delay) {
                                                              Minimum = 0,
                                                              Maximum = 999,
                                                              Resolution = Resolution.Integer,
                                                            },
                      Unit = "s"
                    });

      // Expert-only part of the addition section; outside expert mode none of the addition mode,
      // ordinate scale or stop criteria rows are offered.
      if (expertMode) {
        // Non-null only for incremental additions. The choice list is every
        // IncrementalAdditionMode description, and the setter maps the chosen string back through
        // FromDescription and casts it to IncrementalAdditionMode. The regulation block further
        // down picks its increment rows from this mode, but only when the list is built.
        var additionParameters = method.Addition as IncrementalAdditionParameters;

        if (additionParameters != null)
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_TitrationAddtionMode,
                      Description = Resources.ApplicationEdit_TitrationAddtionModeHelp,
                      Modifier = new EnumPropertyModifier(() => additionParameters.AdditionMode.GetDescription(),
                                                          type => additionParameters.AdditionMode = (IncrementalAdditionMode) IncrementalAdditionMode.Dynamic.FromDescription(type),
                                                          null, IncrementalAdditionMode.Dynamic.EnumerateDescription())
                    });

        // Ordinate scale and stop criteria rows exist only for additions that are not
        // KFAdditionParameters, matching the predose condition above.
        if (kfAdditionParameters == null) {
          // The lower bound comes from the full ordinate scale and the upper bound from the
          // current scale maximum, captured now. Example: scale -2000..2000 with
          // OrdinateScale.Maximum at 500 lets the minimum range over -2000..500. If the maximum is
          // later raised to 800, this row still caps at 500 until the list is rebuilt.
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_MinOrdinateScale,
                      Description =  Resources.ApplicationEdit_ReviewFullUserManualHelp,
                      Modifier = new DoublePropertyModifier(() => method.Addition.OrdinateScale.Minimum.ToString(DisplayCulture),
                                                            minimum => method.Addition.OrdinateScale.Minimum = minimum) {
                                                              Minimum = ordinateParameters.Scale.Minimum,
                                                              Maximum = method.Addition.OrdinateScale.Maximum,
                                                              Resolution = ordinateParameters.Resolution
                                                            },
                      Unit = ordinateParameters.Unit
                    });

          // Mirror of the previous row. The current minimum becomes this row's lower bound and the
          // full scale maximum its upper bound, so together the two rows keep Minimum at or below
          // Maximum as seen at build time.
          group.Add(new EditableProperty() {
            Name = Resources.ApplicationEdit_MaxOrdinateScale,
            Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
            Modifier = new DoublePropertyModifier(() => method.Addition.OrdinateScale.Maximum.ToString(DisplayCulture),
                                                  maximum => method.Addition.OrdinateScale.Maximum = maximum) {
                                                    Minimum = method.Addition.OrdinateScale.Minimum,
                                                    Maximum = ordinateParameters.Scale.Maximum,
                                                    Resolution = ordinateParameters.Resolution
                                                  },
            Unit = ordinateParameters.Unit
          });
          // Upper limit on dispensed volume, accepted from 0 to 150 with three decimals. The unit
          // label comes from the shared _volumeUnit field, which also labels the increment rows.
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_StopModeMaximumVolume,
                      Description = Resources.ApplicationEdit_StopModeMaximumVolumeHelp,
                      Modifier = new DoublePropertyModifier(() => method.Addition.StopMode.MaximumVolume.ToString(DisplayCulture),
                                                            maximumVolume => method.Addition.StopMode.MaximumVolume = maximumVolume) {
                                                              Minimum = 0,
                                                              Maximum = 150,
                                                              Resolution = Resolution.ThreeDecimals
                                                            },
                      Unit = _volumeUnit
                    });
          // The stop point may span the whole ordinate scale. It is not limited to the display
          // window set by the two scale rows above, because its bounds come from
          // ordinateParameters rather than OrdinateScale.
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_MaxStopPoint,
                      Description = Resources.ApplicationEdit_MaxStopPointHelp,
                      Modifier = new DoublePropertyModifier(() => method.Addition.StopMode.StopPoint.ToString(DisplayCulture),
                                                            stopPoint => method.Addition.StopMode.StopPoint = stopPoint) {
                                                              Minimum = ordinateParameters.Scale.Minimum,
                                                              Maximum = ordinateParameters.Scale.Maximum,
                                                              Resolution = ordinateParameters.Resolution
                                                            },
                      Unit = ordinateParameters.Unit
                    });
          // Boolean rows display the Yes or No resource strings; the getter maps the flag to one
          // of them and the setter receives the parsed bool.
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_StopLastEQP,
                      Description = Resources.ApplicationEdit_StopLastEQPHelp,
                      Modifier = new BooleanPropertyModifier(() => method.Addition.StopMode.StopAfterLastEQP ? Resources.Yes : Resources.No,
                                                             stop => method.Addition.StopMode.StopAfterLastEQP = stop)
                    });
        }
      }

      // Rows specific to KFAdditionParameters. Auto start, drift threshold and both duration rows
      // appear in every mode, while end point, proportional band and maximum speed need expert
      // mode.
      if (kfAdditionParameters != null) {
        // FormatWithCulture is called with no arguments here, unlike the numbered result rows, so
        // the name is formatted through DisplayCulture without substituted values.
        group.Add(new EditableProperty {
                    Name = Resources.ApplicationEdit_InjectionAutodetect.FormatWithCulture(),
                    Description = Resources.ApplicationEdit_InjectionAutodetectHelp,
                    Modifier = new BooleanPropertyModifier(() => kfAdditionParameters.AutomaticStartOnSampleInjection ? Resources.Yes : Resources.No,
                                                           autoStart => kfAdditionParameters.AutomaticStartOnSampleInjection = autoStart)
                  });

        if (expertMode) {
          // End point in mV, accepted from 0 to 1500 at integer resolution; it is written to the
          // KF addition object, not to detection parameters.
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_EndPoint,
                      Description = Resources.ApplicationEdit_EndPointHelp,
                      Modifier = new DoublePropertyModifier(() => kfAdditionParameters.EndPoint.ToString(DisplayCulture),
                                                            endPoint => kfAdditionParameters.EndPoint = endPoint) {
                                                              Minimum = 0,
                                                              Maximum = 1500,
                                                              Resolution = Resolution.Integer
                                                            },
                      Unit = "mV"
                    });
          // Proportional band in mV, accepted from 0 to 800 at integer resolution.
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_ProportionalBand,
                      Description = Resources.ApplicationEdit_ProportionalBandHelp,
                      Modifier = new DoublePropertyModifier(() => kfAdditionParameters.ProportionalBand.ToString(DisplayCulture),
                                                            band => kfAdditionParameters.ProportionalBand = band) {
                                                              Minimum = 0,
                                                              Maximum = 800,
                                                              Resolution = Resolution.Integer
                                                            },
                      Unit = "mV"
                    });
        }
        // Shown in both modes. Its lower bound is 10 rather than 0, so the drift threshold is
        // accepted only from 10 to 200, with two decimals, in µg/min.
        group.Add(new EditableProperty {
                    Name = Resources.ApplicationEdit_DriftThreshold,
                    Description = Resources.ApplicationEdit_DriftThresholdHelp,
                    Modifier = new DoublePropertyModifier(() =>
                                                          kfAdditionParameters.DriftThreshold.ToString(DisplayCulture),
                                                          threshold => kfAdditionParameters.DriftThreshold = threshold) {
                                                            Minimum = 10,
                                                            Maximum = 200,
                                                            Resolution = Resolution.TwoDecimals
                                                          },
                    Unit = "µg/min"
                  });
        // Maximum addition speed from 0.01 to 15 mL/min. The lower bound above zero means a zero
        // speed cannot be entered here.
        if (expertMode)
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_MaxAdditionSpeed,
                      Description = Resources.ApplicationEdit_MaxAdditionSpeedHelp,
                      Modifier = new DoublePropertyModifier(() => kfAdditionParameters.MaximumSpeedAddition.ToString(DisplayCulture), speed => kfAdditionParameters.MaximumSpeedAddition = speed) {
                                                              Minimum = 0.01,
                                                              Maximum = 15,
                                                              Resolution = Resolution.TwoDecimals
                                                            },
                      Unit = "mL/min"
                    });

        // The upper bound is the current maximum duration cast to int, and the cast drops any
        // fraction. Example: a maximum of 120.7 gives a bound of 120. Like the other paired rows,
        // it does not track later edits to the maximum until rebuilt.
        group.Add(new EditableProperty() {
                    Name = Resources.ApplicationEdit_MinTitrationDuration,
                    Description = Resources.ApplicationEdit_MinTitrationDuration_Help,
                    Modifier =
                        new IntegerPropertyModifier(() => kfAdditionParameters.TitrationDuration.Minimum.ToString(DisplayCulture),
                                                    minDuration => kfAdditionParameters.TitrationDuration.Minimum = minDuration) {
                                                      Maximum = (int) kfAdditionParameters.TitrationDuration.Maximum,
                                                      Minimum = 0
                                                    },
                      Unit = "s"
                  });
        // The lower bound is the current minimum duration cast to int, and the upper bound is
        // fixed at 999 s, so the two duration rows bracket each other as of build time.
        group.Add(new EditableProperty() {
                    Name = Resources.ApplicationEdit_MaxTitrationDuration,
                    Description = Resources.ApplicationEdit_MaxTitrationDuration_Help,
                    Modifier =
                        new IntegerPropertyModifier(() => kfAdditionParameters.TitrationDuration.Maximum.ToString(DisplayCulture),
                                                    maxDuration => kfAdditionParameters.TitrationDuration.Maximum = maxDuration) {
                                                      Maximum = 999,
                                                      Minimum = (int) kfAdditionParameters.TitrationDuration.Minimum
                                                    },
                      Unit = "s"
                  });
      }


      // Same cast as the expert addition mode check above, repeated so this regulation block
      // stands on its own. Every row inside needs expert mode, so non-expert users see no
      // regulation settings.
      var deProperties = method.Addition as IncrementalAdditionParameters;

      if (deProperties != null) {
        if (expertMode) {
          // Slope angle minimum from 0 to 90 degrees at integer resolution. Unlike the ordinate
          // scale rows, neither angle row bounds the other, so the minimum can be set above the
          // maximum.
          group.Add(new EditableProperty() {
                      Name = Resources.ApplicationEdit_MinAngle,
                      Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                      Modifier = new DoublePropertyModifier(() => deProperties.RegulationSlopeAngle.Minimum.ToString(DisplayCulture),
                                                            minimum => deProperties.RegulationSlopeAngle.Minimum = minimum) {
                                                              Minimum = 0,
                                                              Maximum = 90,
                                                              Resolution = Resolution.Integer
                                                            },
                      Unit = "°"
                    });
          // Slope angle maximum, also 0 to 90 degrees and independent of the current minimum.
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_MaxAngle,
                      Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                      Modifier = new DoublePropertyModifier(() => deProperties.RegulationSlopeAngle.Maximum.ToString(DisplayCulture),
                                                            maximum => deProperties.RegulationSlopeAngle.Maximum = maximum) {
                                                              Minimum = 0,
                                                              Maximum = 90,
                                                              Resolution = Resolution.Integer
                                                            },
                      Unit = "°"
                    });
          // The upper bound is the current maximum stabilization delay, captured when the list is
          // built; one decimal of resolution, labelled with the shared _durationUnit.
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_MinStabilizationDelay,
                      Description = Resources.ApplicationEdit_MinStabilizationDelayHelp,
                      Modifier = new DoublePropertyModifier(() => deProperties.StabilizationDelay.Minimum.ToString(DisplayCulture),
                                                            minimum => deProperties.StabilizationDelay.Minimum = minimum) {
                                                              Minimum = 0,
                                                              Maximum = deProperties.StabilizationDelay.Maximum,
                                                              Resolution = Resolution.OneDecimal
                                                            },
                      Unit = _durationUnit
                    });
          // The lower bound is the current minimum delay and the fixed upper bound is 50, so the
          // pair stays ordered as of build time.
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_MaxStabilizationDelay,
                      Description = Resources.ApplicationEdit_MaxStabilizationDelayHelp,
                      Modifier = new DoublePropertyModifier(() => deProperties.StabilizationDelay.Maximum.ToString(DisplayCulture),
                                                            maximum => deProperties.StabilizationDelay.Maximum = maximum) {
                                                              Minimum = deProperties.StabilizationDelay.Minimum,
                                                              Maximum = 50,
                                                              Resolution = Resolution.OneDecimal
                                                            },
                      Unit = _durationUnit
                    });

          // The stability criterion's unit is derived from the ordinate unit by
          // GetStabilityCriteriaUnit, so it follows whatever unit the method's ordinate uses.
          string unit = GetStabilityCriteriaUnit(ordinateParameters.Unit);

          // Accepted from 0 to 999999 at integer resolution, labelled with the unit derived just
          // above.
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_StabilizationCriteria,
                      Description = Resources.ApplicationEdit_StabilizationCriteriaHelp,
                      Modifier = new DoublePropertyModifier(() => deProperties.StabilityCriteria.ToString(DisplayCulture),
                                                            stabilityCriteria => deProperties.StabilityCriteria = stabilityCriteria) {
                                                              Minimum = 0,
                                                              Maximum = 999999,
                                                              Resolution = Resolution.Integer
                                                            },
                      Unit = unit
                    });

          // AdditionMode is read once here. Dynamic mode gets a single increment size row, and any
          // other mode gets a minimum and maximum increment pair. Changing the mode through the
          // addition mode row does not swap these rows until the list is rebuilt.
          if (deProperties.AdditionMode == IncrementalAdditionMode.Dynamic) {
            // Dynamic increment size from 0 to 2.5 in the volume unit, with four decimals.
            group.Add(new EditableProperty {
                        Name = Resources.ApplicationEdit_AdditionIncrementSize,
                        Description = Resources.ApplicationEdit_AdditionIncrementSizeHelp,
                        Modifier = new DoublePropertyModifier(() => deProperties.IncrementSize.ToString(DisplayCulture),
                                                              incrementSize => deProperties.IncrementSize = incrementSize) {
                                                                Minimum = 0,
                                                                Maximum = 2.5,
                                                                Resolution = Resolution.FourDecimals
                                                              },
                        Unit = _volumeUnit
                      });
          }
          else {
            // The minimum increment is bounded above by the current maximum increment, captured at
            // build time.
            group.Add(new EditableProperty {
                        Name = Resources.ApplicationEdit_AdditionMinimumIncrement,
                        Description = Resources.ApplicationEdit_AdditionMinimumIncrementHelp,
                        Modifier = new DoublePropertyModifier(() => deProperties.IncrementLimit.Minimum.ToString(DisplayCulture),
                                                              minimum => deProperties.IncrementLimit.Minimum = minimum) {
                                                                Minimum = 0,
                                                                Maximum = deProperties.IncrementLimit.Maximum,
                                                                Resolution = Resolution.FourDecimals
                                                              },
                        Unit = _volumeUnit
                      });
            // The maximum increment runs from the current minimum up to 2.5. Example: a minimum of
            // 0.01 gives an accepted range of 0.01..2.5.
            group.Add(new EditableProperty {
                        Name = Resources.ApplicationEdit_AdditionMaximumIncrement,
                        Description = Resources.ApplicationEdit_AdditionMaximumIncrementHelp,
                        Modifier = new DoublePropertyModifier(() => deProperties.IncrementLimit.Maximum.ToString(DisplayCulture),
                                                              maximum => deProperties.IncrementLimit.Maximum = maximum) {
                                                                Minimum = deProperties.IncrementLimit.Minimum,
                                                                Maximum = 2.5,
                                                                Resolution = Resolution.FourDecimals
                                                              },
                        Unit = _volumeUnit
                      });
          }
        }
      }

      // The whole back titration block is skipped when the method has no BackTitration object.
      if (method.BackTitration != null) {
        
        // FirstOrDefault returns null when no titrant in the application has the automatic
        // titrant's UsageId. That null, non-expert mode, or a model name containing "AT11" each
        // make the mode row below getter-only.
        string backTitrationTitrantUsageId = method.BackTitration.AutomaticTitrant;
        Titrant backTitrationtitrant = application.Titrants.FirstOrDefault(titrant => titrant.UsageId == backTitrationTitrantUsageId);

        // The editable form offers every BackTitrationType description and maps the chosen text
        // back through FromDescription with a cast. The read-only form passes only the getter.
        group.Add(new EditableProperty {
                  Name = Resources.ApplicationEdit_BackTitrationMode,
                  Description = Resources.ApplicationEdit_BackTitrationModeHelp,
                  Modifier = !expertMode || modelParameters.ModelName.Contains("AT11") || backTitrationtitrant == null
                               ? new EnumPropertyModifier(() => method.BackTitration.Type.GetDescription())
                               : new EnumPropertyModifier(() => method.BackTitration.Type.GetDescription(),
                                                          type => method.BackTitration.Type = (BackTitrationType) BackTitrationType.Manual.FromDescription(type),
                                                          null, BackTitrationType.Manual.EnumerateDescription())
                });
        // Excess volume is getter-only outside expert mode. In expert mode it accepts 0 to 50,
        // using the resolution stored on ExcessVolume. The unit label is that value's own unit
        // description in both modes.
        group.Add(new EditableProperty {
                  Name = Resources.ApplicationEdit_BackTitrationExcessVol,
                  Description = Resources.ApplicationEdit_BackTitrationExcessVolHelp,
                  Modifier = !expertMode
                               ? new DoublePropertyModifier(() => method.BackTitration.ExcessVolume.Value.ToString(DisplayCulture))
                               : new DoublePropertyModifier(() => method.BackTitration.ExcessVolume.Value.ToString(DisplayCulture),
                                                          volume => method.BackTitration.ExcessVolume.Value = volume) {
                                                            Minimum = 0,
                                                            Maximum = 50,
                                                            Resolution = method.BackTitration.ExcessVolume.Resolution
                                                          },
                  Unit = method.BackTitration.ExcessVolume.Unit.GetDescription()
                });

        // Manual titrant rows need both an existing ManualTitrant and Type set to Manual, and both
        // are checked only when the list is built.
        if (method.BackTitration.ManualTitrant != null && method.BackTitration.Type == BackTitrationType.Manual) {
          // Non-expert users see the titrant name through a getter-only modifier; expert users get
          // a setter that writes SolutionName directly.
          group.Add(new EditableProperty {
                    Name = Resources.ApplicationEdit_BackTitrationExcessTitrantName,
                    Description = Resources.ApplicationEdit_BackTitrationExcessTitrantNameHelp,
                    Modifier = !expertMode
                                 ? new StringPropertyModifier(() => method.BackTitration.ManualTitrant.SolutionName)
                                 : new StringPropertyModifier(() => method.BackTitration.ManualTitrant.SolutionName,
                                                              name => method.BackTitration.ManualTitrant.SolutionName = name)
                  });

          if (expertMode) {
            // Concentration from 0 to 999. Its resolution and unit label come from
            // NominalConcentration as it stands at build time, so a change made through the two
            // rows below shows here only after a rebuild.
            group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_BackTitrationExcessTitrantConc,
                      Description = Resources.ApplicationEdit_BackTitrationExcessTitrantConcHelp,
                      Modifier = new DoublePropertyModifier(() => method.BackTitration.ManualTitrant.NominalConcentration.Value.ToString(DisplayCulture),
                                                              conc => method.BackTitration.ManualTitrant.NominalConcentration.Value = conc) {
                                                                Minimum = 0,
                                                                Maximum = 999,
                                                                Resolution = method.BackTitration.ManualTitrant.NominalConcentration.Resolution
                                                              },
                      Unit = method.BackTitration.ManualTitrant.NominalConcentration.Unit.GetDescription()
                    });
            // Sets the resolution of the concentration value. The choice list is every Resolution
            // description, and the text is parsed back through FromDescription and cast to
            // Resolution.
            group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_Resolution,
                      Description = Resources.ApplicationEdit_BackTitrationExcessConcResolutionHelp,
                      Modifier =
                          new EnumPropertyModifier(() => method.BackTitration.ManualTitrant.NominalConcentration.Resolution.GetDescription(),
                                                   unit => method.BackTitration.ManualTitrant.NominalConcentration.Resolution = 
                                                      (Resolution) Resolution.OneDecimal.FromDescription(unit), null,
                                                     Resolution.OneDecimal.EnumerateDescription())
                    });
            // The unit choices depend on the addition type: KF additions list TitrantUnit
            // descriptions, while other additions list AutomaticTitratorOnlyTitrantUnit
            // descriptions. The setter always parses through TitrantUnit and casts to TitrantUnit.
            group.Add(new EditableProperty() {
                      Name = Resources.ApplicationEdit_BackTitrationExcessTitrantConcUnit,
                      Description = Resources.ApplicationEdit_BackTitrationExcessTitrantConcUnitHelp,
                    Modifier =
                      new EnumPropertyModifier(() => method.BackTitration.ManualTitrant.NominalConcentration.Unit.GetDescription(),
                                               unit => method.BackTitration.ManualTitrant.NominalConcentration.Unit =
                                                       (TitrantUnit) TitrantUnit.mgPermL.FromDescription(unit), null,
                                               kfAdditionParameters != null
                                                 ? TitrantUnit.mgPermL.EnumerateDescription()
                                                 : AutomaticTitratorOnlyTitrantUnit.mmolPerL.EnumerateDescription())
                    });
          }
          // Shown with a setter in both modes, unlike the other manual titrant rows. Bounds are 0
          // to 999 with the titer's own resolution, and the unit label reuses the concentration
          // unit.
          group.Add(new EditableProperty {
              Name = Resources.ApplicationEdit_BackTitrationExcessTitrantTiter,
              Description = Resources.ApplicationEdit_BackTitrationExcessTitrantTiterHelp,
              Modifier = new DoublePropertyModifier(() => method.BackTitration.ManualTitrant.Titer.ToString(), titer => method.BackTitration.ManualTitrant.Titer.Value = titer) {
                                                              Minimum = 0,
                                                              Maximum = 999,
                                                              Resolution = method.BackTitration.ManualTitrant.Titer.Resolution
                                                            },
                      Unit = method.BackTitration.ManualTitrant.NominalConcentration.Unit.GetDescription()
                    });

          if (expertMode) {
            // Titer resolution follows the same description-to-Resolution mapping as the
            // concentration resolution row.
            group.Add(new EditableProperty {
                        Name = Resources.ApplicationEdit_BackTitrationExcessTitrantTiterResolution,
                        Description = Resources.ApplicationEdit_BackTitrationExcessTitrantTiterResolutionHelp,
                        Modifier = new EnumPropertyModifier(() => method.BackTitration.ManualTitrant.Titer.Resolution.GetDescription(),
                                                            resolution => method.BackTitration.ManualTitrant.Titer.Resolution =
                                                                        (Resolution) Resolution.OneDecimal.FromDescription(
                                                                                         resolution), null,
                                                            Resolution.OneDecimal.EnumerateDescription())
                      }
                );
          }
        }

        // Back titration exchanged electron counts for excess, sample and titrant, each accepted
        // from 1 to 9. Per-result direct electron rows are left out when a back titration exists,
        // so these replace them.
        if (expertMode) {
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_BackTitrationExcessEquivalents,
                      Description = Resources.ApplicationEdit_BackTitrationExcessEquivalentsHelp,
                      Modifier = new IntegerPropertyModifier(() => method.BackTitration.BackExchangedElectrons.Excess.ToString(DisplayCulture),
                                                             excessEquivalents => method.BackTitration.BackExchangedElectrons.Excess = excessEquivalents) {
                                                                 Minimum = 1,
                                                                 Maximum = 9
                                                               }
                    });
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_BackTitrationSampleEquivalents,
                      Description = Resources.ApplicationEdit_BackTitrationSampleEquivalentsHelp,
                      Modifier = new IntegerPropertyModifier(() => method.BackTitration.BackExchangedElectrons.Sample.ToString(DisplayCulture),
                                                             sampleEquivalents => method.BackTitration.BackExchangedElectrons.Sample = sampleEquivalents) {
                                                                 Minimum = 1,
                                                                 Maximum = 9
                                                               }
                    });
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_BackTitrationTitrantEquivalents,
                      Description = Resources.ApplicationEdit_BackTitrationTitrantEquivalentsHelp,
                      Modifier = new IntegerPropertyModifier(() => method.BackTitration.BackExchangedElectrons.Titrant.ToString(DisplayCulture),
                                                             tritrantEquivalents => method.BackTitration.BackExchangedElectrons.Titrant = tritrantEquivalents) {
                                                                 Minimum = 1,
                                                                 Maximum = 9
                                                               }
                    });
        }
      }

      // numberOfValidEQPs becomes the upper bound of each result's EQP row. It defaults to 1 and
      // is replaced by the ordinate count for EP or IP detection. hasLimit is set only for
      // KFDetectionParameters; it forces the result unit row in every mode and hides the EQP,
      // molar weight and electron rows.
      var numberOfValidEQPs = 1;
      bool hasLimit = false;
      var kfDetectionParameters = method.Detection as KFDetectionParameters;
      if (kfDetectionParameters != null) {
        hasLimit = true;
      }

      // One row per EP ordinate, shown in both modes. Expert mode can edit across the full
      // ordinate scale with two decimals; otherwise only a getter is passed. Names are numbered
      // from 1.
      var epDetectionParameters = method.Detection as EPDetectionParameters;
      if (epDetectionParameters != null) {
        var orderInEQPs = 0;
        numberOfValidEQPs = epDetectionParameters.EPOrdinates.Count;
        foreach (var eqp in epDetectionParameters.EPOrdinates) {
          // The counter is copied into a variable declared inside the loop body because
          // orderInEQPs keeps changing after the lambdas are created. Example: with three
          // ordinates, each closure keeps its own index 0, 1 or 2, whereas capturing the counter
          // would make every row read index 3 at display time.
          var order = orderInEQPs;
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_EQP.FormatWithCulture(order + 1),
                      Description = Resources.ApplicationEdit_EpOrdinateHelp,
                      Modifier = expertMode
                                   ? new DoublePropertyModifier(() => epDetectionParameters.EPOrdinates[order].ToString(DisplayCulture),
                                                                maximum => epDetectionParameters.EPOrdinates[order] = maximum) {
                                                                  Minimum = ordinateParameters.Scale.Minimum,
                                                                  Maximum = ordinateParameters.Scale.Maximum,
                                                                  Resolution = Resolution.TwoDecimals
                                                                }
                                   : new DoublePropertyModifier(() => epDetectionParameters.EPOrdinates[order].ToString(DisplayCulture)),
                      Unit = ordinateParameters.Unit
                    });
          orderInEQPs++;
        }
      }

      // The ordinate count is taken before the expert check, so the result EQP bound follows the
      // IP ordinates even though the IP rows themselves are expert-only.
      var ipDetectionParameters = method.Detection as IPDetectionParameters;
      if (ipDetectionParameters != null) {
        numberOfValidEQPs = ipDetectionParameters.IPOrdinates.Count;
        if (expertMode) {
          // The derivative filter is read through the base method.Detection, accepted from 4 to
          // 32.
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_DerivativeFilter,
                      Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                      Modifier = new IntegerPropertyModifier(() => method.Detection.DerivativeFilter.ToString(DisplayCulture),
                                                             filter => method.Detection.DerivativeFilter = filter) {
                                                               Minimum = 4,
                                                               Maximum = 32
                                                             }
                    });
          // Derivative threshold from 0 to 99 with one decimal, stored on the IP detection
          // parameters.
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_DerivativeThreshold,
                      Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                      Modifier = new DoublePropertyModifier(() => ipDetectionParameters.DerivativeThreshold.ToString(DisplayCulture),
                                                            filter => ipDetectionParameters.DerivativeThreshold = filter) {
                                                              Minimum = 0,
                                                              Maximum = 99,
                                                              Resolution = Resolution.OneDecimal
                                                            }
                    });

          // Each IP ordinate gets a minimum and maximum row. The minimum is bounded by the scale
          // minimum and that ordinate's current maximum, and the maximum by its current minimum
          // and the scale maximum. The order copy keeps each closure tied to its own ordinate.
          var orderInEQPs = 0;
          foreach (var eqp in ipDetectionParameters.IPOrdinates) {
            var order = orderInEQPs;
            group.Add(new EditableProperty {
                        Name = Resources.ApplicationEdit_IpMinOrdinate.FormatWithCulture(order + 1),
                        Description = Resources.ApplicationEdit_IpOrdinateHelp,
                        Modifier = new DoublePropertyModifier(() => ipDetectionParameters.IPOrdinates[order].Minimum.ToString(DisplayCulture),
                                                              minimum => ipDetectionParameters.IPOrdinates[order].Minimum = minimum) {
                                                                Minimum = ordinateParameters.Scale.Minimum,
                                                                Maximum = ipDetectionParameters.IPOrdinates[order].Maximum,
                                                                Resolution = ordinateParameters.Resolution
                                                              },
                        Unit = ordinateParameters.Unit
                      });
            group.Add(new EditableProperty {
                        Name = Resources.ApplicationEdit_IpMaxOrdinate.FormatWithCulture(order + 1),
                        Description = Resources.ApplicationEdit_IpOrdinateHelp,
                        Modifier = new DoublePropertyModifier(() => ipDetectionParameters.IPOrdinates[order].Maximum.ToString(DisplayCulture),
                                                              maximum => ipDetectionParameters.IPOrdinates[order].Maximum = maximum) {
                                                                Minimum = ipDetectionParameters.IPOrdinates[order].Minimum,
                                                                Maximum = ordinateParameters.Scale.Maximum,
                                                                Resolution = ordinateParameters.Resolution
                                                              },
                        Unit = ordinateParameters.Unit
                      });
            orderInEQPs++;
          }
        }
      }

      // Every angle detection row requires expert mode.
      var angleDetectionParameters = method.Detection as AngleDetectionParameters;
      if (angleDetectionParameters != null) {
        if (expertMode) {
          // Maximum abscissa from 0 to 999 with three decimals.
          group.Add(new EditableProperty {
            Name = Resources.ApplicationEdit_MaximumAbscissa,
            Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
            Modifier = new DoublePropertyModifier(() => angleDetectionParameters.MaxAbscissa.ToString(DisplayCulture),
                                                  filter => angleDetectionParameters.MaxAbscissa = filter) {
                                                    Minimum = 0,
                                                    Maximum = 999,
                                                    Resolution = Resolution.ThreeDecimals
                                                  }
                  });
          // Curve and curvature filters share the 4..32 integer range used by the other derivative
          // filters.
          group.Add(new EditableProperty {
            Name = Resources.ApplicationEdit_CurveFilter,
            Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
            Modifier = new IntegerPropertyModifier(() => angleDetectionParameters.CurveFilter.ToString(DisplayCulture),
                                                   filter => angleDetectionParameters.CurveFilter = filter) {
                                                     Minimum = 4,
                                                     Maximum = 32
                                                   }
                  });
          group.Add(new EditableProperty {
            Name = Resources.ApplicationEdit_CurvatureFilter,
            Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
            Modifier = new IntegerPropertyModifier(() => angleDetectionParameters.CurvatureFilter.ToString(DisplayCulture),
                                                   filter => angleDetectionParameters.CurvatureFilter = filter) {
                                                     Minimum = 4,
                                                     Maximum = 32
                                                   }
                  });
          // Detection and linearity thresholds both accept 0 to 9 with one decimal.
          group.Add(new EditableProperty {
            Name = Resources.ApplicationEdit_AmperoDetectionThreshold,
            Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
            Modifier = new DoublePropertyModifier(() => angleDetectionParameters.DetectionThreshold.ToString(DisplayCulture),
                                                  filter => angleDetectionParameters.DetectionThreshold = filter) {
                                                    Minimum = 0,
                                                    Maximum = 9,
                                                    Resolution = Resolution.OneDecimal
                                                  }
                  });
          group.Add(new EditableProperty {
            Name = Resources.ApplicationEdit_AmperoLinearityThreshold,
            Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
            Modifier = new DoublePropertyModifier(() => angleDetectionParameters.LinearityThreshold.ToString(DisplayCulture),
                                                  filter => angleDetectionParameters.LinearityThreshold = filter) {
                                                    Minimum = 0,
                                                    Maximum = 9,
                                                    Resolution = Resolution.OneDecimal
                                                  }
                  });

          // Flat detection settings are offered only when the titration direction is Increasing.
          if (method.Addition.TitrationDirection == TitrationDirection.Increasing) {
            group.Add(new EditableProperty {
              Name = Resources.ApplicationEdit_FlatActive,
              Description = Resources.ApplicationEdit_FlatActiveHelp,
              Modifier = new BooleanPropertyModifier(() =>
                                                            angleDetectionParameters.FlatDetection.Active ? Resources.Yes : Resources.No,
                                                            threshold => angleDetectionParameters.FlatDetection.Active = threshold)
            });

            // The Active flag is read when the list is built, so enabling flat detection through
            // the row above reveals these four rows only after a rebuild.
            if (angleDetectionParameters.FlatDetection.Active) {
              group.Add(new EditableProperty {
                Name = Resources.ApplicationEdit_DerivativeFilter,
                Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                Modifier = new IntegerPropertyModifier(() => angleDetectionParameters.DerivativeFilter.ToString(DisplayCulture),
                                                       filter => angleDetectionParameters.DerivativeFilter = filter) {
                                                         Minimum = 4,
                                                         Maximum = 32
                                                       }
              });
              // The low derivative threshold window runs from -9.9 to 9.9 overall. The minimum is
              // capped by the current maximum here, and the maximum row starts at the current
              // minimum.
              group.Add(new EditableProperty {
                Name = Resources.ApplicationEdit_FlatMinDerivativeThreshold,
                Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                Modifier = new DoublePropertyModifier(() => angleDetectionParameters.FlatDetection.LowDerivativeThreshold.Minimum.ToString(DisplayCulture),
                                                      threshold => angleDetectionParameters.FlatDetection.LowDerivativeThreshold.Minimum = threshold) {
                                                        Minimum = -9.9,
                                                        Maximum = angleDetectionParameters.FlatDetection.LowDerivativeThreshold.Maximum,
                                                        Resolution = Resolution.TwoDecimals
                                                      }
              });
              group.Add(new EditableProperty {
                Name = Resources.ApplicationEdit_FlatMaxDerivativeThreshold,
                Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                Modifier = new DoublePropertyModifier(() => angleDetectionParameters.FlatDetection.LowDerivativeThreshold.Maximum.ToString(DisplayCulture),
                                                      threshold => angleDetectionParameters.FlatDetection.LowDerivativeThreshold.Maximum = threshold) {
                                                        Minimum = angleDetectionParameters.FlatDetection.LowDerivativeThreshold.Minimum,
                                                        Maximum =  9.9,
                                                        Resolution = Resolution.TwoDecimals
                                                      }
              });
              // Number of low derivative points, from 1 to 99.
              group.Add(new EditableProperty {
                Name = Resources.ApplicationEdit_FlatNumber,
                Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                Modifier = new IntegerPropertyModifier(() => angleDetectionParameters.FlatDetection.LowDerivativeNumber.ToString(DisplayCulture),
                                                       threshold => angleDetectionParameters.FlatDetection.LowDerivativeNumber = threshold) {
                                                         Minimum = 1,
                                                         Maximum = 99
                                                       }
              });
            }
          }

          // The EQP ordinate window uses the same cross-bounding as the ordinate scale. The
          // minimum spans from the scale minimum to the current EQP maximum, and the next row
          // spans from the current minimum to the scale maximum.
          group.Add(new EditableProperty {
            Name = Resources.ApplicationEdit_AmperoEqpMinOrdinate,
            Description = Resources.ApplicationEdit_AmperoEqpMinMaxOrdinateHelp,
            Modifier = new DoublePropertyModifier(() => angleDetectionParameters.EQPOrdinate.Minimum.ToString(DisplayCulture),
                                                  filter => angleDetectionParameters.EQPOrdinate.Minimum = filter) {
                                                    Minimum = ordinateParameters.Scale.Minimum,
                                                    Maximum = angleDetectionParameters.EQPOrdinate.Maximum,
                                                    Resolution = ordinateParameters.Resolution
                                                  },
            Unit = ordinateParameters.Unit
          });
          group.Add(new EditableProperty {
            Name = Resources.ApplicationEdit_AmperoEqpMaxOrdinate,
            Description = Resources.ApplicationEdit_AmperoEqpMinMaxOrdinateHelp,
            Modifier = new DoublePropertyModifier(() => angleDetectionParameters.EQPOrdinate.Maximum.ToString(DisplayCulture),
                                                  filter => angleDetectionParameters.EQPOrdinate.Maximum = filter) {
                                                    Minimum = angleDetectionParameters.EQPOrdinate.Minimum,
                                                    Maximum = ordinateParameters.Scale.Maximum,
                                                    Resolution = ordinateParameters.Resolution
                                                  },
            Unit = ordinateParameters.Unit
          });
        }
      }

      // Starts at 1 and is shared by the results loop and the equations loop, so numbering
      // continues. Example: two results are named 1 and 2, and the first equation becomes 3.
      var index = 1;
      foreach (var titrationResultParameterse in method.Calculation.Results) {
        // These locals are reassigned for each limit row. An object initializer reads modifier at
        // the moment its row is added, so reassigning modifier for the next row leaves earlier
        // rows unchanged.
        DoublePropertyModifier modifier = null;
        Func<string> smallestSampleConcentration = null;
        Action<double> smallestSampleConcentrationSetter = null;
        Func<string> smallestSampleConcentrationDisplay = null;
        Func<string> maximumSampleConcentration = null;
        Action<double> maximumSampleConcentrationSetter = null;
        Func<string> maximumSampleConcentrationDisplay = null;
        Func<string> smallestQcConcentration = null;
        Action<double> smallestQcConcentrationSetter = null;
        Func<string> smallestQcConcentrationDisplay = null;
        Func<string> maximumQcConcentration = null;
        Action<double> maximumQcConcentrationSetter = null;
        Func<string> maximumQcConcentrationDisplay = null;

        // Every lambda in this iteration captures copy, a variable declared inside the loop body,
        // so each result's rows always point at that result regardless of how the foreach variable
        // is scoped.
        var copy = titrationResultParameterse;
        group.Add(new EditableProperty {
                    Name = Resources.ApplicationEdit_ResultName.FormatWithCulture(index),
                    Description = Resources.ApplicationEdit_ResultNameHelp,
                    Modifier = new StringPropertyModifier(() => copy.Name, name => copy.Name = name)
                  });

        // Result resolution uses the Resolution description mapping. The limit rows below read
        // copy.Resolution when built, so a change shows in their precision after a rebuild.
        if (expertMode)
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_ResultResolution.FormatWithCulture(index),
                      Description = Resources.ApplicationEdit_ResultResolutionHelp,
                      Modifier = new EnumPropertyModifier(() => copy.Resolution.GetDescription(),
                                                          unit => copy.Resolution = (Resolution) Resolution.OneDecimal.FromDescription(unit), null,
                                                          Resolution.OneDecimal.EnumerateDescription())
                    });

        group.Add(new EditableProperty {
                    Name = Resources.ApplicationEdit_ResultHide.FormatWithCulture(index),
                    Description = Resources.ApplicationEdit_ResultHideHelp,
                    Modifier = new BooleanPropertyModifier(() => copy.Hide ? Resources.Yes : Resources.No, hide => copy.Hide = hide)
                  });

        if (expertMode) {
          // Toggles the sample acceptance check. The limit rows depend on Active as read at build
          // time, so toggling it adds or removes them only after a rebuild.
          group.Add(
              new EditableProperty {
                Name = Resources.ApplicationEdit_ResultBoundaryCheck.FormatWithCulture(index),
                Description = Resources.ApplicationEdit_ResultBoundaryCheckHelp,
                Modifier = new BooleanPropertyModifier(() => copy.SampleAcceptanceLimit.Active ? Resources.Yes : Resources.No,
                                                       active => copy.SampleAcceptanceLimit.Active = active)
              });
        }

        // Sample limit rows appear in both modes when the check is active. Expert mode gets
        // editable modifiers; non-expert mode gets getter-only ones.
        if (copy.SampleAcceptanceLimit.Active) {
          if (expertMode) {
            smallestSampleConcentration =
                () =>
                copy.SampleAcceptanceLimit.Minimum.ToString(
                                                            DisplayCulture);
            smallestSampleConcentrationSetter = minimum =>
                                                copy.SampleAcceptanceLimit.Minimum = minimum;
            // The lower bound is -99999 when the method has a back titration and 0 otherwise, and
            // the upper bound is 99999. Unlike the equation limits, the minimum is not capped by
            // the current maximum.
            modifier = new DoublePropertyModifier(smallestSampleConcentration, smallestSampleConcentrationSetter) {
              Minimum = method.BackTitration != null ? -99999 : 0,
              Maximum = 99999,
              Resolution = copy.Resolution
            };
          }
          else {
            // Outside expert mode only the display getter is passed, so the minimum limit is shown
            // but not written back.
            smallestSampleConcentrationDisplay = () =>
                                                 copy.SampleAcceptanceLimit.Minimum.ToString(
                                                                                             DisplayCulture);
            modifier = new DoublePropertyModifier(smallestSampleConcentrationDisplay);
          }

          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_ResultAcceptanceMinLimit.FormatWithCulture(index),
                      Description = Resources.ApplicationEdit_ResultAcceptanceMinLimitHelp,
                      Modifier = modifier,
                      Unit = copy.Unit.GetDescription()
                    });

          if (expertMode) {
            maximumSampleConcentration =
                () =>
                copy.SampleAcceptanceLimit.Maximum.ToString(
                                                            DisplayCulture);
            maximumSampleConcentrationSetter = maximum =>
                                               copy.SampleAcceptanceLimit.Maximum = maximum;
            // Same bounds as the minimum row, including the negative lower bound for back
            // titration methods; the maximum is not bounded below by the current minimum.
            modifier = new DoublePropertyModifier(maximumSampleConcentration, maximumSampleConcentrationSetter) {
              Minimum = method.BackTitration != null ? -99999 : 0,
              Maximum = 99999,
              Resolution = copy.Resolution
            };
          }
          else {
            maximumSampleConcentrationDisplay = () =>
                                                copy.SampleAcceptanceLimit.Maximum.ToString(
                                                                                            DisplayCulture);
            modifier = new DoublePropertyModifier(maximumSampleConcentrationDisplay);
          }

          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_ResultAcceptanceMaxLimit.FormatWithCulture(index),
                      Description = Resources.ApplicationEdit_ResultAcceptanceMaxLimitHelp,
                      Modifier = modifier,
                      Unit = copy.Unit.GetDescription()
                    });
        }
        // QC limit rows are added for every result, whether or not the sample acceptance check is
        // active. Only their editability depends on expert mode.
        if (expertMode) {
          smallestQcConcentration = () =>
                                    copy.QcAcceptanceLimit.Minimum.ToString(
                                                                            DisplayCulture);
          smallestQcConcentrationSetter = minimum =>
                                          copy.QcAcceptanceLimit.Minimum = minimum;
          // QC minimum bounds match the sample limits: -99999 or 0 depending on back titration, up
          // to 99999, at the result's resolution.
          modifier = new DoublePropertyModifier(smallestQcConcentration, smallestQcConcentrationSetter) {
            Minimum = method.BackTitration != null ? -99999 : 0,
            Maximum = 99999,
            Resolution = copy.Resolution
          };
        }
        else {
          smallestQcConcentrationDisplay = () =>
                                           copy.QcAcceptanceLimit.Minimum.ToString(
                                                                                   DisplayCulture);
          modifier = new DoublePropertyModifier(smallestQcConcentrationDisplay);
        }

        group.Add(new EditableProperty {
                    Name = Resources.ApplicationEdit_ResultAcceptanceQCMinLimit.FormatWithCulture(index),
                    Description = Resources.ApplicationEdit_ResultAcceptanceQCMinLimitHelp,
                    Modifier = modifier,
                    Unit = copy.Unit.GetDescription()
                  });

        if (expertMode) {
          maximumQcConcentration = () =>
                                   copy.QcAcceptanceLimit.Maximum.ToString(
                                                                           DisplayCulture);
          maximumQcConcentrationSetter = maximum =>
                                         copy.QcAcceptanceLimit.Maximum = maximum;
          // QC maximum uses the same bounds and resolution as the QC minimum.
          modifier = new DoublePropertyModifier(maximumQcConcentration, maximumQcConcentrationSetter) {
            Minimum = method.BackTitration != null ? -99999 : 0,
            Maximum = 99999,
            Resolution = copy.Resolution
          };
        }
        else {
          maximumQcConcentrationDisplay = () =>
                                          copy.QcAcceptanceLimit.Maximum.ToString(
                                                                                  DisplayCulture);
          modifier = new DoublePropertyModifier(maximumQcConcentrationDisplay);
        }

        group.Add(new EditableProperty {
                    Name = Resources.ApplicationEdit_ResultAcceptanceQCMaxLimit.FormatWithCulture(index),
                    Description = Resources.ApplicationEdit_ResultAcceptanceQCMaxLimitHelp,
                    Modifier = modifier,
                    Unit = copy.Unit.GetDescription()
                  });

        // With KF detection the unit row appears in every mode. Choices come from the solution
        // amount unit's result unit descriptions, filtered by whether the addition is KF. The
        // setter parses the text as a ResultConcentrationUnit.
        if (hasLimit) {
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_ResultUnit.FormatWithCulture(index),
                      Description = Resources.ApplicationEdit_ResultUnitHelp,
                      Modifier = new EnumPropertyModifier(() => copy.Unit.GetDescription(), unit => copy.Unit =
                                                                                                    (ResultConcentrationUnit) ResultConcentrationUnit.mL.FromDescription(unit), null,
                                                          solution.Amount.Unit.GetResultUnitsDescriptions(kfAdditionParameters != null))
                    });
        }

        // Other detections show the unit row only in expert mode, followed by the EQP selector.
        // The two conditions are exclusive, so the unit row is never added twice.
        if (expertMode && !hasLimit) {
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_ResultUnit.FormatWithCulture(index),
                      Description = Resources.ApplicationEdit_ResultUnitHelp,
                      Modifier = new EnumPropertyModifier(() => copy.Unit.GetDescription(), unit => copy.Unit =
                                                                                                    (ResultConcentrationUnit) ResultConcentrationUnit.mL
                                                                                                      .FromDescription(unit), null,
                                                          solution.Amount.Unit.GetResultUnitsDescriptions(kfAdditionParameters != null))
                    });

          // EQPIndex is stored zero-based but shown one-based. Example: a stored 0 displays as 1,
          // and entering 3 stores 2. The upper bound is the EQP count worked out above, so two EP
          // ordinates give a range of 1..2.
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_ResultEQP.FormatWithCulture(index),
                      Description = Resources.ApplicationEdit_ResultEQPHelp,
                      Modifier = new IntegerPropertyModifier(() => (copy.EQPIndex + 1).ToString(DisplayCulture),
                                                             eqp => copy.EQPIndex =
                                                                    eqp - 1) {
                                                                               Minimum = 1,
                                                                               Maximum = numberOfValidEQPs
                                                                             }
                    });
        }

        // Molar weight from 1 to 999 g/mol with three decimals, shown only for expert mode without
        // KF detection.
        if (expertMode && !hasLimit) {
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_ResultMolarWeight.FormatWithCulture(index),
                      Description = Resources.ApplicationEdit_ResultMolarWeightHelp,
                      Modifier = new DoublePropertyModifier(() => copy.MolarWeight.ToString(DisplayCulture),
                                                            molarWeight => copy.MolarWeight = molarWeight) {
                                                              Minimum = 1,
                                                              Maximum = 999,
                                                              Resolution = Resolution.ThreeDecimals
                                                            },
                      Unit = "g/mol"
                    });

          // Direct exchanged electrons for sample and titrant, each 1 to 9, appear only without a
          // back titration; otherwise the back titration's own electron rows apply.
          if (method.BackTitration == null) {
            group.Add(new EditableProperty() {
                      Name = Resources.ApplicationEdit_ResultDirectExchangeElectronSample.FormatWithCulture(index),
                      Description = Resources.ApplicationEdit_ResultDirectExchangeElectronSampleHelp,
                      Modifier = new IntegerPropertyModifier(() => copy.DirectExchangedElectrons.Sample.ToString(
                                                                                                                  DisplayCulture),
                                                             directExchangedElectronsSample => copy.DirectExchangedElectrons.Sample =
                                                                                               directExchangedElectronsSample) {
                                                                Minimum = 1,
                                                                Maximum = 9
                                                              }
                    });

            group.Add(new EditableProperty() {
                      Name = Resources.ApplicationEdit_ResultDirectExchangeElectronTitrant.FormatWithCulture(index),
                      Description = Resources.ApplicationEdit_ResultDirectExchangeElectronTitrantHelp,
                      Modifier = new IntegerPropertyModifier(() => copy.DirectExchangedElectrons.Titrant.ToString(
                                                                                                                  DisplayCulture),
                                                             directExchangedElectronsTitrant => copy.DirectExchangedElectrons.Titrant =
                                                                                               directExchangedElectronsTitrant) {
                                                                Minimum = 1,
                                                                Maximum = 9
                                                              }
                    });
          }
        }

        index++;
      }

      // Equations continue the shared index and take their rows in the same order as results.
      // Their unit is a free string rather than an enum.
      foreach (var equation in method.Calculation.Equations) {

        // As with results, copy gives each iteration's closures their own equation object.
        var copy = equation;
        group.Add(new EditableProperty {
                    Name = Resources.ApplicationEdit_ResultName.FormatWithCulture(index),
                    Description = Resources.ApplicationEdit_EquationNameHelp,
                    Modifier = new StringPropertyModifier(() => copy.Name, name => copy.Name = name)
                  });

        if (expertMode)
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_ResultResolution.FormatWithCulture(index),
                      Description = Resources.ApplicationEdit_ResultResolutionHelp,
                      Modifier = new EnumPropertyModifier(() => copy.Resolution.GetDescription(),
                                                          unit => copy.Resolution = (Resolution) Resolution.OneDecimal.FromDescription(unit), null,
                                                          Resolution.OneDecimal.EnumerateDescription())
                    });

        group.Add(new EditableProperty {
                    Name = Resources.ApplicationEdit_ResultHide.FormatWithCulture(index),
                    Description = Resources.ApplicationEdit_ResultHideHelp,
                    Modifier = new BooleanPropertyModifier(() => copy.Hide ? Resources.Yes : Resources.No, hide => copy.Hide = hide)
                  });

        if (expertMode) {
          group.Add(
              new EditableProperty {
                Name = Resources.ApplicationEdit_ResultBoundaryCheck.FormatWithCulture(index),
                Description = Resources.ApplicationEdit_ResultBoundaryCheckHelp,
                Modifier = new BooleanPropertyModifier(() => copy.SampleAcceptanceLimit.Active ? Resources.Yes : Resources.No,
                                                       active => copy.SampleAcceptanceLimit.Active = active)
              });
        }

        // Equation sample limits do not depend on back titration. The minimum spans -99999 up to
        // the current maximum, and the maximum spans from the current minimum to 99999, both
        // captured at build time.
        if (copy.SampleAcceptanceLimit.Active) {
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_ResultAcceptanceMinLimit.FormatWithCulture(index),
                      Description = Resources.ApplicationEdit_ResultAcceptanceMinLimitHelp,
                      Modifier = expertMode
                                   ? new DoublePropertyModifier(() => copy.SampleAcceptanceLimit.Minimum.ToString(DisplayCulture),
                                                                minimum => copy.SampleAcceptanceLimit.Minimum = minimum) {
                                                                  Minimum = -99999,
                                                                  Maximum = copy.SampleAcceptanceLimit.Maximum,
                                                                  Resolution = copy.Resolution
                                                                }
                                   : new DoublePropertyModifier(() => copy.SampleAcceptanceLimit.Minimum.ToString(DisplayCulture)),
                      Unit = copy.Unit
                    });
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_ResultAcceptanceMaxLimit.FormatWithCulture(index),
                      Description = Resources.ApplicationEdit_ResultAcceptanceMaxLimitHelp,
                      Modifier = expertMode
                                   ? new DoublePropertyModifier(() => copy.SampleAcceptanceLimit.Maximum.ToString(DisplayCulture),
                                                                maximum => copy.SampleAcceptanceLimit.Maximum = maximum) {
                                                                  Minimum = copy.SampleAcceptanceLimit.Minimum,
                                                                  Maximum = 99999,
                                                                  Resolution = copy.Resolution
                                                                }
                                   : new DoublePropertyModifier(() => copy.SampleAcceptanceLimit.Maximum.ToString(DisplayCulture)),
                      Unit = copy.Unit
                    });
        }
        // Equation QC limits accept only 0 to 99999 in expert mode, with no negative lower bound.
        group.Add(new EditableProperty {
                    Name = Resources.ApplicationEdit_ResultAcceptanceQCMinLimit.FormatWithCulture(index),
                    Description = Resources.ApplicationEdit_ResultAcceptanceQCMinLimitHelp,
                    Modifier = expertMode
                                 ? new DoublePropertyModifier(() => copy.QcAcceptanceLimit.Minimum.ToString(DisplayCulture),
                                                              minimum => copy.QcAcceptanceLimit.Minimum = minimum) {
                                                                Minimum = 0,
                                                                Maximum = 99999,
                                                                Resolution = copy.Resolution
                                                              }
                                 : new DoublePropertyModifier(() => copy.QcAcceptanceLimit.Minimum.ToString(DisplayCulture)),
                    Unit = copy.Unit
                  });
        group.Add(new EditableProperty {
                    Name = Resources.ApplicationEdit_ResultAcceptanceQCMaxLimit.FormatWithCulture(index),
                    Description = Resources.ApplicationEdit_ResultAcceptanceQCMaxLimitHelp,
                    Modifier = expertMode
                                 ? new DoublePropertyModifier(() => copy.QcAcceptanceLimit.Maximum.ToString(DisplayCulture),
                                                              maximum => copy.QcAcceptanceLimit.Maximum = maximum) {
                                                                Minimum = 0,
                                                                Maximum = 99999,
                                                                Resolution = copy.Resolution
                                                              }
                                 : new DoublePropertyModifier(() => copy.QcAcceptanceLimit.Maximum.ToString(DisplayCulture)),
                    Unit = copy.Unit
                  });
        // The equation text is shown only in expert mode and gets only a getter, so it is not
        // written back from this row.
        if (expertMode)
          group.Add(new EditableProperty {
                      Name = Resources.ApplicationEdit_Equation.FormatWithCulture(index),
                      Description = Resources.ApplicationEdit_EquationHelp,
                      Modifier = new StringPropertyModifier(() => copy.Equation)
                    });
        // The unit is edited as free text and written directly to copy.Unit; the same string
        // labels the limit rows above on the next build.
        group.Add(new EditableProperty {
                    Name = Resources.ApplicationEdit_ResultUnit.FormatWithCulture(index),
                    Description = Resources.ApplicationEdit_EquationResultUnitHelp,
                    Modifier = new StringPropertyModifier(() => copy.Unit, unit => copy.Unit = unit)
                  });

        // The factor modifier is created without Minimum, Maximum or Resolution, so this row
        // relies on the modifier's own defaults for those.
        group.Add(new EditableProperty {
                    Name = Resources.ApplicationEdit_EquationFactor.FormatWithCulture(index),
                    Description = Resources.ApplicationEdit_EquationFactorHelp,
                    Modifier = new DoublePropertyModifier(() => copy.Factor.ToString(DisplayCulture), factor => copy.Factor = factor)
                  });

        // Advances the shared counter so the next equation gets the following number.
        index++;
      }
    }
  }
}
