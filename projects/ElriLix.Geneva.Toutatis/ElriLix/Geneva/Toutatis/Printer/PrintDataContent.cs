namespace ElriLix.Geneva.Toutatis.Printer
{
    /// <summary>
    /// One piece of a printout: a text with its print formatting, or the path of a curve image.
    /// </summary>
    public class PrintDataContent
    {
        /// <summary>
        /// Gets or sets the text to print, or the image file path when <see cref="IsCurve"/> is set.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets whether the text is printed emphasized.
        /// </summary>
        public bool IsBold { get; set; }

        /// <summary>
        /// Gets or sets whether the text is printed in double width.
        /// </summary>
        public bool IsDoubleWidth { get; set; }

        /// <summary>
        /// Gets or sets whether the text is printed in double height.
        /// </summary>
        public bool IsDoubleHeight { get; set; }

        /// <summary>
        /// Gets or sets whether the text is printed in the small font.
        /// </summary>
        public bool IsSmallFontEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether <see cref="Text"/> is the path of an image file sent as is.
        /// </summary>
        public bool IsCurve { get; set; }
    }
}
