using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Electrons exchanged by the sample, the excess reagent and the titrant of a back titration.
    /// </summary>
    public sealed class BackTitrationStoichiometry
    {
        public BackTitrationStoichiometry()
        {
            Sample = 1;
            Excess = 1;
            Titrant = 1;
        }

        /// <summary>Electrons exchanged by the sample.</summary>
        public int Sample { get; set; }

        /// <summary>Electrons exchanged by the excess reagent.</summary>
        public int Excess { get; set; }

        /// <summary>Electrons exchanged by the titrant.</summary>
        public int Titrant { get; set; }

        public override bool Equals(object obj)
        {
            var theOther = obj as BackTitrationStoichiometry;
            return theOther != null && Sample == theOther.Sample && Excess == theOther.Excess && Titrant == theOther.Titrant;
        }

        public override int GetHashCode()
        {
            return 17.AddToHashCode(Sample).AddToHashCode(Excess).AddToHashCode(Titrant);
        }
    }
}
