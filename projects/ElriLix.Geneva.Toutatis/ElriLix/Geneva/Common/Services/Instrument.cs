using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;
using System.Collections.Generic;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Contains all the instrument's services.
    /// </summary>
    public abstract class Instrument
    {
        /// <summary>
        /// Closes the application action.
        /// </summary>
        /// <param name="deepClose">if set to <c>true</c> [deep close].</param>
        public void CloseApplicationAction(bool deepClose)
        {
            if (ApplicationClosing != null)
            {
                ApplicationClosing(this, EventArgs.Empty);
            }

            if (deepClose)
            {
                Stirrer.StopStirring();
                PumpsContainer.StopAllPumps();
            }
        }

        #region Public properties

        /// <summary>
        /// Gets the comports used.
        /// </summary>
        /// <value>The comports used.</value>
        public IList<ComPort> ComPorts { get; private set; }

        /// <summary>
        /// Occurs when application is closing.
        /// </summary>
        public event EventHandler<EventArgs> ApplicationClosing;


        /// <summary>
        /// Gets the number of hibernate messages.
        /// </summary>
        /// <value>The number of hibernate messages.</value>
        public int NbHibernateMessage
        { 
            get { return PerformanceSupervisor.NbHibernateMsg; } 
        }

        /// <summary>
        /// Gets the software version.
        /// </summary>
        /// <value>The software version.</value>
        public string SoftwareVersion { get; private set; }

        /// <summary>
        /// Gets the event log.
        /// </summary>
        public ILogger Logger { get; private set; }

        /// <summary>
        /// Gets the sounds player.
        /// </summary>
        public ISoundsPlayer Player { get; private set; }

        /// <summary>
        /// Gets the burette service.
        /// </summary>
        public IBurette Burette { get; private set; }

        /// <summary>
        /// Gets the pumps container.
        /// </summary>
        public IPumpsContainer PumpsContainer { get; private set; }

        /// <summary>
        /// Gets the stirrer service.
        /// </summary>
        public IStirrer Stirrer { get; private set; }

        /// <summary>
        /// Gets or sets the intellical state.
        /// </summary>
        public IntellicalState Probe1 { get; set; }

        /// <summary>
        /// Gets or sets the intellical state.
        /// </summary>
        public IntellicalState Probe2 { get; set; }

        /// <summary>
        /// Gets the brightness.
        /// </summary>
        public IBrightness Brightness { get; private set; }

        /// <summary>
        /// Gets the RawData File Writer
        /// </summary>
        public IRawDataFile RawDataFile { get; private set; }

        /// <summary>
        /// Lock member use for storelabel and resultsdisplayed
        /// </summary>
        public bool IsLocked { get; set; }

        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="Instrument"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="player">The player.</param>
        /// <param name="burette">The burette.</param>
        /// <param name="stirrer">The stirrer.</param>
        /// <param name="pumpContainer">The pump container.</param>
        /// <param name="brightness">The brightness.</param>
        /// <param name="softwareVersion">The software version.</param>
        /// <param name="rawDataFile">The raw data file.</param>
        protected Instrument(ILogger logger,
                           ISoundsPlayer player,
                           IBurette burette,
                           IStirrer stirrer,
                           IPumpsContainer pumpContainer,
                           IBrightness brightness,
                           string softwareVersion,
                           IRawDataFile rawDataFile)
        {
            //Instantiate everything with default values.

            Logger = logger;
            Player = player;
            Burette = burette;
            PumpsContainer = pumpContainer;
            Stirrer = stirrer;
            SoftwareVersion = softwareVersion;
            Brightness = brightness;
            Probe1 = IntellicalState.NoConnection;
            Probe2 = IntellicalState.NoConnection;

            ComPorts = new List<ComPort>();
            RawDataFile = rawDataFile;
            IsLocked = false;
        }
        #endregion Construction
    }
}
