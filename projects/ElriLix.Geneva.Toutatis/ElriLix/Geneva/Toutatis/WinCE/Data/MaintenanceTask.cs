/*
 * Describes one maintenance action: its type, its Periodicity and how many times it has been done,
 * plus three text forms of the type. ScheduleDescription asks EnumHelper for the type's
 * description. SummaryDescription and Description pick resource strings through if-else chains
 * over the task types, and any type without a branch yields an empty string.
 */
using System;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.Data.Properties;


namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// MaintenanceSchedule.Reset creates each task with NumberTimes 0 and its own Periodicity.
    /// </summary>
    public class MaintenanceTask
    {
        /// <summary>
        /// Type of the maintenance task
        /// </summary>
        public MaintenanceTaskType Type { get; set; }

        /// <summary>
        /// Computed on every read from Type, so changing Type changes this text at once; the same
        /// holds for the two properties below.
        /// </summary>
        public string ScheduleDescription
        { 
            get 
            { 
                return EnumHelper.GetDescription(Type);
            } 
        }

        /// <summary>
        /// Short resource text per task type. Each of the eleven handled types has its own string,
        /// and the two tube checks are kept separate. A new MaintenanceTaskType added without a
        /// branch here shows as an empty summary.
        /// </summary>
        public string SummaryDescription
        { 
            get 
            { 
                // Checks run top to bottom and stop at the first match; since each compares
                // against a single value, their order does not change the result.
                if (this.Type == MaintenanceTaskType.MaintenanceService) 
                { 
                    return WinCEDataResources.MaintenanceSummary_MaintenanceService; 
                }
                else if (this.Type == MaintenanceTaskType.ReplaceSyringe) 
                { 
                    return WinCEDataResources.MaintenanceSummary_ReplaceSyringe; 
                }
                else if (this.Type == MaintenanceTaskType.ReplaceValve) 
                { 
                    return WinCEDataResources.MaintenanceSummary_ReplaceValve; 
                }
                else if (this.Type == MaintenanceTaskType.CheckValveTubs) 
                { 
                    return WinCEDataResources.MaintenanceSummary_CheckValveTubs; 
                }
                else if (this.Type == MaintenanceTaskType.ReplaceCassette) 
                { 
                    return WinCEDataResources.MaintenanceSummary_ReplaceCassette; 
                }
                else if (this.Type == MaintenanceTaskType.CheckPumpTubs) 
                { 
                    return WinCEDataResources.MaintenanceSummary_CheckPumpTubs; 
                }
                else if (this.Type == MaintenanceTaskType.CheckBottleClosure) 
                { 
                    return WinCEDataResources.MaintenanceSummary_CheckBottleClosure; 
                }
                else if (this.Type == MaintenanceTaskType.MaintenanceScheduleCleanMtc695) 
                { 
                    return WinCEDataResources.MaintenanceSummary_CleanMTC695; 
                }
                else if (this.Type == MaintenanceTaskType.ReplaceDesiccantKf) 
                { 
                    return WinCEDataResources.MaintenanceSummary_ReplaceDesiccantKF; 
                }
                else if (this.Type == MaintenanceTaskType.ReplaceVitonRing) 
                { 
                    return WinCEDataResources.MaintenanceSummary_ReplaceVitonRing; 
                }
                else if (this.Type == MaintenanceTaskType.CheckAllTubes) 
                { 
                    return WinCEDataResources.MaintenanceSummary_CheckAllTubes;
                }
                // Fallback for any type not matched above; callers get an empty string, never
                // null.
                return string.Empty;
            }
        }

        /// <summary>
        /// Longer resource text per task type. Unlike SummaryDescription, CheckValveTubs and
        /// CheckPumpTubs share one text, Maintenance_CheckTubs, so both tube checks display the
        /// same description.
        /// </summary>
        public string Description 
        {  
            get 
            { 
                if (this.Type == MaintenanceTaskType.MaintenanceService) 
                {
                    return WinCEDataResources.Maintenance_MaintenanceService; 
                } 
                else if (this.Type == MaintenanceTaskType.ReplaceSyringe) 
                {
                    return WinCEDataResources.Maintenance_ReplaceSyringe; 
                } 
                else if (this.Type == MaintenanceTaskType.ReplaceValve) 
                {
                    return WinCEDataResources.Maintenance_ReplaceValve; 
                } 
                else if (this.Type == MaintenanceTaskType.CheckValveTubs || this.Type == MaintenanceTaskType.CheckPumpTubs) 
                {
                    return WinCEDataResources.Maintenance_CheckTubs; 
                }
                else if (this.Type == MaintenanceTaskType.ReplaceCassette) 
                {
                    return WinCEDataResources.Maintenance_ReplaceCassette; 
                } 
                else if (this.Type == MaintenanceTaskType.CheckBottleClosure) 
                {
                    return WinCEDataResources.Maintenance_CheckBottleClosure; 
                } 
                else if (this.Type == MaintenanceTaskType.MaintenanceScheduleCleanMtc695) 
                {
                    return WinCEDataResources.Maintenance_CleanMTC695; 
                } 
                else if (this.Type == MaintenanceTaskType.ReplaceDesiccantKf) 
                {
                    return WinCEDataResources.Maintenance_ReplaceDesiccantKF; 
                } 
                else if (this.Type == MaintenanceTaskType.ReplaceVitonRing) 
                {
                    return WinCEDataResources.Maintenance_ReplaceVitonRing; 
                } 
                else if (this.Type == MaintenanceTaskType.CheckAllTubes) 
                {
                    return WinCEDataResources.Maintenance_CheckAllTubes;
                }
                // Same empty-string fallback as SummaryDescription; both chains need a branch when
                // a task type is added.
                return string.Empty;
            } 
        }

        /// <summary>
        /// Periodicity of the task
        /// </summary>
        public Periodicity Periodicity { get; set; }

        /// <summary>
        /// Number of times the task has been performed
        /// </summary>
        public int NumberTimes { get; set; }
    }
}
