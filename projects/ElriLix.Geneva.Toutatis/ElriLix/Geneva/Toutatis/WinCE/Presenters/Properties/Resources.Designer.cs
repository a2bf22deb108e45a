namespace ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class, for looking up the localized strings of the presenters.
    /// </summary>
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Looks up a localized string similar to AdjustDateTime.
        /// </summary>
        internal static string AdjustDateTime
        {
            get { return ResourceManager.GetString("AdjustDateTime", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to All.
        /// </summary>
        internal static string All
        {
            get { return ResourceManager.GetString("All", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to AllElements.
        /// </summary>
        internal static string AllElements
        {
            get { return ResourceManager.GetString("AllElements", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to AllPumps.
        /// </summary>
        internal static string AllPumps
        {
            get { return ResourceManager.GetString("AllPumps", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to AllSyringes.
        /// </summary>
        internal static string AllSyringes
        {
            get { return ResourceManager.GetString("AllSyringes", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to AnalysesBetweenService.
        /// </summary>
        internal static string AnalysesBetweenService
        {
            get { return ResourceManager.GetString("AnalysesBetweenService", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationAlreadyPresent.
        /// </summary>
        internal static string ApplicationAlreadyPresent
        {
            get { return ResourceManager.GetString("ApplicationAlreadyPresent", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationAnalysisInProgress.
        /// </summary>
        internal static string ApplicationAnalysisInProgress
        {
            get { return ResourceManager.GetString("ApplicationAnalysisInProgress", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationCorruptedErrorMessage.
        /// </summary>
        internal static string ApplicationCorruptedErrorMessage
        {
            get { return ResourceManager.GetString("ApplicationCorruptedErrorMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ActivateOnSampleAnalysis.
        /// </summary>
        internal static string ApplicationEdit_ActivateOnSampleAnalysis
        {
            get { return ResourceManager.GetString("ApplicationEdit_ActivateOnSampleAnalysis", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Addition.
        /// </summary>
        internal static string ApplicationEdit_Addition
        {
            get { return ResourceManager.GetString("ApplicationEdit_Addition", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AdditionDuration.
        /// </summary>
        internal static string ApplicationEdit_AdditionDuration
        {
            get { return ResourceManager.GetString("ApplicationEdit_AdditionDuration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AdditionDurationHelp.
        /// </summary>
        internal static string ApplicationEdit_AdditionDurationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_AdditionDurationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AdditionIncrementSize.
        /// </summary>
        internal static string ApplicationEdit_AdditionIncrementSize
        {
            get { return ResourceManager.GetString("ApplicationEdit_AdditionIncrementSize", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AdditionIncrementSizeHelp.
        /// </summary>
        internal static string ApplicationEdit_AdditionIncrementSizeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_AdditionIncrementSizeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AdditionMaximumIncrement.
        /// </summary>
        internal static string ApplicationEdit_AdditionMaximumIncrement
        {
            get { return ResourceManager.GetString("ApplicationEdit_AdditionMaximumIncrement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AdditionMaximumIncrementHelp.
        /// </summary>
        internal static string ApplicationEdit_AdditionMaximumIncrementHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_AdditionMaximumIncrementHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AdditionMinimumIncrement.
        /// </summary>
        internal static string ApplicationEdit_AdditionMinimumIncrement
        {
            get { return ResourceManager.GetString("ApplicationEdit_AdditionMinimumIncrement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AdditionMinimumIncrementHelp.
        /// </summary>
        internal static string ApplicationEdit_AdditionMinimumIncrementHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_AdditionMinimumIncrementHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AdvisableSyringe.
        /// </summary>
        internal static string ApplicationEdit_AdvisableSyringe
        {
            get { return ResourceManager.GetString("ApplicationEdit_AdvisableSyringe", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AmperoDetectionThreshold.
        /// </summary>
        internal static string ApplicationEdit_AmperoDetectionThreshold
        {
            get { return ResourceManager.GetString("ApplicationEdit_AmperoDetectionThreshold", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AmperoEqpMaxOrdinate.
        /// </summary>
        internal static string ApplicationEdit_AmperoEqpMaxOrdinate
        {
            get { return ResourceManager.GetString("ApplicationEdit_AmperoEqpMaxOrdinate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AmperoEqpMinMaxOrdinateHelp.
        /// </summary>
        internal static string ApplicationEdit_AmperoEqpMinMaxOrdinateHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_AmperoEqpMinMaxOrdinateHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AmperoEqpMinOrdinate.
        /// </summary>
        internal static string ApplicationEdit_AmperoEqpMinOrdinate
        {
            get { return ResourceManager.GetString("ApplicationEdit_AmperoEqpMinOrdinate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_AmperoLinearityThreshold.
        /// </summary>
        internal static string ApplicationEdit_AmperoLinearityThreshold
        {
            get { return ResourceManager.GetString("ApplicationEdit_AmperoLinearityThreshold", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ApplicationNameHelp.
        /// </summary>
        internal static string ApplicationEdit_ApplicationNameHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ApplicationNameHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ApplicationSection.
        /// </summary>
        internal static string ApplicationEdit_ApplicationSection
        {
            get { return ResourceManager.GetString("ApplicationEdit_ApplicationSection", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessConcResolutionHelp.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessConcResolutionHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessConcResolutionHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessEquivalents.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessEquivalents
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessEquivalents", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessEquivalentsHelp.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessEquivalentsHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessEquivalentsHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessTitrantConc.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessTitrantConc
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessTitrantConc", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessTitrantConcHelp.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessTitrantConcHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessTitrantConcHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessTitrantConcUnit.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessTitrantConcUnit
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessTitrantConcUnit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessTitrantConcUnitHelp.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessTitrantConcUnitHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessTitrantConcUnitHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessTitrantName.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessTitrantName
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessTitrantName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessTitrantNameHelp.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessTitrantNameHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessTitrantNameHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessTitrantTiter.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessTitrantTiter
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessTitrantTiter", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessTitrantTiterHelp.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessTitrantTiterHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessTitrantTiterHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessTitrantTiterResolution.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessTitrantTiterResolution
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessTitrantTiterResolution", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessTitrantTiterResolutionHelp.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessTitrantTiterResolutionHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessTitrantTiterResolutionHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessVol.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessVol
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessVol", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationExcessVolHelp.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationExcessVolHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationExcessVolHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationMode.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationMode
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationMode", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationModeHelp.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationModeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationModeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationSampleEquivalents.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationSampleEquivalents
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationSampleEquivalents", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationSampleEquivalentsHelp.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationSampleEquivalentsHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationSampleEquivalentsHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationTitrantEquivalents.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationTitrantEquivalents
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationTitrantEquivalents", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BackTitrationTitrantEquivalentsHelp.
        /// </summary>
        internal static string ApplicationEdit_BackTitrationTitrantEquivalentsHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_BackTitrationTitrantEquivalentsHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Blank.
        /// </summary>
        internal static string ApplicationEdit_Blank
        {
            get { return ResourceManager.GetString("ApplicationEdit_Blank", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BlankDescription.
        /// </summary>
        internal static string ApplicationEdit_BlankDescription
        {
            get { return ResourceManager.GetString("ApplicationEdit_BlankDescription", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BlankDescriptionHelp.
        /// </summary>
        internal static string ApplicationEdit_BlankDescriptionHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_BlankDescriptionHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BufferSet.
        /// </summary>
        internal static string ApplicationEdit_BufferSet
        {
            get { return ResourceManager.GetString("ApplicationEdit_BufferSet", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BufferSetHelp.
        /// </summary>
        internal static string ApplicationEdit_BufferSetHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_BufferSetHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_BufferSetHelpPart2.
        /// </summary>
        internal static string ApplicationEdit_BufferSetHelpPart2
        {
            get { return ResourceManager.GetString("ApplicationEdit_BufferSetHelpPart2", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CalVolume.
        /// </summary>
        internal static string ApplicationEdit_CalVolume
        {
            get { return ResourceManager.GetString("ApplicationEdit_CalVolume", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CalibrationFixedStandardType.
        /// </summary>
        internal static string ApplicationEdit_CalibrationFixedStandardType
        {
            get { return ResourceManager.GetString("ApplicationEdit_CalibrationFixedStandardType", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CalibrationFixedStandardTypeHelp.
        /// </summary>
        internal static string ApplicationEdit_CalibrationFixedStandardTypeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_CalibrationFixedStandardTypeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CalibrationMaxOffset.
        /// </summary>
        internal static string ApplicationEdit_CalibrationMaxOffset
        {
            get { return ResourceManager.GetString("ApplicationEdit_CalibrationMaxOffset", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CalibrationMaxSlope.
        /// </summary>
        internal static string ApplicationEdit_CalibrationMaxSlope
        {
            get { return ResourceManager.GetString("ApplicationEdit_CalibrationMaxSlope", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CalibrationMinMaxOffsetHelp.
        /// </summary>
        internal static string ApplicationEdit_CalibrationMinMaxOffsetHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_CalibrationMinMaxOffsetHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CalibrationMinMaxSlopeHelp.
        /// </summary>
        internal static string ApplicationEdit_CalibrationMinMaxSlopeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_CalibrationMinMaxSlopeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CalibrationMinOffset.
        /// </summary>
        internal static string ApplicationEdit_CalibrationMinOffset
        {
            get { return ResourceManager.GetString("ApplicationEdit_CalibrationMinOffset", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CalibrationMinSlope.
        /// </summary>
        internal static string ApplicationEdit_CalibrationMinSlope
        {
            get { return ResourceManager.GetString("ApplicationEdit_CalibrationMinSlope", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CalibrationReminder.
        /// </summary>
        internal static string ApplicationEdit_CalibrationReminder
        {
            get { return ResourceManager.GetString("ApplicationEdit_CalibrationReminder", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CalibrationReminderHelp.
        /// </summary>
        internal static string ApplicationEdit_CalibrationReminderHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_CalibrationReminderHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CalibrationType.
        /// </summary>
        internal static string ApplicationEdit_CalibrationType
        {
            get { return ResourceManager.GetString("ApplicationEdit_CalibrationType", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CalibrationTypeHelp.
        /// </summary>
        internal static string ApplicationEdit_CalibrationTypeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_CalibrationTypeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CellConstantMax.
        /// </summary>
        internal static string ApplicationEdit_CellConstantMax
        {
            get { return ResourceManager.GetString("ApplicationEdit_CellConstantMax", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CellConstantMin.
        /// </summary>
        internal static string ApplicationEdit_CellConstantMin
        {
            get { return ResourceManager.GetString("ApplicationEdit_CellConstantMin", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CellConstantMinMaxHelp.
        /// </summary>
        internal static string ApplicationEdit_CellConstantMinMaxHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_CellConstantMinMaxHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CurvatureFilter.
        /// </summary>
        internal static string ApplicationEdit_CurvatureFilter
        {
            get { return ResourceManager.GetString("ApplicationEdit_CurvatureFilter", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_CurveFilter.
        /// </summary>
        internal static string ApplicationEdit_CurveFilter
        {
            get { return ResourceManager.GetString("ApplicationEdit_CurveFilter", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Days.
        /// </summary>
        internal static string ApplicationEdit_Days
        {
            get { return ResourceManager.GetString("ApplicationEdit_Days", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_DelayBeforeTitration.
        /// </summary>
        internal static string ApplicationEdit_DelayBeforeTitration
        {
            get { return ResourceManager.GetString("ApplicationEdit_DelayBeforeTitration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_DelayBeforeTitrationHelp.
        /// </summary>
        internal static string ApplicationEdit_DelayBeforeTitrationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_DelayBeforeTitrationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_DerivativeFilter.
        /// </summary>
        internal static string ApplicationEdit_DerivativeFilter
        {
            get { return ResourceManager.GetString("ApplicationEdit_DerivativeFilter", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_DerivativeThreshold.
        /// </summary>
        internal static string ApplicationEdit_DerivativeThreshold
        {
            get { return ResourceManager.GetString("ApplicationEdit_DerivativeThreshold", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_DriftThreshold.
        /// </summary>
        internal static string ApplicationEdit_DriftThreshold
        {
            get { return ResourceManager.GetString("ApplicationEdit_DriftThreshold", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_DriftThresholdHelp.
        /// </summary>
        internal static string ApplicationEdit_DriftThresholdHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_DriftThresholdHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Duration.
        /// </summary>
        internal static string ApplicationEdit_Duration
        {
            get { return ResourceManager.GetString("ApplicationEdit_Duration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_DurationHelp.
        /// </summary>
        internal static string ApplicationEdit_DurationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_DurationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_DurationStirringHelp.
        /// </summary>
        internal static string ApplicationEdit_DurationStirringHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_DurationStirringHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_EQP {0}.
        /// </summary>
        internal static string ApplicationEdit_EQP
        {
            get { return ResourceManager.GetString("ApplicationEdit_EQP", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ElectrodeSection.
        /// </summary>
        internal static string ApplicationEdit_ElectrodeSection
        {
            get { return ResourceManager.GetString("ApplicationEdit_ElectrodeSection", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_EndPoint.
        /// </summary>
        internal static string ApplicationEdit_EndPoint
        {
            get { return ResourceManager.GetString("ApplicationEdit_EndPoint", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_EndPointHelp.
        /// </summary>
        internal static string ApplicationEdit_EndPointHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_EndPointHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_EpOrdinate.
        /// </summary>
        internal static string ApplicationEdit_EpOrdinate
        {
            get { return ResourceManager.GetString("ApplicationEdit_EpOrdinate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_EpOrdinateHelp.
        /// </summary>
        internal static string ApplicationEdit_EpOrdinateHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_EpOrdinateHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Equation {0}.
        /// </summary>
        internal static string ApplicationEdit_Equation
        {
            get { return ResourceManager.GetString("ApplicationEdit_Equation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_EquationFactor {0}.
        /// </summary>
        internal static string ApplicationEdit_EquationFactor
        {
            get { return ResourceManager.GetString("ApplicationEdit_EquationFactor", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_EquationFactorHelp.
        /// </summary>
        internal static string ApplicationEdit_EquationFactorHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_EquationFactorHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_EquationHelp.
        /// </summary>
        internal static string ApplicationEdit_EquationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_EquationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_EquationNameHelp.
        /// </summary>
        internal static string ApplicationEdit_EquationNameHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_EquationNameHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_EquationResultUnitHelp.
        /// </summary>
        internal static string ApplicationEdit_EquationResultUnitHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_EquationResultUnitHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ExcessAdditionDoneHelp.
        /// </summary>
        internal static string ApplicationEdit_ExcessAdditionDoneHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ExcessAdditionDoneHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ExpertModeWarningMessage.
        /// </summary>
        internal static string ApplicationEdit_ExpertModeWarningMessage
        {
            get { return ResourceManager.GetString("ApplicationEdit_ExpertModeWarningMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_FixedBufferType.
        /// </summary>
        internal static string ApplicationEdit_FixedBufferType
        {
            get { return ResourceManager.GetString("ApplicationEdit_FixedBufferType", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_FixedBufferTypeHelp.
        /// </summary>
        internal static string ApplicationEdit_FixedBufferTypeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_FixedBufferTypeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_FlatActive.
        /// </summary>
        internal static string ApplicationEdit_FlatActive
        {
            get { return ResourceManager.GetString("ApplicationEdit_FlatActive", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_FlatActiveHelp.
        /// </summary>
        internal static string ApplicationEdit_FlatActiveHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_FlatActiveHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_FlatMaxDerivativeThreshold.
        /// </summary>
        internal static string ApplicationEdit_FlatMaxDerivativeThreshold
        {
            get { return ResourceManager.GetString("ApplicationEdit_FlatMaxDerivativeThreshold", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_FlatMinDerivativeThreshold.
        /// </summary>
        internal static string ApplicationEdit_FlatMinDerivativeThreshold
        {
            get { return ResourceManager.GetString("ApplicationEdit_FlatMinDerivativeThreshold", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_FlatNumber.
        /// </summary>
        internal static string ApplicationEdit_FlatNumber
        {
            get { return ResourceManager.GetString("ApplicationEdit_FlatNumber", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Hide.
        /// </summary>
        internal static string ApplicationEdit_Hide
        {
            get { return ResourceManager.GetString("ApplicationEdit_Hide", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_InjectionAutodetect.
        /// </summary>
        internal static string ApplicationEdit_InjectionAutodetect
        {
            get { return ResourceManager.GetString("ApplicationEdit_InjectionAutodetect", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_InjectionAutodetectHelp.
        /// </summary>
        internal static string ApplicationEdit_InjectionAutodetectHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_InjectionAutodetectHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_InputValueAcceptanceMaxLimit.
        /// </summary>
        internal static string ApplicationEdit_InputValueAcceptanceMaxLimit
        {
            get { return ResourceManager.GetString("ApplicationEdit_InputValueAcceptanceMaxLimit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_InputValueAcceptanceMaxLimitHelp.
        /// </summary>
        internal static string ApplicationEdit_InputValueAcceptanceMaxLimitHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_InputValueAcceptanceMaxLimitHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_InputValueAcceptanceMinLimit.
        /// </summary>
        internal static string ApplicationEdit_InputValueAcceptanceMinLimit
        {
            get { return ResourceManager.GetString("ApplicationEdit_InputValueAcceptanceMinLimit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_InputValueAcceptanceMinLimitHelp.
        /// </summary>
        internal static string ApplicationEdit_InputValueAcceptanceMinLimitHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_InputValueAcceptanceMinLimitHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_InputValueResolution.
        /// </summary>
        internal static string ApplicationEdit_InputValueResolution
        {
            get { return ResourceManager.GetString("ApplicationEdit_InputValueResolution", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_InputValueResolutionHelp.
        /// </summary>
        internal static string ApplicationEdit_InputValueResolutionHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_InputValueResolutionHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_IpMaxOrdinate {0}.
        /// </summary>
        internal static string ApplicationEdit_IpMaxOrdinate
        {
            get { return ResourceManager.GetString("ApplicationEdit_IpMaxOrdinate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_IpMinOrdinate {0}.
        /// </summary>
        internal static string ApplicationEdit_IpMinOrdinate
        {
            get { return ResourceManager.GetString("ApplicationEdit_IpMinOrdinate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_IpOrdinateHelp.
        /// </summary>
        internal static string ApplicationEdit_IpOrdinateHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_IpOrdinateHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_LinearTemperatureCompensationCoefficient.
        /// </summary>
        internal static string ApplicationEdit_LinearTemperatureCompensationCoefficient
        {
            get { return ResourceManager.GetString("ApplicationEdit_LinearTemperatureCompensationCoefficient", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_LinearTemperatureCompensationCoefficientHelp.
        /// </summary>
        internal static string ApplicationEdit_LinearTemperatureCompensationCoefficientHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_LinearTemperatureCompensationCoefficientHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_LinearTemperatureCompensationReference.
        /// </summary>
        internal static string ApplicationEdit_LinearTemperatureCompensationReference
        {
            get { return ResourceManager.GetString("ApplicationEdit_LinearTemperatureCompensationReference", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_LinearTemperatureCompensationReferenceHelp.
        /// </summary>
        internal static string ApplicationEdit_LinearTemperatureCompensationReferenceHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_LinearTemperatureCompensationReferenceHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxAdditionSpeed.
        /// </summary>
        internal static string ApplicationEdit_MaxAdditionSpeed
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxAdditionSpeed", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxAdditionSpeedHelp.
        /// </summary>
        internal static string ApplicationEdit_MaxAdditionSpeedHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxAdditionSpeedHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxAmount.
        /// </summary>
        internal static string ApplicationEdit_MaxAmount
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxAmount", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxAngle.
        /// </summary>
        internal static string ApplicationEdit_MaxAngle
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxAngle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxOrdinateScale.
        /// </summary>
        internal static string ApplicationEdit_MaxOrdinateScale
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxOrdinateScale", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxStabilityCriteriaTime.
        /// </summary>
        internal static string ApplicationEdit_MaxStabilityCriteriaTime
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxStabilityCriteriaTime", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxStabilityCriteriaTimeHelp.
        /// </summary>
        internal static string ApplicationEdit_MaxStabilityCriteriaTimeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxStabilityCriteriaTimeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxStabilityCriteriaVariation.
        /// </summary>
        internal static string ApplicationEdit_MaxStabilityCriteriaVariation
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxStabilityCriteriaVariation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxStabilityCriteriaVariationHelp.
        /// </summary>
        internal static string ApplicationEdit_MaxStabilityCriteriaVariationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxStabilityCriteriaVariationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxStabilizationDelay.
        /// </summary>
        internal static string ApplicationEdit_MaxStabilizationDelay
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxStabilizationDelay", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxStabilizationDelayHelp.
        /// </summary>
        internal static string ApplicationEdit_MaxStabilizationDelayHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxStabilizationDelayHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxStopPoint.
        /// </summary>
        internal static string ApplicationEdit_MaxStopPoint
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxStopPoint", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxStopPointHelp.
        /// </summary>
        internal static string ApplicationEdit_MaxStopPointHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxStopPointHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxTemperatureVariation.
        /// </summary>
        internal static string ApplicationEdit_MaxTemperatureVariation
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxTemperatureVariation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxTemperatureVariationHelp.
        /// </summary>
        internal static string ApplicationEdit_MaxTemperatureVariationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxTemperatureVariationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxTitrationDuration.
        /// </summary>
        internal static string ApplicationEdit_MaxTitrationDuration
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxTitrationDuration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaxTitrationDuration_Help.
        /// </summary>
        internal static string ApplicationEdit_MaxTitrationDuration_Help
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaxTitrationDuration_Help", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MaximumAbscissa.
        /// </summary>
        internal static string ApplicationEdit_MaximumAbscissa
        {
            get { return ResourceManager.GetString("ApplicationEdit_MaximumAbscissa", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MeasurementType.
        /// </summary>
        internal static string ApplicationEdit_MeasurementType
        {
            get { return ResourceManager.GetString("ApplicationEdit_MeasurementType", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MeasurementTypeHelp.
        /// </summary>
        internal static string ApplicationEdit_MeasurementTypeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_MeasurementTypeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Message.
        /// </summary>
        internal static string ApplicationEdit_Message
        {
            get { return ResourceManager.GetString("ApplicationEdit_Message", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MessageHelp.
        /// </summary>
        internal static string ApplicationEdit_MessageHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_MessageHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MethodSection.
        /// </summary>
        internal static string ApplicationEdit_MethodSection
        {
            get { return ResourceManager.GetString("ApplicationEdit_MethodSection", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MinAmount.
        /// </summary>
        internal static string ApplicationEdit_MinAmount
        {
            get { return ResourceManager.GetString("ApplicationEdit_MinAmount", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MinAngle.
        /// </summary>
        internal static string ApplicationEdit_MinAngle
        {
            get { return ResourceManager.GetString("ApplicationEdit_MinAngle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MinMaxAmountHelp.
        /// </summary>
        internal static string ApplicationEdit_MinMaxAmountHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_MinMaxAmountHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MinOrdinateScale.
        /// </summary>
        internal static string ApplicationEdit_MinOrdinateScale
        {
            get { return ResourceManager.GetString("ApplicationEdit_MinOrdinateScale", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MinStabilizationDelay.
        /// </summary>
        internal static string ApplicationEdit_MinStabilizationDelay
        {
            get { return ResourceManager.GetString("ApplicationEdit_MinStabilizationDelay", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MinStabilizationDelayHelp.
        /// </summary>
        internal static string ApplicationEdit_MinStabilizationDelayHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_MinStabilizationDelayHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MinTitrationDuration.
        /// </summary>
        internal static string ApplicationEdit_MinTitrationDuration
        {
            get { return ResourceManager.GetString("ApplicationEdit_MinTitrationDuration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_MinTitrationDuration_Help.
        /// </summary>
        internal static string ApplicationEdit_MinTitrationDuration_Help
        {
            get { return ResourceManager.GetString("ApplicationEdit_MinTitrationDuration_Help", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Name.
        /// </summary>
        internal static string ApplicationEdit_Name
        {
            get { return ResourceManager.GetString("ApplicationEdit_Name", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_NumberOfFixedBuffers.
        /// </summary>
        internal static string ApplicationEdit_NumberOfFixedBuffers
        {
            get { return ResourceManager.GetString("ApplicationEdit_NumberOfFixedBuffers", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_NumberOfFixedBuffersHelp.
        /// </summary>
        internal static string ApplicationEdit_NumberOfFixedBuffersHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_NumberOfFixedBuffersHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PartOfName.
        /// </summary>
        internal static string ApplicationEdit_PartOfName
        {
            get { return ResourceManager.GetString("ApplicationEdit_PartOfName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PartOfNameHelp.
        /// </summary>
        internal static string ApplicationEdit_PartOfNameHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PartOfNameHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PredoseOrdinate.
        /// </summary>
        internal static string ApplicationEdit_PredoseOrdinate
        {
            get { return ResourceManager.GetString("ApplicationEdit_PredoseOrdinate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PredoseOrdinateHelp.
        /// </summary>
        internal static string ApplicationEdit_PredoseOrdinateHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PredoseOrdinateHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PredoseOrdinateSpeed.
        /// </summary>
        internal static string ApplicationEdit_PredoseOrdinateSpeed
        {
            get { return ResourceManager.GetString("ApplicationEdit_PredoseOrdinateSpeed", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PredoseOrdinateSpeedHelp.
        /// </summary>
        internal static string ApplicationEdit_PredoseOrdinateSpeedHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PredoseOrdinateSpeedHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PredoseType.
        /// </summary>
        internal static string ApplicationEdit_PredoseType
        {
            get { return ResourceManager.GetString("ApplicationEdit_PredoseType", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PredoseTypeHelp.
        /// </summary>
        internal static string ApplicationEdit_PredoseTypeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PredoseTypeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PredoseVolume.
        /// </summary>
        internal static string ApplicationEdit_PredoseVolume
        {
            get { return ResourceManager.GetString("ApplicationEdit_PredoseVolume", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PredoseVolumeHelp.
        /// </summary>
        internal static string ApplicationEdit_PredoseVolumeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PredoseVolumeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PredoseVolumeTitrantCalibrationHelp.
        /// </summary>
        internal static string ApplicationEdit_PredoseVolumeTitrantCalibrationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PredoseVolumeTitrantCalibrationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PreferredName.
        /// </summary>
        internal static string ApplicationEdit_PreferredName
        {
            get { return ResourceManager.GetString("ApplicationEdit_PreferredName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PreferredNameHelp.
        /// </summary>
        internal static string ApplicationEdit_PreferredNameHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PreferredNameHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PreparationDuration.
        /// </summary>
        internal static string ApplicationEdit_PreparationDuration
        {
            get { return ResourceManager.GetString("ApplicationEdit_PreparationDuration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PreparationDurationHelp.
        /// </summary>
        internal static string ApplicationEdit_PreparationDurationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PreparationDurationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ProportionalBand.
        /// </summary>
        internal static string ApplicationEdit_ProportionalBand
        {
            get { return ResourceManager.GetString("ApplicationEdit_ProportionalBand", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ProportionalBandHelp.
        /// </summary>
        internal static string ApplicationEdit_ProportionalBandHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ProportionalBandHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PtPtCurrentModeHelp.
        /// </summary>
        internal static string ApplicationEdit_PtPtCurrentModeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PtPtCurrentModeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PtPtImposedCurrent.
        /// </summary>
        internal static string ApplicationEdit_PtPtImposedCurrent
        {
            get { return ResourceManager.GetString("ApplicationEdit_PtPtImposedCurrent", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PtPtImposedCurrentHelp.
        /// </summary>
        internal static string ApplicationEdit_PtPtImposedCurrentHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PtPtImposedCurrentHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PtPtImposedCurrentOnTitrantCalibration.
        /// </summary>
        internal static string ApplicationEdit_PtPtImposedCurrentOnTitrantCalibration
        {
            get { return ResourceManager.GetString("ApplicationEdit_PtPtImposedCurrentOnTitrantCalibration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PtPtImposedCurrentOnTitrantCalibrationHelp.
        /// </summary>
        internal static string ApplicationEdit_PtPtImposedCurrentOnTitrantCalibrationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PtPtImposedCurrentOnTitrantCalibrationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PtPtImposedVoltage.
        /// </summary>
        internal static string ApplicationEdit_PtPtImposedVoltage
        {
            get { return ResourceManager.GetString("ApplicationEdit_PtPtImposedVoltage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PtPtImposedVoltageHelp.
        /// </summary>
        internal static string ApplicationEdit_PtPtImposedVoltageHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PtPtImposedVoltageHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PtPtImposedVoltageOnTitrantCalibration.
        /// </summary>
        internal static string ApplicationEdit_PtPtImposedVoltageOnTitrantCalibration
        {
            get { return ResourceManager.GetString("ApplicationEdit_PtPtImposedVoltageOnTitrantCalibration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PtPtImposedVoltageOnTitrantCalibrationHelp.
        /// </summary>
        internal static string ApplicationEdit_PtPtImposedVoltageOnTitrantCalibrationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PtPtImposedVoltageOnTitrantCalibrationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PtPtVoltageModeHelp.
        /// </summary>
        internal static string ApplicationEdit_PtPtVoltageModeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PtPtVoltageModeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PtPtWorkingMode.
        /// </summary>
        internal static string ApplicationEdit_PtPtWorkingMode
        {
            get { return ResourceManager.GetString("ApplicationEdit_PtPtWorkingMode", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PumpId.
        /// </summary>
        internal static string ApplicationEdit_PumpId
        {
            get { return ResourceManager.GetString("ApplicationEdit_PumpId", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_PumpIdHelp.
        /// </summary>
        internal static string ApplicationEdit_PumpIdHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_PumpIdHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_QC.
        /// </summary>
        internal static string ApplicationEdit_QC
        {
            get { return ResourceManager.GetString("ApplicationEdit_QC", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_QCSampleName.
        /// </summary>
        internal static string ApplicationEdit_QCSampleName
        {
            get { return ResourceManager.GetString("ApplicationEdit_QCSampleName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_QCSampleNameHelp.
        /// </summary>
        internal static string ApplicationEdit_QCSampleNameHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_QCSampleNameHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Reagent.
        /// </summary>
        internal static string ApplicationEdit_Reagent
        {
            get { return ResourceManager.GetString("ApplicationEdit_Reagent", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ReagentHelp.
        /// </summary>
        internal static string ApplicationEdit_ReagentHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ReagentHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_RecommendedSyringeHelp.
        /// </summary>
        internal static string ApplicationEdit_RecommendedSyringeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_RecommendedSyringeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Resolution.
        /// </summary>
        internal static string ApplicationEdit_Resolution
        {
            get { return ResourceManager.GetString("ApplicationEdit_Resolution", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultAcceptanceMaxLimit {0}.
        /// </summary>
        internal static string ApplicationEdit_ResultAcceptanceMaxLimit
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultAcceptanceMaxLimit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultAcceptanceMaxLimitHelp.
        /// </summary>
        internal static string ApplicationEdit_ResultAcceptanceMaxLimitHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultAcceptanceMaxLimitHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultAcceptanceMinLimit {0}.
        /// </summary>
        internal static string ApplicationEdit_ResultAcceptanceMinLimit
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultAcceptanceMinLimit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultAcceptanceMinLimitHelp.
        /// </summary>
        internal static string ApplicationEdit_ResultAcceptanceMinLimitHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultAcceptanceMinLimitHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultAcceptanceQCMaxLimit {0}.
        /// </summary>
        internal static string ApplicationEdit_ResultAcceptanceQCMaxLimit
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultAcceptanceQCMaxLimit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultAcceptanceQCMaxLimitHelp.
        /// </summary>
        internal static string ApplicationEdit_ResultAcceptanceQCMaxLimitHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultAcceptanceQCMaxLimitHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultAcceptanceQCMinLimit {0}.
        /// </summary>
        internal static string ApplicationEdit_ResultAcceptanceQCMinLimit
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultAcceptanceQCMinLimit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultAcceptanceQCMinLimitHelp.
        /// </summary>
        internal static string ApplicationEdit_ResultAcceptanceQCMinLimitHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultAcceptanceQCMinLimitHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultBoundaryCheck {0}.
        /// </summary>
        internal static string ApplicationEdit_ResultBoundaryCheck
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultBoundaryCheck", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultBoundaryCheckHelp.
        /// </summary>
        internal static string ApplicationEdit_ResultBoundaryCheckHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultBoundaryCheckHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultDirectExchangeElectronSample {0}.
        /// </summary>
        internal static string ApplicationEdit_ResultDirectExchangeElectronSample
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultDirectExchangeElectronSample", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultDirectExchangeElectronSampleHelp.
        /// </summary>
        internal static string ApplicationEdit_ResultDirectExchangeElectronSampleHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultDirectExchangeElectronSampleHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultDirectExchangeElectronTitrant {0}.
        /// </summary>
        internal static string ApplicationEdit_ResultDirectExchangeElectronTitrant
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultDirectExchangeElectronTitrant", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultDirectExchangeElectronTitrantHelp.
        /// </summary>
        internal static string ApplicationEdit_ResultDirectExchangeElectronTitrantHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultDirectExchangeElectronTitrantHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultEQP {0}.
        /// </summary>
        internal static string ApplicationEdit_ResultEQP
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultEQP", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultEQPHelp.
        /// </summary>
        internal static string ApplicationEdit_ResultEQPHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultEQPHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultHide {0}.
        /// </summary>
        internal static string ApplicationEdit_ResultHide
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultHide", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultHideHelp.
        /// </summary>
        internal static string ApplicationEdit_ResultHideHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultHideHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultMolarWeight {0}.
        /// </summary>
        internal static string ApplicationEdit_ResultMolarWeight
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultMolarWeight", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultMolarWeightHelp.
        /// </summary>
        internal static string ApplicationEdit_ResultMolarWeightHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultMolarWeightHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultName {0}.
        /// </summary>
        internal static string ApplicationEdit_ResultName
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultNameHelp.
        /// </summary>
        internal static string ApplicationEdit_ResultNameHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultNameHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultResolution {0}.
        /// </summary>
        internal static string ApplicationEdit_ResultResolution
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultResolution", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultResolutionHelp.
        /// </summary>
        internal static string ApplicationEdit_ResultResolutionHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultResolutionHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultUnit {0}.
        /// </summary>
        internal static string ApplicationEdit_ResultUnit
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultUnit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ResultUnitHelp.
        /// </summary>
        internal static string ApplicationEdit_ResultUnitHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ResultUnitHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_ReviewFullUserManualHelp.
        /// </summary>
        internal static string ApplicationEdit_ReviewFullUserManualHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_ReviewFullUserManualHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Sample.
        /// </summary>
        internal static string ApplicationEdit_Sample
        {
            get { return ResourceManager.GetString("ApplicationEdit_Sample", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_SampleAmount.
        /// </summary>
        internal static string ApplicationEdit_SampleAmount
        {
            get { return ResourceManager.GetString("ApplicationEdit_SampleAmount", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_SampleAmountHelp.
        /// </summary>
        internal static string ApplicationEdit_SampleAmountHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_SampleAmountHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_SampleNameHelp.
        /// </summary>
        internal static string ApplicationEdit_SampleNameHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_SampleNameHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_SampleResolutionHelp.
        /// </summary>
        internal static string ApplicationEdit_SampleResolutionHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_SampleResolutionHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_SkipOnSampleAnalysisHelp.
        /// </summary>
        internal static string ApplicationEdit_SkipOnSampleAnalysisHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_SkipOnSampleAnalysisHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_SkipOnTitrantCalibrationHelp.
        /// </summary>
        internal static string ApplicationEdit_SkipOnTitrantCalibrationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_SkipOnTitrantCalibrationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_SolutionName.
        /// </summary>
        internal static string ApplicationEdit_SolutionName
        {
            get { return ResourceManager.GetString("ApplicationEdit_SolutionName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_SolutionNameHelp.
        /// </summary>
        internal static string ApplicationEdit_SolutionNameHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_SolutionNameHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StabilizationCriteria.
        /// </summary>
        internal static string ApplicationEdit_StabilizationCriteria
        {
            get { return ResourceManager.GetString("ApplicationEdit_StabilizationCriteria", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StabilizationCriteriaHelp.
        /// </summary>
        internal static string ApplicationEdit_StabilizationCriteriaHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_StabilizationCriteriaHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Start.
        /// </summary>
        internal static string ApplicationEdit_Start
        {
            get { return ResourceManager.GetString("ApplicationEdit_Start", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StirrerElectrodeCalibrationSpeedHelp.
        /// </summary>
        internal static string ApplicationEdit_StirrerElectrodeCalibrationSpeedHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_StirrerElectrodeCalibrationSpeedHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StirrerMessageMethodSpeedHelp {0}.
        /// </summary>
        internal static string ApplicationEdit_StirrerMessageMethodSpeedHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_StirrerMessageMethodSpeedHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StirrerSpeed.
        /// </summary>
        internal static string ApplicationEdit_StirrerSpeed
        {
            get { return ResourceManager.GetString("ApplicationEdit_StirrerSpeed", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StirrerSpeedAdditionHelp.
        /// </summary>
        internal static string ApplicationEdit_StirrerSpeedAdditionHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_StirrerSpeedAdditionHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StirrerSpeedHelp.
        /// </summary>
        internal static string ApplicationEdit_StirrerSpeedHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_StirrerSpeedHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StirrerSpeedMeasHelp.
        /// </summary>
        internal static string ApplicationEdit_StirrerSpeedMeasHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_StirrerSpeedMeasHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StirrerSpeedTitrationHelp.
        /// </summary>
        internal static string ApplicationEdit_StirrerSpeedTitrationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_StirrerSpeedTitrationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StirrerTitrantCalibrationSpeedHelp.
        /// </summary>
        internal static string ApplicationEdit_StirrerTitrantCalibrationSpeedHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_StirrerTitrantCalibrationSpeedHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StirringDuration.
        /// </summary>
        internal static string ApplicationEdit_StirringDuration
        {
            get { return ResourceManager.GetString("ApplicationEdit_StirringDuration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StirringDurationForPreparationHelp.
        /// </summary>
        internal static string ApplicationEdit_StirringDurationForPreparationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_StirringDurationForPreparationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StirringDurationHelp.
        /// </summary>
        internal static string ApplicationEdit_StirringDurationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_StirringDurationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StopLastEQP.
        /// </summary>
        internal static string ApplicationEdit_StopLastEQP
        {
            get { return ResourceManager.GetString("ApplicationEdit_StopLastEQP", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StopLastEQPHelp.
        /// </summary>
        internal static string ApplicationEdit_StopLastEQPHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_StopLastEQPHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StopModeMaximumVolume.
        /// </summary>
        internal static string ApplicationEdit_StopModeMaximumVolume
        {
            get { return ResourceManager.GetString("ApplicationEdit_StopModeMaximumVolume", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_StopModeMaximumVolumeHelp.
        /// </summary>
        internal static string ApplicationEdit_StopModeMaximumVolumeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_StopModeMaximumVolumeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TemperatureCompensationType.
        /// </summary>
        internal static string ApplicationEdit_TemperatureCompensationType
        {
            get { return ResourceManager.GetString("ApplicationEdit_TemperatureCompensationType", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TemperatureCompensationTypeLinearHelp.
        /// </summary>
        internal static string ApplicationEdit_TemperatureCompensationTypeLinearHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TemperatureCompensationTypeLinearHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TemperatureCompensationTypeNaturalWater20CHelp.
        /// </summary>
        internal static string ApplicationEdit_TemperatureCompensationTypeNaturalWater20CHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TemperatureCompensationTypeNaturalWater20CHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TemperatureCompensationTypeNaturalWater25CHelp.
        /// </summary>
        internal static string ApplicationEdit_TemperatureCompensationTypeNaturalWater25CHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TemperatureCompensationTypeNaturalWater25CHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TemperatureCompensationTypeNoneHelp.
        /// </summary>
        internal static string ApplicationEdit_TemperatureCompensationTypeNoneHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TemperatureCompensationTypeNoneHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantCalibrationResultBoundaryCheck.
        /// </summary>
        internal static string ApplicationEdit_TitrantCalibrationResultBoundaryCheck
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantCalibrationResultBoundaryCheck", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantCalibrationResultBoundaryCheckHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantCalibrationResultBoundaryCheckHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantCalibrationResultBoundaryCheckHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantCalibrationResultEQP.
        /// </summary>
        internal static string ApplicationEdit_TitrantCalibrationResultEQP
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantCalibrationResultEQP", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantCalibrationResultEQPHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantCalibrationResultEQPHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantCalibrationResultEQPHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantDescription.
        /// </summary>
        internal static string ApplicationEdit_TitrantDescription
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantDescription", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantLocation.
        /// </summary>
        internal static string ApplicationEdit_TitrantLocation
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantLocation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantLocationHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantLocationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantLocationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantMaxStabilityCriteriaVariationHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantMaxStabilityCriteriaVariationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantMaxStabilityCriteriaVariationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantMethodTitle.
        /// </summary>
        internal static string ApplicationEdit_TitrantMethodTitle
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantMethodTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantNameHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantNameHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantNameHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantNominalConcentration.
        /// </summary>
        internal static string ApplicationEdit_TitrantNominalConcentration
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantNominalConcentration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantNominalConcentrationHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantNominalConcentrationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantNominalConcentrationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantNominalResolutionHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantNominalResolutionHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantNominalResolutionHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantResultMolarWeight.
        /// </summary>
        internal static string ApplicationEdit_TitrantResultMolarWeight
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantResultMolarWeight", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantResultMolarWeightHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantResultMolarWeightHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantResultMolarWeightHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantResultResolutionHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantResultResolutionHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantResultResolutionHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantResultTiterMax.
        /// </summary>
        internal static string ApplicationEdit_TitrantResultTiterMax
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantResultTiterMax", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantResultTiterMaxHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantResultTiterMaxHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantResultTiterMaxHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantResultTiterMin.
        /// </summary>
        internal static string ApplicationEdit_TitrantResultTiterMin
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantResultTiterMin", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantResultTiterMinHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantResultTiterMinHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantResultTiterMinHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardAmount.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardAmount
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardAmount", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardAmountHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardAmountHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardAmountHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardAmountResolutionHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardAmountResolutionHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardAmountResolutionHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardConcentration.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardConcentration
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardConcentration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardConcentrationHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardConcentrationHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardConcentrationHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardConcentrationResolutionHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardConcentrationResolutionHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardConcentrationResolutionHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardConcentrationUnitHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardConcentrationUnitHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardConcentrationUnitHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardEquivalents.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardEquivalents
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardEquivalents", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardEquivalentsHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardEquivalentsHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardEquivalentsHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardMax.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardMax
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardMax", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardMaxHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardMaxHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardMaxHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardMin.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardMin
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardMin", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardMinHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardMinHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardMinHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardName.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardName
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardNameHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardNameHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardNameHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardUnit.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardUnit
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardUnit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantStandardUnitHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantStandardUnitHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantStandardUnitHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantTiter.
        /// </summary>
        internal static string ApplicationEdit_TitrantTiter
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantTiter", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantTiterHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantTiterHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantTiterHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantTiterResolutionHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantTiterResolutionHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantTiterResolutionHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantTitrantEquivalents.
        /// </summary>
        internal static string ApplicationEdit_TitrantTitrantEquivalents
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantTitrantEquivalents", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantTitrantEquivalentsHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantTitrantEquivalentsHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantTitrantEquivalentsHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrantUnitHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrantUnitHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrantUnitHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Titration.
        /// </summary>
        internal static string ApplicationEdit_Titration
        {
            get { return ResourceManager.GetString("ApplicationEdit_Titration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrationAddtionMode.
        /// </summary>
        internal static string ApplicationEdit_TitrationAddtionMode
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrationAddtionMode", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TitrationAddtionModeHelp.
        /// </summary>
        internal static string ApplicationEdit_TitrationAddtionModeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TitrationAddtionModeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Type.
        /// </summary>
        internal static string ApplicationEdit_Type
        {
            get { return ResourceManager.GetString("ApplicationEdit_Type", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_TypeProbeHelp.
        /// </summary>
        internal static string ApplicationEdit_TypeProbeHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_TypeProbeHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_Unit.
        /// </summary>
        internal static string ApplicationEdit_Unit
        {
            get { return ResourceManager.GetString("ApplicationEdit_Unit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEdit_UnitHelp.
        /// </summary>
        internal static string ApplicationEdit_UnitHelp
        {
            get { return ResourceManager.GetString("ApplicationEdit_UnitHelp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEditionWaitingMessage.
        /// </summary>
        internal static string ApplicationEditionWaitingMessage
        {
            get { return ResourceManager.GetString("ApplicationEditionWaitingMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEditorPresenterFailToSaveTheModificationOfTheApplication.
        /// </summary>
        internal static string ApplicationEditorPresenterFailToSaveTheModificationOfTheApplication
        {
            get { return ResourceManager.GetString("ApplicationEditorPresenterFailToSaveTheModificationOfTheApplication", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEditorStringCanNotBeEmpty.
        /// </summary>
        internal static string ApplicationEditorStringCanNotBeEmpty
        {
            get { return ResourceManager.GetString("ApplicationEditorStringCanNotBeEmpty", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationEditorStringInputPresenterValueOutOfRange.
        /// </summary>
        internal static string ApplicationEditorStringInputPresenterValueOutOfRange
        {
            get { return ResourceManager.GetString("ApplicationEditorStringInputPresenterValueOutOfRange", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationInformation_Blank.
        /// </summary>
        internal static string ApplicationInformation_Blank
        {
            get { return ResourceManager.GetString("ApplicationInformation_Blank", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationInformation_Modified.
        /// </summary>
        internal static string ApplicationInformation_Modified
        {
            get { return ResourceManager.GetString("ApplicationInformation_Modified", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationInformation_NoBlankDefined.
        /// </summary>
        internal static string ApplicationInformation_NoBlankDefined
        {
            get { return ResourceManager.GetString("ApplicationInformation_NoBlankDefined", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationInformation_Original.
        /// </summary>
        internal static string ApplicationInformation_Original
        {
            get { return ResourceManager.GetString("ApplicationInformation_Original", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationInformation_Status.
        /// </summary>
        internal static string ApplicationInformation_Status
        {
            get { return ResourceManager.GetString("ApplicationInformation_Status", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationInformation_Version.
        /// </summary>
        internal static string ApplicationInformation_Version
        {
            get { return ResourceManager.GetString("ApplicationInformation_Version", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationLoadBadSyringeType.
        /// </summary>
        internal static string ApplicationLoadBadSyringeType
        {
            get { return ResourceManager.GetString("ApplicationLoadBadSyringeType", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationLoadBadSyringeTypeInformationMessage.
        /// </summary>
        internal static string ApplicationLoadBadSyringeTypeInformationMessage
        {
            get { return ResourceManager.GetString("ApplicationLoadBadSyringeTypeInformationMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationLoadBadSyringeTypeWarningMessage.
        /// </summary>
        internal static string ApplicationLoadBadSyringeTypeWarningMessage
        {
            get { return ResourceManager.GetString("ApplicationLoadBadSyringeTypeWarningMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationLoadCorrupted.
        /// </summary>
        internal static string ApplicationLoadCorrupted
        {
            get { return ResourceManager.GetString("ApplicationLoadCorrupted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationLoadHardwareIncompatible.
        /// </summary>
        internal static string ApplicationLoadHardwareIncompatible
        {
            get { return ResourceManager.GetString("ApplicationLoadHardwareIncompatible", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationLoadInvalid.
        /// </summary>
        internal static string ApplicationLoadInvalid
        {
            get { return ResourceManager.GetString("ApplicationLoadInvalid", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationLoadObsolete.
        /// </summary>
        internal static string ApplicationLoadObsolete
        {
            get { return ResourceManager.GetString("ApplicationLoadObsolete", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationLoadObsoleteWarningMessage.
        /// </summary>
        internal static string ApplicationLoadObsoleteWarningMessage
        {
            get { return ResourceManager.GetString("ApplicationLoadObsoleteWarningMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationLoadSortError.
        /// </summary>
        internal static string ApplicationLoadSortError
        {
            get { return ResourceManager.GetString("ApplicationLoadSortError", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationLoadTooNewModel.
        /// </summary>
        internal static string ApplicationLoadTooNewModel
        {
            get { return ResourceManager.GetString("ApplicationLoadTooNewModel", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationLoadWaitingMessage.
        /// </summary>
        internal static string ApplicationLoadWaitingMessage
        {
            get { return ResourceManager.GetString("ApplicationLoadWaitingMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSelectionMessage.
        /// </summary>
        internal static string ApplicationSelectionMessage
        {
            get { return ResourceManager.GetString("ApplicationSelectionMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSelectionViewTitle.
        /// </summary>
        internal static string ApplicationSelectionViewTitle
        {
            get { return ResourceManager.GetString("ApplicationSelectionViewTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsActionPresenterWarningNoApplicationInstalled.
        /// </summary>
        internal static string ApplicationSettingsActionPresenterWarningNoApplicationInstalled
        {
            get { return ResourceManager.GetString("ApplicationSettingsActionPresenterWarningNoApplicationInstalled", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsActionSelectionMessage.
        /// </summary>
        internal static string ApplicationSettingsActionSelectionMessage
        {
            get { return ResourceManager.GetString("ApplicationSettingsActionSelectionMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsActionTitle.
        /// </summary>
        internal static string ApplicationSettingsActionTitle
        {
            get { return ResourceManager.GetString("ApplicationSettingsActionTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsAnalysisWaitingMessage.
        /// </summary>
        internal static string ApplicationSettingsAnalysisWaitingMessage
        {
            get { return ResourceManager.GetString("ApplicationSettingsAnalysisWaitingMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsDelete.
        /// </summary>
        internal static string ApplicationSettingsDelete
        {
            get { return ResourceManager.GetString("ApplicationSettingsDelete", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsDeleteError.
        /// </summary>
        internal static string ApplicationSettingsDeleteError
        {
            get { return ResourceManager.GetString("ApplicationSettingsDeleteError", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsDeleteSelectionMessage.
        /// </summary>
        internal static string ApplicationSettingsDeleteSelectionMessage
        {
            get { return ResourceManager.GetString("ApplicationSettingsDeleteSelectionMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsDeleteSuccess.
        /// </summary>
        internal static string ApplicationSettingsDeleteSuccess
        {
            get { return ResourceManager.GetString("ApplicationSettingsDeleteSuccess", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsDeleteTitle.
        /// </summary>
        internal static string ApplicationSettingsDeleteTitle
        {
            get { return ResourceManager.GetString("ApplicationSettingsDeleteTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsDeleteWaitingMessage.
        /// </summary>
        internal static string ApplicationSettingsDeleteWaitingMessage
        {
            get { return ResourceManager.GetString("ApplicationSettingsDeleteWaitingMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsDuplicate.
        /// </summary>
        internal static string ApplicationSettingsDuplicate
        {
            get { return ResourceManager.GetString("ApplicationSettingsDuplicate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsDuplicateSelectionMessage.
        /// </summary>
        internal static string ApplicationSettingsDuplicateSelectionMessage
        {
            get { return ResourceManager.GetString("ApplicationSettingsDuplicateSelectionMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsDuplicateTitle.
        /// </summary>
        internal static string ApplicationSettingsDuplicateTitle
        {
            get { return ResourceManager.GetString("ApplicationSettingsDuplicateTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsDuplicateWaitingMessage.
        /// </summary>
        internal static string ApplicationSettingsDuplicateWaitingMessage
        {
            get { return ResourceManager.GetString("ApplicationSettingsDuplicateWaitingMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsEdit.
        /// </summary>
        internal static string ApplicationSettingsEdit
        {
            get { return ResourceManager.GetString("ApplicationSettingsEdit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsEditSelectionMessage.
        /// </summary>
        internal static string ApplicationSettingsEditSelectionMessage
        {
            get { return ResourceManager.GetString("ApplicationSettingsEditSelectionMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsEditTitle.
        /// </summary>
        internal static string ApplicationSettingsEditTitle
        {
            get { return ResourceManager.GetString("ApplicationSettingsEditTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsExport.
        /// </summary>
        internal static string ApplicationSettingsExport
        {
            get { return ResourceManager.GetString("ApplicationSettingsExport", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsExportSelectionMessage.
        /// </summary>
        internal static string ApplicationSettingsExportSelectionMessage
        {
            get { return ResourceManager.GetString("ApplicationSettingsExportSelectionMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsExportTitle.
        /// </summary>
        internal static string ApplicationSettingsExportTitle
        {
            get { return ResourceManager.GetString("ApplicationSettingsExportTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationSettingsExportWaitingMessage.
        /// </summary>
        internal static string ApplicationSettingsExportWaitingMessage
        {
            get { return ResourceManager.GetString("ApplicationSettingsExportWaitingMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ApplicationsUpdated.
        /// </summary>
        internal static string ApplicationsUpdated
        {
            get { return ResourceManager.GetString("ApplicationsUpdated", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BalanceConnectionCheck.
        /// </summary>
        internal static string BalanceConnectionCheck
        {
            get { return ResourceManager.GetString("BalanceConnectionCheck", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BalanceDataHasWrongFormat.
        /// </summary>
        internal static string BalanceDataHasWrongFormat
        {
            get { return ResourceManager.GetString("BalanceDataHasWrongFormat", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BalanceDisconnected.
        /// </summary>
        internal static string BalanceDisconnected
        {
            get { return ResourceManager.GetString("BalanceDisconnected", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BalanceDisconneted.
        /// </summary>
        internal static string BalanceDisconneted
        {
            get { return ResourceManager.GetString("BalanceDisconneted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BalanceInWrongFormat.
        /// </summary>
        internal static string BalanceInWrongFormat
        {
            get { return ResourceManager.GetString("BalanceInWrongFormat", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BalanceIsDisconnected.
        /// </summary>
        internal static string BalanceIsDisconnected
        {
            get { return ResourceManager.GetString("BalanceIsDisconnected", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BalanceManagement.
        /// </summary>
        internal static string BalanceManagement
        {
            get { return ResourceManager.GetString("BalanceManagement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BalanceReading.
        /// </summary>
        internal static string BalanceReading
        {
            get { return ResourceManager.GetString("BalanceReading", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BalanceSelectionCheck.
        /// </summary>
        internal static string BalanceSelectionCheck
        {
            get { return ResourceManager.GetString("BalanceSelectionCheck", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BalanceWaitingMessage.
        /// </summary>
        internal static string BalanceWaitingMessage
        {
            get { return ResourceManager.GetString("BalanceWaitingMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BalanceWeightOutOfRange.
        /// </summary>
        internal static string BalanceWeightOutOfRange
        {
            get { return ResourceManager.GetString("BalanceWeightOutOfRange", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BarometricPressure.
        /// </summary>
        internal static string BarometricPressure
        {
            get { return ResourceManager.GetString("BarometricPressure", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BatteryVoltage.
        /// </summary>
        internal static string BatteryVoltage
        {
            get { return ResourceManager.GetString("BatteryVoltage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BatteryVoltageLow.
        /// </summary>
        internal static string BatteryVoltageLow
        {
            get { return ResourceManager.GetString("BatteryVoltageLow", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BatteryVoltageRealTimeLost.
        /// </summary>
        internal static string BatteryVoltageRealTimeLost
        {
            get { return ResourceManager.GetString("BatteryVoltageRealTimeLost", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to BlankSampleName.
        /// </summary>
        internal static string BlankSampleName
        {
            get { return ResourceManager.GetString("BlankSampleName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Calibrate.
        /// </summary>
        internal static string Calibrate
        {
            get { return ResourceManager.GetString("Calibrate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CalibrateElectrode.
        /// </summary>
        internal static string CalibrateElectrode
        {
            get { return ResourceManager.GetString("CalibrateElectrode", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CalibrateTitrant.
        /// </summary>
        internal static string CalibrateTitrant
        {
            get { return ResourceManager.GetString("CalibrateTitrant", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CalibrateVolume.
        /// </summary>
        internal static string CalibrateVolume
        {
            get { return ResourceManager.GetString("CalibrateVolume", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CalibrationBufferSetTitle.
        /// </summary>
        internal static string CalibrationBufferSetTitle
        {
            get { return ResourceManager.GetString("CalibrationBufferSetTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CalibrationElectrodeTitle.
        /// </summary>
        internal static string CalibrationElectrodeTitle
        {
            get { return ResourceManager.GetString("CalibrationElectrodeTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CalibrationExpired.
        /// </summary>
        internal static string CalibrationExpired
        {
            get { return ResourceManager.GetString("CalibrationExpired", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CalibrationTitrantTitle.
        /// </summary>
        internal static string CalibrationTitrantTitle
        {
            get { return ResourceManager.GetString("CalibrationTitrantTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CalibrationWithNoReplicateRejectWarning.
        /// </summary>
        internal static string CalibrationWithNoReplicateRejectWarning
        {
            get { return ResourceManager.GetString("CalibrationWithNoReplicateRejectWarning", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CalibrationWithReplicatesRejectWarning.
        /// </summary>
        internal static string CalibrationWithReplicatesRejectWarning
        {
            get { return ResourceManager.GetString("CalibrationWithReplicatesRejectWarning", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CellLevelingOption.
        /// </summary>
        internal static string CellLevelingOption
        {
            get { return ResourceManager.GetString("CellLevelingOption", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CellManagement.
        /// </summary>
        internal static string CellManagement
        {
            get { return ResourceManager.GetString("CellManagement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CellOverflowAdvice.
        /// </summary>
        internal static string CellOverflowAdvice
        {
            get { return ResourceManager.GetString("CellOverflowAdvice", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CellOverflowRisk.
        /// </summary>
        internal static string CellOverflowRisk
        {
            get { return ResourceManager.GetString("CellOverflowRisk", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CellStandbyOption.
        /// </summary>
        internal static string CellStandbyOption
        {
            get { return ResourceManager.GetString("CellStandbyOption", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CleanPtPtCancel.
        /// </summary>
        internal static string CleanPtPtCancel
        {
            get { return ResourceManager.GetString("CleanPtPtCancel", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CleanPtPtDone.
        /// </summary>
        internal static string CleanPtPtDone
        {
            get { return ResourceManager.GetString("CleanPtPtDone", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CleanPtPtElectrode.
        /// </summary>
        internal static string CleanPtPtElectrode
        {
            get { return ResourceManager.GetString("CleanPtPtElectrode", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CleanPtPtInDilute.
        /// </summary>
        internal static string CleanPtPtInDilute
        {
            get { return ResourceManager.GetString("CleanPtPtInDilute", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CleanPtPtInTap.
        /// </summary>
        internal static string CleanPtPtInTap
        {
            get { return ResourceManager.GetString("CleanPtPtInTap", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CleanPtPtPutInDilute.
        /// </summary>
        internal static string CleanPtPtPutInDilute
        {
            get { return ResourceManager.GetString("CleanPtPtPutInDilute", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CleanPtPtPutInTap.
        /// </summary>
        internal static string CleanPtPtPutInTap
        {
            get { return ResourceManager.GetString("CleanPtPtPutInTap", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CleanPtPtRemainingTime.
        /// </summary>
        internal static string CleanPtPtRemainingTime
        {
            get { return ResourceManager.GetString("CleanPtPtRemainingTime", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CleanPtPtSelection.
        /// </summary>
        internal static string CleanPtPtSelection
        {
            get { return ResourceManager.GetString("CleanPtPtSelection", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to CompensationType.
        /// </summary>
        internal static string CompensationType
        {
            get { return ResourceManager.GetString("CompensationType", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ConfigureSyringeTestParameters.
        /// </summary>
        internal static string ConfigureSyringeTestParameters
        {
            get { return ResourceManager.GetString("ConfigureSyringeTestParameters", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ConnectedToBalance.
        /// </summary>
        internal static string ConnectedToBalance
        {
            get { return ResourceManager.GetString("ConnectedToBalance", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ContinueMessage.
        /// </summary>
        internal static string ContinueMessage
        {
            get { return ResourceManager.GetString("ContinueMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogAskDeletionConfirmation.
        /// </summary>
        internal static string DataLogAskDeletionConfirmation
        {
            get { return ResourceManager.GetString("DataLogAskDeletionConfirmation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDate.
        /// </summary>
        internal static string DataLogDate
        {
            get { return ResourceManager.GetString("DataLogDate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDeleteTitle.
        /// </summary>
        internal static string DataLogDeleteTitle
        {
            get { return ResourceManager.GetString("DataLogDeleteTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDeletionCompleted.
        /// </summary>
        internal static string DataLogDeletionCompleted
        {
            get { return ResourceManager.GetString("DataLogDeletionCompleted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDeletionError.
        /// </summary>
        internal static string DataLogDeletionError
        {
            get { return ResourceManager.GetString("DataLogDeletionError", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailAlarms.
        /// </summary>
        internal static string DataLogDetailAlarms
        {
            get { return ResourceManager.GetString("DataLogDetailAlarms", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailApplicationName.
        /// </summary>
        internal static string DataLogDetailApplicationName
        {
            get { return ResourceManager.GetString("DataLogDetailApplicationName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailBlankRemovedFromDatabase.
        /// </summary>
        internal static string DataLogDetailBlankRemovedFromDatabase
        {
            get { return ResourceManager.GetString("DataLogDetailBlankRemovedFromDatabase", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailEP.
        /// </summary>
        internal static string DataLogDetailEP
        {
            get { return ResourceManager.GetString("DataLogDetailEP", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailFinal.
        /// </summary>
        internal static string DataLogDetailFinal
        {
            get { return ResourceManager.GetString("DataLogDetailFinal", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailGeneral.
        /// </summary>
        internal static string DataLogDetailGeneral
        {
            get { return ResourceManager.GetString("DataLogDetailGeneral", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailId.
        /// </summary>
        internal static string DataLogDetailId
        {
            get { return ResourceManager.GetString("DataLogDetailId", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailOperator.
        /// </summary>
        internal static string DataLogDetailOperator
        {
            get { return ResourceManager.GetString("DataLogDetailOperator", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailReplicate.
        /// </summary>
        internal static string DataLogDetailReplicate
        {
            get { return ResourceManager.GetString("DataLogDetailReplicate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailSample.
        /// </summary>
        internal static string DataLogDetailSample
        {
            get { return ResourceManager.GetString("DataLogDetailSample", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailStandard.
        /// </summary>
        internal static string DataLogDetailStandard
        {
            get { return ResourceManager.GetString("DataLogDetailStandard", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailStatus.
        /// </summary>
        internal static string DataLogDetailStatus
        {
            get { return ResourceManager.GetString("DataLogDetailStatus", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailTemperature.
        /// </summary>
        internal static string DataLogDetailTemperature
        {
            get { return ResourceManager.GetString("DataLogDetailTemperature", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogDetailType.
        /// </summary>
        internal static string DataLogDetailType
        {
            get { return ResourceManager.GetString("DataLogDetailType", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogExportFileAccessError.
        /// </summary>
        internal static string DataLogExportFileAccessError
        {
            get { return ResourceManager.GetString("DataLogExportFileAccessError", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogExportSerializationError.
        /// </summary>
        internal static string DataLogExportSerializationError
        {
            get { return ResourceManager.GetString("DataLogExportSerializationError", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogExportSuccessfull.
        /// </summary>
        internal static string DataLogExportSuccessfull
        {
            get { return ResourceManager.GetString("DataLogExportSuccessfull", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogExportTitle.
        /// </summary>
        internal static string DataLogExportTitle
        {
            get { return ResourceManager.GetString("DataLogExportTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogExportWaitingMessage.
        /// </summary>
        internal static string DataLogExportWaitingMessage
        {
            get { return ResourceManager.GetString("DataLogExportWaitingMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogSyringeDetailFinal.
        /// </summary>
        internal static string DataLogSyringeDetailFinal
        {
            get { return ResourceManager.GetString("DataLogSyringeDetailFinal", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogTitrant.
        /// </summary>
        internal static string DataLogTitrant
        {
            get { return ResourceManager.GetString("DataLogTitrant", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogViewTitle.
        /// </summary>
        internal static string DataLogViewTitle
        {
            get { return ResourceManager.GetString("DataLogViewTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataLogViewWaitMsg.
        /// </summary>
        internal static string DataLogViewWaitMsg
        {
            get { return ResourceManager.GetString("DataLogViewWaitMsg", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DataManagement.
        /// </summary>
        internal static string DataManagement
        {
            get { return ResourceManager.GetString("DataManagement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatabaseVersion.
        /// </summary>
        internal static string DatabaseVersion
        {
            get { return ResourceManager.GetString("DatabaseVersion", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatalogAverageMeasurement.
        /// </summary>
        internal static string DatalogAverageMeasurement
        {
            get { return ResourceManager.GetString("DatalogAverageMeasurement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatalogAverageSysErrorInPer.
        /// </summary>
        internal static string DatalogAverageSysErrorInPer
        {
            get { return ResourceManager.GetString("DatalogAverageSysErrorInPer", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatalogAverageSysErrorInuL.
        /// </summary>
        internal static string DatalogAverageSysErrorInuL
        {
            get { return ResourceManager.GetString("DatalogAverageSysErrorInuL", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatalogBarometricPressure.
        /// </summary>
        internal static string DatalogBarometricPressure
        {
            get { return ResourceManager.GetString("DatalogBarometricPressure", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatalogDeletionInProgress.
        /// </summary>
        internal static string DatalogDeletionInProgress
        {
            get { return ResourceManager.GetString("DatalogDeletionInProgress", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatalogRandomErrorInPer.
        /// </summary>
        internal static string DatalogRandomErrorInPer
        {
            get { return ResourceManager.GetString("DatalogRandomErrorInPer", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatalogRandomErrorInuL.
        /// </summary>
        internal static string DatalogRandomErrorInuL
        {
            get { return ResourceManager.GetString("DatalogRandomErrorInuL", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatalogReplicateTemperature.
        /// </summary>
        internal static string DatalogReplicateTemperature
        {
            get { return ResourceManager.GetString("DatalogReplicateTemperature", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatalogReplicateVolume.
        /// </summary>
        internal static string DatalogReplicateVolume
        {
            get { return ResourceManager.GetString("DatalogReplicateVolume", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatalogRoomHumidity.
        /// </summary>
        internal static string DatalogRoomHumidity
        {
            get { return ResourceManager.GetString("DatalogRoomHumidity", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatalogRoomTemperature.
        /// </summary>
        internal static string DatalogRoomTemperature
        {
            get { return ResourceManager.GetString("DatalogRoomTemperature", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatalogSyringeDetail.
        /// </summary>
        internal static string DatalogSyringeDetail
        {
            get { return ResourceManager.GetString("DatalogSyringeDetail", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DatalogSyringeVolume.
        /// </summary>
        internal static string DatalogSyringeVolume
        {
            get { return ResourceManager.GetString("DatalogSyringeVolume", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DeleteDataLog.
        /// </summary>
        internal static string DeleteDataLog
        {
            get { return ResourceManager.GetString("DeleteDataLog", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DeviceReplace_AppropriateSolventCleaning.
        /// </summary>
        internal static string DeviceReplace_AppropriateSolventCleaning
        {
            get { return ResourceManager.GetString("DeviceReplace_AppropriateSolventCleaning", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DeviceReplace_ReplacementCanceled.
        /// </summary>
        internal static string DeviceReplace_ReplacementCanceled
        {
            get { return ResourceManager.GetString("DeviceReplace_ReplacementCanceled", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DeviceReplace_ReplacementCompleted.
        /// </summary>
        internal static string DeviceReplace_ReplacementCompleted
        {
            get { return ResourceManager.GetString("DeviceReplace_ReplacementCompleted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DeviceReplace_WaterCleaning.
        /// </summary>
        internal static string DeviceReplace_WaterCleaning
        {
            get { return ResourceManager.GetString("DeviceReplace_WaterCleaning", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DisconnectedProbeWhileRun.
        /// </summary>
        internal static string DisconnectedProbeWhileRun
        {
            get { return ResourceManager.GetString("DisconnectedProbeWhileRun", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DisplayInstruction {0}.
        /// </summary>
        internal static string DisplayInstruction
        {
            get { return ResourceManager.GetString("DisplayInstruction", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to DoYouWantToReplaceIt.
        /// </summary>
        internal static string DoYouWantToReplaceIt
        {
            get { return ResourceManager.GetString("DoYouWantToReplaceIt", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ElectrodeCalibration.
        /// </summary>
        internal static string ElectrodeCalibration
        {
            get { return ResourceManager.GetString("ElectrodeCalibration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ElectrodePort1.
        /// </summary>
        internal static string ElectrodePort1
        {
            get { return ResourceManager.GetString("ElectrodePort1", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ElectrodePort2.
        /// </summary>
        internal static string ElectrodePort2
        {
            get { return ResourceManager.GetString("ElectrodePort2", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ElectrodePortUnknown.
        /// </summary>
        internal static string ElectrodePortUnknown
        {
            get { return ResourceManager.GetString("ElectrodePortUnknown", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ElectrodeTitle.
        /// </summary>
        internal static string ElectrodeTitle
        {
            get { return ResourceManager.GetString("ElectrodeTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to an empty string.
        /// </summary>
        internal static string EmptyString
        {
            get { return ResourceManager.GetString("EmptyString", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to EnterWaterTemp.
        /// </summary>
        internal static string EnterWaterTemp
        {
            get { return ResourceManager.GetString("EnterWaterTemp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ErrorInLicenseKeyUpdation.
        /// </summary>
        internal static string ErrorInLicenseKeyUpdation
        {
            get { return ResourceManager.GetString("ErrorInLicenseKeyUpdation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ExcessOfTitrant.
        /// </summary>
        internal static string ExcessOfTitrant
        {
            get { return ResourceManager.GetString("ExcessOfTitrant", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ExcessOfWater.
        /// </summary>
        internal static string ExcessOfWater
        {
            get { return ResourceManager.GetString("ExcessOfWater", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ExportDataLog.
        /// </summary>
        internal static string ExportDataLog
        {
            get { return ResourceManager.GetString("ExportDataLog", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to FirstUsed.
        /// </summary>
        internal static string FirstUsed
        {
            get { return ResourceManager.GetString("FirstUsed", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to -.
        /// </summary>
        internal static string Hyphen
        {
            get { return ResourceManager.GetString("Hyphen", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to InsertUsbDrive.
        /// </summary>
        internal static string InsertUsbDrive
        {
            get { return ResourceManager.GetString("InsertUsbDrive", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to InstrumentInformation.
        /// </summary>
        internal static string InstrumentInformation
        {
            get { return ResourceManager.GetString("InstrumentInformation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Invalid.
        /// </summary>
        internal static string Invalid
        {
            get { return ResourceManager.GetString("Invalid", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to InvalidFormatFromBalance.
        /// </summary>
        internal static string InvalidFormatFromBalance
        {
            get { return ResourceManager.GetString("InvalidFormatFromBalance", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to InvalidLicenseKeyMessage.
        /// </summary>
        internal static string InvalidLicenseKeyMessage
        {
            get { return ResourceManager.GetString("InvalidLicenseKeyMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to IpAddress.
        /// </summary>
        internal static string IpAddress
        {
            get { return ResourceManager.GetString("IpAddress", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to KfMoistureRemoval.
        /// </summary>
        internal static string KfMoistureRemoval
        {
            get { return ResourceManager.GetString("KfMoistureRemoval", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LanguageNotSupported {0}.
        /// </summary>
        internal static string LanguageNotSupported
        {
            get { return ResourceManager.GetString("LanguageNotSupported", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LastTitrantCalibration.
        /// </summary>
        internal static string LastTitrantCalibration
        {
            get { return ResourceManager.GetString("LastTitrantCalibration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyDefaultTemperature.
        /// </summary>
        internal static string LegacyDefaultTemperature
        {
            get { return ResourceManager.GetString("LegacyDefaultTemperature", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyFinalResetMessage.
        /// </summary>
        internal static string LegacyFinalResetMessage
        {
            get { return ResourceManager.GetString("LegacyFinalResetMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyInputManualTemperature.
        /// </summary>
        internal static string LegacyInputManualTemperature
        {
            get { return ResourceManager.GetString("LegacyInputManualTemperature", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyInputName.
        /// </summary>
        internal static string LegacyInputName
        {
            get { return ResourceManager.GetString("LegacyInputName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyInputPhIso.
        /// </summary>
        internal static string LegacyInputPhIso
        {
            get { return ResourceManager.GetString("LegacyInputPhIso", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyIse.
        /// </summary>
        internal static string LegacyIse
        {
            get { return ResourceManager.GetString("LegacyIse", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyLoadingInformation.
        /// </summary>
        internal static string LegacyLoadingInformation
        {
            get { return ResourceManager.GetString("LegacyLoadingInformation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyMetalRedoxColor.
        /// </summary>
        internal static string LegacyMetalRedoxColor
        {
            get { return ResourceManager.GetString("LegacyMetalRedoxColor", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyNew.
        /// </summary>
        internal static string LegacyNew
        {
            get { return ResourceManager.GetString("LegacyNew", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyParameterName.
        /// </summary>
        internal static string LegacyParameterName
        {
            get { return ResourceManager.GetString("LegacyParameterName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyPh.
        /// </summary>
        internal static string LegacyPh
        {
            get { return ResourceManager.GetString("LegacyPh", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyPhIso.
        /// </summary>
        internal static string LegacyPhIso
        {
            get { return ResourceManager.GetString("LegacyPhIso", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyResetSettings.
        /// </summary>
        internal static string LegacyResetSettings
        {
            get { return ResourceManager.GetString("LegacyResetSettings", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacyResetting.
        /// </summary>
        internal static string LegacyResetting
        {
            get { return ResourceManager.GetString("LegacyResetting", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacySavingInformation.
        /// </summary>
        internal static string LegacySavingInformation
        {
            get { return ResourceManager.GetString("LegacySavingInformation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacySelectProbe.
        /// </summary>
        internal static string LegacySelectProbe
        {
            get { return ResourceManager.GetString("LegacySelectProbe", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacySensorName.
        /// </summary>
        internal static string LegacySensorName
        {
            get { return ResourceManager.GetString("LegacySensorName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacySensorNameEmpty.
        /// </summary>
        internal static string LegacySensorNameEmpty
        {
            get { return ResourceManager.GetString("LegacySensorNameEmpty", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacySettings.
        /// </summary>
        internal static string LegacySettings
        {
            get { return ResourceManager.GetString("LegacySettings", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LegacySettingsChoice.
        /// </summary>
        internal static string LegacySettingsChoice
        {
            get { return ResourceManager.GetString("LegacySettingsChoice", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LicenseAlreadyPresent.
        /// </summary>
        internal static string LicenseAlreadyPresent
        {
            get { return ResourceManager.GetString("LicenseAlreadyPresent", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to LicenseKeyEmpty.
        /// </summary>
        internal static string LicenseKeyEmpty
        {
            get { return ResourceManager.GetString("LicenseKeyEmpty", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to MacAddress.
        /// </summary>
        internal static string MacAddress
        {
            get { return ResourceManager.GetString("MacAddress", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to MaintenanceSchedule.
        /// </summary>
        internal static string MaintenanceSchedule
        {
            get { return ResourceManager.GetString("MaintenanceSchedule", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to MaintenanceSummary.
        /// </summary>
        internal static string MaintenanceSummary
        {
            get { return ResourceManager.GetString("MaintenanceSummary", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to MaintenanceSummary_ResetConfirm.
        /// </summary>
        internal static string MaintenanceSummary_ResetConfirm
        {
            get { return ResourceManager.GetString("MaintenanceSummary_ResetConfirm", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Maintenance_Days.
        /// </summary>
        internal static string Maintenance_Days
        {
            get { return ResourceManager.GetString("Maintenance_Days", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Maintenance_InternalStirringActivation.
        /// </summary>
        internal static string Maintenance_InternalStirringActivation
        {
            get { return ResourceManager.GetString("Maintenance_InternalStirringActivation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Maintenance_PumpActivation.
        /// </summary>
        internal static string Maintenance_PumpActivation
        {
            get { return ResourceManager.GetString("Maintenance_PumpActivation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Maintenance_StirringActivation.
        /// </summary>
        internal static string Maintenance_StirringActivation
        {
            get { return ResourceManager.GetString("Maintenance_StirringActivation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Maintenance_SyringeActivation.
        /// </summary>
        internal static string Maintenance_SyringeActivation
        {
            get { return ResourceManager.GetString("Maintenance_SyringeActivation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ManualActivation.
        /// </summary>
        internal static string ManualActivation
        {
            get { return ResourceManager.GetString("ManualActivation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to MaximumNumberOfUsersReached.
        /// </summary>
        internal static string MaximumNumberOfUsersReached
        {
            get { return ResourceManager.GetString("MaximumNumberOfUsersReached", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to MeasureOutOfRange.
        /// </summary>
        internal static string MeasureOutOfRange
        {
            get { return ResourceManager.GetString("MeasureOutOfRange", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to MeasuredTemp.
        /// </summary>
        internal static string MeasuredTemp
        {
            get { return ResourceManager.GetString("MeasuredTemp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to MeasuredTemperature1.
        /// </summary>
        internal static string MeasuredTemperature1
        {
            get { return ResourceManager.GetString("MeasuredTemperature1", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to MeasurementInProgress.
        /// </summary>
        internal static string MeasurementInProgress
        {
            get { return ResourceManager.GetString("MeasurementInProgress", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to MeasurementStable.
        /// </summary>
        internal static string MeasurementStable
        {
            get { return ResourceManager.GetString("MeasurementStable", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to MeasurementUnstable.
        /// </summary>
        internal static string MeasurementUnstable
        {
            get { return ResourceManager.GetString("MeasurementUnstable", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ModelName.
        /// </summary>
        internal static string ModelName
        {
            get { return ResourceManager.GetString("ModelName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NaturalWater25C.
        /// </summary>
        internal static string NaturalWater25C
        {
            get { return ResourceManager.GetString("NaturalWater25C", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NaturalWaterGermanDrinkingWaterRegulation20C.
        /// </summary>
        internal static string NaturalWaterGermanDrinkingWaterRegulation20C
        {
            get { return ResourceManager.GetString("NaturalWaterGermanDrinkingWaterRegulation20C", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NewPassword.
        /// </summary>
        internal static string NewPassword
        {
            get { return ResourceManager.GetString("NewPassword", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NewSample.
        /// </summary>
        internal static string NewSample
        {
            get { return ResourceManager.GetString("NewSample", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to No.
        /// </summary>
        internal static string No
        {
            get { return ResourceManager.GetString("No", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NoApplication.
        /// </summary>
        internal static string NoApplication
        {
            get { return ResourceManager.GetString("NoApplication", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NoData.
        /// </summary>
        internal static string NoData
        {
            get { return ResourceManager.GetString("NoData", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NoElectrodeConnected.
        /// </summary>
        internal static string NoElectrodeConnected
        {
            get { return ResourceManager.GetString("NoElectrodeConnected", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NoLiveMeasureWithPtPtElectrode.
        /// </summary>
        internal static string NoLiveMeasureWithPtPtElectrode
        {
            get { return ResourceManager.GetString("NoLiveMeasureWithPtPtElectrode", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NoOfReplicates.
        /// </summary>
        internal static string NoOfReplicates
        {
            get { return ResourceManager.GetString("NoOfReplicates", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NoOfReplicatesPerEachVolume.
        /// </summary>
        internal static string NoOfReplicatesPerEachVolume
        {
            get { return ResourceManager.GetString("NoOfReplicatesPerEachVolume", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NoOfVolumes.
        /// </summary>
        internal static string NoOfVolumes
        {
            get { return ResourceManager.GetString("NoOfVolumes", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NoOfVolumesCompleted.
        /// </summary>
        internal static string NoOfVolumesCompleted
        {
            get { return ResourceManager.GetString("NoOfVolumesCompleted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NoOfVolumesToBeVerified.
        /// </summary>
        internal static string NoOfVolumesToBeVerified
        {
            get { return ResourceManager.GetString("NoOfVolumesToBeVerified", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NoResult.
        /// </summary>
        internal static string NoResult
        {
            get { return ResourceManager.GetString("NoResult", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NoTitrantUsed.
        /// </summary>
        internal static string NoTitrantUsed
        {
            get { return ResourceManager.GetString("NoTitrantUsed", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to NoValidLicenseFound.
        /// </summary>
        internal static string NoValidLicenseFound
        {
            get { return ResourceManager.GetString("NoValidLicenseFound", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to None.
        /// </summary>
        internal static string None
        {
            get { return ResourceManager.GetString("None", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to OperatorIDMaxChar.
        /// </summary>
        internal static string OperatorIDMaxChar
        {
            get { return ResourceManager.GetString("OperatorIDMaxChar", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to OperatorsDeleteID.
        /// </summary>
        internal static string OperatorsDeleteID
        {
            get { return ResourceManager.GetString("OperatorsDeleteID", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to OperatorsEditID.
        /// </summary>
        internal static string OperatorsEditID
        {
            get { return ResourceManager.GetString("OperatorsEditID", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to OperatorsNewID.
        /// </summary>
        internal static string OperatorsNewID
        {
            get { return ResourceManager.GetString("OperatorsNewID", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Password.
        /// </summary>
        internal static string Password
        {
            get { return ResourceManager.GetString("Password", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PleaseWait.
        /// </summary>
        internal static string PleaseWait
        {
            get { return ResourceManager.GetString("PleaseWait", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PreviousAnalysisRunning.
        /// </summary>
        internal static string PreviousAnalysisRunning
        {
            get { return ResourceManager.GetString("PreviousAnalysisRunning", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PrimeInProgress.
        /// </summary>
        internal static string PrimeInProgress
        {
            get { return ResourceManager.GetString("PrimeInProgress", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PrimingCompleted.
        /// </summary>
        internal static string PrimingCompleted
        {
            get { return ResourceManager.GetString("PrimingCompleted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PrimingCompletedStatus.
        /// </summary>
        internal static string PrimingCompletedStatus
        {
            get { return ResourceManager.GetString("PrimingCompletedStatus", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PrinterError.
        /// </summary>
        internal static string PrinterError
        {
            get { return ResourceManager.GetString("PrinterError", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Probe.
        /// </summary>
        internal static string Probe
        {
            get { return ResourceManager.GetString("Probe", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ProbeDisconnected.
        /// </summary>
        internal static string ProbeDisconnected
        {
            get { return ResourceManager.GetString("ProbeDisconnected", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ProgressofVolumeUnderTest.
        /// </summary>
        internal static string ProgressofVolumeUnderTest
        {
            get { return ResourceManager.GetString("ProgressofVolumeUnderTest", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PropellerStirrer.
        /// </summary>
        internal static string PropellerStirrer
        {
            get { return ResourceManager.GetString("PropellerStirrer", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PumpReplace_ConnectInlet.
        /// </summary>
        internal static string PumpReplace_ConnectInlet
        {
            get { return ResourceManager.GetString("PumpReplace_ConnectInlet", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PumpReplace_DisconnectBothInlets.
        /// </summary>
        internal static string PumpReplace_DisconnectBothInlets
        {
            get { return ResourceManager.GetString("PumpReplace_DisconnectBothInlets", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PumpReplace_DisconnectInlets.
        /// </summary>
        internal static string PumpReplace_DisconnectInlets
        {
            get { return ResourceManager.GetString("PumpReplace_DisconnectInlets", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PumpReplace_EmptyingTubes.
        /// </summary>
        internal static string PumpReplace_EmptyingTubes
        {
            get { return ResourceManager.GetString("PumpReplace_EmptyingTubes", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PumpReplace_PumpCassetteReplacement.
        /// </summary>
        internal static string PumpReplace_PumpCassetteReplacement
        {
            get { return ResourceManager.GetString("PumpReplace_PumpCassetteReplacement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PumpReplace_PurgeProgress.
        /// </summary>
        internal static string PumpReplace_PurgeProgress
        {
            get { return ResourceManager.GetString("PumpReplace_PurgeProgress", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PumpReplace_ReplaceCassette {0}.
        /// </summary>
        internal static string PumpReplace_ReplaceCassette
        {
            get { return ResourceManager.GetString("PumpReplace_ReplaceCassette", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PumpReplace_ReplaceCassettePump {0}.
        /// </summary>
        internal static string PumpReplace_ReplaceCassettePump
        {
            get { return ResourceManager.GetString("PumpReplace_ReplaceCassettePump", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PumpReplace_SelectPump.
        /// </summary>
        internal static string PumpReplace_SelectPump
        {
            get { return ResourceManager.GetString("PumpReplace_SelectPump", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PurgeCompleted.
        /// </summary>
        internal static string PurgeCompleted
        {
            get { return ResourceManager.GetString("PurgeCompleted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PurgeSelection.
        /// </summary>
        internal static string PurgeSelection
        {
            get { return ResourceManager.GetString("PurgeSelection", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PurgeSelectionMessage.
        /// </summary>
        internal static string PurgeSelectionMessage
        {
            get { return ResourceManager.GetString("PurgeSelectionMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PurgeSequence.
        /// </summary>
        internal static string PurgeSequence
        {
            get { return ResourceManager.GetString("PurgeSequence", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to PurgeWarningMessage.
        /// </summary>
        internal static string PurgeWarningMessage
        {
            get { return ResourceManager.GetString("PurgeWarningMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RandomErrorLimitInAbs.
        /// </summary>
        internal static string RandomErrorLimitInAbs
        {
            get { return ResourceManager.GetString("RandomErrorLimitInAbs", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RandomErrorLimitInPercent.
        /// </summary>
        internal static string RandomErrorLimitInPercent
        {
            get { return ResourceManager.GetString("RandomErrorLimitInPercent", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RawDataFromBalance.
        /// </summary>
        internal static string RawDataFromBalance
        {
            get { return ResourceManager.GetString("RawDataFromBalance", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ReagentReplace_ConnectInlet.
        /// </summary>
        internal static string ReagentReplace_ConnectInlet
        {
            get { return ResourceManager.GetString("ReagentReplace_ConnectInlet", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ReagentReplace_Replacement.
        /// </summary>
        internal static string ReagentReplace_Replacement
        {
            get { return ResourceManager.GetString("ReagentReplace_Replacement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ReagentReplace_ReplacementOfThe.
        /// </summary>
        internal static string ReagentReplace_ReplacementOfThe
        {
            get { return ResourceManager.GetString("ReagentReplace_ReplacementOfThe", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ReagentReplace_SameReagent.
        /// </summary>
        internal static string ReagentReplace_SameReagent
        {
            get { return ResourceManager.GetString("ReagentReplace_SameReagent", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ReagentReplace_SelectDevices.
        /// </summary>
        internal static string ReagentReplace_SelectDevices
        {
            get { return ResourceManager.GetString("ReagentReplace_SelectDevices", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ReferenceTemperature.
        /// </summary>
        internal static string ReferenceTemperature
        {
            get { return ResourceManager.GetString("ReferenceTemperature", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RejectAndExit.
        /// </summary>
        internal static string RejectAndExit
        {
            get { return ResourceManager.GetString("RejectAndExit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Rejected.
        /// </summary>
        internal static string Rejected
        {
            get { return ResourceManager.GetString("Rejected", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ReplicateSample.
        /// </summary>
        internal static string ReplicateSample
        {
            get { return ResourceManager.GetString("ReplicateSample", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ReplicateStandard.
        /// </summary>
        internal static string ReplicateStandard
        {
            get { return ResourceManager.GetString("ReplicateStandard", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RoomHumidity.
        /// </summary>
        internal static string RoomHumidity
        {
            get { return ResourceManager.GetString("RoomHumidity", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RoomTemperature.
        /// </summary>
        internal static string RoomTemperature
        {
            get { return ResourceManager.GetString("RoomTemperature", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RunAnalysisAddAutoBackTitrant {0} {1} {2}.
        /// </summary>
        internal static string RunAnalysisAddAutoBackTitrant
        {
            get { return ResourceManager.GetString("RunAnalysisAddAutoBackTitrant", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RunAnalysisAddManuallyBackTitrant {0} {1} {2}.
        /// </summary>
        internal static string RunAnalysisAddManuallyBackTitrant
        {
            get { return ResourceManager.GetString("RunAnalysisAddManuallyBackTitrant", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RunAnalysisBackTitrantFill.
        /// </summary>
        internal static string RunAnalysisBackTitrantFill
        {
            get { return ResourceManager.GetString("RunAnalysisBackTitrantFill", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RunInformationBackTitrant.
        /// </summary>
        internal static string RunInformationBackTitrant
        {
            get { return ResourceManager.GetString("RunInformationBackTitrant", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RunStartKFAdvice.
        /// </summary>
        internal static string RunStartKFAdvice
        {
            get { return ResourceManager.GetString("RunStartKFAdvice", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RunStartPresenterKFStartAdvices.
        /// </summary>
        internal static string RunStartPresenterKFStartAdvices
        {
            get { return ResourceManager.GetString("RunStartPresenterKFStartAdvices", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RunStartPresenterPetroleumStartAdvices.
        /// </summary>
        internal static string RunStartPresenterPetroleumStartAdvices
        {
            get { return ResourceManager.GetString("RunStartPresenterPetroleumStartAdvices", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RunStartPresenterRegularStartAdvices.
        /// </summary>
        internal static string RunStartPresenterRegularStartAdvices
        {
            get { return ResourceManager.GetString("RunStartPresenterRegularStartAdvices", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RunStartPresenterVolumeCalibrationAdvice.
        /// </summary>
        internal static string RunStartPresenterVolumeCalibrationAdvice
        {
            get { return ResourceManager.GetString("RunStartPresenterVolumeCalibrationAdvice", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to RunStart_Blank.
        /// </summary>
        internal static string RunStart_Blank
        {
            get { return ResourceManager.GetString("RunStart_Blank", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SWVersion.
        /// </summary>
        internal static string SWVersion
        {
            get { return ResourceManager.GetString("SWVersion", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SampleAnalysis.
        /// </summary>
        internal static string SampleAnalysis
        {
            get { return ResourceManager.GetString("SampleAnalysis", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SampleName.
        /// </summary>
        internal static string SampleName
        {
            get { return ResourceManager.GetString("SampleName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SampleNameEmpty.
        /// </summary>
        internal static string SampleNameEmpty
        {
            get { return ResourceManager.GetString("SampleNameEmpty", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SamplePreparation_ActionFirstSampleAchieved.
        /// </summary>
        internal static string SamplePreparation_ActionFirstSampleAchieved
        {
            get { return ResourceManager.GetString("SamplePreparation_ActionFirstSampleAchieved", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SamplePreparation_AdditionCompleted.
        /// </summary>
        internal static string SamplePreparation_AdditionCompleted
        {
            get { return ResourceManager.GetString("SamplePreparation_AdditionCompleted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SamplePreparation_AdditionInprogress.
        /// </summary>
        internal static string SamplePreparation_AdditionInprogress
        {
            get { return ResourceManager.GetString("SamplePreparation_AdditionInprogress", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SamplePreparation_DelayFirstSampleIsAchieved.
        /// </summary>
        internal static string SamplePreparation_DelayFirstSampleIsAchieved
        {
            get { return ResourceManager.GetString("SamplePreparation_DelayFirstSampleIsAchieved", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SamplePreparation_MessageForFirstSample.
        /// </summary>
        internal static string SamplePreparation_MessageForFirstSample
        {
            get { return ResourceManager.GetString("SamplePreparation_MessageForFirstSample", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SamplePreparation_MessageForNextSample.
        /// </summary>
        internal static string SamplePreparation_MessageForNextSample
        {
            get { return ResourceManager.GetString("SamplePreparation_MessageForNextSample", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SaveAndExit.
        /// </summary>
        internal static string SaveAndExit
        {
            get { return ResourceManager.GetString("SaveAndExit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SavingTitrantCalibration.
        /// </summary>
        internal static string SavingTitrantCalibration
        {
            get { return ResourceManager.GetString("SavingTitrantCalibration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SavingVolumeCalibration.
        /// </summary>
        internal static string SavingVolumeCalibration
        {
            get { return ResourceManager.GetString("SavingVolumeCalibration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SelectApplicationToUse.
        /// </summary>
        internal static string SelectApplicationToUse
        {
            get { return ResourceManager.GetString("SelectApplicationToUse", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SelectElectrodeToUse.
        /// </summary>
        internal static string SelectElectrodeToUse
        {
            get { return ResourceManager.GetString("SelectElectrodeToUse", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SelectOperatorId.
        /// </summary>
        internal static string SelectOperatorId
        {
            get { return ResourceManager.GetString("SelectOperatorId", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SelectSyringeToVerify.
        /// </summary>
        internal static string SelectSyringeToVerify
        {
            get { return ResourceManager.GetString("SelectSyringeToVerify", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SelectTitrantToCalibrate.
        /// </summary>
        internal static string SelectTitrantToCalibrate
        {
            get { return ResourceManager.GetString("SelectTitrantToCalibrate", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SerialNumber.
        /// </summary>
        internal static string SerialNumber
        {
            get { return ResourceManager.GetString("SerialNumber", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ServiceResetCounter.
        /// </summary>
        internal static string ServiceResetCounter
        {
            get { return ResourceManager.GetString("ServiceResetCounter", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ServiceResetCounterInformation.
        /// </summary>
        internal static string ServiceResetCounterInformation
        {
            get { return ResourceManager.GetString("ServiceResetCounterInformation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ServiceResetCounterStatus.
        /// </summary>
        internal static string ServiceResetCounterStatus
        {
            get { return ResourceManager.GetString("ServiceResetCounterStatus", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ServiceResetCounterWarning.
        /// </summary>
        internal static string ServiceResetCounterWarning
        {
            get { return ResourceManager.GetString("ServiceResetCounterWarning", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Settings.
        /// </summary>
        internal static string Settings
        {
            get { return ResourceManager.GetString("Settings", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SeveralApplicationsContainCalibrationMethod.
        /// </summary>
        internal static string SeveralApplicationsContainCalibrationMethod
        {
            get { return ResourceManager.GetString("SeveralApplicationsContainCalibrationMethod", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SeveralApplicationsContainCalibrationParameters.
        /// </summary>
        internal static string SeveralApplicationsContainCalibrationParameters
        {
            get { return ResourceManager.GetString("SeveralApplicationsContainCalibrationParameters", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SeveralConnectedElectrodesCanBeUsed.
        /// </summary>
        internal static string SeveralConnectedElectrodesCanBeUsed
        {
            get { return ResourceManager.GetString("SeveralConnectedElectrodesCanBeUsed", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SeveralTitrantCanBeCalibrated.
        /// </summary>
        internal static string SeveralTitrantCanBeCalibrated
        {
            get { return ResourceManager.GetString("SeveralTitrantCanBeCalibrated", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SkipExecutionConfirmation.
        /// </summary>
        internal static string SkipExecutionConfirmation
        {
            get { return ResourceManager.GetString("SkipExecutionConfirmation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Standard.
        /// </summary>
        internal static string Standard
        {
            get { return ResourceManager.GetString("Standard", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to StartSyringeTest.
        /// </summary>
        internal static string StartSyringeTest
        {
            get { return ResourceManager.GetString("StartSyringeTest", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to StopExecutionConfirmation.
        /// </summary>
        internal static string StopExecutionConfirmation
        {
            get { return ResourceManager.GetString("StopExecutionConfirmation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Syringe.
        /// </summary>
        internal static string Syringe
        {
            get { return ResourceManager.GetString("Syringe", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Syringe1.
        /// </summary>
        internal static string Syringe1
        {
            get { return ResourceManager.GetString("Syringe1", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Syringe2.
        /// </summary>
        internal static string Syringe2
        {
            get { return ResourceManager.GetString("Syringe2", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeManagement_NoLoadedApplicationUses {0} {1}.
        /// </summary>
        internal static string SyringeManagement_NoLoadedApplicationUses
        {
            get { return ResourceManager.GetString("SyringeManagement_NoLoadedApplicationUses", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeManagement_SelectNewVolume {0}.
        /// </summary>
        internal static string SyringeManagement_SelectNewVolume
        {
            get { return ResourceManager.GetString("SyringeManagement_SelectNewVolume", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeManagement_SelectSyringe.
        /// </summary>
        internal static string SyringeManagement_SelectSyringe
        {
            get { return ResourceManager.GetString("SyringeManagement_SelectSyringe", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeManagement_SyringeManagement.
        /// </summary>
        internal static string SyringeManagement_SyringeManagement
        {
            get { return ResourceManager.GetString("SyringeManagement_SyringeManagement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeManagement_SyringeVolumeChange.
        /// </summary>
        internal static string SyringeManagement_SyringeVolumeChange
        {
            get { return ResourceManager.GetString("SyringeManagement_SyringeVolumeChange", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeManagement_SyringeVolumeUpdated.
        /// </summary>
        internal static string SyringeManagement_SyringeVolumeUpdated
        {
            get { return ResourceManager.GetString("SyringeManagement_SyringeVolumeUpdated", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeManagement_SyringeXVolumeChange.
        /// </summary>
        internal static string SyringeManagement_SyringeXVolumeChange
        {
            get { return ResourceManager.GetString("SyringeManagement_SyringeXVolumeChange", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeManagement_VolumeChangeCanceled.
        /// </summary>
        internal static string SyringeManagement_VolumeChangeCanceled
        {
            get { return ResourceManager.GetString("SyringeManagement_VolumeChangeCanceled", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringePurgeProgress.
        /// </summary>
        internal static string SyringePurgeProgress
        {
            get { return ResourceManager.GetString("SyringePurgeProgress", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_ApplyingSyringeSettings {0}.
        /// </summary>
        internal static string SyringeReplace_ApplyingSyringeSettings
        {
            get { return ResourceManager.GetString("SyringeReplace_ApplyingSyringeSettings", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_ConnectInlet.
        /// </summary>
        internal static string SyringeReplace_ConnectInlet
        {
            get { return ResourceManager.GetString("SyringeReplace_ConnectInlet", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_DisconnectBothInlets.
        /// </summary>
        internal static string SyringeReplace_DisconnectBothInlets
        {
            get { return ResourceManager.GetString("SyringeReplace_DisconnectBothInlets", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_DisconnectBothInletsAppropriateSolvent.
        /// </summary>
        internal static string SyringeReplace_DisconnectBothInletsAppropriateSolvent
        {
            get { return ResourceManager.GetString("SyringeReplace_DisconnectBothInletsAppropriateSolvent", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_EmptyingToBeaker {0}.
        /// </summary>
        internal static string SyringeReplace_EmptyingToBeaker
        {
            get { return ResourceManager.GetString("SyringeReplace_EmptyingToBeaker", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_EmptyingToBottle {0}.
        /// </summary>
        internal static string SyringeReplace_EmptyingToBottle
        {
            get { return ResourceManager.GetString("SyringeReplace_EmptyingToBottle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_InstallSyringe {0}.
        /// </summary>
        internal static string SyringeReplace_InstallSyringe
        {
            get { return ResourceManager.GetString("SyringeReplace_InstallSyringe", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_PistonDown.
        /// </summary>
        internal static string SyringeReplace_PistonDown
        {
            get { return ResourceManager.GetString("SyringeReplace_PistonDown", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_PistonUp.
        /// </summary>
        internal static string SyringeReplace_PistonUp
        {
            get { return ResourceManager.GetString("SyringeReplace_PistonUp", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_RemoveSyringe {0}.
        /// </summary>
        internal static string SyringeReplace_RemoveSyringe
        {
            get { return ResourceManager.GetString("SyringeReplace_RemoveSyringe", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_ReplaceSyringe.
        /// </summary>
        internal static string SyringeReplace_ReplaceSyringe
        {
            get { return ResourceManager.GetString("SyringeReplace_ReplaceSyringe", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_Replacement.
        /// </summary>
        internal static string SyringeReplace_Replacement
        {
            get { return ResourceManager.GetString("SyringeReplace_Replacement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_ScrewOff {0}.
        /// </summary>
        internal static string SyringeReplace_ScrewOff
        {
            get { return ResourceManager.GetString("SyringeReplace_ScrewOff", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_ScrewPiston {0}.
        /// </summary>
        internal static string SyringeReplace_ScrewPiston
        {
            get { return ResourceManager.GetString("SyringeReplace_ScrewPiston", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_SelectNewModel.
        /// </summary>
        internal static string SyringeReplace_SelectNewModel
        {
            get { return ResourceManager.GetString("SyringeReplace_SelectNewModel", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_SelectOption.
        /// </summary>
        internal static string SyringeReplace_SelectOption
        {
            get { return ResourceManager.GetString("SyringeReplace_SelectOption", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_SelectSyringeToReplace.
        /// </summary>
        internal static string SyringeReplace_SelectSyringeToReplace
        {
            get { return ResourceManager.GetString("SyringeReplace_SelectSyringeToReplace", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_ToBeaker {0}.
        /// </summary>
        internal static string SyringeReplace_ToBeaker
        {
            get { return ResourceManager.GetString("SyringeReplace_ToBeaker", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_ToBottle {0}.
        /// </summary>
        internal static string SyringeReplace_ToBottle
        {
            get { return ResourceManager.GetString("SyringeReplace_ToBottle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeReplace_WithCleaning.
        /// </summary>
        internal static string SyringeReplace_WithCleaning
        {
            get { return ResourceManager.GetString("SyringeReplace_WithCleaning", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeTestCompleted.
        /// </summary>
        internal static string SyringeTestCompleted
        {
            get { return ResourceManager.GetString("SyringeTestCompleted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeTestDetailedResults.
        /// </summary>
        internal static string SyringeTestDetailedResults
        {
            get { return ResourceManager.GetString("SyringeTestDetailedResults", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeTestFailed.
        /// </summary>
        internal static string SyringeTestFailed
        {
            get { return ResourceManager.GetString("SyringeTestFailed", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeTestPassed.
        /// </summary>
        internal static string SyringeTestPassed
        {
            get { return ResourceManager.GetString("SyringeTestPassed", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeVerification.
        /// </summary>
        internal static string SyringeVerification
        {
            get { return ResourceManager.GetString("SyringeVerification", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeVerificationAborted.
        /// </summary>
        internal static string SyringeVerificationAborted
        {
            get { return ResourceManager.GetString("SyringeVerificationAborted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SyringeVolumeDispenseInProgress.
        /// </summary>
        internal static string SyringeVolumeDispenseInProgress
        {
            get { return ResourceManager.GetString("SyringeVolumeDispenseInProgress", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemAutoShutoff.
        /// </summary>
        internal static string SystemAutoShutoff
        {
            get { return ResourceManager.GetString("SystemAutoShutoff", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemAutoShutoffMessage.
        /// </summary>
        internal static string SystemAutoShutoffMessage
        {
            get { return ResourceManager.GetString("SystemAutoShutoffMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemBrightness.
        /// </summary>
        internal static string SystemBrightness
        {
            get { return ResourceManager.GetString("SystemBrightness", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemBrightnessMessage.
        /// </summary>
        internal static string SystemBrightnessMessage
        {
            get { return ResourceManager.GetString("SystemBrightnessMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemDateTime.
        /// </summary>
        internal static string SystemDateTime
        {
            get { return ResourceManager.GetString("SystemDateTime", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemDeviceName.
        /// </summary>
        internal static string SystemDeviceName
        {
            get { return ResourceManager.GetString("SystemDeviceName", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemDeviceNameDescription.
        /// </summary>
        internal static string SystemDeviceNameDescription
        {
            get { return ResourceManager.GetString("SystemDeviceNameDescription", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemDeviceNameErrorMessage.
        /// </summary>
        internal static string SystemDeviceNameErrorMessage
        {
            get { return ResourceManager.GetString("SystemDeviceNameErrorMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemLanguage.
        /// </summary>
        internal static string SystemLanguage
        {
            get { return ResourceManager.GetString("SystemLanguage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemLanguageInformation.
        /// </summary>
        internal static string SystemLanguageInformation
        {
            get { return ResourceManager.GetString("SystemLanguageInformation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemNetwork.
        /// </summary>
        internal static string SystemNetwork
        {
            get { return ResourceManager.GetString("SystemNetwork", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOperatorDeleteIdTitle.
        /// </summary>
        internal static string SystemOperatorDeleteIdTitle
        {
            get { return ResourceManager.GetString("SystemOperatorDeleteIdTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOperatorDeleted.
        /// </summary>
        internal static string SystemOperatorDeleted
        {
            get { return ResourceManager.GetString("SystemOperatorDeleted", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOperatorDeletionProgress.
        /// </summary>
        internal static string SystemOperatorDeletionProgress
        {
            get { return ResourceManager.GetString("SystemOperatorDeletionProgress", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOperatorEditIdTitle.
        /// </summary>
        internal static string SystemOperatorEditIdTitle
        {
            get { return ResourceManager.GetString("SystemOperatorEditIdTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOperatorEmpty.
        /// </summary>
        internal static string SystemOperatorEmpty
        {
            get { return ResourceManager.GetString("SystemOperatorEmpty", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOperatorNewPresenterUserDefaultValue.
        /// </summary>
        internal static string SystemOperatorNewPresenterUserDefaultValue
        {
            get { return ResourceManager.GetString("SystemOperatorNewPresenterUserDefaultValue", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOperatorNoOperatorCreated.
        /// </summary>
        internal static string SystemOperatorNoOperatorCreated
        {
            get { return ResourceManager.GetString("SystemOperatorNoOperatorCreated", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOperatorUpdateFailed {0}.
        /// </summary>
        internal static string SystemOperatorUpdateFailed
        {
            get { return ResourceManager.GetString("SystemOperatorUpdateFailed", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOperators.
        /// </summary>
        internal static string SystemOperators
        {
            get { return ResourceManager.GetString("SystemOperators", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOptions.
        /// </summary>
        internal static string SystemOptions
        {
            get { return ResourceManager.GetString("SystemOptions", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOptionsBalance.
        /// </summary>
        internal static string SystemOptionsBalance
        {
            get { return ResourceManager.GetString("SystemOptionsBalance", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOptionsDisplayTemperatureInFahrenheit.
        /// </summary>
        internal static string SystemOptionsDisplayTemperatureInFahrenheit
        {
            get { return ResourceManager.GetString("SystemOptionsDisplayTemperatureInFahrenheit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOptionsExpertMode.
        /// </summary>
        internal static string SystemOptionsExpertMode
        {
            get { return ResourceManager.GetString("SystemOptionsExpertMode", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOptionsPrintDerivativeCurve.
        /// </summary>
        internal static string SystemOptionsPrintDerivativeCurve
        {
            get { return ResourceManager.GetString("SystemOptionsPrintDerivativeCurve", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOptionsPrintMeasurementCurve.
        /// </summary>
        internal static string SystemOptionsPrintMeasurementCurve
        {
            get { return ResourceManager.GetString("SystemOptionsPrintMeasurementCurve", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOptionsSyringeEmptyOnTurnedOff.
        /// </summary>
        internal static string SystemOptionsSyringeEmptyOnTurnedOff
        {
            get { return ResourceManager.GetString("SystemOptionsSyringeEmptyOnTurnedOff", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemOptionsSyringesEmptyOnTurnedOff.
        /// </summary>
        internal static string SystemOptionsSyringesEmptyOnTurnedOff
        {
            get { return ResourceManager.GetString("SystemOptionsSyringesEmptyOnTurnedOff", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemRestoreDefaults.
        /// </summary>
        internal static string SystemRestoreDefaults
        {
            get { return ResourceManager.GetString("SystemRestoreDefaults", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemRestoreWarning.
        /// </summary>
        internal static string SystemRestoreWarning
        {
            get { return ResourceManager.GetString("SystemRestoreWarning", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemRestoredDefaults.
        /// </summary>
        internal static string SystemRestoredDefaults
        {
            get { return ResourceManager.GetString("SystemRestoredDefaults", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemRestoring.
        /// </summary>
        internal static string SystemRestoring
        {
            get { return ResourceManager.GetString("SystemRestoring", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecurity.
        /// </summary>
        internal static string SystemSecurity
        {
            get { return ResourceManager.GetString("SystemSecurity", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecurityDeleteDataLog.
        /// </summary>
        internal static string SystemSecurityDeleteDataLog
        {
            get { return ResourceManager.GetString("SystemSecurityDeleteDataLog", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecurityElectrodeCalibration.
        /// </summary>
        internal static string SystemSecurityElectrodeCalibration
        {
            get { return ResourceManager.GetString("SystemSecurityElectrodeCalibration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecurityEnterPassword.
        /// </summary>
        internal static string SystemSecurityEnterPassword
        {
            get { return ResourceManager.GetString("SystemSecurityEnterPassword", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecurityExportDataLog.
        /// </summary>
        internal static string SystemSecurityExportDataLog
        {
            get { return ResourceManager.GetString("SystemSecurityExportDataLog", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecurityForgotYourPassword.
        /// </summary>
        internal static string SystemSecurityForgotYourPassword
        {
            get { return ResourceManager.GetString("SystemSecurityForgotYourPassword", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecurityItemsList.
        /// </summary>
        internal static string SystemSecurityItemsList
        {
            get { return ResourceManager.GetString("SystemSecurityItemsList", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecurityMaintenanceScheduleAndSummary.
        /// </summary>
        internal static string SystemSecurityMaintenanceScheduleAndSummary
        {
            get { return ResourceManager.GetString("SystemSecurityMaintenanceScheduleAndSummary", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecurityPFC.
        /// </summary>
        internal static string SystemSecurityPFC
        {
            get { return ResourceManager.GetString("SystemSecurityPFC", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecurityPassword.
        /// </summary>
        internal static string SystemSecurityPassword
        {
            get { return ResourceManager.GetString("SystemSecurityPassword", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecuritySampleVolumeCalibration.
        /// </summary>
        internal static string SystemSecuritySampleVolumeCalibration
        {
            get { return ResourceManager.GetString("SystemSecuritySampleVolumeCalibration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecuritySettings.
        /// </summary>
        internal static string SystemSecuritySettings
        {
            get { return ResourceManager.GetString("SystemSecuritySettings", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecuritySyringeVerification.
        /// </summary>
        internal static string SystemSecuritySyringeVerification
        {
            get { return ResourceManager.GetString("SystemSecuritySyringeVerification", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecurityTitrantCalibration.
        /// </summary>
        internal static string SystemSecurityTitrantCalibration
        {
            get { return ResourceManager.GetString("SystemSecurityTitrantCalibration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSecurityWrongPassword.
        /// </summary>
        internal static string SystemSecurityWrongPassword
        {
            get { return ResourceManager.GetString("SystemSecurityWrongPassword", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSetupWaitingMessage.
        /// </summary>
        internal static string SystemSetupWaitingMessage
        {
            get { return ResourceManager.GetString("SystemSetupWaitingMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSoundErrorAlarm.
        /// </summary>
        internal static string SystemSoundErrorAlarm
        {
            get { return ResourceManager.GetString("SystemSoundErrorAlarm", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSoundInformation.
        /// </summary>
        internal static string SystemSoundInformation
        {
            get { return ResourceManager.GetString("SystemSoundInformation", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSoundInstrumentReady.
        /// </summary>
        internal static string SystemSoundInstrumentReady
        {
            get { return ResourceManager.GetString("SystemSoundInstrumentReady", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSoundInstrumentSwitchOff.
        /// </summary>
        internal static string SystemSoundInstrumentSwitchOff
        {
            get { return ResourceManager.GetString("SystemSoundInstrumentSwitchOff", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSoundKeyPress.
        /// </summary>
        internal static string SystemSoundKeyPress
        {
            get { return ResourceManager.GetString("SystemSoundKeyPress", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSoundResultsNoOk.
        /// </summary>
        internal static string SystemSoundResultsNoOk
        {
            get { return ResourceManager.GetString("SystemSoundResultsNoOk", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSoundResultsOk.
        /// </summary>
        internal static string SystemSoundResultsOk
        {
            get { return ResourceManager.GetString("SystemSoundResultsOk", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSoundWrongEntry.
        /// </summary>
        internal static string SystemSoundWrongEntry
        {
            get { return ResourceManager.GetString("SystemSoundWrongEntry", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystemSounds.
        /// </summary>
        internal static string SystemSounds
        {
            get { return ResourceManager.GetString("SystemSounds", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystematicErrorLimitInAbs.
        /// </summary>
        internal static string SystematicErrorLimitInAbs
        {
            get { return ResourceManager.GetString("SystematicErrorLimitInAbs", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to SystematicErrorLimitInPercent.
        /// </summary>
        internal static string SystematicErrorLimitInPercent
        {
            get { return ResourceManager.GetString("SystematicErrorLimitInPercent", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Temp20C.
        /// </summary>
        internal static string Temp20C
        {
            get { return ResourceManager.GetString("Temp20C", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Temp25C.
        /// </summary>
        internal static string Temp25C
        {
            get { return ResourceManager.GetString("Temp25C", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TemperatureCoefficient.
        /// </summary>
        internal static string TemperatureCoefficient
        {
            get { return ResourceManager.GetString("TemperatureCoefficient", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TemperatureCoefficientUnit.
        /// </summary>
        internal static string TemperatureCoefficientUnit
        {
            get { return ResourceManager.GetString("TemperatureCoefficientUnit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TemperatureConductivity.
        /// </summary>
        internal static string TemperatureConductivity
        {
            get { return ResourceManager.GetString("TemperatureConductivity", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TemperatureMode.
        /// </summary>
        internal static string TemperatureMode
        {
            get { return ResourceManager.GetString("TemperatureMode", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TemperatureOutOfRange.
        /// </summary>
        internal static string TemperatureOutOfRange
        {
            get { return ResourceManager.GetString("TemperatureOutOfRange", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TestConditions.
        /// </summary>
        internal static string TestConditions
        {
            get { return ResourceManager.GetString("TestConditions", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TestMode.
        /// </summary>
        internal static string TestMode
        {
            get { return ResourceManager.GetString("TestMode", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TestParameters.
        /// </summary>
        internal static string TestParameters
        {
            get { return ResourceManager.GetString("TestParameters", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TitrantCalibration.
        /// </summary>
        internal static string TitrantCalibration
        {
            get { return ResourceManager.GetString("TitrantCalibration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TitrantCalibrationActionSelectionMessage.
        /// </summary>
        internal static string TitrantCalibrationActionSelectionMessage
        {
            get { return ResourceManager.GetString("TitrantCalibrationActionSelectionMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TitrantCalibrationStartPresenterStartAdvices.
        /// </summary>
        internal static string TitrantCalibrationStartPresenterStartAdvices
        {
            get { return ResourceManager.GetString("TitrantCalibrationStartPresenterStartAdvices", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TitrantTiter.
        /// </summary>
        internal static string TitrantTiter
        {
            get { return ResourceManager.GetString("TitrantTiter", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TitrantTitle.
        /// </summary>
        internal static string TitrantTitle
        {
            get { return ResourceManager.GetString("TitrantTitle", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TotalAnalyses.
        /// </summary>
        internal static string TotalAnalyses
        {
            get { return ResourceManager.GetString("TotalAnalyses", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TurnOffButtonMessage.
        /// </summary>
        internal static string TurnOffButtonMessage
        {
            get { return ResourceManager.GetString("TurnOffButtonMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TurnOffByeMessage.
        /// </summary>
        internal static string TurnOffByeMessage
        {
            get { return ResourceManager.GetString("TurnOffByeMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TurnOffEmptyingSyringeMessage.
        /// </summary>
        internal static string TurnOffEmptyingSyringeMessage
        {
            get { return ResourceManager.GetString("TurnOffEmptyingSyringeMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to TurnOffEmptyingSyringesMessage.
        /// </summary>
        internal static string TurnOffEmptyingSyringesMessage
        {
            get { return ResourceManager.GetString("TurnOffEmptyingSyringesMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to USBReadingWaitingMessage.
        /// </summary>
        internal static string USBReadingWaitingMessage
        {
            get { return ResourceManager.GetString("USBReadingWaitingMessage", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to UnitToConfigureVolumes.
        /// </summary>
        internal static string UnitToConfigureVolumes
        {
            get { return ResourceManager.GetString("UnitToConfigureVolumes", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to UserAlreadyExists.
        /// </summary>
        internal static string UserAlreadyExists
        {
            get { return ResourceManager.GetString("UserAlreadyExists", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ValueEnteredTooHigh.
        /// </summary>
        internal static string ValueEnteredTooHigh
        {
            get { return ResourceManager.GetString("ValueEnteredTooHigh", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ValueEnteredTooLow.
        /// </summary>
        internal static string ValueEnteredTooLow
        {
            get { return ResourceManager.GetString("ValueEnteredTooLow", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to ViewDataLog.
        /// </summary>
        internal static string ViewDataLog
        {
            get { return ResourceManager.GetString("ViewDataLog", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Volume.
        /// </summary>
        internal static string Volume
        {
            get { return ResourceManager.GetString("Volume", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to VolumeCalibration.
        /// </summary>
        internal static string VolumeCalibration
        {
            get { return ResourceManager.GetString("VolumeCalibration", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to VolumeDispense.
        /// </summary>
        internal static string VolumeDispense
        {
            get { return ResourceManager.GetString("VolumeDispense", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to VolumeDispenseInProgressWait.
        /// </summary>
        internal static string VolumeDispenseInProgressWait
        {
            get { return ResourceManager.GetString("VolumeDispenseInProgressWait", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to VolumeUnit.
        /// </summary>
        internal static string VolumeUnit
        {
            get { return ResourceManager.GetString("VolumeUnit", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to VolumesTested.
        /// </summary>
        internal static string VolumesTested
        {
            get { return ResourceManager.GetString("VolumesTested", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to WaitForBalanceMeasurement.
        /// </summary>
        internal static string WaitForBalanceMeasurement
        {
            get { return ResourceManager.GetString("WaitForBalanceMeasurement", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to WaterTempInvalid.
        /// </summary>
        internal static string WaterTempInvalid
        {
            get { return ResourceManager.GetString("WaterTempInvalid", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to WaterTemperature.
        /// </summary>
        internal static string WaterTemperature
        {
            get { return ResourceManager.GetString("WaterTemperature", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to WeightOfSample.
        /// </summary>
        internal static string WeightOfSample
        {
            get { return ResourceManager.GetString("WeightOfSample", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to WeightOfStandard.
        /// </summary>
        internal static string WeightOfStandard
        {
            get { return ResourceManager.GetString("WeightOfStandard", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Yes.
        /// </summary>
        internal static string Yes
        {
            get { return ResourceManager.GetString("Yes", resourceCulture); }
        }

        /// <summary>
        /// Looks up a localized string similar to 0.
        /// </summary>
        internal static string ZeroValue
        {
            get { return ResourceManager.GetString("ZeroValue", resourceCulture); }
        }
    }
}
