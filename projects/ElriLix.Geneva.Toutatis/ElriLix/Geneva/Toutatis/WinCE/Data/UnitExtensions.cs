/*
 * Extension methods that list the concentration units allowed for results, standard solutions and
 * titrants. Each list depends on whether the amount unit is a volume and whether the method is KF.
 * Each list is an ordered iterator built lazily on enumeration. The Update methods use these lists
 * to check a stored unit and, when it is not allowed, replace it with the list's first entry.
 */
using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public static class UnitExtensions
    {
        #region Public methods
        /// <summary>
        /// Dispatches to the KF or the general list; both are produced lazily.
        /// </summary>
        public static IEnumerable<ResultConcentrationUnit> GetResultUnits(this AmountUnit sampleAmountUnit, bool isKF)
        {
            var units = isKF
                            ? GetKFResultConcentrationUnits(sampleAmountUnit)
                            : GetResultConcentrationUnits(sampleAmountUnit);
            return units;
        }

        /// <summary>
        /// Descriptions come out in the same order as GetResultUnits.
        /// </summary>
        public static IEnumerable<string> GetResultUnitsDescriptions(this AmountUnit sampleAmountUnit, bool isKF)
        {
            return GetResultUnits(sampleAmountUnit, isKF).Select(resultUnit => resultUnit.GetDescription());
        }

        /// <summary>
        /// KF yields a single unit: mgPermL for a volume, percent otherwise. Non-KF yields seven
        /// per-litre or seven per-mass units. Any non-volume unit takes the mass branch.
        /// </summary>
        public static IEnumerable<StandardConcentrationUnit> GetStandardConcentrationUnits(
            this AmountUnit standardAmountUnit, bool isKF)
        {
            if (isKF)
            {
                if (standardAmountUnit.IsVolume())
                {
                    yield return StandardConcentrationUnit.mgPermL;
                }
                else
                {
                    yield return StandardConcentrationUnit.percent;
                }
            }
            else
            {
                if (standardAmountUnit.IsVolume())
                {
                    yield return StandardConcentrationUnit.molPerL;
                    yield return StandardConcentrationUnit.mmolPerL;
                    yield return StandardConcentrationUnit.eqPerL;
                    yield return StandardConcentrationUnit.meqPerL;
                    yield return StandardConcentrationUnit.gPerL;
                    yield return StandardConcentrationUnit.mgPerL;
                    yield return StandardConcentrationUnit.mgPermL;
                }
                else
                {
                    yield return StandardConcentrationUnit.molPerKg;
                    yield return StandardConcentrationUnit.mmolPerKg;
                    yield return StandardConcentrationUnit.eqPerKg;
                    yield return StandardConcentrationUnit.meqPerKg;
                    yield return StandardConcentrationUnit.mgPerKg;
                    yield return StandardConcentrationUnit.mgPerg;
                    yield return StandardConcentrationUnit.percent;
                }
            }
        }

        public static IEnumerable<string> GetStandardConcentrationUnitsDescriptions(this AmountUnit standardAmountUnit, bool isKF)
        {
            return GetStandardConcentrationUnits(standardAmountUnit, isKF).Select(unit => unit.GetDescription());
        }

        /// <summary>
        /// With a calibration method, a KF addition allows only mgPermL, and any other addition
        /// allows the four molar and equivalent units. Without a calibration method, the units come
        /// from EnumHelper.Enumerate with mgPermL passed in.
        /// </summary>
        public static IEnumerable<TitrantUnit> GetTitrantUnits(this Titrant titrant)
        {
            if (titrant.CalibrationMethod != null)
            {
                if (titrant.CalibrationMethod.Addition is KFAdditionParameters)
                    yield return TitrantUnit.mgPermL;
                else
                {
                    yield return TitrantUnit.molPerL;
                    yield return TitrantUnit.mmolPerL;
                    yield return TitrantUnit.eqPerL;
                    yield return TitrantUnit.meqPerL;
                }
            }
            else
            {
                foreach (TitrantUnit item in EnumHelper.Enumerate(TitrantUnit.mgPermL))
                {
                    yield return item;
                }
            }
        }

        public static IEnumerable<string> GetTitrantUnitsDescriptions(this Titrant titrant)
        {
            return GetTitrantUnits(titrant).Select(unit => unit.GetDescription());
        }

        public static bool UpdateResultUnit(this TitrationResultParameters result, Solution solution, bool isKF)
        {
            // ToArray materializes the lazy list once, so Any and First do not enumerate it twice.
            // Neither list is ever empty, so First cannot throw.
            var units = GetResultUnits(solution.Amount.Unit, isKF).ToArray();
            if (units.Any(resultUnit => resultUnit == result.Unit))
            {
                return false;
            }

            // The fallback is the first listed unit: g for KF and mol otherwise. For example, a KF
            // result in mol is not allowed, so the unit becomes g and the method returns true.
            result.Unit = units.First();
            return true;
        }

        public static bool UpdateStandardConcentrationUnit(this StandardSolution standardSolution, bool isKF)
        {
            var sampleUnit = standardSolution.Amount.Unit;
            // The allowed units come from the standard's own amount unit.
            var units = GetStandardConcentrationUnits(sampleUnit, isKF).ToArray();
            if (units.Any(concentrationUnit => concentrationUnit == standardSolution.Concentration.Unit))
            {
                return false;
            }

            // The fallback is the first entry: mgPermL or percent for KF, and molPerL for a volume
            // or molPerKg otherwise. For example, a non-KF volume standard in percent becomes
            // molPerL and the method returns true.
            standardSolution.Concentration.Unit = units.First();
            return true;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Seven absolute units always come first. Nine per-volume units follow for a volume sample
        /// and eleven per-mass units otherwise, 16 or 18 in all.
        /// </summary>
        private static IEnumerable<ResultConcentrationUnit> GetResultConcentrationUnits(AmountUnit sampleUnit)
        {
            yield return ResultConcentrationUnit.mol;
            yield return ResultConcentrationUnit.mmol;
            yield return ResultConcentrationUnit.g;
            yield return ResultConcentrationUnit.mg;
            yield return ResultConcentrationUnit.ug;
            yield return ResultConcentrationUnit.mL;
            yield return ResultConcentrationUnit.uL;

            if (sampleUnit.IsVolume())
            {
                yield return ResultConcentrationUnit.eqPerL;
                yield return ResultConcentrationUnit.meqPerL;
                yield return ResultConcentrationUnit.molPerL;
                yield return ResultConcentrationUnit.mmolPerL;
                yield return ResultConcentrationUnit.gPerL;
                yield return ResultConcentrationUnit.mgPerL;
                yield return ResultConcentrationUnit.ugPerL;
                yield return ResultConcentrationUnit.mgPermL;
                yield return ResultConcentrationUnit.ugPermL;
            }
            else
            {
                yield return ResultConcentrationUnit.eqPerKg;
                yield return ResultConcentrationUnit.meqPerKg;
                yield return ResultConcentrationUnit.molPerKg;
                yield return ResultConcentrationUnit.mmolPerKg;
                yield return ResultConcentrationUnit.ppm;
                yield return ResultConcentrationUnit.ppb;
                yield return ResultConcentrationUnit.mgPerKg;
                yield return ResultConcentrationUnit.ugPerG;
                yield return ResultConcentrationUnit.mgPerG;
                yield return ResultConcentrationUnit.gPerKg;
                yield return ResultConcentrationUnit.percent;
            }
        }

        /// <summary>
        /// The KF list drops the mol, mmol and equivalent units. Five absolute units come first,
        /// then five per-volume or seven per-mass units.
        /// </summary>
        private static IEnumerable<ResultConcentrationUnit> GetKFResultConcentrationUnits(AmountUnit sampleUnit)
        {
            yield return ResultConcentrationUnit.g;
            yield return ResultConcentrationUnit.mg;
            yield return ResultConcentrationUnit.ug;
            yield return ResultConcentrationUnit.mL;
            yield return ResultConcentrationUnit.uL;

            if (sampleUnit.IsVolume())
            {
                yield return ResultConcentrationUnit.gPerL;
                yield return ResultConcentrationUnit.mgPerL;
                yield return ResultConcentrationUnit.ugPerL;
                yield return ResultConcentrationUnit.mgPermL;
                yield return ResultConcentrationUnit.ugPermL;
            }
            else
            {
                yield return ResultConcentrationUnit.ppm;
                yield return ResultConcentrationUnit.mgPerKg;
                yield return ResultConcentrationUnit.ppb;
                yield return ResultConcentrationUnit.ugPerG;
                yield return ResultConcentrationUnit.mgPerG;
                yield return ResultConcentrationUnit.gPerKg;
                yield return ResultConcentrationUnit.percent;
            }
        }
        #endregion
    }
}
