using System.Collections.Generic;
using System.Linq;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public static class UnitExtensions
    {
        #region Public methods
        public static IEnumerable<ResultConcentrationUnit> GetResultUnits(this AmountUnit sampleAmountUnit, bool isKF)
        {
            var units = isKF
                            ? GetKFResultConcentrationUnits(sampleAmountUnit)
                            : GetResultConcentrationUnits(sampleAmountUnit);
            return units;
        }

        public static IEnumerable<string> GetResultUnitsDescriptions(this AmountUnit sampleAmountUnit, bool isKF)
        {
            return GetResultUnits(sampleAmountUnit, isKF).Select(resultUnit => resultUnit.GetDescription());
        }

        public static IEnumerable<StandardConcentrationUnit> GetStandardConcentrationUnits(
            this AmountUnit standardAmountUnit, bool isKF)
        {
            if (isKF)
            {
                if (standardAmountUnit.IsVolume())
                {
                    yield return StandardConcentrationUnit.PercentageMassMass;
                }
                else
                {
                    yield return StandardConcentrationUnit.PercentageMass;
                }
            }
            else
            {
                if (standardAmountUnit.IsVolume())
                {
                    yield return StandardConcentrationUnit.Mol;
                    yield return StandardConcentrationUnit.L;
                    yield return StandardConcentrationUnit.BNV;
                    yield return StandardConcentrationUnit.BSV;
                    yield return StandardConcentrationUnit.Ncm3;
                    yield return StandardConcentrationUnit.PercentageMassVolume;
                    yield return StandardConcentrationUnit.PercentageMassMass;
                }
                else
                {
                    yield return StandardConcentrationUnit.Mg;
                    yield return StandardConcentrationUnit.G;
                    yield return StandardConcentrationUnit.Ppm;
                    yield return StandardConcentrationUnit.Ppb;
                    yield return StandardConcentrationUnit.KGram;
                    yield return StandardConcentrationUnit.LPerMass;
                    yield return StandardConcentrationUnit.PercentageMass;
                }
            }
        }

        public static IEnumerable<string> GetStandardConcentrationUnitsDescriptions(this AmountUnit standardAmountUnit, bool isKF)
        {
            return GetStandardConcentrationUnits(standardAmountUnit, isKF).Select(unit => unit.GetDescription());
        }

        public static IEnumerable<TitrantUnit> GetTitrantUnits(this Titrant titrant)
        {
            if (titrant.CalibrationMethod != null)
            {
                if (titrant.CalibrationMethod.Addition is KFAdditionParameters)
                    yield return TitrantUnit.MgConc;
                else
                {
                    yield return TitrantUnit.PercentageMassVolume;
                    yield return TitrantUnit.Mol;
                    yield return TitrantUnit.PercentageMass;
                    yield return TitrantUnit.PercentageMassMass;
                }
            }
            else
            {
                foreach (TitrantUnit item in EnumHelper.Enumerate(TitrantUnit.PercentageMass))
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
            var units = GetResultUnits(solution.Amount.Unit, isKF).ToArray();
            if (units.Any(resultUnit => resultUnit == result.Unit))
            {
                return false;
            }

            result.Unit = units.First();
            return true;
        }

        public static bool UpdateStandardConcentrationUnit(this StandardSolution standardSolution, bool isKF)
        {
            var sampleUnit = standardSolution.Amount.Unit;
            var units = GetStandardConcentrationUnits(sampleUnit, isKF).ToArray();
            if (units.Any(concentrationUnit => concentrationUnit == standardSolution.Concentration.Unit))
            {
                return false;
            }

            standardSolution.Concentration.Unit = units.First();
            return true;
        }

        #endregion

        #region Private methods

        private static IEnumerable<ResultConcentrationUnit> GetResultConcentrationUnits(AmountUnit sampleUnit)
        {
            yield return ResultConcentrationUnit.Mol;
            yield return ResultConcentrationUnit.L;
            yield return ResultConcentrationUnit.BNV;
            yield return ResultConcentrationUnit.BSV;
            yield return ResultConcentrationUnit.PercentageMass;
            yield return ResultConcentrationUnit.Ncm3;
            yield return ResultConcentrationUnit.Mgconc;

            if (sampleUnit.IsVolume())
            {
                yield return ResultConcentrationUnit.Mg;
                yield return ResultConcentrationUnit.G;
                yield return ResultConcentrationUnit.Ppm;
                yield return ResultConcentrationUnit.Ppb;
                yield return ResultConcentrationUnit.KGram;
                yield return ResultConcentrationUnit.Vol;
                yield return ResultConcentrationUnit.Ugconc;
                yield return ResultConcentrationUnit.Gconc;
                yield return ResultConcentrationUnit.Kgconc;
            }
            else
            {
                yield return ResultConcentrationUnit.Ngconc;
                yield return ResultConcentrationUnit.Pgconc;
                yield return ResultConcentrationUnit.Percms;
                yield return ResultConcentrationUnit.PercVol;
                yield return ResultConcentrationUnit.FixedUnit6;
                yield return ResultConcentrationUnit.FixedUnit5;
                yield return ResultConcentrationUnit.FixedUnit3;
                yield return ResultConcentrationUnit.FixedUnit4;
                yield return ResultConcentrationUnit.FixedUnit7;
                yield return ResultConcentrationUnit.FixedUnit1;
                yield return ResultConcentrationUnit.FixedUnit2;
            }
        }

        private static IEnumerable<ResultConcentrationUnit> GetKFResultConcentrationUnits(AmountUnit sampleUnit)
        {
            yield return ResultConcentrationUnit.BNV;
            yield return ResultConcentrationUnit.BSV;
            yield return ResultConcentrationUnit.PercentageMass;
            yield return ResultConcentrationUnit.Ncm3;
            yield return ResultConcentrationUnit.Mgconc;

            if (sampleUnit.IsVolume())
            {
                yield return ResultConcentrationUnit.KGram;
                yield return ResultConcentrationUnit.Vol;
                yield return ResultConcentrationUnit.Ugconc;
                yield return ResultConcentrationUnit.Kgconc;
            }
            else
            {
                yield return ResultConcentrationUnit.FixedUnit6;
                yield return ResultConcentrationUnit.FixedUnit3;
                yield return ResultConcentrationUnit.FixedUnit5;
                yield return ResultConcentrationUnit.FixedUnit4;
                yield return ResultConcentrationUnit.FixedUnit7;
                yield return ResultConcentrationUnit.FixedUnit1;
            }
        }
        #endregion
    }
}
