/*
 * Derives a license key from a MAC address string and checks a given key against it. GenerateKey
 * hashes a fixed session key with MD5 to get a 16-byte Triple DES key, then encrypts the UTF-8
 * address in ECB mode with PKCS7 padding. It Base64-encodes only the first nine cipher bytes and
 * upper-cases the result. ValidateKey regenerates the key and compares it.
 */
namespace SyringeTestLicenseKeyGenerator
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public class LicenseKeyGenerator
    {
        private const string SessionKey = "SESSION_KEY_PLACEHOLDER";
        private const int ValueToRestrict = 9;

        internal static string GenerateKey(string macAddress)
        {
            byte[] keyArray;
            var toEncryptArray = Encoding.UTF8.GetBytes(macAddress);
            using (var md5 = new MD5CryptoServiceProvider())
            {
                keyArray = md5.ComputeHash(Encoding.UTF8.GetBytes(SessionKey));
            }
            string retString;
            using (var tdes = new TripleDESCryptoServiceProvider
            {
                Key = keyArray,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            })
            {
                var cTransform = tdes.CreateEncryptor();
                var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                // Nine bytes encode to exactly twelve Base64 characters with no padding, so every
                // key is twelve characters long.
                retString = Convert.ToBase64String(resultArray, 0, ValueToRestrict);
            }
            return retString.ToUpper();
        }

        public static bool ValidateKey(string macAddressforTest, string keyGenerated)
        {
            var generateKeyForTest = GenerateKey(macAddressforTest);
            // Upper-casing the candidate as well makes the ordinal comparison ignore case.
            return generateKeyForTest.Equals(keyGenerated.ToUpper());
        }
    }
}
