/*
 * Links the common Western system fonts to one Japanese or Chinese font by writing entries under
 * the local machine's SystemLink registry key. MapAsianLanguageFont picks one mapping value for
 * the language and writes it under four font names, then closes the key.
 */
using Microsoft.Win32;

namespace ElriLix.Geneva.WinCE.Tools
{
    public static class LanguageHelper
    {
        /// <summary>
        /// Asian languages.
        /// </summary>
        public enum AsianLanguage
        {
            /// <summary>
            /// Chinese.
            /// </summary>
            Chinese,

            /// <summary>
            /// Japanese.
            /// </summary>
            Japanese,
        }

        /// <summary>
        /// Maps the font Arial, Times New Roman, Tahoma and Courier New to asian fonts.
        /// </summary>
        /// <param name="language">The asian language.</param>
        public static void MapAsianLanguageFont(AsianLanguage language)
        {
            string fontMapping;
            // Any value outside the two enum members returns before the registry is opened.
            switch (language)
            {
                case AsianLanguage.Japanese:
                    fontMapping = @"\Windows\msgothic.ac3,MS UI Gothic";
                    break;
                case AsianLanguage.Chinese:
                    fontMapping = @"\Windows\simsun.ac3,NSimSun";
                    break;
                default:
                    return;
            }

            // Opened writable so SetValue can store entries; if the key does not exist, OpenSubKey
            // returns null.
            var fontLinkKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\FontLink\\SystemLink", true);
            fontLinkKey.SetValue("Arial", fontMapping);
            fontLinkKey.SetValue("Times New Roman", fontMapping);
            fontLinkKey.SetValue("Tahoma", fontMapping);
            fontLinkKey.SetValue("Courier New", fontMapping);

            // Only Japanese also gets a Symbol entry, with its own mapping string.
            if (language == AsianLanguage.Japanese)
            {
                fontLinkKey.SetValue("Symbol", @"\Windows\msgothic.ac3‚c‚e“Á‘¾ƒSƒVƒbƒN‘Ì");
            }

            fontLinkKey.Close();
        }

    }
}
