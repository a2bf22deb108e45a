/*
 * One result shown by a ResultBox: a main text, a secondary text and a status that colours both.
 * It is a plain holder; the box follows changes only when the item is put back into its Items
 * collection (Items[i] = item raises an Update).
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    /// <summary>
    /// Represents a result line (main and secondary text) of a result box.
    /// </summary>
    public class ResultItem
    {
        /// <summary>
        /// Creates an empty result with the Ok status.
        /// </summary>
        public ResultItem()
        {
        }

        /// <summary>
        /// Creates a result with its status and texts.
        /// </summary>
        public ResultItem(ResultStatus status, string mainResultText, string secondaryResultText)
        {
            Status = status;
            MainResultText = mainResultText;
            SecondaryResultText = secondaryResultText;
        }

        /// <summary>
        /// Gets or sets the main (large) text.
        /// </summary>
        public string MainResultText { get; set; }

        /// <summary>
        /// Gets or sets the secondary text, shown under the main text.
        /// </summary>
        public string SecondaryResultText { get; set; }

        /// <summary>
        /// Gets or sets the status, which gives the colours.
        /// </summary>
        public ResultStatus Status { get; set; }
    }
}
