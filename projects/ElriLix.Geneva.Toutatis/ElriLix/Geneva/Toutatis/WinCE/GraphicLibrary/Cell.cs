/*
 * Offers string access to the cells of a Renvaren SmartGrid through a row and column indexer. It
 * keeps no data of its own; every read and write goes straight to the parent grid's Cells.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    using Renvaren.Controls.SmartGrid;

    /// <summary>
    /// Defines the cells of the grid.
    /// <para>Specification 41.2.9 for the control element.</para>
    /// </summary>
    public class Cell
    {
        /// <summary>The parent grid of the cell.</summary>
        private readonly SmartGrid _parent;

        /// <summary>
        /// Initializes a new instance of the <see cref="Cell"/> class.
        /// </summary>
        /// <param name="parent">The parent grid of the cell.</param>
        internal Cell(SmartGrid parent)
        {
            // The grid reference is fixed at construction. The constructor is internal, so only
            // this library can create a Cell.
            _parent = parent;
        }

        /// <summary>
        /// Gets or sets the data of a cell as a string.
        /// <para>Specification 41.2.9 for the control element.</para>
        /// </summary>
        /// <param name="row">The row position.</param>
        /// <param name="column">The column position.</param>
        /// <returns>A <see cref="string"/> as we consider every data is a string.</returns>
        public string this[int row, int column] 
        {
            get
            {
                // The stored data is turned into text with ToString. A cell whose Data is null
                // throws NullReferenceException here.
                return _parent.Cells[row, column].Data.ToString();
            }

            set
            {
                // The value is stored as a string, so later reads return it unchanged.
                _parent.Cells[row, column].Data = value;
            }
        }
    }
}
