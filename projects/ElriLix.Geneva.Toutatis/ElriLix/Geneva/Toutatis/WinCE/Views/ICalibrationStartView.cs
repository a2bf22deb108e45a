/*
 * Calibration start screen whose seven members are all write-only text fields.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ICalibrationStartView : IView
    {
        String ProbeDescription { set; }

        String ProbeStatus { set; }

        String Operator { set; }

        String BufferSet { set; }

        String StartAdvices { set; }

        String TileBufferText { set; }

        string LabelBuffer { set; }
    }
}
