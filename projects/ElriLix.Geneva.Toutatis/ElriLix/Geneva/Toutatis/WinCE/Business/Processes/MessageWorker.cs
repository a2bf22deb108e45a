using System.Threading;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class MessageWorker : ActionWorker<string>, IMessageWorker
    {
        private readonly IStirrer _stirrer;
        public MessageWorker(ActionMethod method, RunContext context, IStirrer stirrer) : base(method, context)
        {
            _stirrer = stirrer;
            StirrerSpeed = Method.StirrerSpeed;
        }

        internal override OperationEnd DoOperation()
        {
            var messageSent = false;
            Logger.Log(LoggerSeverity.Trace, "Do operation work...", "RUN");

            //Done here otherwise speed is adjusted but no request view change
            // as when update (title update) is done
            _stirrer.StartStirring(StirrerSpeed);

            var end = OperationEnd.StillRunning;
            do // loop inside the function until end of operation
            {
                // inform the UI about the "title" of the method only once.
                if (messageSent == false && UpdateNotifier != null)
                {
                    UpdateNotifier(Method.Message);

                    messageSent = true;
                }

                Thread.Sleep(300);

                // listener: is the analysis stopped by USER or SERIAL command ?
                if (SkipAsked)
                {
                    end = OperationEnd.Success;
                }
                else if (StopAsked)
                {
                    // Stop stirring
                    end = OperationEnd.StopAskedByUser;
                    _stirrer.StopStirring();
                }
            } while (end == OperationEnd.StillRunning);

            return end;
        }

        public int AdjustStirrerSpeed(int variation)
        {
            StirrerSpeed = _stirrer.AdjustStirrerSpeed(variation);
            return StirrerSpeed;
        }

        public int StirrerSpeed { get; private set; }

        internal override AnalysisState State
        {
            get { return AnalysisState.Message; }
        }

        private MessageMethod Method
        {
            get { return ActionMethod as MessageMethod; }
        }
    }
}
