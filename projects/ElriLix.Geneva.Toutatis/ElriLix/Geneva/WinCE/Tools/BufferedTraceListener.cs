namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;

    /// <summary>
    /// A thread safe output (logger) listener that buffer the output logs to avoid to much I/O during logging.
    /// </summary>
    public class BufferedTraceListener : TraceListener
    {
        #region Constants

        private readonly int _threshold;

        #endregion Constants

        #region Attributes

        /// <summary>
        /// Used to store logs between two background write tasks.
        /// </summary>
        private readonly ThreadSafeQueue<string> _queue;

        /// <summary>
        /// The writer associated to this listener.
        /// It could be a a Trace.Listeners.Add(FileLogTraceListener),
        /// or a MultiLines listener
        /// </summary>
        private readonly ILinesWriter _writer;

        /// <summary> 
        /// Gets the delay in milliseconds between two background thread write tasks.
        /// </summary>
        /// <value> The background sleep duration. </value>
        public int BackgroundDelay { get; private set; }

        /// <summary>
        /// Beacause of the Trace interface, Write is called always before WriteLine,
        /// so keeps in memory the message, combine it with the next one before writing it.
        /// </summary>
        private string _messageNoLine = string.Empty;
        private readonly object _lockMessageNoLine = new object();
        private readonly object _lockWriter = new object();
        #endregion Attributes

        /// <summary>
        /// Initializes a new instance of the <see cref="BufferedTraceListener"/> class.
        /// </summary>
        /// <param name="writer">Any TraceListener that need the logs in a buffered way.</param>
        /// <param name="threshold">The number of log lines required to start caching. See BackgroundDelay If needed.</param>
        /// <exception cref="System.ArgumentNullException">When writer is null.</exception>
        public BufferedTraceListener(ILinesWriter writer, int threshold)
        {
            if (writer == null)
                throw new ArgumentNullException("writer", "The multi lines writer is null");

            _writer = writer;

            if (threshold <= 0)
                throw new ArgumentException("The threshold is negative or null", "threshold");

            _threshold = threshold;

            // Create the queue.
            _queue = new ThreadSafeQueue<string>();

            // By default, the thread waits 2000ms (2s) before writing the cached lines
            // It could be change
            BackgroundDelay = 2000;

            // create the background thread
            var thread = new Thread(BackgroundWrite)
            {
                Name = "Buffered Trace Listener",
                Priority = ThreadPriority.Lowest,
                IsBackground = true
            };
            thread.Start();
        }

        /// <summary>
        /// Writes the specified message without any carriage return if the message is an entire line
        /// or concatenate if there is an incomplete message.
        /// </summary>
        /// <param name="message">The message.</param>
        public override void Write(string message)
        {
            lock (_lockMessageNoLine)
            {
                _messageNoLine += message;
            }
        }

        /// <summary>
        /// Writes the specified message with a carriage return.
        /// </summary>
        /// <param name="message">The message.</param>
        public override void WriteLine(string message)
        {
            lock (_lockMessageNoLine)
            {
                if (!string.IsNullOrEmpty(_messageNoLine))
                {
                    message = message.Insert(0, _messageNoLine);
                    _messageNoLine = string.Empty;
                }
            }            

            // Just in case, not to have an infinite memory queue
            if (_queue.Count > BackgroundDelay)
            {
                _queue.DequeueAll(); // Lost all message, the app is stucked because of memory leak
                _queue.Enqueue("!!! SOME MESSAGES ARE LOST !!!");

                if (Debugger.IsAttached)
                    Debugger.Break();
            }

            // Enqueue the message
            _queue.Enqueue(message);
        }

        /// <summary>
        /// Closes this <see cref="BufferedTraceListener"/> listener and 
        /// forces to write the cached lines.
        /// 
        /// This Close method is call by Debug.Listeners.Clear() member,
        /// so even if the thread is background, there won't be any log lost.
        /// </summary>
        public override void Close()
        {
            lock (_lockMessageNoLine)
            {
                if (!string.IsNullOrEmpty(_messageNoLine))
                {
                    _queue.Enqueue(_messageNoLine);
                    _messageNoLine = string.Empty;
                }
            }
            this.Write();
            base.Close();
        }

        /// <summary>
        /// Writes the cached lines in a background thread.
        /// Because the thread is a Background one, the Main thread may end before the end of this thread,
        /// So when the any call Debug.Listeners.Clear, it calls Close on all listeners.
        /// </summary>
        private void BackgroundWrite()
        {
            while (true)
            {
                Thread.Sleep(BackgroundDelay);

                if (_queue.Count >= _threshold)
                    this.Write();
            }
            // ReSharper disable once FunctionNeverReturns
        }

        private void Write()
        {
            var lines = _queue.DequeueAll();
            lock (_lockWriter)
            {
                try
                {
                    _writer.WriteLines(lines);
                }
// ReSharper disable once EmptyGeneralCatchClause
                catch (Exception)
                {
                    // nothing to do : the logger is meanless
                    // if an exception has been thrown
                }
            }
        }
    }
}
