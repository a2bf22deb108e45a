/*
 * Reports result storage as full once 100 or more results are stored; both methods write the same
 * flag, so it reflects whichever table was checked last.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class DatabaseFullIndicator : IResultsSavingFullIndicator
    {
        public bool ResultsSavingFull { get; private set; }

        public void UpdateResultsSavingFullState()
        {
            ResultsSavingFull = ToutatisResultsDao.NumberOfResultsInDatabase >= 100;
        }
        public void UpdateSyringeResultsSavingFullState()
        {
            ResultsSavingFull = SyringeVerificationResultsDao.NumberOfResultsInDatabase >= 100;
        }
    }
}
