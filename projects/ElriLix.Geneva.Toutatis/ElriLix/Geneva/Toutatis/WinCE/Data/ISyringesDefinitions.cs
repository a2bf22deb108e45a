/*
 * Exposes the list of syringe parameter definitions.
 */
using System.Collections.Generic;

using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public interface ISyringesDefinitions
    {
        List<SyringeParameters> Syringes { get; }
    }
}
