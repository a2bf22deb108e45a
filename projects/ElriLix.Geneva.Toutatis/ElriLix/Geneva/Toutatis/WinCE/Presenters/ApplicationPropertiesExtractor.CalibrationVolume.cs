/*
 * Builds the editor rows for a volume calibration as one horizontal group. The group starts with
 * the solution name. If the calibration carries a concentration, its value follows, and in expert
 * mode also its unit and resolution. Each row's modifier holds lambdas that read from and write to
 * the captured VolumeCalibrationParameters. The getters read the live value each time the row is
 * shown, and the setters write an accepted edit straight back through calVolume.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Static class providing methods for extracting application properties.
    /// </summary>
    static partial class ApplicationPropertiesExtractor
    {
        #region Private static methods
        /// <summary>
        /// Get the calibration volume property group.
        /// </summary>
        /// <param name="application">The application being considered.</param>
        /// <param name="expertMode">Indicates if expert mode is enabled.</param>
        /// <returns>An enumeration of property group.</returns>
        static IEnumerable<PropertiesGroup> GetCalibrationVolumeProperties(ToutatisApplication application, bool expertMode)
        {
            // The result always holds exactly one group, groupBase. It is added to the list before
            // its rows, so the rows filled in afterwards are part of the returned group.
            List<PropertiesGroup> calibrationVolumeProperties = new List<PropertiesGroup>();
            VolumeCalibrationParameters calVolume = application.VolumeCalibration;

            PropertiesGroup groupBase = new PropertiesGroup { Name = Resources.ApplicationEdit_CalVolume, Type = TypeOfPropertyGroup.HorizontalProperties };
            calibrationVolumeProperties.Add(groupBase);
            // The validator rejects null or empty text, so the solution name can never be cleared
            // through this row.
            groupBase.Add(new EditableProperty
            {
                Name = Resources.ApplicationEdit_SolutionName,
                Description = Resources.ApplicationEdit_SolutionNameHelp,
                Modifier = new StringPropertyModifier(() => calVolume.SolutionName, name => calVolume.SolutionName = name, name => !string.IsNullOrEmpty(name))
            });
            // Every lambda below dereferences SolutionConcentration, so they are built only when
            // it exists. Without a concentration, the group holds just the name row.
            if (calVolume.SolutionConcentration != null)
            {
                // The value is shown with DisplayCulture and edited at the concentration's
                // Resolution, which is read once when the row is built.
                groupBase.Add(new EditableProperty
                {
                    Name = Resources.ApplicationEdit_TitrantStandardConcentration,
                    Description = Resources.ApplicationEdit_TitrantStandardConcentrationHelp,
                    Modifier = new DoublePropertyModifier(() => calVolume.SolutionConcentration.Value.ToString(DisplayCulture),
                                                          value => calVolume.SolutionConcentration.Value = value)
                    {
                        Resolution = calVolume.SolutionConcentration.Resolution
                    },
                    Unit = calVolume.SolutionConcentration.Unit.GetDescription()
                });
                if (expertMode)
                {
                    Amount standardConcentration = new Amount { Unit = AmountUnit.mg };
                    standardConcentration.Unit.GetStandardConcentrationUnitsDescriptions(false);
                    // The choice list comes from GetStandardConcentrationUnitsDescriptions(false)
                    // called on the Unit of a local Amount set to mg. The picked description is
                    // turned back into a StandardConcentrationUnit by EnumHelper.FromDescription,
                    // with molPerL passed to select the enum type.
                    groupBase.Add(new EditableProperty
                    {
                        Name = Resources.ApplicationEdit_Unit,
                        Description = Resources.ApplicationEdit_TitrantStandardConcentrationUnitHelp,
                        Modifier = new EnumPropertyModifier(() => calVolume.SolutionConcentration.Unit.GetDescription(),
                                                            unit => calVolume.SolutionConcentration.Unit = (StandardConcentrationUnit)EnumHelper.FromDescription(StandardConcentrationUnit.molPerL, unit),
                                                            null,
                                                            standardConcentration.Unit.GetStandardConcentrationUnitsDescriptions(false))
                    });
                    // The choices are every description EnumHelper.EnumerateDescription yields for
                    // Resolution. The value row above copied Resolution when it was built, so a
                    // change here alters its decimals only after the rows are rebuilt.
                    groupBase.Add(new EditableProperty
                    {
                        Name = Resources.ApplicationEdit_Resolution,
                        Description = Resources.ApplicationEdit_TitrantStandardConcentrationResolutionHelp,
                        Modifier = new EnumPropertyModifier(() => calVolume.SolutionConcentration.Resolution.GetDescription(),
                                                            unit => calVolume.SolutionConcentration.Resolution = (Resolution)EnumHelper.FromDescription(Resolution.TooManyDecimals, unit),
                                                            null,
                                                            EnumHelper.EnumerateDescription(Resolution.TooManyDecimals))
                    });
                }
            }

            return calibrationVolumeProperties;
        }
        #endregion
    }
}
