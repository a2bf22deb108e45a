/*
 * Adds a name and last volumetric test date to the inherited dates.
 */
using System;

namespace ElriLix.Geneva.Toutatis.Printer
{

    public class SyringeDetails : CalibrationDetails
    {
        public string Name { get; set; }
        public DateTime LastVolumetricTest { get; set; }
    }
}
