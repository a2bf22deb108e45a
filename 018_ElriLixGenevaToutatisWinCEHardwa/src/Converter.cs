namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using Common.Data;
    using Common.Services;

    public static class Converter
    {
        public static PumpIdentifier ToOperatingSystem(this PumpId id)
        {
            if (id == PumpId.Pump1) return PumpIdentifier.One;
            if (id == PumpId.Pump2) return PumpIdentifier.Two;
            if (id == PumpId.External) return PumpIdentifier.External;

            return PumpIdentifier.One;
        }

        public static StirrerChoiceIdentifier ToOperatingSystem(this StirrerMode choice)
        {
            switch (choice)
            {
                case StirrerMode.Auto:
                    return StirrerChoiceIdentifier.AutoDetection;

                case StirrerMode.Magnetic:
                    return StirrerChoiceIdentifier.MagneticStirrer;

                case StirrerMode.Propeller:
                    return StirrerChoiceIdentifier.Propeller;

                default:
                    return StirrerChoiceIdentifier.AutoDetection;
            }
        }

        public static StirrerMode FromOperatingSystem(this StirrerChoiceIdentifier choice)
        {
            switch (choice)
            {
                case StirrerChoiceIdentifier.AutoDetection:
                    return StirrerMode.Magnetic;

                case StirrerChoiceIdentifier.MagneticStirrer:
                    return StirrerMode.Magnetic;

                case StirrerChoiceIdentifier.Propeller:
                    return StirrerMode.Propeller;

                default:
                    return StirrerMode.Magnetic;
            }
        }

        public static LocationIdentifier ToOperatingSystem(this ElectrovalveLocation location)
        {
            if (location == ElectrovalveLocation.Left) return LocationIdentifier.Left;
            if (location == ElectrovalveLocation.Right) return LocationIdentifier.Right;

            return LocationIdentifier.Left;
        }

        public static PositionIdentifier ToOperatingSystem(this ElectrovalvePosition position)
        {
            if (position == ElectrovalvePosition.Beaker) return PositionIdentifier.ToBeaker;
            if (position == ElectrovalvePosition.Bottle) return PositionIdentifier.ToBottle;

            return PositionIdentifier.ToBeaker;
        }
    }
}
