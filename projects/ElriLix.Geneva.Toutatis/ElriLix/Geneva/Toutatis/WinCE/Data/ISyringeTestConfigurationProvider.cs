/*
 * Provides the current syringe test configuration, with load and save, a user check against a
 * users repository, a volume reset for the chosen syringe and a volume unit change.
 */
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public interface ISyringeTestConfigurationProvider
    {
        SyringeTestConfiguration CurrentSettings { get; }

        void CheckCurrentUserExist(IUsersRepository userRepository);

        void ResetVolumesAsPerSyringeSelected();

        void Load();

        void UnitChanged(SyringeVolumeUnit syringeVolumeUnit);

        void Save();
    }
}
