namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Globalization;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// SecurityHelper class.
    /// </summary>
    public static class SecurityHelper
    {
        /// <summary>
        /// The possible chars for the password.
        /// </summary>
        private const string PossibleChars = @"ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789!@#$%^&*()";

        /// <summary>
        /// The computes the hash.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>A string.</returns>
        public static string ComputeHash(this string text)
        {
            var sha1Managed = new SHA1Managed();
            byte[] rawText = Encoding.ASCII.GetBytes(text);
            byte[] hash = sha1Managed.ComputeHash(rawText);
            var sb = new StringBuilder();
            foreach (byte t in hash)
            {
                sb.Append(t.ToString("x2", CultureInfo.InvariantCulture));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets the random int 32.
        /// </summary>
        /// <returns>A 32bits integer.</returns>
        public static int GetRandomInt32()
        {
            var randomNbGenerator = new RNGCryptoServiceProvider();  // Use a cryptography RNG
            var randomNumber = new byte[4];
            try
            {
                randomNbGenerator.GetBytes(randomNumber);
                return BitConverter.ToInt32(randomNumber, 0);
            }
            catch (CryptographicException)    // Make sure the observer is robust
            {   // Fall back on the current time instead
                DateTime now = DateTime.Now;
                var random = new Random(now.ToString().GetHashCode() ^ (int)now.Ticks);
                return random.Next();
            }
        }

        /// <summary>
        /// Gets the random password.
        /// </summary>
        /// <param name="length">The length of the returned password.</param>
        /// <returns>The password using POSSIBLE_CHARS.</returns>
        public static string GetRandomPassword(int length)
        {
            if (length < 4)
                length = 4;

            var sb = new StringBuilder();
            
            for (int i = 0; i < length; i++)
            {
                int seed = GetRandomInt32();
                var random = new Random(seed);
                sb.Append(PossibleChars[random.Next(PossibleChars.Length)]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Validates the password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>A boolean.</returns>
        public static bool ValidatePassword(string password, string hash)
        {
            string newHash = ComputeHash(password);
            return newHash.Equals(hash, StringComparison.OrdinalIgnoreCase);
        }
    }
}
