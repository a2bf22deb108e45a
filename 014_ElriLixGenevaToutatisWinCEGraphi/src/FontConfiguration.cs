/*
 * Builds six Arial fonts once, regular and bold at 13, 16 and 20 points, and hands out the shared
 * instances by enum value. The static constructor fills the private properties before GetFont can
 * first run, so every caller gets the same Font object for a given value.
 */
using System.Drawing;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    public static class FontConfiguration
    {
        private const string FontName = "Arial";

        /// <summary>
        /// Runs once, before the class is first accessed, so the fonts are created a single time
        /// and never rebuilt.
        /// </summary>
        static FontConfiguration()
        {
            TextSmall = new Font(FontName, 13f, FontStyle.Regular);
            TextMedium = new Font(FontName, 16f, FontStyle.Regular);
            TextLarge = new Font(FontName, 20f, FontStyle.Regular);
            TextSmallBold = new Font(FontName, 13f, FontStyle.Bold);
            TextMediumBold = new Font(FontName, 16f, FontStyle.Bold);
            TextLargeBold = new Font(FontName, 20f, FontStyle.Bold);
        }

        public static Font GetFont(ToutatisFont toutatisFont)
        {
            switch (toutatisFont)
            {
                case ToutatisFont.Small:
                    return TextSmall;
                case ToutatisFont.Medium:
                    return TextMedium;
                case ToutatisFont.Large:
                    return TextLarge;
                case ToutatisFont.SmallBold:
                    return TextSmallBold;
                case ToutatisFont.MediumBold:
                    return TextMediumBold;
                case ToutatisFont.LargeBold:
                    return TextLargeBold;
                // Any value outside the six listed cases yields null rather than a fallback font.
                default:
                    return null;
            }
        }

        private static Font TextSmall { get; set; }
        private static Font TextMedium { get; set; }
        private static Font TextLarge { get; set; }
        private static Font TextSmallBold { get; set; }
        private static Font TextMediumBold { get; set; }
        private static Font TextLargeBold { get; set; }
    }
}
