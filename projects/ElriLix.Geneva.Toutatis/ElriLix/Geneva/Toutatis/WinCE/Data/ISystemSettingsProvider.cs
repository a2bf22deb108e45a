/*
 * Provides current system settings, with load, save, a user check against a repository, and a
 * reset that takes an analysis-count flag.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public interface ISystemSettingsProvider
    {
        SystemSettings CurrentSettings { get; }

        void CheckCurrentUserExist(IUsersRepository userRepository);

        void Load();

        void Save();

        void Reset(bool resetNumberOfAnalysis);
    }
}
