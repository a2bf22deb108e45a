/*
 * Holds the data for one grid row: a pixel height and the row's cell texts as a string array. The
 * default constructor gives height 18 and an empty array, while the second constructor stores
 * exactly what it is given.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// Defines an operator element that is row of the grid.
    /// <para>Specification 41.2.9 for the control element.</para>
    /// </summary>
    public class RowElement
    {
        /// <summary>
        /// Initializes a new instance of the ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.RowElement.
        /// </summary>
        public RowElement()
        {
            // An empty array rather than null lets code read Data.Length without a null check on a
            // default-built row.
            Data = new string[0];
            Height = Constants.RowHeight;
        }
        
        /// <summary>
        /// Initializes a new instance of the ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.RowElement class.
        /// </summary>
        /// <param name="height">The height of this row.</param>
        /// <param name="data">The data to display in the row.</param>        
        public RowElement (int height, string[] data)
        {
            Height = height;
            // The caller's array reference is kept as is, not copied, so later edits to that array
            // show up in this row. A null array is accepted.
            Data = data;
        }
        
        /// <summary>
        /// Gets or sets the height of this row.
        /// <para>Specification 41.2.9 for the control element.</para>
        /// </summary>
        public int Height
        {
            get;
            set;
        }
       
        /// <summary>
        /// Gets or sets the data presented in this row.
        /// <para>Specification 41.2.9 for the control element.</para>
        /// </summary>
        public string[] Data
        {
            get;
            set;
        }

        /// <summary>
        /// Overrides the ToString method.
        /// </summary>
        /// <returns>a string representing the row element.</returns>
        public override string ToString()
        {
            // The text is a constant and includes neither the height nor the data.
            return "RowData Item";
        }
    }
}
