/*
 * Tracks one search for the first point where a count curve changes, using a status that callers
 * set to Idle, Searching or Found plus the index of the change. Both properties are public, so
 * callers drive each step; Reset restores the starting pair and also runs at construction.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Class used to describe a sampled point.
    /// </summary>
    internal class SampledPoint
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SampledPoint()
        {
            // Calling Reset here makes a new instance start exactly like a restarted search.
            Reset();
        }

        /// <summary>
        /// This enumeration describes the major states for a sample.
        /// </summary>
        public enum SearchState
        {
            /// <summary>
            /// Index not specified.
            /// </summary>
            Idle,
            /// <summary>
            /// A change is under research.
            /// </summary>
            Searching,
            /// <summary>
            /// Index of change is found.
            /// </summary>
            Found
        }

        /// <summary>
        /// Gets or sets the state of the search in the count curve.
        /// </summary>
        public SearchState SearchStatus { get; set; }

        /// <summary>
        /// Gets or sets the first index of the curve that reflects a change.
        /// </summary>
        public int CurveIndex { get; set; }

        /// <summary>
        /// Reset the searching process by setting the member accordingly.
        /// </summary>
        public void Reset()
        {
            SearchStatus = SearchState.Idle;
            // Zero is also a real curve index, so a zero CurveIndex alone does not mean a change
            // was found; check SearchStatus.
            CurveIndex = 0;
        }
    }
}
