/*
 * Warning screen with two title and value lines plus warning text, all write-only.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface ICalibrationWarningView : IView
    {
        string Line1Title { set; }

        string Line1Value { set; }

        string Line2Title { set; }

        string Line2Value { set; }

        string Warning { set; }
    }
}
