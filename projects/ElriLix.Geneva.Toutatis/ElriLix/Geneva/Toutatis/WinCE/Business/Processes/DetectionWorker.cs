using System.Collections.Generic;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Class responsible for equivalence points detection.
    /// </summary>
    internal abstract class DetectionWorker
    {
        /// <summary>
        /// The Equivalence points collection used as working buffer.
        /// </summary>
        protected readonly List<EquivalencePoint> WorkingEQPCollection;

        /// <summary>
        /// The Equivalence points collection found in the titration.
        /// </summary>
        internal readonly IList<EquivalencePoint> FoundEQPCollection;

        /// <summary>
        /// If this variable is true,the DetectEQP(...) call could be skipped.
        /// </summary>
        public bool CanSkip;

        /// <summary>
        /// Initializes a new instance of the <see cref="DetectionWorker" /> class.
        /// </summary>
        /// <param name="detectionParameters">The detection parameters.</param>
        /// <param name="titrationDebugger">The titration debugger.</param>
        protected DetectionWorker(
            DetectionParameters detectionParameters,
            TitrationDebugger titrationDebugger)
        {
            DetectionParameters = detectionParameters;
            WorkingEQPCollection = new List<EquivalencePoint>();
            FoundEQPCollection = new List<EquivalencePoint>();
            TitrationDebugger = titrationDebugger;
        }

        /// <summary>
        /// Detects equivalence points.
        /// </summary>
        /// <param name="titrationCurve">The titration curve.</param>
        /// <param name="derivativeCurve">The first derivative curve.</param>
        /// <param name="titrationData">The titration data.</param>
        internal abstract void DetectEQP(
            TitrationCurve titrationCurve, FirstDerivativeCurve derivativeCurve, TitrationData titrationData);

        /// <summary>
        /// Gets detection parameters.
        /// </summary>
        /// <value>Detection parameters.</value>
        protected DetectionParameters DetectionParameters { get; private set; }

        /// <summary>
        /// Gets titration debugger.
        /// </summary>
        /// <value>Titration debugger.</value>
        protected TitrationDebugger TitrationDebugger { get; private set; }
    }
}
