/*
 * Maps measurement values, durations, volumes, titers and solutions to and from SQL Server CE
 * columns. Each value is spread over several columns named by a field prefix plus a suffix such as
 * _value, _unit, _resolution, _type, _name or _degC. The Set methods write those columns on an
 * updatable record, and the matching Get methods on a data reader rebuild the object from the same
 * columns, so both sides of a pair must use the same prefix. Measurement magnitudes also store a
 * type code from the private enum, which is how the reader knows which concrete class to build and
 * which unit enum to cast the stored integer to.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    internal static class ToutatisDatabaseHelper
    {
        /// <summary>
        /// Suffixes appended to a caller's field prefix: for a prefix "volume", ValueSuffix gives
        /// the column "volume_value". Rows already in the database are read through these names, so
        /// changing one breaks reading them.
        /// </summary>
        private const string ResolutionSuffix = "_resolution";
        private const string TypeSuffix = "_type";
        private const string ValueSuffix = "_value";
        private const string UnitSuffix = "_unit";
        private const string NameSuffix = "_name";

        /// <summary>
        /// Built once, when the type is first used, from the configured database folder and a fixed
        /// file name.
        /// </summary>
        public static readonly string ConnectionString = @"Data Source=" + Path.Combine(PathParameters.ToutatisDatabaseFolder, "ToutatisDatabase.sdf") + ";";

        #region Sql

        /// <summary>
        /// Code stored in the "_type" column and read back by GetMeasurementMagnitude. The numbers
        /// live in existing rows, so members must not be renumbered. Undefined (0) is written for
        /// an unrecognised magnitude, and reading it back falls to the default branch and returns
        /// null.
        /// </summary>
        private enum MeasurementMagnitudeType
        {
            Undefined = 0,
            pH = 1,
            Concentration = 2,
            Conductivity = 3,
            Conductance = 4,
            Current = 5,
            Voltage = 6,
            TitrantConcentration = 7,
            Equation = 8,
            Volume = 9,
            Temperature = 10,
            Constant = 11
        }

        /// <summary>
        /// Inserts the row and leaves the result set positioned on it, so the caller can go on to
        /// read or update the new row. The return value is always true; this method never reports a
        /// failure itself.
        /// </summary>
        public static bool Insert(SqlCeResultSet resultSet, SqlCeUpdatableRecord record)
        {
            resultSet.Insert(record, DbInsertOptions.PositionOnInsertedRow);

            return true;
        }

        /// <summary>
        /// Writes the magnitude's Value together with the integer code of its unit, which is the
        /// pair GetDuration reads back. No resolution is stored.
        /// </summary>
        public static void SetDuration(this SqlCeUpdatableRecord record, string fieldName, Duration duration)
        {
            record.SetDouble(record.GetOrdinal(fieldName + ValueSuffix), ((Magnitude)duration).Value);
            record.SetInt32(record.GetOrdinal(fieldName + UnitSuffix), (int)duration.Unit);
        }

        /// <summary>
        /// Reverse of SetDuration. Since no resolution column exists, the rebuilt Duration gets
        /// whatever resolution its constructor gives.
        /// </summary>
        public static Duration GetDuration(this SqlCeDataReader reader, string fieldName)
        {
            double value = reader.GetDouble(reader.GetOrdinal(fieldName + ValueSuffix));
            DurationUnit unit = (DurationUnit)reader.GetInt32(reader.GetOrdinal(fieldName + UnitSuffix));

            return new Duration(value, unit);
        }

        /// <summary>
        /// A temperature takes a single column with the "_degC" suffix, with no unit or resolution
        /// column.
        /// </summary>
        public static void SetTemperature(this SqlCeUpdatableRecord record, string fieldName, Celsius temperature)
        {
            record.SetDouble(record.GetOrdinal(fieldName + "_degC"), ((Magnitude)temperature).Value);
        }

        /// <summary>
        /// Reads only the compensation settings; the conductivity value itself is not read here. If
        /// the compensationtype column is null, or holds a name matching none of the four types,
        /// the returned object keeps its default compensation type. Reference temperature and
        /// coefficient are read only for Linear.
        /// </summary>
        public static Conductivity GetConductivityMeasurementParameters(this SqlCeDataReader reader)
        {
            Conductivity conductivity = new Conductivity();
            
            if (!reader.IsDBNull(reader.GetOrdinal("compensationtype")))
            {
                // Look at which type of compensation was used
                string compensationType = reader.GetString(reader.GetOrdinal("compensationtype"));
                // The comparison is against enum member names because
                // SetConductivityMeasurementParameters stores CompensationType.ToString().
                // Renaming a member would stop stored rows from matching.
                if (compensationType == ConductivityTemperatureCompensationType.Linear.ToString())
                {
                    conductivity.CompensationType = ConductivityTemperatureCompensationType.Linear;
                    conductivity.ReferenceTemperature = new Celsius(reader.GetDouble(reader.GetOrdinal("referencetemperature")));
                    conductivity.TemperatureCoefficient = reader.GetDouble(reader.GetOrdinal("temperaturecoefficient"));
                }
                else if (compensationType == ConductivityTemperatureCompensationType.NaturalWater25C.ToString())
                {
                    conductivity.CompensationType = ConductivityTemperatureCompensationType.NaturalWater25C;
                }
                else if (compensationType == ConductivityTemperatureCompensationType.Ultrapure.ToString())
                {
                    conductivity.CompensationType = ConductivityTemperatureCompensationType.Ultrapure;
                }
                else if (compensationType == ConductivityTemperatureCompensationType.None.ToString())
                {
                    conductivity.CompensationType = ConductivityTemperatureCompensationType.None;
                }
            }

            return conductivity;
        }

        /// <summary>
        /// Writes nothing unless the operation's result is a Conductivity. Every listed type stores
        /// its name. Linear also stores the reference temperature and coefficient that
        /// GetConductivityMeasurementParameters reads back for it.
        /// </summary>
        public static void SetConductivityMeasurementParameters(this SqlCeUpdatableRecord record, OperationResult operationResult)
        {
            Conductivity conductivity = operationResult.Result as Conductivity;
            if (conductivity != null)
            {
                switch (conductivity.CompensationType)
                {
                    case ConductivityTemperatureCompensationType.Linear:
                        record.SetString(record.GetOrdinal("compensationtype"), conductivity.CompensationType.ToString());
                        record.SetDouble(record.GetOrdinal("referencetemperature"), ((Magnitude)conductivity.ReferenceTemperature).Value);
                        record.SetDouble(record.GetOrdinal("temperaturecoefficient"), conductivity.TemperatureCoefficient);
                        break;
                    case ConductivityTemperatureCompensationType.NaturalWater25C:
                        record.SetString(record.GetOrdinal("compensationtype"), conductivity.CompensationType.ToString());
                        break;
                    case ConductivityTemperatureCompensationType.Ultrapure:
                        record.SetString(record.GetOrdinal("compensationtype"), conductivity.CompensationType.ToString());
                        break;
                    case ConductivityTemperatureCompensationType.None:
                        record.SetString(record.GetOrdinal("compensationtype"), conductivity.CompensationType.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Reverse of SetTemperature: reads the single "_degC" column.
        /// </summary>
        public static Celsius GetTemperature(this SqlCeDataReader reader, string fieldName)
        {
            double value = reader.GetDouble(reader.GetOrdinal(fieldName + "_degC"));

            return new Celsius(value);
        }

        /// <summary>
        /// Stores the value and unit code only; GetVolume reads the same two columns back, so no
        /// resolution survives the round trip.
        /// </summary>
        public static void SetVolume(this SqlCeUpdatableRecord record, string fieldName, Volume volume)
        {
            record.SetDouble(record.GetOrdinal(fieldName + ValueSuffix), ((Magnitude)volume).Value);
            record.SetInt32(record.GetOrdinal(fieldName + UnitSuffix), (int)volume.Unit);
        }

        public static Volume GetVolume(this SqlCeDataReader reader, string fieldName)
        {
            double value = reader.GetDouble(reader.GetOrdinal(fieldName + ValueSuffix));
            VolumeUnit unit = (VolumeUnit)reader.GetInt32(reader.GetOrdinal(fieldName + UnitSuffix));

            return new Volume(value, unit);
        }

        /// <summary>
        /// A titer stores a value and a resolution but no unit column.
        /// </summary>
        public static void SetTiterMagnitude(this SqlCeUpdatableRecord record, string fieldName, Titer titer)
        {
            record.SetDouble(record.GetOrdinal(fieldName + ValueSuffix), ((Magnitude)titer).Value);
            record.SetInt32(record.GetOrdinal(fieldName + ResolutionSuffix), (int)((Magnitude)titer).Resolution);
        }

        /// <summary>
        /// The resolution is assigned after construction, so a stored resolution replaces whatever
        /// the constructor set.
        /// </summary>
        public static Titer GetTiterMagnitude(this SqlCeDataReader reader, string fieldName)
        {
            double value = reader.GetDouble(reader.GetOrdinal(fieldName + ValueSuffix));
            Resolution resolution = (Resolution)reader.GetInt32(reader.GetOrdinal(fieldName + ResolutionSuffix));

            Titer titer = new Titer(value);
            titer.Resolution = resolution;
            return titer;
        }

        /// <summary>
        /// Any Solution is written under fieldName as name, amount value, amount unit and amount
        /// resolution. The concentration columns under stdName are written only for a
        /// StandardSolution. For a plain sample they stay unset, and GetSolution relies on that.
        /// </summary>
        public static void SetSample(this SqlCeUpdatableRecord record, string fieldName, string stdName, Solution solution)
        {
            record.SetString(record.GetOrdinal(fieldName + NameSuffix), solution.Name);
            record.SetDouble(record.GetOrdinal(fieldName + ValueSuffix), ((Magnitude)solution.Amount).Value);
            record.SetInt32(record.GetOrdinal(fieldName + UnitSuffix), (int)solution.Amount.Unit);
            record.SetInt32(record.GetOrdinal(fieldName + ResolutionSuffix), (int)((Magnitude)solution.Amount).Resolution);

            StandardSolution std = solution as StandardSolution;
            if (std != null)
            {
                record.SetDouble(record.GetOrdinal(stdName + ValueSuffix), ((Magnitude)std.Concentration).Value);
                record.SetInt32(record.GetOrdinal(stdName + UnitSuffix), (int)std.Concentration.Unit);
                record.SetInt32(record.GetOrdinal(stdName + ResolutionSuffix), (int)((Magnitude)std.Concentration).Resolution);
            }
        }

        /// <summary>
        /// Whether stdName + "_value" is null decides the type that comes back. A non-null value
        /// gives a StandardSolution built from the three concentration columns. A null gives a
        /// Sample with the same name and amount.
        /// </summary>
        public static Solution GetSolution(this SqlCeDataReader reader, string fieldName, string stdName)
        {
            string settingName = reader.GetString(reader.GetOrdinal(fieldName + NameSuffix));
            double volume = reader.GetDouble(reader.GetOrdinal(fieldName + ValueSuffix));
            AmountUnit volumeUnit = (AmountUnit)reader.GetInt32(reader.GetOrdinal(fieldName + UnitSuffix));
            Resolution volumeResolution = (Resolution)reader.GetInt32(reader.GetOrdinal(fieldName + ResolutionSuffix));

            int ordStdValue = reader.GetOrdinal(stdName + ValueSuffix);
            if (!reader.IsDBNull(ordStdValue))
            {
                double stdValue = reader.GetDouble(ordStdValue);
                StandardConcentrationUnit stdValueUnit = (StandardConcentrationUnit)reader.GetInt32(reader.GetOrdinal(stdName + UnitSuffix));
                Resolution stdValueResolution = (Resolution)reader.GetInt32(reader.GetOrdinal(stdName + ResolutionSuffix));

                return new StandardSolution(settingName,
                    new Amount(volume, volumeUnit, volumeResolution),
                    new StandardConcentration(stdValue, stdValueUnit, stdValueResolution));
            }

            return new Sample(settingName, new Amount(volume, volumeUnit, volumeResolution));
        }

        /// <summary>
        /// Writes four columns. The type code and unit integer come from the two private helpers
        /// below. For pH, EquationMagnitude and Constant the unit written is 0, because those types
        /// have no unit here.
        /// </summary>
        public static void SetMeasurementMagnitude(this SqlCeUpdatableRecord record, string fieldName, MeasurementMagnitude magnitude)
        {
            record.SetInt32(record.GetOrdinal(fieldName + TypeSuffix), (int)GetMeasurementMagnitudeType(magnitude));
            record.SetDouble(record.GetOrdinal(fieldName + ValueSuffix), ((Magnitude)magnitude).Value);
            record.SetInt32(record.GetOrdinal(fieldName + UnitSuffix), GetMeasurementMagnitudeUnitEnumValue(magnitude));
            record.SetInt32(record.GetOrdinal(fieldName + ResolutionSuffix), (int)((Magnitude)magnitude).Resolution);
        }

        /// <summary>
        /// A null "_type" column means no magnitude was stored, and null is returned before the
        /// other columns are read.
        /// </summary>
        public static MeasurementMagnitude GetMeasurementMagnitude(this SqlCeDataReader reader, string fieldName)
        {
            string columnName = fieldName + TypeSuffix;
            if (reader.IsDBNull(reader.GetOrdinal(columnName)))
                return null;

            MeasurementMagnitudeType type = (MeasurementMagnitudeType)reader.GetInt32(reader.GetOrdinal(columnName));
            double value = reader.GetDouble(reader.GetOrdinal(fieldName + ValueSuffix));
            int unitEnumValue = reader.GetInt32(reader.GetOrdinal(fieldName + UnitSuffix));
            Resolution resolution = (Resolution)reader.GetInt32(reader.GetOrdinal(fieldName + ResolutionSuffix));

            // The stored unit integer is cast to the enum of the chosen type. For example, a type
            // code of 4 builds a Conductance with (ConductanceUnit)unitEnumValue. An
            // EquationMagnitude is rebuilt with an empty string, since no text column is stored.
            switch (type)
            {
                case MeasurementMagnitudeType.pH:
                    return new pH(value, resolution);
                case MeasurementMagnitudeType.Concentration:
                    return new ResultConcentration(value, (ResultConcentrationUnit)unitEnumValue, resolution);
                case MeasurementMagnitudeType.Conductivity:
                    return new Conductivity(value, (ConductivityUnit)unitEnumValue, resolution);
                case MeasurementMagnitudeType.Conductance:
                    return new Conductance(value, (ConductanceUnit)unitEnumValue, resolution);
                case MeasurementMagnitudeType.Voltage:
                    return new Voltage(value, (VoltageUnit)unitEnumValue, resolution);
                case MeasurementMagnitudeType.Current:
                    return new Current(value, (CurrentUnit)unitEnumValue, resolution);
                case MeasurementMagnitudeType.TitrantConcentration:
                    return new TitrantConcentration(value, (TitrantUnit)unitEnumValue, resolution);
                case MeasurementMagnitudeType.Equation:
                    return new EquationMagnitude(value, string.Empty, resolution);
                case MeasurementMagnitudeType.Volume:
                    return new ResultVolume(value, (VolumeUnit)unitEnumValue, resolution);
                case MeasurementMagnitudeType.Temperature:
                    return new Temperature(value, (TemperatureUnit)unitEnumValue, resolution);
                case MeasurementMagnitudeType.Constant:
                    return new Constant(value, resolution);
                // Undefined (0) and any code outside the enum end here as null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Scans every column name with an exact, case-sensitive invariant-culture comparison, so a
        /// caller can test whether a column exists before asking for its ordinal.
        /// </summary>
        public static Boolean HasColumn(SqlCeDataReader dataReader, String columnName)
        {
            for (Int32 i = 0; i < dataReader.FieldCount; i++) if (dataReader.GetName(i).Equals(columnName, StringComparison.InvariantCulture)) return true;

            return false;
        }

        /// <summary>
        /// The first matching type test wins, so if one of these classes derived from another, the
        /// order of the tests would decide its code. A type not listed gives Undefined, which reads
        /// back as null.
        /// </summary>
        private static MeasurementMagnitudeType GetMeasurementMagnitudeType(MeasurementMagnitude magnitude)
        {
            if (magnitude is pH)
            {
                return MeasurementMagnitudeType.pH;
            }
            if (magnitude is ResultConcentration)
            {
                return MeasurementMagnitudeType.Concentration;
            }
            if (magnitude is Conductivity)
            {
                return MeasurementMagnitudeType.Conductivity;
            }
            if (magnitude is Conductance)
            {
                return MeasurementMagnitudeType.Conductance;
            }
            if (magnitude is Voltage)
            {
                return MeasurementMagnitudeType.Voltage;
            }
            if (magnitude is Current)
            {
                return MeasurementMagnitudeType.Current;
            }
            if (magnitude is TitrantConcentration)
            {
                return MeasurementMagnitudeType.TitrantConcentration;
            }
            if (magnitude is EquationMagnitude)
            {
                return MeasurementMagnitudeType.Equation;
            }
            if (magnitude is ResultVolume)
            {
                return MeasurementMagnitudeType.Volume;
            }
            if (magnitude is Temperature)
            {
                return MeasurementMagnitudeType.Temperature;
            }
            if (magnitude is Constant)
            {
                return MeasurementMagnitudeType.Constant;
            }

            return MeasurementMagnitudeType.Undefined;
        }

        /// <summary>
        /// Only the eight types that carry a unit are listed. pH, EquationMagnitude, Constant and
        /// any other type give 0, which GetMeasurementMagnitude never uses for those types.
        /// </summary>
        private static int GetMeasurementMagnitudeUnitEnumValue(MeasurementMagnitude magnitude)
        {
            if (magnitude is ResultConcentration)
            {
                return (int)((ResultConcentration)magnitude).Unit;
            }
            if (magnitude is Conductivity)
            {
                return (int)((Conductivity)magnitude).Unit;
            }
            if (magnitude is Conductance)
            {
                return (int)((Conductance)magnitude).Unit;
            }
            if (magnitude is Voltage)
            {
                return (int)((Voltage)magnitude).Unit;
            }
            if (magnitude is Current)
            {
                return (int)((Current)magnitude).Unit;
            }
            if (magnitude is TitrantConcentration)
            {
                return (int)((TitrantConcentration)magnitude).Unit;
            }
            if (magnitude is ResultVolume)
            {
                return (int)((ResultVolume)magnitude).Unit;
            }
            if (magnitude is Temperature)
            {
                return (int)((Temperature)magnitude).Unit;
            }

            return 0;
        }


        #endregion
    }
}
