using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// Electrons exchanged by the sample and the titrant of a direct titration.
    /// </summary>
    public sealed class SampleStoichiometry
    {
        public SampleStoichiometry()
        {
            Sample = 1;
            Titrant = 1;
        }

        /// <summary>Electrons exchanged by the sample.</summary>
        public int Sample { get; set; }

        /// <summary>Electrons exchanged by the titrant.</summary>
        public int Titrant { get; set; }

        public override bool Equals(object obj)
        {
            var theOther = obj as SampleStoichiometry;
            return theOther != null && Sample == theOther.Sample && Titrant == theOther.Titrant;
        }

        public override int GetHashCode()
        {
            return 17.AddToHashCode(Sample).AddToHashCode(Titrant);
        }
    }
}
