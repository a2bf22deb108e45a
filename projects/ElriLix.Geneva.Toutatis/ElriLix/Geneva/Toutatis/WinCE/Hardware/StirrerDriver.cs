/*
 * Passes stirrer speed, mode and CEF calls straight to the native wrapper. StirrerMode is mapped
 * to and from the native StirrerChoiceIdentifier through Converter. No state is kept, so every
 * read goes to the hardware.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using Common.Services;

    public class StirrerDriver : IStirrerDriver
    {
        public void SetSpeed(int stirrerSpeedPercent)
        {
            NativeMethods.SetStirrerSpeed(stirrerSpeedPercent);
        }

        public void SelectMode(StirrerMode stirrerChoice)
        {
            NativeMethods.SetStirrerType(Converter.ToOperatingSystem(stirrerChoice));
        }

        public StirrerMode ReadMode()
        {
            return Converter.FromOperatingSystem(NativeMethods.GetStirrerType());
        }

        public int GetCEF()
        {
            return NativeMethods.GetStirrerCEF();
        }

    }
}
