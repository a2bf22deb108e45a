/*
 * Builds six Arial fonts once, regular and bold at 13, 16 and 20 points, plus a table of the other
 * fonts that the screens name (sizes 8 to 28, monospace ones in Courier New), and hands out the
 * shared instances by enum value. The static constructor fills the private properties before GetFont can
 * first run, so every caller gets the same Font object for a given value.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    public static class FontConfiguration
    {
        private const string FontName = "Arial";
        private const string MonospaceFontName = "Courier New";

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
            OtherFonts = new Dictionary<ToutatisFont, Font>();
            AddFonts(FontName, 8f, FontStyle.Regular, ToutatisFont.Tiny, ToutatisFont.TinyRegularError);
            AddFonts(FontName, 10f, FontStyle.Regular, ToutatisFont.VerySmall, ToutatisFont.FontA, ToutatisFont.MontserratRegular10);
            AddFonts(FontName, 9f, FontStyle.Bold, ToutatisFont.Bold9);
            AddFonts(FontName, 10f, FontStyle.Bold, ToutatisFont.MontserratBold10);
            AddFonts(FontName, 12f, FontStyle.Regular, ToutatisFont.FontB, ToutatisFont.MontserratRegular12, ToutatisFont.List);
            AddFonts(FontName, 12f, FontStyle.Bold, ToutatisFont.MontserratBold12);
            AddFonts(FontName, 13f, FontStyle.Regular, ToutatisFont.SmallRegular, ToutatisFont.SmallNormalBlack, ToutatisFont.Regular, ToutatisFont.Normal, ToutatisFont.GENERIC_TEXT);
            AddFonts(FontName, 13f, FontStyle.Bold, ToutatisFont.SmallBoldBlack, ToutatisFont.Bold, ToutatisFont.GENERIC_TEXT_BOLD);
            AddFonts(FontName, 13f, FontStyle.Italic, ToutatisFont.ItalicRegular);
            AddFonts(FontName, 13f, FontStyle.Bold | FontStyle.Italic, ToutatisFont.ItalicBold);
            AddFonts(FontName, 14f, FontStyle.Regular, ToutatisFont.FontC, ToutatisFont.MontserratRegular14);
            AddFonts(FontName, 14f, FontStyle.Bold, ToutatisFont.MontserratBold14);
            AddFonts(FontName, 16f, FontStyle.Regular, ToutatisFont.Middle, ToutatisFont.Midsize, ToutatisFont.NormalRegular, ToutatisFont.MediumNormalBlack);
            AddFonts(FontName, 16f, FontStyle.Bold, ToutatisFont.MiddleBold, ToutatisFont.BoldMedium, ToutatisFont.NormalBold, ToutatisFont.MediumBoldBlack, ToutatisFont.EDITBOX_VALIDATED);
            AddFonts(FontName, 18f, FontStyle.Regular, ToutatisFont.FontE);
            AddFonts(FontName, 18f, FontStyle.Bold, ToutatisFont.Header18);
            AddFonts(FontName, 20f, FontStyle.Regular, ToutatisFont.CONDENSED_20_BLACK);
            AddFonts(FontName, 20f, FontStyle.Bold, ToutatisFont.BoldLarge, ToutatisFont.Title);
            AddFonts(FontName, 24f, FontStyle.Regular, ToutatisFont.Big);
            AddFonts(FontName, 24f, FontStyle.Bold, ToutatisFont.BigBold);
            AddFonts(FontName, 28f, FontStyle.Regular, ToutatisFont.ExtraLarge);
            AddFonts(MonospaceFontName, 11f, FontStyle.Regular, ToutatisFont.MonospaceSmall);
            AddFonts(MonospaceFontName, 13f, FontStyle.Regular, ToutatisFont.MonospaceStandard);
        }

        /// <summary>
        /// Builds one font and gives it to each of the listed values.
        /// </summary>
        private static void AddFonts(string name, float size, FontStyle style, params ToutatisFont[] toutatisFonts)
        {
            var font = new Font(name, size, style);
            foreach (var toutatisFont in toutatisFonts)
            {
                OtherFonts.Add(toutatisFont, font);
            }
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
                // The other values come from the table built by the static constructor.
                default:
                    Font font;
                    return OtherFonts.TryGetValue(toutatisFont, out font) ? font : null;
            }
        }

        private static Font TextSmall { get; set; }
        private static Font TextMedium { get; set; }
        private static Font TextLarge { get; set; }
        private static Font TextSmallBold { get; set; }
        private static Font TextMediumBold { get; set; }
        private static Font TextLargeBold { get; set; }
        private static Dictionary<ToutatisFont, Font> OtherFonts { get; set; }
    }
}
