using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Back titration: a known excess of reagent is added to the sample, and the rest of it is titrated.
    /// </summary>
    public class BackTitrationParameters
    {
        public BackTitrationParameters()
        {
            ExcessVolume = new Volume(0, VolumeUnit.mL);
            BackExchangedElectrons = new BackTitrationStoichiometry();
        }

        /// <summary>Whether the excess is added by the instrument (automatic) or by hand.</summary>
        public BackTitrationType Type { get; set; }

        /// <summary>Usage id of the titrant that adds the excess, when automatic.</summary>
        public string AutomaticTitrant { get; set; }

        /// <summary>Reagent of the excess, when added by hand.</summary>
        public Titrant ManualTitrant { get; set; }

        /// <summary>Volume of the excess.</summary>
        public Volume ExcessVolume { get; set; }

        /// <summary>Electrons exchanged by the sample, the excess and the titrant.</summary>
        public BackTitrationStoichiometry BackExchangedElectrons { get; set; }

        public override bool Equals(object obj)
        {
            var theOther = obj as BackTitrationParameters;
            return theOther != null
                && EqualityHelper.AreEquals(Type, theOther.Type)
                && EqualityHelper.AreEquals(AutomaticTitrant, theOther.AutomaticTitrant)
                && EqualityHelper.AreEquals(ManualTitrant, theOther.ManualTitrant)
                && EqualityHelper.AreEquals(ExcessVolume, theOther.ExcessVolume)
                && EqualityHelper.AreEquals(BackExchangedElectrons, theOther.BackExchangedElectrons);
        }

        public override int GetHashCode()
        {
            return 17.AddToHashCode(Type).AddToHashCode(AutomaticTitrant).AddToHashCode(ManualTitrant)
                .AddToHashCode(ExcessVolume).AddToHashCode(BackExchangedElectrons);
        }
    }
}
