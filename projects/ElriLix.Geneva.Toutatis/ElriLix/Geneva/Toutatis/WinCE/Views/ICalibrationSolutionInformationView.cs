/*
 * Solution information screen with write-only title and value text pairs and a sequence of buffer
 * lines.
 */
using System;
using System.Collections.Generic;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ICalibrationSolutionInformationView : IView
    {
        String ElectrodeDescriptionTitle { set; }
        String ElectrodeDescription { set; }
        String BuffersTypeTitle { set; }
        String BuffersType { set; }
        IEnumerable<String> BuffersInformation { set; }
        String Recognized { set; }
    }
}
