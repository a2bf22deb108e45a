/*
 * Answers stirrer driver calls with fixed values: speed and mode requests are discarded, so
 * ReadMode always reports AutoDetection and GetCEF always returns 1000, whatever was set before.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using Common.Services;

    public class FakeStirrerDriver : IStirrerDriver
    {
        #region IStirrerDriver Members

        public void SetSpeed(int stirrerSpeedPercent)
        {
            
        }

        public void SelectMode(StirrerMode stirrerChoice)
        {
            
        }

        public StirrerMode ReadMode()
        {
            return StirrerMode.AutoDetection;
        }

        public int GetCEF()
        {
            return 1000;
        }

        #endregion
    }
}
