using System.Collections.Generic;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public class ElectrodeCalibrationData
    {
        #region Constructors

        public ElectrodeCalibrationData()
        {
            NumberOfCalibrationSolutionsRecognized = 0;
            CurrentCalibrationSolution = new CalibrationSolutionData();
            CalibrationResult = null;
            CalibrationSolutionSetName = string.Empty;
            IsMaxCalibrationSolutionsReached = false;
        }

        #endregion

        #region Properties

        public IEnumerable<ToutatisApplication> UsableApplications { get; internal set; }

        public ToutatisApplication UserSelectedApplication { get; set; }

        public int NumberOfCalibrationSolutionsRecognized { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the user reach the maximum number of solution
        /// </summary>
        public bool IsMaxCalibrationSolutionsReached { get; internal set; }

        public CalibrationSolutionData CurrentCalibrationSolution { get; private set; }
        
        private IEnumerable<string> _calibrationSolutionsNames;
        public ElectrodeCalibrationResult<SpecificElectrodeCalibrationResult> CalibrationResult { get; internal set; }

        /// <summary>
        /// Gets a list with all Calibration Solutions names recognized by the instrument
        /// </summary>
        public IEnumerable<string> CalibrationSolutionsNames
        {
            get
            {
                if (_calibrationSolutionsNames != null)
                {
                    foreach (var name in _calibrationSolutionsNames)
                    {
                        yield return name;
                    }
                }
            }
            internal set { _calibrationSolutionsNames = value; }
        }

        /// <summary>
        /// Returns the first calibration solution name recognized
        /// This property references the family name of the instrument  (for example Pure Water)
        /// </summary>  
        public string CalibrationSolutionSetName { get; internal set; }

        public string CalibrationSolutionName { get; internal set; }

        /// <summary>
        /// Gets the description of all finalized electrode calibrations.
        /// The dictionnary key will be the time and the dictionnary value will be the value
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ElectrodeCalibrationDescription { get; internal set; }

        #endregion

        #region AttributesToClean
        internal void Clean()
        {
            
        }
        #endregion

        #region Labels

        public List<string> StartAdvices { get; internal set; }

        public string BuffersType { get; internal set; }

        public string BufferOrStandard { get; internal set; }

        public string BufferOrStandardInProgress { get; set; }

        public string BufferOrStandardStable { get; set; }

        public string BufferOrStandardUnstable { get; set; }

        public string BufferOrStandardNotRecognized { get; set; }

        public string BufferOrStandardText { get; set; }

        public string RecognizedBuffersOrStandards { get; set; }

        public string BufferTypeOrStandardTypeHeader { get; set; }

        public string BufferValueOrStandardValueHeader { get; set; }

        public string ContinueWithNextBufferOrStandard { get; set; }

        public int StirrerSpeed { get; set; }

        #endregion
    }
}
