namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    /// <summary>
    /// Presenter context Class. This class allows to keep information within pages, multiple instances of the same
    /// page can use same context or have different ones
    /// </summary>
    public class PresenterContext
    {
        /// <summary>
        /// Gets or sets the enumerated choice of purge selection
        /// </summary>
        internal PurgeSelectionChoice PurgeSelectionChoice { get; set; }

        internal PumpCassetteReplacementSelectionChoice PumpCasseteSelectionChoice;
    }
}
