/*
 * Implements the users repository without any storage: reads give an empty list or a new blank
 * User for any id, writes report 0 or false, and nothing is kept between calls.
 */
using System.Collections.Generic;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class FakeUsersRepository : IUsersRepository
    {
        #region IRepository<User> Members

        public int Save(User item)
        {
            return 0;
        }

        public IEnumerable<User> AllItems
        {
            get { return new List<User>(); }
        }

        public User GetItemById(int itemId)
        {
            return new User();
        }

        public bool Update(User item)
        {
            return false;
        }

        public bool Delete(int itemId)
        {
            return false;
        }

        #endregion
    }
}
