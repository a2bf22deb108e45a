using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.Printer;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public class ToutatisInstrument : Instrument
    {

        #region Constructor

        /// <summary>
        /// Simple constructor that initializes the object with the given parameters.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="modelParameters">The model parameters.</param>
        /// <param name="player">The player.</param>
        /// <param name="burette">The burette.</param>
        /// <param name="stirrer">The stirrer.</param>
        /// <param name="pumps">The pumps.</param>
        /// <param name="brightness">The brightness</param>
        /// <param name="resultsSavingFullIndicator"></param>
        public ToutatisInstrument(ILogger logger, IModelParameters modelParameters, ISoundsPlayer player, IBurette burette, IStirrer stirrer, IPumpsContainer pumps, IBrightness brightness, IResultsSavingFullIndicator resultsSavingFullIndicator, string softwareVersion, ToutatisPrinter printer, IExternalCommunicationManager communicationManager, IRawDataFile rawData)
            : base(logger, player, burette, stirrer, pumps,brightness, softwareVersion, rawData)
        {
            Printer = printer;
            ResultsSavingFullIndicator = resultsSavingFullIndicator;
            CommunicationManager = communicationManager;
            ModelParameters = modelParameters;
            CurrentProcess = ToutatisProcess.None;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check if burette module type and method unit are compatible.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <returns>
        /// true if compatible; otherwise, false.
        /// </returns>
        public bool SyringesMatchesApplicationExpectation(ToutatisApplication application)
        {
            // Volume Calibration don't need titrants
            if (ModelParameters.NumberOfSyringes == 0 || application.Titrants.Count == 0)
                return true;

            bool bFound = false;
            foreach (var value in ModelParameters.SyringesParameters)
            {
                bFound |= application.SyringeName.Contains(value.Name);
            }
            return bFound;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Results Saving Full Indicator.
        /// </summary>
        /// <value>
        /// The Results Saving Full Indicator.
        /// </value>
        public IResultsSavingFullIndicator ResultsSavingFullIndicator { get; private set; }

        /// <summary>
        /// Gets the printer.
        /// </summary>
        /// <value>
        /// The printer.
        /// </value>
        public ToutatisPrinter Printer { get; private set; }

        /// <summary>
        /// Gets the communication manager.
        /// </summary>
        /// <value>
        /// The communication manager.
        /// </value>
        public IExternalCommunicationManager CommunicationManager { get; private set; }

        /// <summary>
        /// Gets the model parameters.
        /// </summary>
        /// <value>
        /// The model parameters.
        /// </value>
        public IModelParameters ModelParameters { get; private set; }

        public ToutatisProcess CurrentProcess { get; set; }

        #endregion
    }
}
