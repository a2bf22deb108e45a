/*
 * Turns a four-digit password into a numeric code mixed with a random key from 1 to 6, since the
 * upper bound of Random.Next is exclusive. Each digit is scaled by a different key-dependent
 * formula, the results go into fixed decimal fields, and the key is the last digit. Password 1234
 * with key 2 gives calc4 23, calc3 8, calc2 8 and calc1 11, so the code is 230808112. The largest
 * field values, 88, 69, 80 and 63, stay within their fields, and the result stays below
 * Int32.MaxValue.
 */
using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public static class PasswordForgottenCodeCalculator
    {
        public const int RandomKeyMin = 1;
        public const int RandomKeyMax = 7;
        public static int Calculate(int password)
        {
            // Zero-padded to four characters, so 42 becomes "0042"; a password above 9999 yields
            // more characters and only the first four are read.
            var decomp = String.Format("{0:0000}", password);
            var number4 = Convert.ToInt32(decomp.Substring(0, 1));
            var number3 = Convert.ToInt32(decomp.Substring(1, 1));
            var number2 = Convert.ToInt32(decomp.Substring(2, 1));
            var number1 = Convert.ToInt32(decomp.Substring(3, 1));

            var key = Key();
            var calc4 = number1 * (key + 3) + key + 1;
            var calc3 = number3 * (key + 1) + key;
            var calc2 = number4 * (key + 2) + key + 2;
            var calc1 = number2 * key + key + 3;

            return calc4 * 10000000 + calc3 * 100000 + calc2 * 1000 + calc1 * 10 + key;
        }

        private static int Key()
        {
            var key = new Random();
            return key.Next(RandomKeyMin, RandomKeyMax);
        }
    }
}
