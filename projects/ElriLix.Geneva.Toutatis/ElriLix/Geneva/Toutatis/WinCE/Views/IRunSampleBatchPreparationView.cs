/*
 * Contract for sample batch preparation. It pushes addition and continue messages, sample id,
 * stirring and timing values, and an ActionState.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// InProgress is declared first, so it is value 0, the default state.
    /// </summary>
    public enum SamplePreparationState { InProgress, Completed,
        End,
        MustWait,
        Running
    }

    public interface IRunSampleBatchPreparationView : IView
    {
        string MessageAddition { set; }
        string MessageContinue { set; }

        TimeSpan AdditionTimeRemaining { set; }

        int SampleId { set; }

        int StirringSpeed { set; }
        TimeSpan StirringTimeRemaining { set; }
        TimeSpan Duration { set; }

        TimeSpan PreparationTimeRemaining { set; }
        void ShowComponents();
        SamplePreparationState ActionState { set; }
        void Terminate();
    }
}
