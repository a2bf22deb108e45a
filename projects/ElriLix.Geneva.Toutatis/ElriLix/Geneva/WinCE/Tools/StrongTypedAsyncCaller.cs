using System;
using System.Threading;

namespace ElriLix.Geneva.WinCE.Tools
{
    /// <summary>
    /// Strong typed wrapper to execute a method asynchronous.
    /// </summary>
    public static class StrongTypedAsyncCaller
    {
        /// <summary>
        /// Performs the actual call.
        /// </summary>
        /// <param name="function">The method to call.</param>
        public static void AsyncCall(this System.Action function)
        {
            ThreadPool.QueueUserWorkItem(RunAction, new ActionJob(function));
        }

        /// <summary>
        /// Performs the actual call.
        /// </summary>
        /// <typeparam name="TArg">The 1st method argument type.</typeparam>
        /// <param name="a">The a.</param>
        public static void AsyncCall<TArg>(this Action<TArg> function, TArg a)
        {
            ThreadPool.QueueUserWorkItem(RunAction, new ActionJob<TArg>(function, a));
            
        }

        /// <summary>
        /// Performs the actual call.
        /// </summary>
        /// <param name="a">The 1st method argument.</param>
        /// <param name="b">The 2nd method argument.</param>
        /// <typeparam name="TArg1">The 1st method argument type.</typeparam>
        /// <typeparam name="TArg2">The 2nd method argument type.</typeparam>
        public static void AsyncCall<TArg1, TArg2>(this Action<TArg1, TArg2> function, TArg1 a, TArg2 b)
        {
            ThreadPool.QueueUserWorkItem(RunAction, new ActionJob<TArg1, TArg2>(function, a, b));
        }

        /// <summary>
        /// Performs the actual call.
        /// </summary>
        /// <param name="a">The 1st method argument.</param>
        /// <param name="b">The 2nd method argument.</param>
        /// <param name="c">The 3rd method argument.</param>
        /// <typeparam name="TArg1">The 1st method argument type.</typeparam>
        /// <typeparam name="TArg2">The 2nd method argument type.</typeparam>
        /// <typeparam name="TArg3">The 3rd method argument type.</typeparam>
        public static void AsyncCall<TArg1, TArg2, TArg3>(this Action<TArg1, TArg2, TArg3> function, TArg1 a, TArg2 b, TArg3 c)
        {
            ThreadPool.QueueUserWorkItem(RunAction, new ActionJob<TArg1, TArg2, TArg3>(function, a, b, c));
        }

        /// <summary>
        /// Performs the actual call.
        /// </summary>
        /// <param name="a">The 1st method argument.</param>
        /// <param name="b">The 2nd method argument.</param>
        /// <param name="c">The 3rd method argument.</param>
        /// <param name="d">The 4th method argument.</param>
        /// <typeparam name="TArg1">The 1st method argument type.</typeparam>
        /// <typeparam name="TArg2">The 2nd method argument type.</typeparam>
        /// <typeparam name="TArg3">The 3rd method argument type.</typeparam>
        /// <typeparam name="TArg4">The 4th method argument type.</typeparam>
        public static void AsyncCall<TArg1, TArg2, TArg3, TArg4>(this Action<TArg1, TArg2, TArg3, TArg4> function, TArg1 a, TArg2 b, TArg3 c, TArg4 d)
        {
            ThreadPool.QueueUserWorkItem(RunAction, new ActionJob<TArg1, TArg2, TArg3, TArg4>(function, a, b, c, d));
        }

        private static void RunAction(object state)
        {
            ActionJob job = state as ActionJob;

            if (job == null)
                return;

            job.Execute();
        }

        private class ActionJob
        {
            public Delegate Function{ get; protected set;}

            public ActionJob(Action action)
            {
                Function = action;
            }

            public virtual void Execute()
            {
                (Function as Action)();
            }

        }

        private class ActionJob<TArg>: ActionJob
        {
            public TArg Arg1 { get; set; }

            public ActionJob(Action<TArg> action, TArg arg )
                : base(null)
            {
                Arg1 = arg;
                Function = action;
            }

            public override void Execute()
            {
                (Function as Action<TArg>)(Arg1);
            }
        }

        private class ActionJob<TArg1, TArg2>: ActionJob<TArg1>
        {
            public TArg2 Arg2 { get; set; }

            public ActionJob(Action<TArg1, TArg2> action, TArg1 arg1, TArg2 arg2)
                : base(null, arg1)
            {
                Arg2 = arg2;
                Function = action;
            }

            public override void Execute()
            {
                (Function as Action<TArg1, TArg2>)(Arg1, Arg2);
            }
        }

        private class ActionJob<TArg1, TArg2, TArg3>: ActionJob<TArg1, TArg2>
        {
            public TArg3 Arg3 { get; set; }

            public ActionJob(Action<TArg1, TArg2, TArg3> action, TArg1 arg1, TArg2 arg2, TArg3 arg3)
                : base(null, arg1, arg2)
            {
                Function = action;
                Arg3 = arg3;
            }

            public override void Execute()
            {
                (Function as Action<TArg1, TArg2, TArg3>)(Arg1, Arg2, Arg3);
            }
        }

        private class ActionJob<TArg1, TArg2, TArg3, TArg4> : ActionJob<TArg1, TArg2, TArg3>
        {
            public TArg4 Arg4 { get; set; }

            public ActionJob(Action<TArg1, TArg2, TArg3, TArg4> action, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4)
                : base(null, arg1, arg2, arg3)
            {
                Function = action;
                Arg4 = arg4;
            }


            public override void Execute()
            {
                (Function as Action<TArg1, TArg2, TArg3, TArg4>)(Arg1, Arg2, Arg3, Arg4);
            }
        }
    }
}
