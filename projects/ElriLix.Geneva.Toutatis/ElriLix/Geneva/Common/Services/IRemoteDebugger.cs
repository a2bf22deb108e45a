using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Allows Labview local or remote connection to computer over Ethernet (or over any other communication port).
    /// Here we consider the remote side being the computer, and the local the instrument.
    /// Hence there are two writers specializing their local logging.
    /// </summary>
    public interface IRemoteDebugger
    {
        /// <summary>
        /// Gets the writer.
        /// </summary>
        IRemoteDebuggerWriter Writer { get; }
       
        /// <summary>
        /// Opens this instance.
        /// </summary>
        void Open();

        /// <summary>
        /// Closes this instance.
        /// </summary>
        void Close();
        
        /// <summary>
        /// Initializes the specified number of graphs.
        /// This service should be called only once at application start up.
        /// </summary>
        /// <param name="numberOfGraphs">The number of graphs.</param>
        void Initialize(int numberOfGraphs);

        /// <summary>
        /// Initializes the value graph
        /// </summary>
        int InitializeValueGraph(ParameterId electrodeType);

        /// <summary>
        /// Sends the specified value.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <param name="value">The value.</param>
        /// <param name="auxiliaryValue">The auxiliary value.</param>
        void SendValue(double time, double value, double auxiliaryValue);

        void SendValue(int graphNumber, double time, double value, double auxiliaryValue);

        /// <summary>
        /// Terminate. The last function call
        /// </summary>
        void Terminate();
    }
}
