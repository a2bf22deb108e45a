using System;
using System.Collections.ObjectModel;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Provide services dedicated to the burette.
    /// </summary>
    public interface IBurette
    {
        /// <summary>
        /// Sets the parameters of the first syringe.
        /// </summary>
        SyringeParameters SyringeOneParameters { set; }

        /// <summary>
        /// Sets the parameters of the second syringe.
        /// </summary>
        SyringeParameters SyringeTwoParameters { set; }

        /// <summary>
        /// Fills the syringes.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool Fill();

        /// <summary>
        /// Delivers the given volume with the given syringe.
        /// </summary>
        /// <param name="syringeId">The syringe id.</param>
        /// <param name="volume">The volume.</param>
        /// <returns>True on success. Otherwise false.</returns>
        bool Deliver(SyringeId syringeId, double volume);

        /// <summary>
        /// Gets the minimum delivering volume of the given syringe.
        /// </summary>
        /// <param name="syringeId">The syringe id.</param>
        /// <returns>The minimum delivering volume.</returns>
        double GetMinimumDeliveringVolume(SyringeId syringeId);

        /// <summary>
        /// Gets whether dosing needs a refill or not.
        /// </summary>
        bool IsDoseNeedRefill { get; }

        /// <summary>
        /// Doses with the given syringe at the given flow rate.
        /// </summary>
        /// <param name="syringeId">The syringe id.</param>
        /// <param name="flowRate">The flow rate.</param>
        /// <returns>True on success. Otherwise false.</returns>
        bool Dose(SyringeId syringeId, double flowRate);

        /// <summary>
        /// Gets the maximum dosing flow rate of the given syringe.
        /// </summary>
        /// <param name="syringeId">The syringe id.</param>
        /// <returns>The maximum dosing flow rate.</returns>
        double GetMaximumDosingFlowRate(SyringeId syringeId);

        /// <summary>
        /// Gets the minimum dosing flow rate of the given syringe.
        /// </summary>
        /// <param name="syringeId">The syringe id.</param>
        /// <returns>The minimum dosing flow rate.</returns>
        double GetMinimumDosingFlowRate(SyringeId syringeId);

        /// <summary>
        /// Empties the given syringe to the beaker.
        /// </summary>
        /// <param name="syringeId">The syringe id.</param>
        /// <returns>True on success. Otherwise false.</returns>
        bool EmptyToBeaker(SyringeId syringeId);

        /// <summary>
        /// Empties all syringes to the beaker.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool EmptyToBeakerAll();

        /// <summary>
        /// Empties the syringes to the bottle.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool EmptyToBottle();

        /// <summary>
        /// Gets whether the first fill was well performed or not.
        /// </summary>
        bool FirstFillWellPerfomed { get; }

        /// <summary>
        /// Empties the syringes to the bottle while the application is closing.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool EmptyToBottleClosingApplication();

        /// <summary>
        /// Fills the syringes manually.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool ManualFill();

        /// <summary>
        /// Purges all syringes.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool PurgeAll();

        /// <summary>
        /// Purges the given syringe.
        /// </summary>
        /// <param name="syringeId">The syringe id.</param>
        /// <returns>True on success. Otherwise false.</returns>
        bool PurgeOne(SyringeId syringeId);

        /// <summary>
        /// Rinses all syringes.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool RinseAll();

        /// <summary>
        /// Rinses the given syringe.
        /// </summary>
        /// <param name="syringeId">The syringe id.</param>
        /// <returns>True on success. Otherwise false.</returns>
        bool RinseOne(SyringeId syringeId);

        /// <summary>
        /// Moves all syringes down for replacement.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool ReplaceMoveDownAll();

        /// <summary>
        /// Stops the current operation.
        /// </summary>
        /// <returns>True on success. Otherwise false.</returns>
        bool StopOperation();

        /// <summary>
        /// Gets the timestamped delivered volume of the given syringe.
        /// </summary>
        /// <param name="syringeId">The syringe id.</param>
        /// <param name="deliveredVolume">The timestamped delivered volume.</param>
        /// <returns>True on success. Otherwise false.</returns>
        bool GetTimeStampedDeliveredVolume(SyringeId syringeId, TimeStampedVolume deliveredVolume);

        /// <summary>
        /// Gets the size of the given syringe.
        /// </summary>
        /// <param name="syringeId">The syringe id.</param>
        /// <returns>The syringe size.</returns>
        double GetSyringeSize(SyringeId syringeId);

        /// <summary>
        /// Gets the count of syringes.
        /// </summary>
        int SyringesCount { get; }

        /// <summary>
        /// Gets the installed syringes.
        /// </summary>
        ReadOnlyCollection<SyringeId> InstalledSyringes { get; }

        /// <summary>
        /// Gets the state of the burette.
        /// </summary>
        BuretteState State { get; }

        /// <summary>
        /// Occurs when an operation is completed.
        /// </summary>
        event EventHandler<EventArgs> OperationCompleted;
    }
}
