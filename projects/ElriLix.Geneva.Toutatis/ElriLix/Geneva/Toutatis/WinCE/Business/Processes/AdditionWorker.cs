using System;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Class responsible for the control of addition.
    /// </summary>
    internal abstract class AdditionWorker
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdditionWorker" /> class.
        /// </summary>
        /// <param name="measurementType">Type of the measurement.</param>
        /// <param name="additionParameters">The addition parameters.</param>
        /// <param name="titrationData">The titration data.</param>
        /// <param name="syringe">The syringe.</param>
        /// <param name="titrationDebugger">The titration debugger.</param>
        protected AdditionWorker(
            TitrationMeasurementType measurementType,
            AdditionParameters additionParameters,
            TitrationData titrationData,
            TitrationSyringe syringe,
            TitrationDebugger titrationDebugger)
        {
            AdditionParameters = additionParameters;
            MeasurementType = measurementType;
            Syringe = syringe;
            TitrationDebugger = titrationDebugger;

            // Set parameters to the TitrationData
            titrationData.Predose = additionParameters.Predose;
            titrationData.StopAfterLastEQP = additionParameters.StopMode.StopAfterLastEQP;
            titrationData.Direction = additionParameters.TitrationDirection;
            titrationData.OrdinateScale = new Range
                {
                    Minimum = additionParameters.OrdinateScale.Minimum,
                    Maximum = additionParameters.OrdinateScale.Maximum
                };
        }

        /// <summary>
        /// Regulates the flow of a titrant quantity using time and volume parameters predefined.
        /// </summary>
        /// <param name="measure">The measurement result.</param>
        /// <param name="titrationData">The titration data.</param>
        /// <param name="logger">The logger.</param>
        internal abstract void Regulate(MeasurementSet measure, TitrationData titrationData, ILogger logger);

        /// <summary>
        /// Gets the volume for Time at end of drop.
        /// </summary>
        /// <param name="M0">The previous measure.</param>
        /// <param name="M1">The current measure.</param>
        /// <param name="maximumVolume">The maximum volume.</param>
        /// <returns>The volume at the probe time.</returns>
        /// <remarks>
        /// This function did not depend on measurement type (pH, ORP).
        /// </remarks>
        protected static double GetVolumeAtProbeTime(RawMeasure M0, RawMeasure M1, double maximumVolume)
        {
            // weighted average of Vt around Et
            // dV = ((V0-V1)/(Vt0-Vt1)) * (Vt1-Et)
            // Vt : time target
            // Et : time reading 

            if ((M1.Vt - M0.Vt).Equals(0))
            {
                return M1.V;
            }

            double dV = (M1.V - M0.V) * (M1.Vt - M1.Et);
            double dVt = M1.Vt - M0.Vt;
            double delta = dV / dVt;
            double vtc = M1.V - delta;

            return vtc > maximumVolume ? maximumVolume : vtc;
        }

        /// <summary>
        /// Gets addition parameters.
        /// </summary>
        /// <value>Addition parameters.</value>
        protected AdditionParameters AdditionParameters { get; private set; }

        /// <summary>
        /// Gets titration syringe.
        /// </summary>
        /// <value>Titration syringe.</value>
        protected TitrationSyringe Syringe { get; private set; }

        /// <summary>
        /// Gets type of measurement.
        /// </summary>
        /// <value>Measurement type.</value>
        protected TitrationMeasurementType MeasurementType { get; private set; }

        /// <summary>
        /// Gets titration debugger.
        /// </summary>
        /// <value>Titration debugger.</value>
        protected TitrationDebugger TitrationDebugger { get; private set; }
    }
}
