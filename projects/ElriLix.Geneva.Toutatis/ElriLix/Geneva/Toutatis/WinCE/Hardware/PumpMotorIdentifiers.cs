/*
 * Native-side identifiers for pumps, valves and stirrer types. With no explicit values they number
 * from 0 in declaration order, and those ints are what the native wrapper receives.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    /// <summary>
    /// Pump identifier (do not re-number, used in tutatis application dll).
    /// </summary>
    public enum PumpIdentifier
    {
        /// <summary>
        /// One is 0, Two is 1 and External is 2; reordering the members changes what Drive sends.
        /// </summary>
        One,
        Two,
        External
    }

    /// <summary>
    /// Electrovalve location identifier.
    /// </summary>
    public enum LocationIdentifier
    {
        Left,
        Right
    }

    /// <summary>
    /// Electrovalve position identifier.
    /// </summary>
    public enum PositionIdentifier
    {
        ToBeaker,
        ToBottle
    }

    /// <summary>
    /// Stirrer types that can be used.
    /// </summary>
    public enum StirrerChoiceIdentifier : int
    {
        AutoDetection,
        MagneticStirrer,
        Propeller,
    }
}
