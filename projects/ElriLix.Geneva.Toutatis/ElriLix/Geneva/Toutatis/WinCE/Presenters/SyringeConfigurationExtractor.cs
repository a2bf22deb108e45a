/*
 * Builds the two property groups, test parameters then test conditions, that a property grid shows
 * for editing a syringe test configuration. Each editable property wraps a getter and a setter
 * lambda that read and write the passed syringeTestConfiguration directly, so edits made in the
 * grid land on that shared object. The limits, resolutions, the number of Volume rows and the
 * temperature branch are all fixed from the configuration and settings as they stand when the
 * method is called. The method also changes the configuration's Temperature in place before
 * building anything.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.Toutatis.WinCE.Views;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters {

	/// <summary>
	/// Class used to extract the burette configuration data and return it as a list 
	/// of PropertyGroup to set in a PropertyGridView.
	/// </summary>
	internal static class SyringeConfigurationExtractor {

		#region static methods

		/// <summary>
		/// Build Syringe Test Configuration.
		/// </summary>
		/// <param name="burette">The burette.</param>
		/// <param name="settings">The system settings.</param>
		/// <param name="syringeTestConfiguration">The syringe test configuration.</param>
		/// <returns></returns>
		public static IEnumerable<PropertiesGroup> BuildSyringeTestConfiguration(IBurette burette, SystemSettings settings, SyringeTestConfiguration syringeTestConfiguration) {

			//  Temp unit has to be convert to share Magnitude object with other screens (only Celsius magnitude object)
			double maxCapacity = (syringeTestConfiguration.VolumeUnit == SyringeVolumeUnit.mL) ?
				((syringeTestConfiguration.SyringeSelected == SyringeId.One) ? burette.GetSyringeSize(SyringeId.One) : burette.GetSyringeSize(SyringeId.Two)) : 100;
			// The temperature object is converted in place to Fahrenheit when the system uses
			// Fahrenheit, and to Celsius for any other unit, so the caller's configuration is
			// changed by this call.
			TemperatureUnit temperatureUnit = settings.TemperatureUnit;
			syringeTestConfiguration.Temperature.ConvertTo((temperatureUnit == TemperatureUnit.Fahrenheit) ? TemperatureUnit.Fahrenheit : TemperatureUnit.Celsius);
			// Volumes in mL are edited with two decimals and percentages as integers. The same
			// unit check chose maxCapacity above: in mL it is the size of the selected syringe, in
			// percent it is 100, so percent rows accept whole numbers from 0 to 100.
			Resolution volumeResolution = (syringeTestConfiguration.VolumeUnit == SyringeVolumeUnit.mL) ? Resolution.TwoDecimals : Resolution.Integer;
			// Fixes the temperature to one decimal, matching the Resolution.OneDecimal of both
			// room temperature editors below.
			syringeTestConfiguration.Temperature.Resolution = Resolution.OneDecimal;

			// Preparing list of groups
			List<PropertiesGroup> propertyGroupList = new List<PropertiesGroup>();

			// Getting the group
			PropertiesGroup group = new PropertiesGroup { Name = Resources.TestParameters, Type = TypeOfPropertyGroup.Configuration };

			// The chosen description is turned back into a SyringeTestMode through
			// FromDescription. The list of choices comes from EnumerateDescription.
			group.Add(new EditableProperty {
				Name = Resources.TestMode,
				Description = Resources.TestMode,
				Modifier = new EnumPropertyModifier(
					() => syringeTestConfiguration.TestMode.GetDescription(),
					unit => syringeTestConfiguration.TestMode = (SyringeTestMode)SyringeTestMode.FullyAutomated.FromDescription(unit),
					null,
					SyringeTestMode.DispenseOnly.EnumerateDescription()
				)
			});

			// Accepts 1 to 10, and this value decides how many Volume rows the loop below creates.
			group.Add(new EditableProperty {
				Name = Resources.NoOfVolumes,
				Description = Resources.NoOfVolumesToBeVerified,
				Modifier = new IntegerPropertyModifier(
					() => syringeTestConfiguration.NoOfVolumes.ToString(CultureInfo.InvariantCulture),
					volume => syringeTestConfiguration.NoOfVolumes = volume
				) { Minimum = 1, Maximum = 10 }
			});

			// The choices are listed from VolumeUnitForSyringeVerification descriptions, and the
			// picked text is converted through FromDescription and cast to SyringeVolumeUnit.
			group.Add(new EditableProperty {
				Name = Resources.VolumeUnit,
				Description = Resources.UnitToConfigureVolumes,
				Modifier = new EnumPropertyModifier(
					() => syringeTestConfiguration.VolumeUnit.GetDescription(),
					unit => syringeTestConfiguration.VolumeUnit = (SyringeVolumeUnit)SyringeVolumeUnit.mL.FromDescription(unit),
					null,
					VolumeUnitForSyringeVerification.mL.EnumerateDescription()
				)
			});

			// Adds one row per volume with a 1-based label mapped to a 0-based slot. For example,
			// NoOfVolumes = 3 gives Volume 1 to Volume 3 bound to Volumes[0] to Volumes[2]. A
			// value of 0 or less adds no rows.
			for (int i = 1;	i <= syringeTestConfiguration.NoOfVolumes;i++) {

				// Only the mL and Percent units add a row, because the switch has no default
				// branch.
				switch (syringeTestConfiguration.VolumeUnit) {

					case SyringeVolumeUnit.mL:

						// The index is copied to a local for each iteration. A C# for-loop
						// variable is shared by all iterations, so lambdas that captured i would
						// all see NoOfVolumes + 1 and index past the end.
						int volumeIndex = i - 1;
						// The getter shows the volume through TomL, while the setter writes the
						// raw Value. Input is limited to 0 through the syringe size.
						group.Add(new EditableProperty {
							Name = string.Format("{0} {1}", Resources.Volume, i.ToString(CultureInfo.InvariantCulture)),
							Description = string.Format("{0} {1}", Resources.Volume,	i.ToString(CultureInfo.InvariantCulture)),
							Modifier = new DoublePropertyModifier(
								() => syringeTestConfiguration.Volumes[volumeIndex].TomL().ToString(CultureInfo.InvariantCulture),
								volume => syringeTestConfiguration.Volumes[ volumeIndex ].Value = volume
							) {
								Minimum = 0,
								Maximum = maxCapacity,
								Resolution = volumeResolution
							},
							Unit = syringeTestConfiguration.VolumeUnit.GetDescription()
						});

						break;
					case SyringeVolumeUnit.Percent:

						// Copied for the same closure-capture reason as in the mL case.
						int volumeIndex1 = i - 1;
						// The getter shows the volume through ToPercent. The limits here are 0 to
						// 100, as integers.
						group.Add(new EditableProperty {
							Name = string.Format("{0} {1}", Resources.Volume, i.ToString(CultureInfo.InvariantCulture)),
							Description = string.Format("{0} {1}", Resources.Volume, i.ToString(CultureInfo.InvariantCulture)),
							Modifier = new DoublePropertyModifier(
								() => syringeTestConfiguration.Volumes[volumeIndex1].ToPercent().ToString(CultureInfo.InvariantCulture),
								volume => syringeTestConfiguration.Volumes[ volumeIndex1 ].Value = volume
							) {
								Minimum = 0,
								Maximum = maxCapacity,
								Resolution = volumeResolution
							},
							Unit = syringeTestConfiguration.VolumeUnit.GetDescription()
						});

						break;
				}
			}

			// Accepts 1 to 10 replicates per volume.
			group.Add(new EditableProperty {
				Name = Resources.NoOfReplicates,
				Description = Resources.NoOfReplicatesPerEachVolume,
				Modifier = new IntegerPropertyModifier(
					() => syringeTestConfiguration.NoOfReplicates.ToString(CultureInfo.InvariantCulture),
					volume => syringeTestConfiguration.NoOfReplicates = volume
				) { Minimum = 1, Maximum = 10 }
			});

			// Temperature mode can be changed only when the test mode is not DispenseOnly.
			// Otherwise the modifier gets only a getter. The test mode is checked once, when the
			// groups are built.
			group.Add(new EditableProperty {
				Name = Resources.TemperatureMode,
				Description = Resources.TemperatureMode,
				Modifier = syringeTestConfiguration.TestMode != SyringeTestMode.DispenseOnly
					? new EnumPropertyModifier(
						() => syringeTestConfiguration.TempMode.GetDescription(),
						unit => syringeTestConfiguration.TempMode = (SyringeTemperatureMode)SyringeTemperatureMode.Automatic.FromDescription(unit),
						null,
						SyringeTemperatureMode.Automatic.EnumerateDescription()
					)
					: new EnumPropertyModifier(() => syringeTestConfiguration.TempMode.GetDescription())
			});

			// Accepts 0 to 100 percent with two decimals.
			group.Add(new EditableProperty {
				Name = Resources.SystematicErrorLimitInPercent,
				Description = Resources.SystematicErrorLimitInPercent,
				Modifier = new DoublePropertyModifier(
					() => syringeTestConfiguration.SystematicErrorLimitInPercent.ToString(CultureInfo.InvariantCulture),
					volume => syringeTestConfiguration.SystematicErrorLimitInPercent = volume
				) { Minimum = 0, Maximum = 100, Resolution = Resolution.TwoDecimals },
				Unit = "%"
			});

			// Same limits as the systematic percent limit. It is bound to the
			// RandonErrorLimitInPercent member.
			group.Add(new EditableProperty {
				Name = Resources.RandomErrorLimitInPercent,
				Description = Resources.RandomErrorLimitInPercent,
				Modifier = new DoublePropertyModifier(
					() => syringeTestConfiguration.RandonErrorLimitInPercent.ToString(CultureInfo.InvariantCulture),
					volume => syringeTestConfiguration.RandonErrorLimitInPercent = volume
				) { Minimum = 0, Maximum = 100, Resolution = Resolution.TwoDecimals },
				Unit = "%"
			});

			// The absolute limits are whole microlitres from 0 to 1000.
			group.Add(new EditableProperty {
				Name = Resources.SystematicErrorLimitInAbs,
				Description = Resources.SystematicErrorLimitInAbs,
				Modifier = new IntegerPropertyModifier(
					() => syringeTestConfiguration.SystematicErrorLimitAbs.ToString(CultureInfo.InvariantCulture),
					volume => syringeTestConfiguration.SystematicErrorLimitAbs = volume
				) { Minimum = 0, Maximum = 1000 },
				Unit = "µL"
			});

			group.Add(new EditableProperty {
				Name = Resources.RandomErrorLimitInAbs,
				Description = Resources.RandomErrorLimitInAbs,
				Modifier = new IntegerPropertyModifier(
					() => syringeTestConfiguration.RandonErrorLimitAbs.ToString(CultureInfo.InvariantCulture),
					volume => syringeTestConfiguration.RandonErrorLimitAbs = volume
				) { Minimum = 0, Maximum = 1000 },
				Unit = "µL"
			});

			// Building Test & conditions groups 
			propertyGroupList.Add(group);
			// The second group holds the ambient conditions recorded for the test.
			PropertiesGroup testConditionsGroup = new PropertiesGroup { Name = Resources.TestConditions, Type = TypeOfPropertyGroup.Configuration };

			// Accepts 700 to 1100 hPa with one decimal.
			testConditionsGroup.Add(new EditableProperty {
				Name = Resources.BarometricPressure,
				Description = Resources.BarometricPressure,
				Modifier = new DoublePropertyModifier(
					() => syringeTestConfiguration.Presure.ToString(CultureInfo.InvariantCulture),
					volume => syringeTestConfiguration.Presure = volume
				) { Minimum = 700, Maximum = 1100, Resolution = Resolution.OneDecimal },
				Unit = "hPa"
			});

			// The editor is chosen from the system temperature unit at build time.
			if (settings.TemperatureUnit == TemperatureUnit.Celsius) {
				// In Celsius the stored Value is edited directly, within 15 to 30 °C.
				testConditionsGroup.Add(new EditableProperty {
					Name = Resources.RoomTemperature,
					Description = Resources.RoomTemperature,
					Modifier = new DoublePropertyModifier(
						() => syringeTestConfiguration.Temperature.Value.ToString(CultureInfo.InvariantCulture),
						volume => syringeTestConfiguration.Temperature.Value = volume
					) {
						Minimum = 15,
						Maximum = 30,
						Resolution = Resolution.OneDecimal
					},
					Unit = settings.TemperatureUnit.GetDescription()
				});
			} else {
				// The bounds 59 to 86 are 15 to 30 °C expressed in Fahrenheit (15 × 9/5 + 32 =
				// 59). The entered Fahrenheit value is wrapped and converted to Celsius before
				// being stored, so an entry of 77 stores 25.
				testConditionsGroup.Add(new EditableProperty {
					Name = Resources.RoomTemperature,
					Description = Resources.RoomTemperature,
					Modifier = new DoublePropertyModifier(
						() => syringeTestConfiguration.Temperature.ConvertTo(TemperatureUnit.Fahrenheit).ToString(CultureInfo.InvariantCulture),
						volume => syringeTestConfiguration.Temperature.Value = new Celsius(volume, TemperatureUnit.Fahrenheit).ConvertTo(TemperatureUnit.Celsius)
					) {
						Minimum = 59,
						Maximum = 86,
						Resolution = Resolution.OneDecimal
					},
					Unit = settings.TemperatureUnit.GetDescription()
				});
			}

			// Humidity is entered in whole percent from 20 to 80.
			testConditionsGroup.Add(new EditableProperty {
				Name = Resources.RoomHumidity,
				Description = Resources.RoomHumidity,
				Modifier = new DoublePropertyModifier(
					() => syringeTestConfiguration.Humidity.ToString(CultureInfo.InvariantCulture),
					volume => syringeTestConfiguration.Humidity = volume
				) {
					Minimum = 20,
					Maximum = 80,
					Resolution = Resolution.Integer
				},
				Unit = "%"
			});

			propertyGroupList.Add(testConditionsGroup);

			// Returns the two groups in a fixed order: test parameters first, then test
			// conditions.
			return propertyGroupList;
		}
		#endregion
	}
}
