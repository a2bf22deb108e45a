using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Input value worker as seen by the input view.
    /// </summary>
    public interface IInputValueWorker
    {
        /// <summary>Input value method run.</summary>
        InputValueMethod Method { get; }

        /// <summary>Stirrer speed.</summary>
        int StirrerSpeed { get; }

        /// <summary>Value entered by the user.</summary>
        double Value { get; set; }
    }
}
