/*
 * Builds the grouped, editable property list for one application, with each section builder adding
 * its groups to a single result in a fixed order: common, sample, QC, blank, electrodes, titrants,
 * then one section per method. Each property wraps getter and setter lambdas that capture the live
 * application objects, so an accepted edit is written straight into the application instead of
 * into a copy. The static unit fields are reset on every BuildApplicationProperties call before
 * any builder runs, and groups that end up with no properties are dropped at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;
using System.Resources;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    static partial class ApplicationPropertiesExtractor
    {
        /// <summary>
        /// Static, so one value is shared by every build; BuildApplicationProperties overwrites it
        /// on each call before any section builder runs.
        /// </summary>
        static string _volumeUnit;
        static string _durationUnit;
        /// <summary>
        /// Captured once when the type is initialized, so a later change of CurrentCulture does not
        /// change how the acceptance limits are formatted here.
        /// </summary>
        static readonly CultureInfo DisplayCulture = CultureInfo.CurrentCulture;

        /// <summary>
        /// The static constructor creates this list empty; the private setter lets only this class
        /// replace the list, but any holder can still change its contents.
        /// </summary>
        public static List<string> TitrantIds { get; private set; }

        static ApplicationPropertiesExtractor()
        {
            TitrantIds = new List<string>();
        }

        public static IEnumerable<PropertiesGroup> BuildApplicationProperties(ToutatisApplication application,
        IModelParameters modelParameters, IResultsRepository repository, SystemSettings settings)
        {
            // Possible values to the units
            _volumeUnit = EnumHelper.GetDescription(VolumeUnit.mL);
            // Both units are assigned before the first AddRange below, so every section builder
            // sees this call's descriptions.
            _durationUnit = EnumHelper.GetDescription(DurationUnit.s);

            List<PropertiesGroup> result = new List<PropertiesGroup>();

            var expertMode = settings.OptionsExpertMode;

            // The order of these AddRange calls is the order in which the sections appear in the
            // returned list.
            result.AddRange(GetCommonProperties(application));
            result.AddRange(GetSampleProperties(application, expertMode));
            result.AddRange(GetQCProperties(application));
            result.AddRange(GetBlankProperties(application));
            result.AddRange(GetElectrodesProperties(application, expertMode, settings.TemperatureUnit));
            result.AddRange(GetTitrantsProperties(application, expertMode, modelParameters, repository, settings));
            // Adds one section per entry in application.Methods, in that order, and all of them
            // use the same method section title.
            foreach (var method in application.Methods)
            {
                result.AddRange(GetMethodProperties(Resources.ApplicationEdit_MethodSection, method, expertMode, modelParameters, application, false));
            }
            // The sample, QC and blank builders still return their group when Sample is null, so
            // this step removes those empty groups. For example, with no sample the list goes
            // straight from the common group to the electrode groups.
            result.RemoveAll(propertyGroup => propertyGroup.Count == 0);

            return result;
        }

        static IEnumerable<PropertiesGroup> GetCommonProperties(ToutatisApplication application)
        {
            var groups = new List<PropertiesGroup>();

            var commonPropertiesGroup = new PropertiesGroup { Name = Resources.ApplicationEdit_ApplicationSection, Type = TypeOfPropertyGroup.Common };

            // The validator rejects null and empty names. IsApplicationModified is set to false
            // here, while the syringe entry below keeps the modifier's default.
            commonPropertiesGroup.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_Name,
                Description = Resources.ApplicationEdit_ApplicationNameHelp,
                Modifier = new StringPropertyModifier(() => application.Name, name => application.Name = name, name => !String.IsNullOrEmpty(name))
                {
                    IsApplicationModified = false
                }
            });
            // Only a getter is passed, so this entry shows SyringeName but offers no way to change
            // it.
            commonPropertiesGroup.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_AdvisableSyringe,
                Description = Resources.ApplicationEdit_RecommendedSyringeHelp,
                // Syringe name is loaded at application load so we just need to display it, it can't be changed here.
                Modifier = new StringPropertyModifier(() => application.SyringeName)
            });

            groups.Add(commonPropertiesGroup);
            return groups;
        }

        static IEnumerable<PropertiesGroup> GetSampleProperties(ToutatisApplication application, bool expertMode)
        {
            var samplePropertiesGroup = new List<PropertiesGroup>();
            var sampleGroup = new PropertiesGroup { Name = Resources.ApplicationEdit_Sample, Type = TypeOfPropertyGroup.Sample };
            samplePropertiesGroup.Add(sampleGroup);
            var sample = application.Sample;
            // The group is added before the null check, so the caller always gets one group; if it
            // stays empty, BuildApplicationProperties removes it.
            if (sample == null)
            {
                return samplePropertiesGroup;
            }

            // Name
            sampleGroup.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_Name,
                Description = Resources.ApplicationEdit_SampleNameHelp,
                Modifier = new StringPropertyModifier(() => sample.Name, name => sample.Name = name, name => !String.IsNullOrEmpty(name)) { IsApplicationModified = false }
            });

            // The unit text is read once at build time and reused by the amount and limit entries.
            // The amount entry's Minimum and Maximum are likewise copied from
            // AmountAcceptanceLimit now, so edits to the unit or limits only show in these entries
            // once the list is rebuilt.
            var unit = EnumHelper.GetDescription(sample.Amount.Unit);
            // Amount
            sampleGroup.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_SampleAmount,
                Description = Resources.ApplicationEdit_SampleAmountHelp,
                Modifier = new DoublePropertyModifier(
                    () => ResolutionHelper.ToString(sample.Amount.Value, sample.Amount.Resolution),
                    value => sample.Amount.Value = value)
                {
                    Minimum = sample.AmountAcceptanceLimit.Minimum,
                    Maximum = sample.AmountAcceptanceLimit.Maximum,
                    Resolution = sample.Amount.Resolution
                },
                Unit = unit
            });

            // The unit, the acceptance limits (each bounded to 0–250 with four decimals) and the
            // resolution can be edited only in expert mode; otherwise the group holds just the
            // name and the amount.
            if (expertMode)
            {
                // Unit
                sampleGroup.Add(new EditableProperty
                {
                    Name = Resources.ApplicationEdit_Unit,
                    Description = Resources.ApplicationEdit_UnitHelp,
                    Modifier = new EnumPropertyModifier(() => EnumHelper.GetDescription(sample.Amount.Unit), unit =>
                    {
                        // This is set before the list is regenerated in the viewmodel to be able to update
                        // results units if needed
                        sample.Amount.Unit = (AmountUnit)EnumHelper.FromDescription(AmountUnit.mL, unit);
                        // After the sample unit changes, every result of every titration method is
                        // given a unit recomputed from the updated sample.
                        foreach (var method in application.Methods)
                        {
                            // Methods that are not TitrationMethod cannot hold results, so the
                            // as-cast yields null and they are skipped.
                            var titrationMethod = method as TitrationMethod;
                            // Either a missing Calculation or missing Results means there is
                            // nothing to update for this method.
                            if (titrationMethod == null || titrationMethod.Calculation == null ||
                                titrationMethod.Calculation.Results == null)
                            {
                                continue;
                            }

                            // The explicit element type in this foreach makes each item be cast to
                            // TitrationResultParameters as the loop reads it.
                            foreach (TitrationResultParameters resultParameter in titrationMethod.Calculation.Results)
                            {
                                // The second argument is true only when the method's Addition is
                                // KFAdditionParameters, so Karl Fischer methods get their own unit
                                // rule.
                                resultParameter.UpdateResultUnit(sample, titrationMethod.Addition is KFAdditionParameters);
                            }
                        }
                    }, null, EnumHelper.EnumerateDescription(AmountUnit.mL))
                });

                // Min acceptance
                sampleGroup.Add(new EditableProperty
                {
                    Name = Resources.ApplicationEdit_MinAmount,
                    Description = Resources.ApplicationEdit_MinMaxAmountHelp,
                    Modifier = new DoublePropertyModifier(() => sample.AmountAcceptanceLimit.Minimum.ToString(DisplayCulture),
                                                          minimum => sample.AmountAcceptanceLimit.Minimum = minimum)
                    {
                        Minimum = 0,
                        Maximum = 250,
                        Resolution = Resolution.FourDecimals
                    },
                    Unit = unit
                });

                // Max acceptance
                sampleGroup.Add(new EditableProperty
                {
                    Name = Resources.ApplicationEdit_MaxAmount,
                    Description = Resources.ApplicationEdit_MinMaxAmountHelp,
                    Modifier = new DoublePropertyModifier(() => sample.AmountAcceptanceLimit.Maximum.ToString(DisplayCulture),
                                                          maximum => sample.AmountAcceptanceLimit.Maximum = maximum)
                    {
                        Minimum = 0,
                        Maximum = 250,
                        Resolution = Resolution.FourDecimals
                    },
                    Unit = unit
                });
                // Resolution
                sampleGroup.Add(new EditableProperty
                {
                    Name = Resources.ApplicationEdit_Resolution,
                    Description = Resources.ApplicationEdit_SampleResolutionHelp,
                    Modifier = new EnumPropertyModifier(() => EnumHelper.GetDescription(sample.Amount.Resolution),
                                                        unit => sample.Amount.Resolution = (Resolution)EnumHelper.FromDescription(Resolution.OneDecimal, unit),
                                                        null, EnumHelper.EnumerateDescription(Resolution.OneDecimal))

                });
            }
            // With a non-null sample this group holds two entries, or six in expert mode.
            return samplePropertiesGroup;
        }

        static IEnumerable<PropertiesGroup> GetQCProperties(ToutatisApplication application)
        {
            var qcPropertiesGroup = new List<PropertiesGroup>();
            var qcGroup = new PropertiesGroup { Name = Resources.ApplicationEdit_QC, Type = TypeOfPropertyGroup.QcSample };
            qcPropertiesGroup.Add(qcGroup);
            // The QC name lives on the same Sample object, so a null sample leaves this group
            // empty and it is dropped later.
            var sample = application.Sample;
            if (sample == null)
            {
                return qcPropertiesGroup;
            }

            // As with the sample name, an empty QC name is rejected and the edit is not flagged as
            // modifying the application.
            qcGroup.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_QCSampleName,
                Description = Resources.ApplicationEdit_QCSampleNameHelp,
                Modifier = new StringPropertyModifier(() => sample.QCName, name => sample.QCName = name, name => !String.IsNullOrEmpty(name))
                {
                    IsApplicationModified = false
                }
            });

            return qcPropertiesGroup;
        }
        static IEnumerable<PropertiesGroup> GetBlankProperties(ToutatisApplication application)
        {
            var mtPropertiesGroup = new List<PropertiesGroup>();
            var mtGroup = new PropertiesGroup { Name = Resources.ApplicationEdit_Blank, Type = TypeOfPropertyGroup.Blank };
            mtPropertiesGroup.Add(mtGroup);
            // The blank description is also read from application.Sample, so a null sample leaves
            // this group empty as well.
            Sample solution = application.Sample;
            if (solution == null)
            {
                return mtPropertiesGroup;
            }

            // This validator accepts every value, including null or empty, so the blank
            // description can be cleared.
            mtGroup.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_BlankDescription,
                Description = Resources.ApplicationEdit_BlankDescriptionHelp,
                Modifier = new StringPropertyModifier(() => solution.BlankDescription, description => solution.BlankDescription = description, description => true)
            });

            return mtPropertiesGroup;
        }
    }
}
