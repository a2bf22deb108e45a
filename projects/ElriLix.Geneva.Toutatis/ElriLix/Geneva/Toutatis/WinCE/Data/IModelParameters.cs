/*
 * Describes an instrument model through read-only values: name, type and series, burette, syringe
 * and pump parameters, syringe and input counts, plus UpdateOriginalFile, which returns a bool.
 */
using System.Collections.Generic;

using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public interface IModelParameters
    {
        string ModelName { get; }

        InstrumentType InstrumentType { get; }

        int ModelSeries { get; }

        BuretteParameters BuretteParameters { get; }

        int NumberOfSyringes { get; }

        List<SyringeParameters> SyringesParameters { get; }

        int NumberOfInternalPeristaticPumps { get; }

        PumpsParameters PumpsParameters { get; }

        int NumberOfElectrodesInputs { get; }

        bool UpdateOriginalFile();
    }
}
