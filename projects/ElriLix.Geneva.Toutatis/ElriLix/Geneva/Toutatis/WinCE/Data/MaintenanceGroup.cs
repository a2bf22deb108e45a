using System;
using System.Collections.Generic;
using ElriLix.Geneva.WinCE.Tools;


namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class MaintenanceGroup
    {
        #region Constructor
        public MaintenanceGroup()
            : base()
        {
            this.MaintenanceTasks = new List<MaintenanceTask>();
        }
        #endregion Constructor

        /// <summary>
        /// Get the type of the group
        /// </summary>
        public MaintenanceGroupType Type { get; set; }

        /// <summary>
        /// Get the description of a group
        /// </summary>
        public string Description
        {
            get
            {
                return EnumHelper.GetDescription(Type);
            }
        }

        /// <summary>
        /// All the tasks for the group
        /// </summary>
        public List<MaintenanceTask> MaintenanceTasks { get; set; }
    }
}
