/*
 * Translates concentration units between the result side and the titrant side through two
 * extension methods that invert each other over five members: eqPerL, meqPerL, molPerL, mmolPerL
 * and mgPermL. Each member maps to the member of the same name in the other enum, so converting
 * one way and back returns the starting unit. Any other value throws instead of falling back to a
 * default.
 */
using System;
using ElriLix.Geneva.Common.Data.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Common.Data.Magnitudes
{
    /// <summary>
    /// Contains magnitude tools
    /// </summary>
    public static class MagnitudeExtension
    {
        /// <summary>
        /// Converts result Concentration Unit to titrant unit.
        /// </summary>
        /// <param name="resultConcentrationUnit">The result concentration unit.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentOutOfRangeException">resultConcentrationUnit</exception>
        public static TitrantUnit ToTitrantUnit(this ResultConcentrationUnit resultConcentrationUnit)
        {
            // Mapping goes by case name, not by numeric value, so the two enums need not list
            // their members in the same order.
            switch (resultConcentrationUnit)
            {
                case ResultConcentrationUnit.eqPerL: return TitrantUnit.eqPerL;
                case ResultConcentrationUnit.meqPerL: return TitrantUnit.meqPerL;
                case ResultConcentrationUnit.molPerL: return TitrantUnit.molPerL;
                case ResultConcentrationUnit.mmolPerL: return TitrantUnit.mmolPerL;
                case ResultConcentrationUnit.mgPermL: return TitrantUnit.mgPermL;
                // Reached by any value outside the five cases, including an integer cast to the
                // enum; the exception names the argument.
                default:
                    throw new ArgumentOutOfRangeException("resultConcentrationUnit");
            }
        }

        /// <summary>
        /// Converts titrant unit to result concentration unit.
        /// </summary>
        /// <param name="titrantUnit">The titrant unit.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentOutOfRangeException">titrantUnit</exception>
        public static ResultConcentrationUnit ToResultconcentrationUnit(this TitrantUnit titrantUnit)
        {
            // Mirrors ToTitrantUnit case for case; a member added to one enum needs a case in both
            // methods to keep the round trip working.
            switch (titrantUnit)
            {
                case TitrantUnit.eqPerL: return ResultConcentrationUnit.eqPerL;
                case TitrantUnit.meqPerL: return ResultConcentrationUnit.meqPerL;
                case TitrantUnit.molPerL: return ResultConcentrationUnit.molPerL;
                case TitrantUnit.mmolPerL: return ResultConcentrationUnit.mmolPerL;
                case TitrantUnit.mgPermL: return ResultConcentrationUnit.mgPermL;
                default:
                    throw new ArgumentOutOfRangeException("titrantUnit");
            }
        }
    }
}
