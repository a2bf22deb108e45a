/*
 * Passes a user repository to the generic CacheAccess base for User and adds nothing of its own.
 */
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class UsersCacheAccess : CacheAccess<User>, IUsersRepository
    {
        public UsersCacheAccess(IUsersRepository repository)
            : base(repository)
        {
        }
    }
}
