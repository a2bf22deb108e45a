/*
 * Gathers the fixed layout sizes, character-range limits, corner masks, embedded image names, font
 * family names and colours shared by the library's controls. Sizes, strings and corner styles are
 * compile-time constants, while colours are public static fields. Several sizes derive from
 * ListElementTextPadding, so changing it moves the panel, check box and spin widths too.
 */
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    public static class Constants
    {
        /// <summary>
        /// Composite format pattern whose {0} slot takes a per-item value when passed to
        /// string.Format, giving each list item a distinct name.
        /// </summary>
        internal const string ListItemName = "uiListItemName{0}";
        internal const int ListElementHeight = 36;
        /// <summary>
        /// Equals ListElementHeight plus ListElementSpacing (36 + 18 = 54) but is written as a
        /// literal, so it must be edited by hand if either of those changes.
        /// </summary>
        internal const int ListElementHeightAndGap = 54;
        internal const int ListElementSpacing = 18;
        internal const int ListElementTextPadding = 10;
        internal const int ListElementCornerRadius = 10;
        /// <summary>
        /// Evaluates to 46 (36 + 10); the check box height reuses it, so both follow any change to
        /// the height or the padding.
        /// </summary>
        internal const int ListElementPanelHeight = ListElementHeight + ListElementTextPadding;
        internal const int ListElementCheckBoxHeight = ListElementPanelHeight;
        internal const int AdornmentSize = 14;
        internal const int SpinButtonWidth = 20;
        internal const int SpinVisibleWidth = 55;
        internal const int SpinHiddenWidth = ListElementTextPadding;
        internal const int CheckBoxListMinWidth = 115;
        /// <summary>
        /// Two less than the text padding: 10 - 2 = 8.
        /// </summary>
        internal const int CheckBoxPadding = ListElementTextPadding - 2;
        internal const string InvalidArgument = "InvalidArgument";
        internal const int RabbitBoxDefaultCellCount = 5;
        /// <summary>
        /// Character-range limits: upper-case spans 10 to 47 (37 + 10) and lower-case 36 (26 + 10)
        /// to 75, so the two ranges share 36 to 47, while both-cases covers 10 to 75.
        /// </summary>
        internal const int NumericalUpperBound = 10;
        internal const int UppercaseOnlyUpperBound = 37 + 10;
        internal const int UppercaseOnlyLowerBound = 10;
        internal const int LowercaseOnlyUpperBound = 75;
        internal const int LowercaseOnlyLowerBound = 26 + 10;
        internal const int BothCasesOnlyUpperBound = 75;
        internal const int BothCasesOnlyLowerBound = 10;
        internal const int AlphanumericOnlyLowerBound = 0;
        internal const int BoldSplitPercentageValue = 100;
        internal const int DefaultBoldSplitValue = 50;
        internal const int Adjustment = 20;
        internal const int RowHeight = 18;

        //ReSharper disable BitwiseOperatorOnEnumWithoutFlags
        internal const RoundedCornerStyles TopCorner = RoundedCornerStyles.TopLeft | RoundedCornerStyles.TopRight;
        /// <summary>
        /// BottomCorner mirrors TopCorner, and AllCorner ORs the two into one style covering all
        /// four corners.
        /// </summary>
        internal const RoundedCornerStyles BottomCorner = RoundedCornerStyles.BottomLeft | RoundedCornerStyles.BottomRight;
        internal const RoundedCornerStyles AllCorner = TopCorner | BottomCorner;
        internal const int ResultDualLabelHeight = 30;
        internal const int ResultSingleLabelHeight = 45;
        internal const int ResultCornerWidth = 10;
        //ReSharper restore BitwiseOperatorOnEnumWithoutFlags

        internal const string ImageUp = "ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageUp.Image.png";
        /// <summary>
        /// Embedded resource names must match the full namespace-qualified manifest path exactly;
        /// each arrow direction has a plain and a focused image.
        /// </summary>
        internal const string ImageUpFocused = "ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageUp.Focused.Image.png";
        internal const string ImageDown = "ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageDown.Image.png";
        internal const string ImageDownFocused = "ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageDown.Focused.Image.png";
        internal const string ImageLeft = "ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageLeft.Image.png";
        internal const string ImageLeftFocused = "ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageLeft.Focused.Image.png";
        internal const string ImageRight = "ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageRight.Image.png";
        internal const string ImageRightFocused = "ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.ImageRight.Focused.Image.png";
        internal const int ImageSpacing = 8;

        internal const string AnimatedIndicator = "ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Resources.AnimatedIndicator.png";

        public const string FrutigerLT45Light = "Frutiger LT 45 Light";
        public const string FrutigerLT65Bold = "Frutiger LT 65 Bold";
        public const string FrutigerCE45Light = "Frutiger CE 45 Light";
        public const string FrutigerLT65BC = "Frutiger LT 47 LightCn";

        /// <summary>
        /// Color cannot be a const, so colours are static fields, set in textual order when the
        /// class is first used.
        /// </summary>
        public static Color GarlaviaBlue = Color.FromArgb(0, 102, 204);
        public static Color GarlaviaGreen = Color.FromArgb(102, 153, 0);
        public static Color GarlaviaRed = Color.FromArgb(204, 0, 0);
        public static Color GarlaviaYellow = Color.Yellow;
        public static Color GarlaviaTransparent = Color.Transparent;
        public static Color ImageTransparentColor = Color.FromArgb(200, 200, 200);
        public static Color GarlaviaBlack = Color.Black;
        public static Color GarlaviaWhite = Color.White;
        public static Color GarlaviaGray3 = Color.FromArgb(200, 200, 220);
        public static Color GarlaviaGray2 = Color.FromArgb(192, 192, 192);

        public static Color GarlaviaGradient1Top = Color.FromArgb(0, 152, 219);
        /// <summary>
        /// The gradient runs from a lighter top to a bottom that repeats GarlaviaBlue's RGB values.
        /// </summary>
        public static Color GarlaviaGradient1Bottom = Color.FromArgb(0, 102, 204);

        /// <summary>
        /// Status colours copy the brand colour values at initialisation, since Color is a struct;
        /// reassigning GarlaviaGreen later leaves ColorOk unchanged.
        /// </summary>
        public static Color ColorOk = GarlaviaGreen;
        public static Color ColorWarning = Color.Orange;
        public static Color ColorError = GarlaviaRed;
        public static Color ColorAction = GarlaviaBlue;
    }
}
