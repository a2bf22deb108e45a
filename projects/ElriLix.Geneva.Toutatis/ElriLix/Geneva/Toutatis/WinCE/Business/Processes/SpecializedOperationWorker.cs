/*
 * Hooks that set up a measuring probe before an operation and restore it afterward. The base
 * Initialize and Terminate do nothing, so the null and pH variants leave the probe as it is. The
 * conductivity variant sets temperature compensation from its parameters and resets it on
 * Terminate. The PtPt variant sets a working mode and an imposed current or voltage, then returns
 * to no imposed signal on Terminate. The two flags must be set before Initialize, because they
 * choose which parameter values are applied.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal abstract class SpecializedOperationWorker
    {
        /// <summary>
        /// The setters are public and the getters protected, so callers assign the flags and only
        /// subclasses read them.
        /// </summary>
        public bool IsTitrationMethod { protected get; set; }
        public bool IsTitrantCalibration { protected get; set; }

        public virtual void Initialize(ISmartProbe measureProvider)
        {}

        public virtual void Terminate(ISmartProbe measureProvider)
        {}
    }

    internal class NullSpecializedOperationWorker : SpecializedOperationWorker
    {}

    internal class pHSpecializedOperationWorker : SpecializedOperationWorker
    {}

    internal class ConductivitySpecializedOperationWorker : SpecializedOperationWorker
    {
        private readonly ConductivityMeasurementParameters _measurementParameters;

        public ConductivitySpecializedOperationWorker(ConductivityMeasurementParameters measurementParameters)
        {
            _measurementParameters = measurementParameters;
        }

        public override void Initialize(ISmartProbe measureProvider)
        {
            // The reference temperature is wrapped as Celsius; the type and coefficient are passed
            // through unchanged.
            measureProvider.SetConductivityTemperatureCompensation( _measurementParameters.TemperatureCompensationType, 
                                                                    _measurementParameters.CoefficientForLinearTemperatureCompensation,
                                                                    new Celsius(_measurementParameters.ReferenceTemperatureForLinearTemperatureCompensation));
        }


        public override void Terminate(ISmartProbe measureProvider)
        {
            measureProvider.ResetTemperatureCompensation();
        }
    }

    internal class PtPtSpecializedOperationWorker : SpecializedOperationWorker
    {
        private readonly PtPtMeasurementParameters _measurementParameters;

        /// <summary>
        /// Static, so the alternation state is shared by every PtPt worker and lasts across
        /// operations. Its starting value of false makes the first titration use the negative
        /// voltage.
        /// </summary>
        private static bool _voltageNegativeSense;
        /// <summary>
        /// Holds the last signed switch voltage. It stays 0 until a titration call sets it.
        /// </summary>
        private static int _imposedSwitchVoltage;

        public PtPtSpecializedOperationWorker(PtPtMeasurementParameters measurementParameters)
        {
            _measurementParameters = measurementParameters;
        }

        public override void Initialize(ISmartProbe measureProvider)
        {
            PtPtWorkingMode workingMode = _measurementParameters.WorkingMode;

            measureProvider.SetPtPtWorkingMode(workingMode);

            // Set only in the imposed-current modes, so high sample rate is never enabled for
            // voltage modes.
            bool uperLimitProtection = false;

            switch (workingMode)
            {
                case PtPtWorkingMode.ContinuousImposedCurrent:
                case PtPtWorkingMode.AlternatingImposedCurrent:

                    // Calibration of the titrant uses the calibration current, and all other runs
                    // use the normal one.
                    int imposedCurrentValue = IsTitrantCalibration ? _measurementParameters.ImposedCurrentValueCalibration : _measurementParameters.ImposedCurrentValue;

                    measureProvider.SetPtPtImposedCurrentValue(imposedCurrentValue);
                    uperLimitProtection = true;

                    break;
                case PtPtWorkingMode.ContinuousImposedVoltage:
                case PtPtWorkingMode.AlternatingImposedVoltage:
                    
                    int imposedVoltageValue = IsTitrantCalibration ? _measurementParameters.ImposedVoltageValueCalibration : _measurementParameters.ImposedVoltageValue;
                    
                    measureProvider.SetPtPtImposedVoltageValue(imposedVoltageValue);
                    break;

                case PtPtWorkingMode.ContinuousSwitchImposedVoltage:
                    // Each titration Initialize flips the sign. With a voltage of 100, successive
                    // calls impose -100, 100, -100, and so on.
                    if (IsTitrationMethod)
                    {
                        if (_voltageNegativeSense)
                        {
                            _imposedSwitchVoltage = IsTitrantCalibration ? _measurementParameters.ImposedVoltageValueCalibration : _measurementParameters.ImposedVoltageValue;
                            _voltageNegativeSense = false;
                        }
                        else
                        {
                            _imposedSwitchVoltage = IsTitrantCalibration ? -_measurementParameters.ImposedVoltageValueCalibration : -_measurementParameters.ImposedVoltageValue;
                            _voltageNegativeSense = true;
                        }
                    }
                    // Outside titration the last stored signed value is reused. If it is still 0,
                    // or the stored value was 0, the plain ImposedVoltageValue is used instead.
                    measureProvider.SetPtPtImposedVoltageValue(_imposedSwitchVoltage == 0 ? _measurementParameters.ImposedVoltageValue : _imposedSwitchVoltage);
                    break;
            }

            // Working modes with no case here, such as NoImposedSignal, only get the mode set.
            if (uperLimitProtection && _measurementParameters.HighSampleRate)
            {
                measureProvider.SetPtPtHighSampleRateMode();
            }
        }

        public override void Terminate(ISmartProbe measureProvider)
        {
            // Leaves no imposed signal, whatever mode Initialize chose.
            measureProvider.SetPtPtWorkingMode(PtPtWorkingMode.NoImposedSignal);
        }
    }
}
