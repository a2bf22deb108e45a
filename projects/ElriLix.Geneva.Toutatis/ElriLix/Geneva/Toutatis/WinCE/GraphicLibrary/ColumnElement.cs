/*
 * Holds the settings for one grid column: header text, width, minimum width, fill weight and text
 * alignment. It is a plain data holder with no behaviour. Only the constructor sets defaults;
 * HeaderText stays null and MinimumWidth stays 0 until assigned.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// Defines a data element that is a column in the grid.
    /// <para>Specification 41.2.9 for the control element.</para>
    /// </summary>
    public class ColumnElement
    {
        /// <summary>
        /// Initializes a new instance of the ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.ColumnElement class.
        /// </summary>
        public ColumnElement()
        {
            // The fill weight defaults to 100 and the width to 75. Alignment is never set, so it
            // takes the enum's zero value, MiddleCenter.
            FillWeight = 100;
            Width = 75;
        }

        /// <summary>
        /// Gets or sets the column header text.
        /// <para>Specification 41.2.9 for the control element.</para>
        /// </summary>
        public string HeaderText
        {
            get;
            set;
        }
      
        /// <summary>
        /// Gets or sets the width of the column.
        /// <para>Specification 41.2.9 for the control element.</para>
        /// </summary>
        public int Width
        {
            get;
            set;
        }

        /// <summary>
        /// The allignement of the text in the column ( header, and rows).
        /// <para>Specification 41.2.9 for the control element.</para>
        /// </summary>
        public CellTextAlignment Alignment
        {
            // This one alignment value covers both the header and the rows of the column.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the fill weight.
        /// <para>Specification 41.2.9 for the control element.</para>
        /// </summary>
        public float FillWeight
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the minimum width.
        /// <para>Specification 41.2.9 for the control element.</para>
        /// </summary>
        public int MinimumWidth
        {
            get;
            set;
        }
    }
}
