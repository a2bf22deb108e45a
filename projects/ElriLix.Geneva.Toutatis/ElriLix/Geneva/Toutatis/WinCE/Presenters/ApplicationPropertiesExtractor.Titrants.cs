/*
 * Builds the editable settings pages for every titrant of a titration application. For each
 * titrant it produces one group of titrant settings, then the groups that GetMethodProperties
 * makes for the titrant's action methods, then, if a calibration method exists, one group for that
 * method. Each setting is an EditableProperty whose modifier holds a getter and, when editing is
 * allowed, a setter lambda that writes straight into the application's objects. Expert mode and
 * the kind of addition, detection and calculation decide which settings appear. Limits and
 * visibility are read once, when the list is built, so a change to a value that drives them only
 * shows after the list is built again.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    using System.Collections.Generic;
    using Business.Processes;
    using ElriLix.Geneva.WinCE.Tools;
    using Common.Data;
    using Data;
    using Properties;
    using Views;

    internal static partial class ApplicationPropertiesExtractor
    {
        /// <summary>
        /// Returns the groups in display order: for each titrant, its own group, then its
        /// action-method groups, then its calibration group. The titer lookup through repository
        /// runs for each titrant, and the titer setter writes through repository and
        /// settings.SelectedUser. Every value the user changes later is written by the lambdas kept
        /// inside the returned properties, not by this method.
        /// </summary>
        private static IEnumerable<PropertiesGroup> GetTitrantsProperties(ToutatisApplication application, bool expertMode, IModelParameters modelParameters, IResultsRepository repository, SystemSettings settings)
        {
            // Collects the groups from all titrants in the order they are appended below; nothing
            // is sorted afterwards.
            var properties = new List<PropertiesGroup>();

            // One pass per titrant; each pass adds at least the titrant group, so an application
            // with no titrants gives an empty list.
            foreach (var currentTitrant in application.Titrants)
            {
                // The group title is the titrant-description resource followed directly by the
                // titrant's short string, with no separator added here.
                var titrantGroup = new PropertiesGroup
                {
                    Name = Resources.ApplicationEdit_TitrantDescription + currentTitrant.ToShortString(),
                    Type = TypeOfPropertyGroup.Titrant
                };
                // The group is added to the result before it is filled; it is the same object, so
                // every later Add on titrantGroup still shows up in the returned list.
                properties.Add(titrantGroup);

                // May be null. Every later use is guarded: the titer range falls back to a
                // default, and the whole calibration group is skipped.
                var titrantMethod = currentTitrant.CalibrationMethod;

                // The solution name can only be renamed in expert mode; outside expert mode no
                // name property is added at all.
                if (expertMode)
                {
                    titrantGroup.Add(new EditableProperty
                    {
                        Name = Resources.ApplicationEdit_Name,
                        Description = Resources.ApplicationEdit_TitrantNameHelp,
                        Modifier = new StringPropertyModifier(() => currentTitrant.SolutionName, solutionName => currentTitrant.SolutionName = solutionName)
                    });
                }

                // Read once here as a string. It labels the nominal concentration and the titer.
                // It is also the value the unit selector below displays, so that selector shows
                // the unit as it was when the list was built, even after a new unit is chosen.
                var concentrationUnit = currentTitrant.NominalConcentration.Unit.GetDescription();
                // Nominal concentration, its resolution and (for non-KF applications) its unit are
                // expert-only settings.
                if (expertMode)
                {
                    // Accepts 0 to 999. The edit resolution is taken from the nominal
                    // concentration's resolution at build time, so a resolution change below
                    // applies to this field only after the list is built again.
                    titrantGroup.Add(new EditableProperty
                    {
                        Name = Resources.ApplicationEdit_TitrantNominalConcentration,
                        Description = Resources.ApplicationEdit_TitrantNominalConcentrationHelp,
                        Modifier = new DoublePropertyModifier(() => currentTitrant.NominalConcentration.Value.ToString(DisplayCulture), value => currentTitrant.NominalConcentration.Value = value)
                        {
                            Minimum = 0,
                            Maximum = 999,
                            Resolution = currentTitrant.NominalConcentration.Resolution
                        },
                        Unit = concentrationUnit
                    });

                    // Maps the chosen description back to a Resolution through EnumHelper and
                    // stores it on the nominal concentration; the offered choices are every
                    // description EnumHelper lists for Resolution.
                    titrantGroup.Add(new EditableProperty
                    {
                        Name = Resources.ApplicationEdit_Resolution,
                        Description = Resources.ApplicationEdit_TitrantNominalResolutionHelp,
                        Modifier = new EnumPropertyModifier(() => currentTitrant.NominalConcentration.Resolution.GetDescription(), unit => currentTitrant.NominalConcentration.Resolution = (Resolution)EnumHelper.FromDescription(Resolution.OneDecimal, unit), null, EnumHelper.EnumerateDescription(Resolution.OneDecimal))
                    });

                    // The unit choice is hidden for applications that report a KF method. The
                    // choices come from the titrant itself through GetTitrantUnitsDescriptions,
                    // not from the whole TitrantUnit enum.
                    if (!application.HasKfMethod())
                    {
                        titrantGroup.Add(new EditableProperty
                        {
                            Name = Resources.ApplicationEdit_Unit,
                            Description = Resources.ApplicationEdit_TitrantUnitHelp,
                            Modifier = new EnumPropertyModifier(() => concentrationUnit, unit => currentTitrant.NominalConcentration.Unit = (TitrantUnit)EnumHelper.FromDescription(TitrantUnit.molPerL, unit), null, currentTitrant.GetTitrantUnitsDescriptions())
                        });
                    }
                }

                // Works out the bounds for the titer field: the first calibration result's sample
                // acceptance limit, or 0 to 100000 when that limit can't be read.
                Range concentrationInitialRangeValue = null;
                // Every link in the chain is checked so a titrant without a method, calculation or
                // results falls through to the default range instead of failing.
                if (titrantMethod != null && titrantMethod.Calculation != null && titrantMethod.Calculation.Results != null && titrantMethod.Calculation.Results.Count > 0)
                {
                    // Only the first result counts, even when there are several. Its limit is used
                    // whether or not its Active flag is set, because only a null check is made.
                    var firstResultSampleAcceptanceLimit = titrantMethod.Calculation.Results[0].SampleAcceptanceLimit;
                    if (firstResultSampleAcceptanceLimit != null)
                    {                       
                        // For example, an acceptance limit of 0.09 to 0.11 makes the titer field
                        // accept only 0.09 to 0.11. These are the same Minimum and Maximum the
                        // expert edits further down under the result boundary check, so those
                        // edits change the titer bounds the next time the list is built.
                        concentrationInitialRangeValue = new Range(firstResultSampleAcceptanceLimit.Minimum, firstResultSampleAcceptanceLimit.Maximum);
                    }
                }

                // Reached when there is no calibration method, no results, or a null limit on the
                // first result.
                if (concentrationInitialRangeValue == null)
                {
                    // Default titer bounds when nothing narrower is known: any value from 0 up to
                    // 100000 is accepted.
                    concentrationInitialRangeValue = new Range(0, 100000);
                }

                // Before the titer is shown, it is overwritten with the concentration of the last
                // stored calibration for this titrant. The displayed titer therefore always
                // reflects the repository, not whatever value the titrant object held before.
                currentTitrant.Titer.Value = repository.GetLastTitrantCalibration(currentTitrant).Concentration.Value;
                // The titer is editable in both modes, unlike most of the other titrant settings.
                titrantGroup.Add(new EditableProperty
                {
                    Name = Resources.ApplicationEdit_TitrantTiter,
                    Description = Resources.ApplicationEdit_TitrantTiterHelp,
                    Modifier = new DoublePropertyModifier(() => currentTitrant.Titer.ToString(), titer =>
                        {
                            // The new value is put on the titrant first, so the
                            // TitrantConcentration built next reads the edited titer from it.
                            currentTitrant.Titer.Value = titer;
                            // Pairs the new titer value with the nominal concentration's unit and
                            // the titer's own resolution. A unit change made earlier in the
                            // session is therefore picked up here, because the unit is read when
                            // the setter runs.
                            var titrantConcentration = new TitrantConcentration(currentTitrant.Titer.Value,
                                currentTitrant.NominalConcentration.Unit, currentTitrant.Titer.Resolution);
                            // A new manager is made on each edit. It gets the repository and the
                            // whole titrant list, not just this titrant.
                            var titrantConcentrationManager = new TitrantConcentrationManager(repository, application.Titrants);
                            var currentUser = settings.SelectedUser;
                            // Passes the titrant's UsageId, the user selected in settings at the
                            // moment of the edit, and the application name, so every titer edit is
                            // tied to who made it and in which application.
                            titrantConcentrationManager.SetConcentration(titrantConcentration, currentTitrant.UsageId, currentUser, application.Name);
                        })
                    {
                        // The bounds come from the range worked out above. They are copied now and
                        // are not updated if the acceptance limits change later.
                        Minimum = concentrationInitialRangeValue.Minimum,
                        Maximum = concentrationInitialRangeValue.Maximum,
                        Resolution = currentTitrant.Titer.Resolution
                    },
                    Unit = concentrationUnit
                });

                // The titer resolution can be changed only in expert mode.
                if (expertMode)
                {
                    titrantGroup.Add(new EditableProperty
                    {
                        Name = Resources.ApplicationEdit_Resolution,
                        Description = Resources.ApplicationEdit_TitrantTiterResolutionHelp,
                        Modifier = new EnumPropertyModifier(() => currentTitrant.Titer.Resolution.GetDescription(), unit =>
                            {
                               // Records this titrant's UsageId in TitrantIds the first time its
                               // titer resolution is changed. The Contains check keeps each id in
                               // the list only once, however many times the resolution is edited.
                               if(!TitrantIds.Contains(currentTitrant.UsageId))TitrantIds.Add(currentTitrant.UsageId);
                                // Changes only the titer resolution. The titer field above keeps
                                // the resolution it was built with until the list is built again.
                                currentTitrant.Titer.Resolution = (Resolution)EnumHelper.FromDescription(Resolution.OneDecimal, unit);
                            }, null, EnumHelper.EnumerateDescription(Resolution.OneDecimal))
                    });
                }

                // For non-KF applications the syringe location is shown. The modifier gets only a
                // getter, so no setter is supplied and the value is display-only.
                if (!application.HasKfMethod())
                {
                    titrantGroup.Add(new EditableProperty
                    {
                        Name = Resources.ApplicationEdit_TitrantLocation,
                        Description = Resources.ApplicationEdit_TitrantLocationHelp,
                        Modifier = new EnumPropertyModifier(() => currentTitrant.SyringeId.GetDescription())
                    });
                }

                // Extraction of the action methods
                foreach (var actionMethod in currentTitrant.ActionMethods)
                {
                    // Action-method groups go straight after this titrant's group and before its
                    // calibration group. Each one is titled with the titrant's short string and
                    // the method-title resource. The final true and the other arguments are passed
                    // through to GetMethodProperties unchanged.
                    properties.AddRange(
                        GetMethodProperties(string.Format("{0} {1}", currentTitrant.ToShortString(), Resources.ApplicationEdit_TitrantMethodTitle), 
                        actionMethod, expertMode, modelParameters, application, true));
                }

              
                // Everything from here to the end of the loop belongs to the calibration method; a
                // titrant without one gets no calibration group.
                if (titrantMethod != null)
                {
                    // Supplies the unit, scale and resolution used to bound every ordinate-type
                    // value below: stop point, ordinate scale, IP, EP and EQP ordinates. The
                    // stability-criteria unit is also derived from it.
                    var titrantOrdinateParameters = currentTitrant.CalibrationMethod.GetOrdinateParameters();
                    // Null unless the addition is a KFAdditionParameters. Much of the group
                    // depends on it: KF-only settings when it is set, and the predose, stop-mode
                    // and standard-unit settings when it is null.
                    var ipmethodAddition = titrantMethod.Addition as KFAdditionParameters; 
                    // Upper bound for the EQP number of each result. It stays 1 unless IP or EP
                    // detection replaces it with that detection's ordinate count.
                    var volume_Index= 1;
                    // Titled with the titrant's short string, the method-title resource and the
                    // method's name, for example "short string, title: method name".
                    var titrantGroup_addStabilizationTest = new PropertiesGroup
                    {
                        Name = string.Format("{0} {1}: {2}", currentTitrant.ToShortString(), Resources.ApplicationEdit_TitrantMethodTitle, titrantMethod.Name),
                        Type = TypeOfPropertyGroup.StabilizationTest,
                    };
                    properties.Add(titrantGroup_addStabilizationTest);

                    // The Yes/No flag that decides whether the rest of the group is built. It is
                    // shown in every mode.
                    titrantGroup_addStabilizationTest.Add(new EditableProperty
                    {
                        Name = Resources.ApplicationEdit_ActivateOnSampleAnalysis,
                        Description = Resources.ApplicationEdit_SkipOnTitrantCalibrationHelp,
                        Modifier = new BooleanPropertyModifier(() => titrantMethod.ActiveOnSampleAnalysis ? Resources.Yes : Resources.No,
                            skip => titrantMethod.ActiveOnSampleAnalysis = skip)

                    });

                    // Read once at build time. Switching the flag on or off doesn't add or remove
                    // the settings below until the list is built again.
                    if (titrantMethod.ActiveOnSampleAnalysis)
                    {
                        // Reminder interval in whole days, from 0 to 999.
                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                        {
                            Name = Resources.ApplicationEdit_CalibrationReminder,
                            Description = Resources.ApplicationEdit_CalibrationReminderHelp,
                            Modifier = new IntegerPropertyModifier(() => titrantMethod.Reminder.ToString(DisplayCulture),
                                days => titrantMethod.Reminder = days)
                            {
                                Minimum = 0,
                                Maximum = 999
                            },
                            Unit = Resources.ApplicationEdit_Days
                        });

                        // Stirrer speed as a whole percentage, from 0 to 100.
                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                        {
                            Name = Resources.ApplicationEdit_StirrerSpeed,
                            Description = Resources.ApplicationEdit_StirrerTitrantCalibrationSpeedHelp,
                            Modifier = new IntegerPropertyModifier(() => titrantMethod.StirrerSpeed.ToString(DisplayCulture),
                                speed => titrantMethod.StirrerSpeed = speed)
                            {
                                Maximum = 100,
                                Minimum = 0
                            },
                            Unit = "%"
                        });
                    }

                    // Same flag as above. Everything from here on (addition, detection, results
                    // and standard solution) exists only for methods active on sample analysis.
                    if (titrantMethod.ActiveOnSampleAnalysis)
                    {
                        #region ipmethodAddition
                        // For a KF addition, the delay before titration is offered in every mode.
                        // For other additions it is offered further down, and only in expert mode.
                        if (ipmethodAddition != null)
                        {
                            // From 0 to 999 s. The getter and setter go through
                            // titrantMethod.Addition, which is the same object as ipmethodAddition
                            // here.
                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                            {
                                Name = Resources.ApplicationEdit_DelayBeforeTitration,
                                Description = Resources.ApplicationEdit_DelayBeforeTitrationHelp,
                                Modifier = new DoublePropertyModifier(() => titrantMethod.Addition.Delay.ToString(DisplayCulture),
                                    delay => titrantMethod.Addition.Delay = delay)
                                {
                                    Minimum = 0,
                                    Maximum = 999,
                                    Resolution = Resolution.TooManyDecimals
                                },
                                Unit = "s"
                            });
                        }
                        #endregion

                        if (expertMode)
                        {
                            #region ipmethodAddition not exits
                            // Predose settings are added only for non-KF additions in expert mode,
                            // through GetPredoseProperties with both flags set to true.
                            if (ipmethodAddition == null)
                            {
                                GetPredoseProperties(titrantGroup_addStabilizationTest, titrantMethod, titrantOrdinateParameters, true, true);
                            }
                            #endregion

                            #region kfmethodAddition not exits
                            if (ipmethodAddition == null)
                            {
                                // The non-KF delay is written the same way as the KF one: through
                                // titrantMethod.Addition, from 0 to 999 s.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_DelayBeforeTitration,
                                    Description = Resources.ApplicationEdit_DelayBeforeTitrationHelp,
                                    Modifier = new DoublePropertyModifier(() => titrantMethod.Addition.Delay.ToString(DisplayCulture),
                                        delay => titrantMethod.Addition.Delay = delay)
                                    {
                                        Minimum = 0,
                                        Maximum = 999,
                                        Resolution = Resolution.TooManyDecimals
                                    },
                                    Unit = "s"
                                });

                                // The stop-mode maximum volume is limited to 0 to 100 with two
                                // decimals, in the volume unit held by _volumeUnit.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_StopModeMaximumVolume,
                                    Description = Resources.ApplicationEdit_StopModeMaximumVolumeHelp,
                                    Modifier = new DoublePropertyModifier(() => titrantMethod.Addition.StopMode.MaximumVolume.ToString(DisplayCulture),
                                        maximumVolume => titrantMethod.Addition.StopMode.MaximumVolume = maximumVolume)
                                    {
                                        Minimum = 0,
                                        Maximum = 100,
                                        Resolution = Resolution.TwoDecimals
                                    },
                                    Unit = _volumeUnit
                                });

                                // The stop point may take any value on the titrant's ordinate
                                // scale, using that scale's resolution and unit.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_MaxStopPoint,
                                    Description = Resources.ApplicationEdit_MaxStopPointHelp,
                                    Modifier = new DoublePropertyModifier(() => titrantMethod.Addition.StopMode.StopPoint.ToString(DisplayCulture),
                                        stopPoint => titrantMethod.Addition.StopMode.StopPoint = stopPoint)
                                    {
                                        Minimum = titrantOrdinateParameters.Scale.Minimum,
                                        Maximum = titrantOrdinateParameters.Scale.Maximum,
                                        Resolution = titrantOrdinateParameters.Resolution
                                    },
                                    Unit = titrantOrdinateParameters.Unit
                                });

                                // Whether titration stops after the last EQP; shown as Yes/No.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_StopLastEQP,
                                    Description = Resources.ApplicationEdit_StopLastEQPHelp,
                                    Modifier = new BooleanPropertyModifier(() => titrantMethod.Addition.StopMode.StopAfterLastEQP ? Resources.Yes : Resources.No,
                                        stop => titrantMethod.Addition.StopMode.StopAfterLastEQP = stop)
                                });

                                // The lower limit runs from the bottom of the ordinate scale up to
                                // the current upper limit, copied at build time. For example, with
                                // a scale of -2000 to 2000 and an upper limit of 500, the lower
                                // limit may be set from -2000 to 500.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_MinOrdinateScale,
                                    Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                    Modifier = new DoublePropertyModifier(() => titrantMethod.Addition.OrdinateScale.Minimum.ToString(DisplayCulture),
                                        minimum => titrantMethod.Addition.OrdinateScale.Minimum = minimum)
                                    {
                                        Minimum = titrantOrdinateParameters.Scale.Minimum,
                                        Maximum = titrantMethod.Addition.OrdinateScale.Maximum,
                                        Resolution = titrantOrdinateParameters.Resolution
                                    },
                                    Unit = titrantOrdinateParameters.Unit
                                });

                                // Mirrors the lower limit: from the current lower limit, copied at
                                // build time, up to the top of the ordinate scale. Raising one
                                // limit doesn't widen the other's bounds until the list is built
                                // again.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_MaxOrdinateScale,
                                    Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                    Modifier = new DoublePropertyModifier(() => titrantMethod.Addition.OrdinateScale.Maximum.ToString(DisplayCulture),
                                        maximum => titrantMethod.Addition.OrdinateScale.Maximum = maximum)
                                    {
                                        Minimum = titrantMethod.Addition.OrdinateScale.Minimum,
                                        Maximum = titrantOrdinateParameters.Scale.Maximum,
                                        Resolution = titrantOrdinateParameters.Resolution
                                    },
                                    Unit = titrantOrdinateParameters.Unit
                                });
                            }
                            #endregion
                        }

                        #region kfAddition
                        if (ipmethodAddition != null)
                        {
                            // string.Format is called with DisplayCulture and no arguments, so the
                            // resource text is used as it is. The flag decides whether titration
                            // starts automatically when a sample injection is detected.
                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                            {
                                Name = string.Format(DisplayCulture, Resources.ApplicationEdit_InjectionAutodetect),
                                Description = Resources.ApplicationEdit_InjectionAutodetectHelp,
                                Modifier = new BooleanPropertyModifier(() => ipmethodAddition.AutomaticStartOnSampleInjection ? Resources.Yes : Resources.No,
                                    autoStart => ipmethodAddition.AutomaticStartOnSampleInjection = autoStart)
                            });

                            if (expertMode)
                            {
                                // End point from 0 to 1500 mV; expert-only.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_EndPoint,
                                    Description = Resources.ApplicationEdit_EndPointHelp,
                                    Modifier = new DoublePropertyModifier(() => ipmethodAddition.EndPoint.ToString(DisplayCulture),
                                        endPoint => ipmethodAddition.EndPoint = endPoint)
                                    {
                                        Minimum = 0,
                                        Maximum = 1500,
                                        Resolution = Resolution.TooManyDecimals
                                    },
                                    Unit = "mV"
                                });

                                // Proportional band from 0 to 800 mV; expert-only.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_ProportionalBand,
                                    Description = Resources.ApplicationEdit_ProportionalBandHelp,
                                    Modifier = new DoublePropertyModifier(() => ipmethodAddition.ProportionalBand.ToString(DisplayCulture),
                                        band => ipmethodAddition.ProportionalBand = band)
                                    {
                                        Minimum = 0,
                                        Maximum = 800,
                                        Resolution = Resolution.TooManyDecimals
                                    },
                                    Unit = "mV"
                                });
                            }


                            // Drift threshold from 5 to 200 µg/min, offered in both modes. No
                            // Resolution is set here, unlike the neighbouring fields.
                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                            {
                                Name = Resources.ApplicationEdit_DriftThreshold,
                                Description = Resources.ApplicationEdit_DriftThresholdHelp,
                                Modifier = new DoublePropertyModifier(() => ipmethodAddition.DriftThreshold.ToString(DisplayCulture),
                                    threshold => ipmethodAddition.DriftThreshold = threshold)
                                {
                                    Minimum = 5,
                                    Maximum = 200
                                },
                                Unit = "µg/min"
                            });

                            if (expertMode)
                            {
                                // Maximum addition speed from 0.01 to 15 mL/min with two decimals;
                                // expert-only. The lower bound is above zero, so a speed of 0
                                // can't be entered.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_MaxAdditionSpeed,
                                    Description = Resources.ApplicationEdit_MaxAdditionSpeedHelp,
                                    Modifier = new DoublePropertyModifier(() => ipmethodAddition.MaximumSpeedAddition.ToString(DisplayCulture),
                                        speed => ipmethodAddition.MaximumSpeedAddition = speed)
                                    {
                                        Minimum = 0.01,
                                        Maximum = 15,
                                        Resolution = Resolution.TwoDecimals
                                    },
                                    Unit = "mL/min"
                                });
                            }

                            // Minimum titration duration in whole seconds, 0 to 500. It is not
                            // bounded by the maximum below.
                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                            {
                                Name = Resources.ApplicationEdit_MinTitrationDuration,
                                Description = Resources.ApplicationEdit_MinTitrationDuration_Help,
                                Modifier = new IntegerPropertyModifier(() => ipmethodAddition.TitrationDuration.Minimum.ToString(DisplayCulture),
                                    minDuration => ipmethodAddition.TitrationDuration.Minimum = minDuration)
                                {
                                    Minimum = 0,
                                    Maximum = 500
                                },
                                Unit = "s"
                            });

                            // Maximum titration duration in whole seconds, 0 to 7200. It is not
                            // bounded by the minimum above.
                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                            {
                                Name = Resources.ApplicationEdit_MaxTitrationDuration,
                                Description = Resources.ApplicationEdit_MaxTitrationDuration_Help,
                                Modifier = new IntegerPropertyModifier(() => ipmethodAddition.TitrationDuration.Maximum.ToString(DisplayCulture),
                                    maxDuration => ipmethodAddition.TitrationDuration.Maximum = maxDuration)
                                {
                                    Minimum = 0,
                                    Maximum = 7200
                                },
                                Unit = "s"
                            });
                        }
                        #endregion

                        // Null unless the addition is incremental. All incremental settings are
                        // expert-only, so outside expert mode this block adds nothing.
                        var incrementalAdditionParameters = titrantMethod.Addition as IncrementalAdditionParameters;
                        if (incrementalAdditionParameters != null)
                        {
                            if (expertMode)
                            {
                                // The slope angles are each limited to 0 to 90 degrees on their
                                // own; the minimum isn't kept below the maximum here.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_MinAngle,
                                    Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                    Modifier = new DoublePropertyModifier(() => incrementalAdditionParameters.RegulationSlopeAngle.Minimum.ToString(DisplayCulture),
                                        minimum => incrementalAdditionParameters.RegulationSlopeAngle.Minimum = minimum)
                                    {
                                        Minimum = 0,
                                        Maximum = 90,
                                        Resolution = Resolution.TooManyDecimals
                                    },
                                    Unit = "°"
                                });

                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_MaxAngle,
                                    Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                    Modifier = new DoublePropertyModifier(() => incrementalAdditionParameters.RegulationSlopeAngle.Maximum.ToString(DisplayCulture),
                                        maximum => incrementalAdditionParameters.RegulationSlopeAngle.Maximum = maximum)
                                    {
                                        Minimum = 0,
                                        Maximum = 90,
                                        Resolution = Resolution.TooManyDecimals
                                    },
                                    Unit = "°"
                                });

                                // The stabilization delays share _durationUnit and one decimal.
                                // The minimum accepts 0 to 20 and the maximum accepts 0 to 50.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_MinStabilizationDelay,
                                    Description = Resources.ApplicationEdit_MinStabilizationDelayHelp,
                                    Modifier = new DoublePropertyModifier(() => incrementalAdditionParameters.StabilizationDelay.Minimum.ToString(DisplayCulture),
                                        minimum => incrementalAdditionParameters.StabilizationDelay.Minimum = minimum)
                                    {
                                        Minimum = 0,
                                        Maximum = 20,
                                        Resolution = Resolution.OneDecimal
                                    },
                                    Unit = _durationUnit
                                });

                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_MaxStabilizationDelay,
                                    Description = Resources.ApplicationEdit_MaxStabilizationDelayHelp,
                                    Modifier = new DoublePropertyModifier(() => incrementalAdditionParameters.StabilizationDelay.Maximum.ToString(DisplayCulture),
                                        maximum => incrementalAdditionParameters.StabilizationDelay.Maximum = maximum)
                                    {
                                        Minimum = 0,
                                        Maximum = 50,
                                        Resolution = Resolution.OneDecimal
                                    },
                                    Unit = _durationUnit
                                });

                                // The unit shown for the stability criterion is derived from the
                                // ordinate unit through GetStabilityCriteriaUnit.
                                var stabilityCriteriaUnit = GetStabilityCriteriaUnit(titrantOrdinateParameters.Unit);
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_MaxStabilityCriteriaVariation,
                                    Description = Resources.ApplicationEdit_TitrantMaxStabilityCriteriaVariationHelp,
                                    Modifier = new DoublePropertyModifier(() => incrementalAdditionParameters.StabilityCriteria.ToString(DisplayCulture),
                                        criteriaVariation => incrementalAdditionParameters.StabilityCriteria = criteriaVariation)
                                    {
                                        Minimum = 0,
                                        Maximum = 999999,
                                        Resolution = Resolution.TooManyDecimals
                                    },
                                    Unit = stabilityCriteriaUnit
                                });

                                // Monotonic mode needs one fixed increment size. Every other mode
                                // gets a minimum and maximum increment instead, and the two pairs
                                // of settings never appear together.
                                if (incrementalAdditionParameters.AdditionMode.Equals(IncrementalAdditionMode.Monotonic))
                                {
                                    // One increment size from 0 to 2.5 in the volume unit, with
                                    // four decimals.
                                    titrantGroup_addStabilizationTest.Add(new EditableProperty
                                    {
                                        Name = Resources.ApplicationEdit_AdditionIncrementSize,
                                        Description = Resources.ApplicationEdit_AdditionIncrementSizeHelp,
                                        Modifier = new DoublePropertyModifier(() => incrementalAdditionParameters.IncrementSize.ToString(DisplayCulture),
                                            incrementSize => incrementalAdditionParameters.IncrementSize = incrementSize)
                                        {
                                            Minimum = 0,
                                            Maximum = 2.50,
                                            Resolution = Resolution.FourDecimals
                                        },
                                        Unit = _volumeUnit
                                    });
                                }
                                else
                                {
                                    // The minimum increment may go from 0 up to the current
                                    // maximum increment, which is copied when the list is built.
                                    titrantGroup_addStabilizationTest.Add(new EditableProperty
                                    {
                                        Name = Resources.ApplicationEdit_AdditionMinimumIncrement,
                                        Description = Resources.ApplicationEdit_AdditionMinimumIncrementHelp,
                                        Modifier = new DoublePropertyModifier(() => incrementalAdditionParameters.IncrementLimit.Minimum.ToString(DisplayCulture),
                                            minimum => incrementalAdditionParameters.IncrementLimit.Minimum = minimum)
                                        {
                                            Minimum = 0,
                                            Maximum = incrementalAdditionParameters.IncrementLimit.Maximum,
                                            Resolution = Resolution.FourDecimals
                                        },
                                        Unit = _volumeUnit
                                    });

                                    // The maximum increment may go from the current minimum up to
                                    // 2.5. For example, with a minimum of 0.01 the maximum may be
                                    // set from 0.01 to 2.5.
                                    titrantGroup_addStabilizationTest.Add(new EditableProperty
                                    {
                                        Name = Resources.ApplicationEdit_AdditionMaximumIncrement,
                                        Description = Resources.ApplicationEdit_AdditionMaximumIncrementHelp,
                                        Modifier = new DoublePropertyModifier(() => incrementalAdditionParameters.IncrementLimit.Maximum.ToString(DisplayCulture),
                                            maximum => incrementalAdditionParameters.IncrementLimit.Maximum = maximum)
                                        {
                                            Minimum = incrementalAdditionParameters.IncrementLimit.Minimum,
                                            Maximum = 2.50,
                                            Resolution = Resolution.FourDecimals
                                        },
                                        Unit = _volumeUnit
                                    });
                                }
                            }
                        }

                        // Null unless the detection is IP-based.
                        var ipDetectionParameters = titrantMethod.Detection as IPDetectionParameters;
                        if (ipDetectionParameters != null)
                        {
                            // Set in both modes, so the EQP number of each result can be chosen
                            // from 1 up to the number of IP ordinates. For example, 3 ordinates
                            // allow EQP 1 to 3.
                            volume_Index = ipDetectionParameters.IPOrdinates.Count;
                            if (expertMode)
                            {
                                // Edited through titrantMethod.Detection, which is the same object
                                // as ipDetectionParameters here. Whole values from 4 to 32.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_DerivativeFilter,
                                    Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                    Modifier = new IntegerPropertyModifier(() => titrantMethod.Detection.DerivativeFilter.ToString(DisplayCulture),
                                        filter => titrantMethod.Detection.DerivativeFilter = filter)
                                    {
                                        Minimum = 4,
                                        Maximum = 32
                                    }
                                });
                            }
                            if (expertMode)
                            {
                                // Derivative threshold from 0 to 9; the lambda parameter is named
                                // filter but holds the threshold.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_DerivativeThreshold,
                                    Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                    Modifier = new DoublePropertyModifier(() => ipDetectionParameters.DerivativeThreshold.ToString(DisplayCulture),
                                        filter => ipDetectionParameters.DerivativeThreshold = filter)
                                    {
                                        Minimum = 0,
                                        Maximum = 9,
                                        Resolution = Resolution.TooManyDecimals
                                    }
                                });
                          
                                // One minimum/maximum pair of settings is added for each IP
                                // ordinate. Labels count from 1 while list indices count from 0.
                                var ipindex = 0;
                                foreach (var ordinate in ipDetectionParameters.IPOrdinates)
                                {
                                    // The lambdas capture copy, not ipindex. ipindex is a single
                                    // variable shared by the whole loop and is incremented
                                    // afterwards, so without copy every lambda would read its
                                    // final value (the ordinate count) and index past the end of
                                    // the list. For example, with two ordinates the lambdas would
                                    // all use index 2.
                                    var copy = ipindex;
                                    // The label gets ipindex + 1, so the first ordinate is shown
                                    // as 1 and is stored at index 0.
                                    titrantGroup_addStabilizationTest.Add(new EditableProperty
                                    {
                                        Name = string.Format(DisplayCulture, Resources.ApplicationEdit_IpMinOrdinate, ipindex + 1),
                                        Description = Resources.ApplicationEdit_IpOrdinateHelp,
                                        Modifier = new DoublePropertyModifier(() => ipDetectionParameters.IPOrdinates[copy].Minimum.ToString(DisplayCulture),
                                            minimum => ipDetectionParameters.IPOrdinates[copy].Minimum = minimum)
                                        {
                                            Minimum = titrantOrdinateParameters.Scale.Minimum,
                                            Maximum = titrantOrdinateParameters.Scale.Maximum,
                                            Resolution = titrantOrdinateParameters.Resolution
                                        },
                                        Unit = titrantOrdinateParameters.Unit
                                    });

                                    // The maximum uses the same full scale bounds as the minimum;
                                    // the two aren't bounded by each other.
                                    titrantGroup_addStabilizationTest.Add(new EditableProperty
                                    {
                                        Name = string.Format(DisplayCulture, Resources.ApplicationEdit_IpMaxOrdinate, ipindex + 1),
                                        Description = Resources.ApplicationEdit_IpOrdinateHelp,
                                        Modifier = new DoublePropertyModifier(() => ipDetectionParameters.IPOrdinates[copy].Maximum.ToString(DisplayCulture),
                                            maximum => ipDetectionParameters.IPOrdinates[copy].Maximum = maximum)
                                        {
                                            Minimum = titrantOrdinateParameters.Scale.Minimum,
                                            Maximum = titrantOrdinateParameters.Scale.Maximum,
                                            Resolution = titrantOrdinateParameters.Resolution
                                        },
                                        Unit = titrantOrdinateParameters.Unit
                                    });

                                    // Incremented only after both properties of this ordinate are
                                    // added, so the labels and the copy match.
                                    ipindex++;
                                }
                            }
                        }

                        // Null unless the detection is EP-based. EP ordinates are listed in both
                        // modes, unlike IP ordinates.
                        var epDetectionParameters = titrantMethod.Detection as EPDetectionParameters;
                        if (epDetectionParameters != null)
                        {
                            // Sets the EQP upper bound to the number of EP ordinates, for example
                            // 2 ordinates allow EQP 1 or 2.
                            volume_Index = epDetectionParameters.EPOrdinates.Count;
                            var epindex = 0;
                            foreach (var ordinate in epDetectionParameters.EPOrdinates)
                            {
                                // Holds this iteration's index for the lambdas, for the same
                                // reason as copy in the IP loop above.
                                var copy = epindex;
                                // Experts get an editable value bounded by the ordinate scale with
                                // two decimals. Others get a modifier with only a getter. The
                                // object initializer binds only to the first, editable
                                // constructor. The setter parameter is named maximum but replaces
                                // the whole ordinate value at that index.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = string.Format(DisplayCulture, Resources.ApplicationEdit_EpOrdinate, epindex + 1),
                                    Description = Resources.ApplicationEdit_EpOrdinateHelp,
                                    Modifier = expertMode
                                        ? new DoublePropertyModifier(() => epDetectionParameters.EPOrdinates[copy].ToString(DisplayCulture),
                                            maximum => epDetectionParameters.EPOrdinates[copy] = maximum)
                                        {
                                            Minimum = titrantOrdinateParameters.Scale.Minimum,
                                            Maximum = titrantOrdinateParameters.Scale.Maximum,
                                            Resolution = Resolution.TwoDecimals
                                        }
                                        : new DoublePropertyModifier(() => epDetectionParameters.EPOrdinates[copy].ToString(DisplayCulture)),
                                    Unit = titrantOrdinateParameters.Unit
                                });

                                epindex++;
                            }
                        }

                        // Null unless the detection is angle-based. All angle settings are
                        // expert-only.
                        var angledetectionParameters = titrantMethod.Detection as AngleDetectionParameters;
                        if (angledetectionParameters != null)
                        {
                            if (expertMode)
                            {
                                // Maximum abscissa from 0 to 999 with three decimals.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_MaximumAbscissa,
                                    Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                    Modifier = new DoublePropertyModifier(() => angledetectionParameters.MaxAbscissa.ToString(DisplayCulture),
                                        filter => angledetectionParameters.MaxAbscissa = filter)
                                    {
                                        Minimum = 0,
                                        Maximum = 999,
                                        Resolution = Resolution.ThreeDecimals
                                    }
                                });

                                // The curve and curvature filters each take whole values from 4 to
                                // 32, the same range as the derivative filters.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_CurveFilter,
                                    Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                    Modifier = new IntegerPropertyModifier(() => angledetectionParameters.CurveFilter.ToString(DisplayCulture),
                                        filter => angledetectionParameters.CurveFilter = filter)
                                    {
                                        Minimum = 4,
                                        Maximum = 32
                                    }
                                });

                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_CurvatureFilter,
                                    Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                    Modifier = new IntegerPropertyModifier(() => angledetectionParameters.CurvatureFilter.ToString(DisplayCulture),
                                        filter => angledetectionParameters.CurvatureFilter = filter)
                                    {
                                        Minimum = 4,
                                        Maximum = 32
                                    }
                                });

                                // The detection and linearity thresholds each range from 0 to 9
                                // with one decimal.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_AmperoDetectionThreshold,
                                    Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                    Modifier = new DoublePropertyModifier(() => angledetectionParameters.DetectionThreshold.ToString(DisplayCulture),
                                        filter => angledetectionParameters.DetectionThreshold = filter)
                                    {
                                        Minimum = 0,
                                        Maximum = 9,
                                        Resolution = Resolution.OneDecimal
                                    }
                                });

                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_AmperoLinearityThreshold,
                                    Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                    Modifier = new DoublePropertyModifier(() => angledetectionParameters.LinearityThreshold.ToString(DisplayCulture),
                                        filter => angledetectionParameters.LinearityThreshold = filter)
                                    {
                                        Minimum = 0,
                                        Maximum = 9,
                                        Resolution = Resolution.OneDecimal
                                    }
                                });

                                // Flat detection is offered only when the addition titrates in the
                                // Decreasing direction, judged at build time.
                                if (titrantMethod.Addition.TitrationDirection == TitrationDirection.Decreasing)
                                {
                                    titrantGroup_addStabilizationTest.Add(new EditableProperty
                                    {
                                        Name = Resources.ApplicationEdit_FlatActive,
                                        Description = Resources.ApplicationEdit_FlatActiveHelp,
                                        Modifier = new BooleanPropertyModifier(() => angledetectionParameters.FlatDetection.Active ? Resources.Yes : Resources.No,
                                            threshold => angledetectionParameters.FlatDetection.Active = threshold)
                                    });

                                    // The extra flat-detection settings appear only if flat
                                    // detection was already active when the list was built.
                                    if (angledetectionParameters.FlatDetection.Active)
                                    {
                                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                                        {
                                            Name = Resources.ApplicationEdit_DerivativeFilter,
                                            Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                            Modifier = new IntegerPropertyModifier(() => angledetectionParameters.DerivativeFilter.ToString(DisplayCulture),
                                                filter => angledetectionParameters.DerivativeFilter = filter)
                                            {
                                                Minimum = 4,
                                                Maximum = 32
                                            }
                                        });

                                        // The lower derivative threshold runs from -9.9 up to the
                                        // current upper threshold. For example, with an upper
                                        // threshold of 0.5 it accepts -9.9 to 0.5.
                                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                                        {
                                            Name = Resources.ApplicationEdit_FlatMinDerivativeThreshold,
                                            Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                            Modifier = new DoublePropertyModifier(() => angledetectionParameters.FlatDetection.LowDerivativeThreshold.Minimum.ToString(DisplayCulture),
                                                threshold => angledetectionParameters.FlatDetection.LowDerivativeThreshold.Minimum = threshold)
                                            {
                                                Minimum = -9.9,
                                                Maximum = angledetectionParameters.FlatDetection.LowDerivativeThreshold.Maximum,
                                                Resolution = Resolution.TwoDecimals
                                            }
                                        });

                                        // The upper threshold runs from the current lower
                                        // threshold, copied at build time, up to 9.9.
                                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                                        {
                                            Name = Resources.ApplicationEdit_FlatMaxDerivativeThreshold,
                                            Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                            Modifier = new DoublePropertyModifier(() => angledetectionParameters.FlatDetection.LowDerivativeThreshold.Maximum.ToString(DisplayCulture),
                                                threshold => angledetectionParameters.FlatDetection.LowDerivativeThreshold.Maximum = threshold)
                                            {
                                                Minimum = angledetectionParameters.FlatDetection.LowDerivativeThreshold.Minimum,
                                                Maximum = 9.9,
                                                Resolution = Resolution.TwoDecimals
                                            }
                                        });

                                        // Number of low-derivative points, as a whole number from
                                        // 1 to 99.
                                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                                        {
                                            Name = Resources.ApplicationEdit_FlatNumber,
                                            Description = Resources.ApplicationEdit_ReviewFullUserManualHelp,
                                            Modifier = new IntegerPropertyModifier(() => angledetectionParameters.FlatDetection.LowDerivativeNumber.ToString(DisplayCulture),
                                                threshold => angledetectionParameters.FlatDetection.LowDerivativeNumber = threshold)
                                            {
                                                Minimum = 1,
                                                Maximum = 99,
                                            }
                                        });
                                    }
                                }

                                // The EQP ordinate window runs from the bottom of the scale up to
                                // the current EQP maximum. The maximum below runs from the current
                                // minimum to the top of the scale. Both are copied at build time.
                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_AmperoEqpMinOrdinate,
                                    Description = Resources.ApplicationEdit_AmperoEqpMinMaxOrdinateHelp,
                                    Modifier = new DoublePropertyModifier(() => angledetectionParameters.EQPOrdinate.Minimum.ToString(DisplayCulture),
                                        filter => angledetectionParameters.EQPOrdinate.Minimum = filter)
                                    {
                                        Minimum = titrantOrdinateParameters.Scale.Minimum,
                                        Maximum = angledetectionParameters.EQPOrdinate.Maximum,
                                        Resolution = titrantOrdinateParameters.Resolution
                                    },
                                    Unit = titrantOrdinateParameters.Unit
                                });

                                titrantGroup_addStabilizationTest.Add(new EditableProperty
                                {
                                    Name = Resources.ApplicationEdit_AmperoEqpMaxOrdinate,
                                    Description = Resources.ApplicationEdit_AmperoEqpMinMaxOrdinateHelp,
                                    Modifier = new DoublePropertyModifier(() => angledetectionParameters.EQPOrdinate.Maximum.ToString(DisplayCulture),
                                        filter => angledetectionParameters.EQPOrdinate.Maximum = filter)
                                    {
                                        Minimum = angledetectionParameters.EQPOrdinate.Minimum,
                                        Maximum = titrantOrdinateParameters.Scale.Maximum,
                                        Resolution = titrantOrdinateParameters.Resolution
                                    },
                                    Unit = titrantOrdinateParameters.Unit
                                });
                            }
                        }

                        // Result settings are added only when a calculation exists. A null Results
                        // list adds none and leaves the counter at 0.
                        if (titrantMethod.Calculation != null)
                        {
                            // Counts results from 1 for the labels: it is incremented before each
                            // result is used, so the first result is shown as 1.
                            var titrantResultIndex = 0;
                            if (titrantMethod.Calculation.Results != null)
                            {
                                foreach (var result in titrantMethod.Calculation.Results)
                                {
                                    titrantResultIndex++;
                                    // Gives the lambdas built for this result their own variable
                                    // holding this iteration's result.
                                    var resultCopy = result;
                                    if (expertMode)
                                    {
                                        // The result's resolution is chosen from every Resolution
                                        // description; expert-only.
                                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                                        {
                                            Name = Resources.ApplicationEdit_Resolution,
                                            Description = Resources.ApplicationEdit_TitrantResultResolutionHelp,
                                            Modifier = new EnumPropertyModifier(() => resultCopy.Resolution.GetDescription(), resolution => resultCopy.Resolution = (Resolution)EnumHelper.FromDescription(Resolution.OneDecimal, resolution), null, EnumHelper.EnumerateDescription(Resolution.OneDecimal))
                                        });
                                        // Turns the acceptance check on or off for this result;
                                        // the label includes the 1-based result number.
                                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                                        {
                                            Name = string.Format(DisplayCulture, Resources.ApplicationEdit_TitrantCalibrationResultBoundaryCheck, titrantResultIndex),
                                            Description = Resources.ApplicationEdit_TitrantCalibrationResultBoundaryCheckHelp,
                                            Modifier = new BooleanPropertyModifier(() => resultCopy.SampleAcceptanceLimit.Active ? Resources.Yes : Resources.No,
                                                active => resultCopy.SampleAcceptanceLimit.Active = active)
                                        });

                                        // The titer limits are listed only if the check was active
                                        // when the list was built.
                                        if (resultCopy.SampleAcceptanceLimit.Active)
                                        {
                                            // Both limits accept 0 to 999 with five decimals, in
                                            // the result's own unit. The minimum isn't bounded by
                                            // the maximum. For the first result, these values also
                                            // set the titer field's bounds the next time the list
                                            // is built.
                                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                                            {
                                                Name = Resources.ApplicationEdit_TitrantResultTiterMin,
                                                Description = Resources.ApplicationEdit_TitrantResultTiterMinHelp,
                                                Modifier = new DoublePropertyModifier(() => resultCopy.SampleAcceptanceLimit.Minimum.ToString(DisplayCulture),
                                                titerMin => resultCopy.SampleAcceptanceLimit.Minimum = titerMin)
                                                {
                                                    Minimum = 0,
                                                    Maximum = 999,
                                                    Resolution = Resolution.FiveDecimals
                                                },
                                                Unit = resultCopy.Unit.GetDescription()
                                            });

                                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                                            {
                                                Name = Resources.ApplicationEdit_TitrantResultTiterMax,
                                                Description = Resources.ApplicationEdit_TitrantResultTiterMaxHelp,
                                                Modifier = new DoublePropertyModifier(() => resultCopy.SampleAcceptanceLimit.Maximum.ToString(DisplayCulture),
                                                titerMax => resultCopy.SampleAcceptanceLimit.Maximum = titerMax)
                                                {
                                                    Minimum = 0,
                                                    Maximum = 999,
                                                    Resolution = Resolution.FiveDecimals
                                                },
                                                Unit = resultCopy.Unit.GetDescription()
                                            });
                                        }
                                    }

                                    // The EQP choice is offered only to experts and only for
                                    // non-KF additions.
                                    if (expertMode && ipmethodAddition == null)
                                    {

                                        #region EQP Calc
                                        // Stored 0-based but shown 1-based. For example, entering
                                        // 2 stores EQPIndex 1, and a stored 0 is shown as 1. The
                                        // upper bound is volume_Index, which is 1 unless IP or EP
                                        // detection set an ordinate count.
                                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                                        {
                                            Name = string.Format(DisplayCulture, Resources.ApplicationEdit_TitrantCalibrationResultEQP, titrantResultIndex),
                                            Description = Resources.ApplicationEdit_TitrantCalibrationResultEQPHelp,
                                            Modifier = new IntegerPropertyModifier(() => (resultCopy.EQPIndex + 1).ToString(DisplayCulture),
                                            eqp => resultCopy.EQPIndex = eqp - 1)
                                            {
                                                Minimum = 1,
                                                Maximum = volume_Index
                                            }
                                        });

                                        #endregion

                                    }
                                }
                            }
                        }

                        #region Std show setting

                        // The standard name is read-only (getter only) outside expert mode when
                        // the addition isn't KF. It is editable in expert mode or for any KF
                        // addition.
                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                        {
                            Name = Resources.ApplicationEdit_TitrantStandardName,
                            Description = Resources.ApplicationEdit_TitrantStandardNameHelp,
                            Modifier = !expertMode && ipmethodAddition == null
                                ? new StringPropertyModifier(() => titrantMethod.StandardSolution.Name)
                                : new StringPropertyModifier(() => titrantMethod.StandardSolution.Name, standardName => titrantMethod.StandardSolution.Name = standardName)
                        });

                        // Follows the same read-only rule as the name. The object initializer
                        // binds only to the editable constructor, so the read-only branch gets no
                        // bounds. The editable branch copies the amount acceptance limits as its
                        // bounds, so changing those limits below only takes effect after the list
                        // is built again.
                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                        {
                            Name = Resources.ApplicationEdit_TitrantStandardAmount,
                            Description = Resources.ApplicationEdit_TitrantStandardAmountHelp,
                            Modifier = !expertMode && ipmethodAddition == null
                                ? new DoublePropertyModifier(() => titrantMethod.StandardSolution.Amount.Value.ToString(DisplayCulture))
                                : new DoublePropertyModifier(() => titrantMethod.StandardSolution.Amount.Value.ToString(DisplayCulture), value => titrantMethod.StandardSolution.Amount.Value = value)
                                {
                                    Minimum = titrantMethod.StandardSolution.AmountAcceptanceLimit.Minimum,
                                    Maximum = titrantMethod.StandardSolution.AmountAcceptanceLimit.Maximum,
                                    Resolution = titrantMethod.StandardSolution.Amount.Resolution
                                },
                            Unit = titrantMethod.StandardSolution.Amount.Unit.ToString()
                        });

                        // The amount unit can be changed only by experts on non-KF additions.
                        if (expertMode && ipmethodAddition == null)
                        {
                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                            {
                                Name = Resources.ApplicationEdit_TitrantStandardUnit,
                                Description = Resources.ApplicationEdit_TitrantStandardUnitHelp,
                                Modifier = new EnumPropertyModifier(() => titrantMethod.StandardSolution.Amount.Unit.ToString(), unit =>
                                {
                                    // The unit is assigned first, so
                                    // UpdateStandardConcentrationUnit, called next with false,
                                    // runs after the amount unit has already changed.
                                    titrantMethod.StandardSolution.Amount.Unit = (AmountUnit)EnumHelper.FromDescription(AmountUnit.g, unit);
                                    titrantMethod.StandardSolution.UpdateStandardConcentrationUnit(false);
                                }, null, EnumHelper.EnumerateDescription(AmountUnit.g))
                            });
                        }

                        // The amount resolution is offered only for KF additions, in any mode.
                        if (ipmethodAddition != null)
                        {
                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                            {
                                Name = Resources.ApplicationEdit_Resolution,
                                Description = Resources.ApplicationEdit_TitrantStandardAmountResolutionHelp,
                                Modifier = new EnumPropertyModifier(() => titrantMethod.StandardSolution.Amount.Resolution.GetDescription(),
                                    unit => titrantMethod.StandardSolution.Amount.Resolution = (Resolution)EnumHelper.FromDescription(Resolution.OneDecimal, unit),
                                    null, EnumHelper.EnumerateDescription(Resolution.OneDecimal))
                            });
                        }

                        // Same read-only rule as the name. When editable, the limit accepts 0 to
                        // 1000 with four decimals, shown in the amount unit.
                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                        {
                            Name = Resources.ApplicationEdit_TitrantStandardMin,
                            Description = Resources.ApplicationEdit_TitrantStandardMinHelp,
                            Modifier = !expertMode && ipmethodAddition == null
                                ? new DoublePropertyModifier(() => titrantMethod.StandardSolution.AmountAcceptanceLimit.Minimum.ToString(DisplayCulture))
                                : new DoublePropertyModifier(() => titrantMethod.StandardSolution.AmountAcceptanceLimit.Minimum.ToString(DisplayCulture), value => titrantMethod.StandardSolution.AmountAcceptanceLimit.Minimum = value)
                                {
                                    Minimum = 0,
                                    Maximum = 1000,
                                    Resolution = Resolution.FourDecimals
                                },
                            Unit = titrantMethod.StandardSolution.Amount.Unit.ToString()
                        });

                        // The maximum uses the same rule and range as the minimum; the two aren't
                        // bounded by each other.
                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                        {
                            Name = Resources.ApplicationEdit_TitrantStandardMax,
                            Description = Resources.ApplicationEdit_TitrantStandardMaxHelp,
                            Modifier = !expertMode && ipmethodAddition == null
                                ? new DoublePropertyModifier(() => titrantMethod.StandardSolution.AmountAcceptanceLimit.Maximum.ToString(DisplayCulture))
                                : new DoublePropertyModifier(() => titrantMethod.StandardSolution.AmountAcceptanceLimit.Maximum.ToString(DisplayCulture), value => titrantMethod.StandardSolution.AmountAcceptanceLimit.Maximum = value)
                                {
                                    Minimum = 0,
                                    Maximum = 1000,
                                    Resolution = Resolution.FourDecimals
                                },
                            Unit = titrantMethod.StandardSolution.Amount.Unit.ToString()
                        });

                        // The standard concentration is editable in every mode, from 0 to 999999,
                        // using the concentration's own resolution and unit at build time.
                        titrantGroup_addStabilizationTest.Add(new EditableProperty
                        {
                            Name = Resources.ApplicationEdit_TitrantStandardConcentration,
                            Description = Resources.ApplicationEdit_TitrantStandardConcentrationHelp,
                            Modifier = new DoublePropertyModifier(() => titrantMethod.StandardSolution.Concentration.Value.ToString(DisplayCulture), value => titrantMethod.StandardSolution.Concentration.Value = value)
                            {
                                Resolution = titrantMethod.StandardSolution.Concentration.Resolution,
                                Minimum = 0,
                                Maximum = 999999
                            },
                            Unit = titrantMethod.StandardSolution.Concentration.Unit.GetDescription(),
                        });

                        // The concentration unit choices depend on the current amount unit and on
                        // whether the addition is KF.
                        if (expertMode && ipmethodAddition == null)
                        {
                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                            {
                                Name = Resources.ApplicationEdit_Unit,
                                Description = Resources.ApplicationEdit_TitrantStandardConcentrationUnitHelp,
                                Modifier = new EnumPropertyModifier(() => titrantMethod.StandardSolution.Concentration.Unit.GetDescription(),
                                    unit => titrantMethod.StandardSolution.Concentration.Unit = (StandardConcentrationUnit)EnumHelper.FromDescription(StandardConcentrationUnit.molPerL, unit),
                                    null, titrantMethod.StandardSolution.Amount.Unit.GetStandardConcentrationUnitsDescriptions(titrantMethod.Addition is KFAdditionParameters))
                            });
                        }

                        if (expertMode)
                        {
                            // Concentration resolution; expert-only in every addition kind.
                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                            {
                                Name = Resources.ApplicationEdit_Resolution,
                                Description = Resources.ApplicationEdit_TitrantStandardConcentrationResolutionHelp,
                                Modifier = new EnumPropertyModifier(() => titrantMethod.StandardSolution.Concentration.Resolution.GetDescription(),
                                    unit => titrantMethod.StandardSolution.Concentration.Resolution = (Resolution)EnumHelper.FromDescription(Resolution.OneDecimal, unit),
                                    null, EnumHelper.EnumerateDescription(Resolution.OneDecimal))
                            });
                        }

                        // Equivalents and molar weight are offered only to experts on non-KF
                        // additions.
                        if (expertMode && ipmethodAddition == null)
                        {
                            // The standard's and the titrant's exchanged-electron counts each take
                            // whole values from 1 to 9.
                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                            {
                                Name = Resources.ApplicationEdit_TitrantStandardEquivalents,
                                Description = Resources.ApplicationEdit_TitrantStandardEquivalentsHelp,
                                Modifier = new IntegerPropertyModifier(() => titrantMethod.StandardSolution.DirectExchangedElectrons.Standard.ToString(DisplayCulture),
                                    standardEquivalents => titrantMethod.StandardSolution.DirectExchangedElectrons.Standard = standardEquivalents)
                                {
                                    Minimum = 1,
                                    Maximum = 9
                                },
                            });

                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                            {
                                Name = Resources.ApplicationEdit_TitrantTitrantEquivalents,
                                Description = Resources.ApplicationEdit_TitrantTitrantEquivalentsHelp,
                                Modifier = new IntegerPropertyModifier(() => titrantMethod.StandardSolution.DirectExchangedElectrons.Titrant.ToString(DisplayCulture),
                                    titrantEquivalents => titrantMethod.StandardSolution.DirectExchangedElectrons.Titrant = titrantEquivalents)
                                {
                                    Minimum = 1,
                                    Maximum = 9
                                },
                            });

                            // Molar weight from 1 to 999 g/mol, with three decimals.
                            titrantGroup_addStabilizationTest.Add(new EditableProperty
                            {
                                Name = Resources.ApplicationEdit_TitrantResultMolarWeight,
                                Description = Resources.ApplicationEdit_TitrantResultMolarWeightHelp,
                                Modifier = new DoublePropertyModifier(() => titrantMethod.StandardSolution.MolarWeight.ToString(DisplayCulture),
                                    molarWeight => titrantMethod.StandardSolution.MolarWeight = molarWeight)
                                {
                                    Minimum = 1,
                                    Maximum = 999,
                                    Resolution = Resolution.ThreeDecimals
                                },
                                Unit = "g/mol"
                            });
                        }
                        #endregion
                    }
                }
            }
            // The list is fully built here. The returned properties keep live references to the
            // titrants, methods, repository and settings through their lambdas.
            return properties;
        }


    }
}
