/*
 * Configures the spin button inherited from InputView for text entry. The constructor sets a
 * 128-character ASCII mode and a 25-character limit. The interface setters then change the
 * character set, read or write the text, and change the limit on that same button. Value is
 * declared new, so it is reached only through an AlphaInputView or IAlphaInputView reference;
 * through an InputView reference the base member is used.
 */
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// AlphaInputView
    /// </summary>
    public class AlphaInputView : InputView, IAlphaInputView
    {
        #region Construction
        public AlphaInputView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            // These defaults stay in place until a presenter sets InputMode or
            // MaximumNumberOfCharacter.
            spinButton.Mode = SpinButtonMode.ASCII128;
            spinButton.NumberOfCharacters = 25;
        }
        #endregion

        #region IAlphaInputView Members

        /// <summary>
        /// Set the edit Mode
        /// </summary>
        public AlphaInputMode InputMode
        {
            set
            {
                switch (value)
                {
                    case AlphaInputMode.Unicode:
                        spinButton.Mode = SpinButtonMode.ASCII128;
                        break;
                    case AlphaInputMode.UpperCaseLatinAlphabetExtended:
                        spinButton.Mode = SpinButtonMode.UpperCaseEtenso;
                        break;
                    case AlphaInputMode.UpperCaseLatinAlphabet:
                        spinButton.Mode = SpinButtonMode.UpperCase;
                        break;
                    case AlphaInputMode.Alphanumeric:
                        spinButton.Mode = SpinButtonMode.Alphanumerical;
                        break;
                    // An unmapped mode keeps whatever mode the button already has rather than
                    // resetting it.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Get or set the user input string
        /// </summary>
        public new string Value
        {
            get { return spinButton.TextValue; }
            set { spinButton.TextValue = value; }
        }

        /// <summary>
        /// Set the maximum number of characters to take as input
        /// </summary>
        public int MaximumNumberOfCharacter
        {
            set { spinButton.NumberOfCharacters = value; }
        }
        #endregion

    }
}
