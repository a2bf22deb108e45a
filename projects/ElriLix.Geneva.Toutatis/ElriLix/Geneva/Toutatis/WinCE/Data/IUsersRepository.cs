using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// The stored operators.
    /// </summary>
    public interface IUsersRepository : IRepository<User>
    {
    }
}
