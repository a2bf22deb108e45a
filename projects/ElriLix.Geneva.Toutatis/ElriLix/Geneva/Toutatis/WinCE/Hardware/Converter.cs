/*
 * Translates between the application's enums (PumpId, StirrerMode, ElectrovalveLocation,
 * ElectrovalvePosition) and the matching *Identifier enums through extension methods, called as
 * value.ToOperatingSystem() or identifier.FromOperatingSystem(). Each method compares by member
 * and never throws. A value with no named match, such as one cast from an int, falls back to a
 * fixed default member.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using Common.Data;
    using Common.Services;

    public static class Converter
    {
        public static PumpIdentifier ToOperatingSystem(this PumpId id)
        {
            if (id == PumpId.One) return PumpIdentifier.One;
            if (id == PumpId.Two) return PumpIdentifier.Two;
            if (id == PumpId.External) return PumpIdentifier.External;

            // Any PumpId other than One, Two or External maps to pump One.
            return PumpIdentifier.One;
        }

        public static StirrerChoiceIdentifier ToOperatingSystem(this StirrerMode choice)
        {
            switch (choice)
            {
                case StirrerMode.AutoDetection:
                    return StirrerChoiceIdentifier.AutoDetection;

                case StirrerMode.MagneticStirrer:
                    return StirrerChoiceIdentifier.MagneticStirrer;

                case StirrerMode.Propeller:
                    return StirrerChoiceIdentifier.Propeller;

                // Unmatched modes become AutoDetection here, but the reverse method below falls
                // back to MagneticStirrer, so the two directions use different defaults.
                default:
                    return StirrerChoiceIdentifier.AutoDetection;
            }
        }

        public static StirrerMode FromOperatingSystem(this StirrerChoiceIdentifier choice)
        {
            switch (choice)
            {
                case StirrerChoiceIdentifier.AutoDetection:
                    return StirrerMode.AutoDetection;

                case StirrerChoiceIdentifier.MagneticStirrer:
                    return StirrerMode.MagneticStirrer;

                case StirrerChoiceIdentifier.Propeller:
                    return StirrerMode.Propeller;

                default:
                    return StirrerMode.MagneticStirrer;
            }
        }

        public static LocationIdentifier ToOperatingSystem(this ElectrovalveLocation location)
        {
            if (location == ElectrovalveLocation.Left) return LocationIdentifier.Left;
            if (location == ElectrovalveLocation.Right) return LocationIdentifier.Right;

            // Unknown locations fall back to Left, and unknown positions in the next method fall
            // back to ToBeaker.
            return LocationIdentifier.Left;
        }

        public static PositionIdentifier ToOperatingSystem(this ElectrovalvePosition position)
        {
            if (position == ElectrovalvePosition.ToBeaker) return PositionIdentifier.ToBeaker;
            if (position == ElectrovalvePosition.ToBottle) return PositionIdentifier.ToBottle;

            return PositionIdentifier.ToBeaker;
        }
    }
}
