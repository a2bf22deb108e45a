/*
 * Stands in for the results-full indicator: both update methods do nothing and ResultsSavingFull
 * always reports false, so saving is never blocked.
 */
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class FakeResultsSavingFullIndicator : IResultsSavingFullIndicator
    {
        #region IResultsSavingFullIndicator Members

        public void UpdateResultsSavingFullState()
        {
            
        }

        public bool ResultsSavingFull
        {
            get { return false; }
        }

        public void UpdateSyringeResultsSavingFullState()
        {
            
        }

        #endregion
    }
}
