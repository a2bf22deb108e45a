using System.Globalization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    /// <summary>
    /// An operator of the instrument, stored in the database and named on results.
    /// </summary>
    public class User : IDatabaseStorable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="User"/> class.
        /// </summary>
        public User()
        {
            Name = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="User"/> class.
        /// </summary>
        /// <param name="name">The operator's name.</param>
        public User(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Gets or sets the database identifier.
        /// </summary>
        public int DatabaseId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Tells whether two users are the same operator (the selected user is read back from the settings file).
        /// </summary>
        public static bool operator ==(User left, User right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Tells whether two users are different operators.
        /// </summary>
        public static bool operator !=(User left, User right)
        {
            return !Equals(left, right);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            var theOther = obj as User;
            return !ReferenceEquals(theOther, null)
                && EqualityHelper.AreEquals(DatabaseId, theOther.DatabaseId)
                && EqualityHelper.AreEquals(Name, theOther.Name);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return EqualityHelper.AddToHashCode(EqualityHelper.AddToHashCode(17, DatabaseId), Name);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}", Name);
        }
    }
}
