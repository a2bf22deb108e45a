/*
 * Holds the instrument's maintenance plan as three group lists plus one service task, and Reset
 * rebuilds the whole default plan. Reset first creates the yearly service task stamped with the
 * current time, then calls one helper per group. Each helper copies that service date into every
 * task it creates, so all periods start together. Burette and pump groups go into their own typed
 * lists, while the bottle, probe and Kf groups go into MaintenanceGroups. The constructor only
 * creates empty lists, so MaintenanceService stays null until Reset runs.
 */
using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;


namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class MaintenanceSchedule
    {
        #region Properties
        /// <summary>
        /// Get a list of groups for the maintenance operation
        /// </summary>
        public List<MaintenanceGroup> MaintenanceGroups { get; set; }
        
        /// <summary>
        /// Get a list of groups for the maintenance operation
        /// </summary>
        public List<MaintenanceBuretteGroup> MaintenanceBuretteGroups { get; set; }

        /// <summary>
        /// Get a list of groups for the maintenance operation
        /// </summary>
        public List<MaintenancePumpGroup> MaintenancePumpGroups { get; set; }

        /// <summary>
        /// Public field rather than property; it is null after construction and replaced by Reset,
        /// whose helpers read its Periodicity.Date as the start date of every other task.
        /// </summary>
        public MaintenanceTask MaintenanceService;
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Initialize a new instance of the ElriLix.Geneva.Toutatis.Data.MaintenanceSchedule class
        /// </summary>
        public MaintenanceSchedule() : base()
        {
            this.MaintenanceGroups = new List<MaintenanceGroup>();
            this.MaintenanceBuretteGroups = new List<MaintenanceBuretteGroup>();
            this.MaintenancePumpGroups = new List<MaintenancePumpGroup>();
        }
        #endregion Constructors

        /// <summary>
        /// Reset all maintenance periodicity
        /// </summary>
        public void Reset()
        {
            // Clearing before rebuilding stops repeated Reset calls from piling up duplicate
            // groups. After one Reset the lists hold 2 burette groups, 3 pump groups and 3 other
            // groups.
            this.MaintenanceGroups.Clear();
            MaintenanceBuretteGroups.Clear();
            MaintenancePumpGroups.Clear();

            // Must be assigned before the helpers below run, since each reads
            // MaintenanceService.Periodicity.Date; calling them first would throw a
            // NullReferenceException. DateTime.Now is read once here, so every task shares the
            // same start instant, and unlike the other tasks no Limit is assigned.
            this.MaintenanceService = new MaintenanceTask()
            {
                Type = MaintenanceTaskType.MaintenanceService,
                NumberTimes = 0,
                Periodicity = new Periodicity()
                {
                    Date = DateTime.Now,
                    Value = 12,
                    Unit = PeriodicityUnit.Months,
                }
            };
            // One burette group per syringe, each with its own task objects, so editing one
            // syringe's schedule leaves the other's untouched.
            ResetBuretteGroup(SyringeId.One);
            ResetBuretteGroup(SyringeId.Two);
            // Pump groups cover both internal pumps and the external one: three groups with two
            // tasks each.
            ResetPumpGroup(PumpId.One);
            ResetPumpGroup(PumpId.Two);
            ResetPumpGroup(PumpId.External);
            // These three helpers append to MaintenanceGroups in order: bottles, probes, then Kf.
            ResetBottlesGroup();
            ResetProbeGroup();
            ResetKfGroup();
            
        }

        /// <summary>
        /// Builds three yearly syringe tasks (replace syringe, replace valve, check valve tubs) for
        /// the given syringe. Each period is 12 months with an allowed range of 1 to 24. Since
        /// Periodicity counts a month as 30 days, a task reset today reports 360 days remaining.
        /// </summary>
        private void ResetBuretteGroup(SyringeId pSyringeId)
        {
            MaintenanceBuretteGroup group = new MaintenanceBuretteGroup()
            {
                Type = MaintenanceGroupType.Syringes,
                SyringeId = pSyringeId
            };
            // Each task gets a new Periodicity and Range, so no two tasks share a mutable object.
            group.MaintenanceTasks.Add(
                new MaintenanceTask()
                {
                    Type = MaintenanceTaskType.ReplaceSyringe,
                    NumberTimes = 0,
                    Periodicity = new Periodicity()
                    { 
                        Date = MaintenanceService.Periodicity.Date, 
                        Value = 12, 
                        Unit = PeriodicityUnit.Months,
                        Limit = new Range()
                        {
                            Minimum = 1,
                            Maximum = 24
                        }
                    }
                });
            group.MaintenanceTasks.Add(
                new MaintenanceTask()
                {
                    Type = MaintenanceTaskType.ReplaceValve,
                    NumberTimes = 0,
                    Periodicity = new Periodicity()
                    { 
                        Date = MaintenanceService.Periodicity.Date, 
                        Value = 12, 
                        Unit = PeriodicityUnit.Months,
                        Limit = new Range()
                        {
                            Minimum = 1,
                            Maximum = 24
                        }
                    }
                });
            group.MaintenanceTasks.Add(
                new MaintenanceTask()
                {
                    Type = MaintenanceTaskType.CheckValveTubs,
                    NumberTimes = 0,
                    Periodicity = new Periodicity()
                    { 
                        Date = MaintenanceService.Periodicity.Date, 
                        Value = 12, 
                        Unit = PeriodicityUnit.Months,
                        Limit = new Range()
                        {
                            Minimum = 1,
                            Maximum = 24
                        }
                    }
                });
            // Added to MaintenanceBuretteGroups, not MaintenanceGroups, so code reading only the
            // general list will not see syringe groups.
            this.MaintenanceBuretteGroups.Add(group);
        }

        /// <summary>
        /// Builds two yearly pump tasks, replace cassette and check pump tubs, each 12 months
        /// within a range of 1 to 24, and stores the group in MaintenancePumpGroups.
        /// </summary>
        private void ResetPumpGroup(PumpId pPumpId)
        {
            MaintenancePumpGroup group = new MaintenancePumpGroup()
            {
                Type = MaintenanceGroupType.Pumps,
                PumpId = pPumpId
            };
            group.MaintenanceTasks.Add(
                new MaintenanceTask()
                {
                    Type = MaintenanceTaskType.ReplaceCassette,
                    NumberTimes = 0,
                    Periodicity = new Periodicity()
                    { 
                        Date = MaintenanceService.Periodicity.Date, 
                        Value = 12, 
                        Unit = PeriodicityUnit.Months,
                        Limit = new Range()
                        {
                            Minimum = 1,
                            Maximum = 24
                        }
                    }
                });
            group.MaintenanceTasks.Add(
                new MaintenanceTask()
                {
                    Type = MaintenanceTaskType.CheckPumpTubs,
                    NumberTimes = 0,
                    Periodicity = new Periodicity()
                    { 
                        Date = MaintenanceService.Periodicity.Date, 
                        Value = 12, 
                        Unit = PeriodicityUnit.Months,
                        Limit = new Range()
                        {
                            Minimum = 1,
                            Maximum = 24
                        }
                    }
                });
            this.MaintenancePumpGroups.Add(group);
        }

        /// <summary>
        /// A single yearly bottle-closure check, 12 months within a range of 1 to 24, added to the
        /// general MaintenanceGroups list.
        /// </summary>
        private void ResetBottlesGroup()
        {
            MaintenanceGroup group = new MaintenanceGroup()
            {
                Type = MaintenanceGroupType.Bottles
            };
            group.MaintenanceTasks.Add(
                new MaintenanceTask()
                {
                    Type = MaintenanceTaskType.CheckBottleClosure,
                    NumberTimes = 0,
                    Periodicity = new Periodicity()
                    { 
                        Date = MaintenanceService.Periodicity.Date, 
                        Value = 12, 
                        Unit = PeriodicityUnit.Months,
                        Limit = new Range()
                        {
                            Minimum = 1,
                            Maximum = 24
                        }
                    }
                });
            this.MaintenanceGroups.Add(group);
        }

        /// <summary>
        /// Probe group with one weekly cleaning task: 7 days within a range of 1 to 30, so right
        /// after Reset DaysRemaining gives 7 - 0 = 7.
        /// </summary>
        private void ResetProbeGroup()
        {
            MaintenanceGroup group = new MaintenanceGroup()
            {
                Type = MaintenanceGroupType.Probes
            };
            group.MaintenanceTasks.Add(
                new MaintenanceTask()
                {
                    Type = MaintenanceTaskType.MaintenanceScheduleCleanMtc695,
                    NumberTimes = 0,
                    Periodicity = new Periodicity()
                    { 
                        Date = MaintenanceService.Periodicity.Date, 
                        Value = 7, 
                        Unit = PeriodicityUnit.Days,
                        Limit = new Range()
                        {
                            Minimum = 1,
                            Maximum = 30
                        }
                    }
                });
            this.MaintenanceGroups.Add(group);
        }


        /// <summary>
        /// The Kf group mixes units. The Viton ring task is yearly (12 months, range 1 to 24),
        /// while desiccant replacement and the all-tubes check are weekly (7 days, range 1 to 30).
        /// With a month counted as 30 days by Periodicity, the ring's period is 360 days against 7
        /// for the other two.
        /// </summary>
        private void ResetKfGroup()
        {
            MaintenanceGroup group = new MaintenanceGroup()
            {
                Type = MaintenanceGroupType.Kf
            };
            group.MaintenanceTasks.Add(
                new MaintenanceTask()
                {
                    Type = MaintenanceTaskType.ReplaceVitonRing,
                    NumberTimes = 0,
                    Periodicity = new Periodicity()
                    { 
                        Date = MaintenanceService.Periodicity.Date, 
                        Value = 12, 
                        Unit = PeriodicityUnit.Months,
                        Limit = new Range()
                        {
                            Minimum = 1,
                            Maximum = 24
                        }
                    }
                });
            group.MaintenanceTasks.Add(
                new MaintenanceTask()
                {
                    Type = MaintenanceTaskType.ReplaceDesiccantKf,
                    NumberTimes = 0,
                    Periodicity = new Periodicity()
                        {
                            Date = MaintenanceService.Periodicity.Date, 
                            Value = 7, 
                            Unit = PeriodicityUnit.Days,
                            Limit = new Range()
                        {
                            Minimum = 1,
                            Maximum = 30
                        }
                    }
                });
            group.MaintenanceTasks.Add(
                new MaintenanceTask()
                {
                    Type = MaintenanceTaskType.CheckAllTubes,
                    NumberTimes = 0,
                    Periodicity = new Periodicity()
                    { 
                        Date = MaintenanceService.Periodicity.Date, 
                        Value = 7, 
                        Unit = PeriodicityUnit.Days,
                        Limit = new Range()
                        {
                            Minimum = 1,
                            Maximum = 30
                        }
                    }
                });
            // Added last, so the Kf group is the third entry of MaintenanceGroups after a Reset.
            MaintenanceGroups.Add(group);
        }
    }
}
