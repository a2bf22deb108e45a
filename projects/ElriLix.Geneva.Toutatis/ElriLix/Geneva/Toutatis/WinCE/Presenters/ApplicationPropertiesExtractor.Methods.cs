/*
 * Builds the editable property groups for one method of a titration application. The method's own
 * group comes first in the result. It holds an activation setting, unless the application has a KF
 * method. It then holds the method-specific settings, which are filled in by the type-specific
 * helpers in this partial class only while the method is active. Leveling methods also append the
 * calibration volume groups after their own group. Each property's getter and setter lambdas close
 * over the method object, so an edit writes straight into the application model.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    static partial class ApplicationPropertiesExtractor
    {
        /// <summary>
        /// Returns a list that always holds at least the method's own group; titrantCalibration
        /// changes both the group type and the help text of the activation property.
        /// </summary>
        private static IEnumerable<PropertiesGroup> GetMethodProperties(string titlePrefix, Method method, bool expertMode, IModelParameters modelParameters, ToutatisApplication application, bool titrantCalibration)
        {
            List<PropertiesGroup> allGroups = new List<PropertiesGroup>();

            // The title joins the prefix and the method name, so prefix "Step 2" and name "Stir"
            // give "Step 2: Stir".
            PropertiesGroup group = new PropertiesGroup { Name = String.Format("{0}: {1}", titlePrefix, method.Name), Type = titrantCalibration ? TypeOfPropertyGroup.TitrationMethodCalibration : TypeOfPropertyGroup.AnalysisMethod };
            allGroups.Add(group);

            // Applications with a KF method get no activation property at all, so
            // ActiveOnSampleAnalysis keeps whatever value it already has.
            if (!DataHelper.HasKfMethod(application))
            {
                // Excess titrant additions show activation as a choice of when the addition
                // happens instead of a yes/no switch.
                if (method is ExcessTitrantAdditionMethod)
                {
                    group.Add(new EditableProperty
                    {
                        Name = Resources.ApplicationEdit_Addition,
                        Description = Resources.ApplicationEdit_ExcessAdditionDoneHelp,
                        Modifier = new EnumPropertyModifier(() => method.ActiveOnSampleAnalysis ? Resources.ApplicationEdit_Start : Resources.ApplicationEdit_Titration,
                            delegate(string value)
                        {
                            // Only the Start choice marks the method active; any other chosen text
                            // stores false.
                            method.ActiveOnSampleAnalysis = value == Resources.ApplicationEdit_Start;
                        }, null, EnumHelper.EnumerateDescription(ExcessTitrantAdditionTime.Start))
                    });
                }
                else
                {
                    // For every other method type the switch is a plain boolean, and its help text
                    // depends on whether a titrant calibration is being edited.
                    group.Add(new EditableProperty
                    {
                        Name = Resources.ApplicationEdit_ActivateOnSampleAnalysis,
                        Description = titrantCalibration ? Resources.ApplicationEdit_SkipOnTitrantCalibrationHelp : Resources.ApplicationEdit_SkipOnSampleAnalysisHelp,
                        Modifier = new BooleanPropertyModifier(() => method.ActiveOnSampleAnalysis ? Resources.Yes : Resources.No, delegate(bool skip)
                        {
                            // The chosen boolean is stored unchanged into ActiveOnSampleAnalysis.
                            method.ActiveOnSampleAnalysis = skip;
                        }, null)
                    });
                }
            }

            // The flag is read once, while the groups are built, so the type-specific properties
            // appear or vanish only when the groups are built again. The first matching type check
            // wins, and a type that matches none gets only the activation property.
            if (method.ActiveOnSampleAnalysis)
            {
                if (method is MeasurementMethod)
                {
                    GetMeasurementMethodProperties((MeasurementMethod)method, group, expertMode, application.Electrodes);
                }
                else if (method is InputValueMethod)
                {
                    GetInputValueMethodProperties((InputValueMethod)method, group, expertMode);
                }
                else if (method is LevelingMethod)
                {
                    GetLevelingMethodProperties((LevelingMethod)method, group);
                    // The calibration volume groups are added as separate groups after the method
                    // group, not merged into it.
                    allGroups.AddRange(GetCalibrationVolumeProperties(application, expertMode));
                }
                else if (method is AuxiliaryAdditionMethod)
                {
                    GetAuxiliaryMethodProperties((AuxiliaryAdditionMethod)method, group, expertMode, modelParameters);
                }
                else if (method is AgitationMethod)
                {
                    GetAgitationMethodProperties((AgitationMethod)method, group);
                }
                else if (method is MessageMethod)
                {
                    GetMessageMethodProperties((MessageMethod)method, group);
                }
                else if (method is AnalysisTitrationMethod)
                {
                    // titration methods
                    GetTitrationMethodsProperties(application, (AnalysisTitrationMethod)method, application.Sample, group, expertMode, modelParameters);
                }
                else if (method is SampleBatchPreparationMethod)
                {
                    GetSampleBatchPreparationMethodProperties((SampleBatchPreparationMethod)method, group);
                }
            }

            return allGroups;
        }
    }
}
