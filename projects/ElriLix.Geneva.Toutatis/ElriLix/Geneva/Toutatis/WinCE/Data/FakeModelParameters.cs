/*
 * Fixed model parameters for an AT instrument with one default syringe, zero internal pumps and
 * zero electrode inputs. Every read of an object property builds a new instance, so changes made
 * to a returned object are lost.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;


namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class FakeModelParameters : IModelParameters
    {
        #region IModelParameters Members

        public string ModelName { get { return "Fake ModelName"; } }

        public InstrumentType InstrumentType { get { return InstrumentType.AT; } }

        public int ModelSeries { get { return -1; } }

        public BuretteParameters BuretteParameters { get { return new BuretteParameters(); } }

        /// <summary>
        /// Always 1, since each read of SyringesParameters builds a new one-item list.
        /// </summary>
        public int NumberOfSyringes { get { return SyringesParameters.Count; } }

        public List<SyringeParameters> SyringesParameters { get { return new List<SyringeParameters> { new SyringeParameters() }; } }

        public int NumberOfInternalPeristaticPumps { get { return 0; } }

        public PumpsParameters PumpsParameters { get { return new PumpsParameters(); } }

        public int NumberOfElectrodesInputs { get { return 0; } }

        public bool UpdateOriginalFile()
        {
            return false;
        }

        #endregion
    }
}
