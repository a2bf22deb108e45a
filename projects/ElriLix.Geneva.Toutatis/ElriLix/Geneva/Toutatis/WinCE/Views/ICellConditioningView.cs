using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// Cell conditioning view for the WinCe application.
    /// </summary>
    public interface ICellConditioningView : IRunMethodBaseView
    {
        /// <summary>
        /// Create the cell representation
        /// </summary>
        /// <param name="cellState">State of the cell</param>
        /// <param name="cellDrift">Cell drift</param>
        void CreateCellRepresentation(string cellState, string cellDrift);

        /// <summary>
        /// Update the cell representation with new data.
        /// </summary>
        /// <param name="cellState">State of the cell</param>
        /// <param name="cellDrift">Cell drift</param>
        void UpdateCellRepresentation(string cellState, string cellDrift);

        /// <summary>
        /// Delete the cell representation.
        /// </summary>
        void DeleteCellRepresentation();

        /// <summary>
        /// Sets the cell drift threshold
        /// </summary>
        string CellDriftThreshold { set; }

        /// <summary>
        /// Sets the temperature of the cell
        /// </summary>
        string Temperature { set; }

        /// <summary>
        /// Sets the stability progress of the cell
        /// </summary>
        int StabilityProgress { set; }

        /// <summary>
        /// Hide the cell stability progress if the cell is iron limited
        /// </summary>
        bool HideStabilityProgress { set; }

        /// <summary>
        /// Sets the action.
        /// </summary>
        string Action { set; }

        /// <summary>
        /// Stirring speed.
        /// </summary>
        int StirringSpeedPercent { set; }

        /// <summary>
        /// Sets the duration of the cell conditioning
        /// </summary>
        string Duration { set; }
    }
}
