/*
 * Runs a timed leveling action. It starts the method's pump and polls every 100 ms until the
 * deadline, a skip request or a stop request. It then stops the pump and returns how the run
 * ended. Remaining time is sent through UpdateNotifier only when it has moved by at least half a
 * second since the last report.
 */
using System;
using System.Threading;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class LevelingWorker : ActionWorker<TimeSpan>, ILevelingWorker
    {
        private readonly DateTime _finalTime;
        private readonly IPumpsContainer _pumps;

        /// <summary>
        /// Method is ActionMethod cast with as, so any other method type yields null and is
        /// rejected here.
        /// </summary>
        internal LevelingWorker(ActionMethod method, RunContext context, IPumpsContainer pumps) : base(method, context)
        {
            if (Method == null)
            {
                throw new ArgumentException("Method type is not Leveling as expected", "method");
            }

            // The deadline is fixed at construction, so any time before DoOperation runs counts
            // against the leveling time.
            _finalTime = DateTime.Now.AddSeconds(Method.Time.ToSeconds());
            _pumps = pumps;
        }

        internal override AnalysisState State
        {
            get { return AnalysisState.Leveling; }
        }

        internal override OperationEnd DoOperation()
        {
            Logger.Log(LoggerSeverity.Information, "Do operation work...", "RUN");

            _pumps.StartPump(Method.PumpId);

            OperationEnd operationEnd = OperationEnd.StillRunning;
            // Starting at zero makes the first report fire at once for any run with half a second
            // or more left.
            TimeSpan notifiedTimeSpan = new TimeSpan(0);

            do
            {
                DateTime now = DateTime.Now;
                TimeSpan remainingTime = _finalTime - now;

                // Example: last reported 29.9 s, now 29.5 s, a difference of 0.4, so nothing is
                // sent; at 29.4 s the difference is 0.5 and the value is sent.
                if (UpdateNotifier != null && Math.Abs(remainingTime.TotalSeconds - notifiedTimeSpan.TotalSeconds) >= 0.5)
                {
                    UpdateNotifier(remainingTime);
                    notifiedTimeSpan = remainingTime;
                }
                Thread.Sleep(100);

                // Skip wins over stop, and both win over the deadline. The deadline is tested
                // against the time read before the 100 ms sleep.
                if (SkipAsked)
                {
                    operationEnd = OperationEnd.SkippedByUser;
                }
                else if (StopAsked)
                {
                    operationEnd = OperationEnd.StopAskedByUser;
                }
                else if (_finalTime <= now)
                {
                    operationEnd = OperationEnd.Success;
                }

            } while (operationEnd == OperationEnd.StillRunning);

            // Reached on each of the three loop exits, so the pump is stopped whether the run
            // ended by success, skip or stop.
            _pumps.StopPump(Method.PumpId);

            return operationEnd;
        }

        public string PumpName
        {
            get { return Method.PumpId.GetDescription(); }
        }

        private LevelingMethod Method
        {
            get { return ActionMethod as LevelingMethod; }
        }
    }
}
