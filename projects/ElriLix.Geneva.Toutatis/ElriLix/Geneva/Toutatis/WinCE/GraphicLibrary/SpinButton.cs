#region File Description

//
/// The SpinButton is an UIElementPanelControl used to input numerical values or alphanumeric characters.
/// Numerical Mode can be used to input positive or negative values.
/// You can mark the bounds of the input value.
/// You can also set the number of decimals that are going to be used.
/// The spin button scrolls through all the ASCII characters defined in an array.
#endregion

#region System Directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Renvaren.Drawing;

#endregion

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    public partial class SpinButton : UserControl
    {

        #region Private Members

        /// <summary>
        /// Horizontal strip with one label per position, read left to right. In Numerical mode
        /// index 0 is lblSign and _decimalLabel sits among the digits. Every index into Children is
        /// meant to match the same index into _value.
        /// </summary>
        private UIStackPanel spControlHolder;
        private UILabel lblUnit;
        /// <summary>
        /// Its Visible flag follows MinValue &lt; 0. The navigation code uses it to decide whether
        /// index 0 or index 1 is the first position the user can reach.
        /// </summary>
        private UILabel lblSign;

        /// <summary>
        /// Number of character positions, not counting the decimal label. In Numerical mode it
        /// includes the sign, so bounds of ±100 with two decimals give 6: the sign, three integer
        /// digits and two decimals.
        /// </summary>
        private int _numberOfCharacters;
        /// <summary>
        /// Index into spControlHolder.Children of the highlighted position; -1 means nothing is
        /// highlighted yet.
        /// </summary>
        private int _selectedCharIndex;
        /// <summary>
        /// Ordered set the positions spin through. A label's Tag is its index here, and CheckIndex
        /// gives each mode only a contiguous slice: 0–9 are digits, 10–35 upper case, 36 the space,
        /// 37–48 symbols and 49–74 lower case.
        /// </summary>
        private List<char> _chars;
        /// <summary>
        /// Characters currently shown, one per child of spControlHolder, including the sign ('+' or
        /// '-') and the decimal separator. TextValue and NumericalValue are both read from it.
        /// </summary>
        private List<char> _value;
        private SpinButtonMode _mode;

        /// <summary>
        /// One shared separator label, created once. It is removed and reinserted at
        /// NumberOfCharacters - NumberOfDecimals whenever the layout changes. Its Tag is -1 and it
        /// has no click handler.
        /// </summary>
        private UILabel _decimalLabel;
        /// <summary>
        /// True only in Numerical mode with at least one decimal. While it is true, the strip and
        /// _value hold NumberOfCharacters + 1 entries.
        /// </summary>
        private bool _isDecimalVisible;
        private ToutatisTextAlignment _textAlignment;
        private ToutatisFont _textFont;

        /// <summary>
        /// Read from the current culture on every use, which keeps it in step with the
        /// culture-aware formatting and parsing below. Convert.ToChar needs the separator string to
        /// be exactly one character.
        /// </summary>
        private char _decimalChar
        {
            get
            {
                return Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            }
        }

        /// <summary>
        /// -1 is never a valid count, so the first assignment in DefaultValues always differs and
        /// runs the layout code.
        /// </summary>
        private int _numberOfDecimals = -1;
        private double _maxValue = double.MaxValue;
        private double _minValue = double.MinValue;
        #endregion

        #region Constructors
        public SpinButton()
            :base()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it adds labels to the spControlHolder
            // created there.
            DefaultValues();
        }
        #endregion

        #region Properties

        public double MaxValue
        {
            get { return _maxValue; }
            set
            {
                // Bounds are kept only in Numerical mode; in the text modes assignments are
                // ignored. A lower minimum is pulled down first, e.g. MaxValue -5 while MinValue
                // is 0 makes both -5.
                if (!value.Equals(_maxValue) && Mode == SpinButtonMode.Numerical)
                {
                    if (value < MinValue)
                        MinValue = value;
                    // Clamps the shown value before the field changes; the recalculation below
                    // then re-renders it at the new length.
                    if (NumericalValue > value)
                        NumericalValue = value;
                    _maxValue = value;
                    // The number of integer digits depends on the larger of |MaxValue| and
                    // |MinValue|, so the strip is rebuilt.
                    CalculateLengthforNumeric();
                }
            }
        }

        public double MinValue
        {
            get { return _minValue; }
            set
            {
                if (!value.Equals(_minValue) && Mode == SpinButtonMode.Numerical)
                {
                    // Mirror of MaxValue: the maximum is raised when the new minimum passes it.
                    if (value > MaxValue)
                        MaxValue = value;
                    if (NumericalValue < value)
                        NumericalValue = value;
                    _minValue = value;
                    CalculateLengthforNumeric();
                    // A sign position is offered only when negative values are allowed.
                    lblSign.Visible = (value < 0);
                    // Re-runs the focus handler so the highlight moves to the first reachable
                    // position, index 0 or 1 depending on the sign label just shown or hidden. It
                    // also gives focus to uepParentPanel.
                    SpinButton_GotFocus(this, new EventArgs());
                }
            }
        }

        public int NumberOfDecimals
        {
            get { return _numberOfDecimals; }
            set
            {
                if (value != _numberOfDecimals)
                {
                    // Zero is accepted and hides the separator. A negative count throws before any
                    // state changes.
                    if (value < 0)
                        throw new InvalidOperationException("NumOfDecimals must be a non negative number");

                    _numberOfDecimals = value;
                    // Rebuilds the strip in Numerical mode and does nothing in the text modes.
                    // ValueChanged is then raised again, so one assignment can raise it twice.
                    CalculateLengthforNumeric();
                    RaiseChangedEvent();
                }
            }
        }

        public SpinButtonMode Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                if (value != _mode)
                {
                    SpinButtonMode previousMode = _mode;
                    _mode = value;
                    // Entering Numerical mode puts the sign back at index 0 of both the strip and
                    // _value, keeping them aligned, before the length is recalculated. UpdateMode
                    // removes both again when the mode leaves Numerical.
                    if (Mode == SpinButtonMode.Numerical)
                    {
                        spControlHolder.Children.Insert(0, lblSign);
                        _value.Insert(0, '+');
                    }
                    // CalculateLengthforNumeric must run before UpdateMode, so that the positions
                    // exist when UpdateMode writes the starting value.
                    CalculateLengthforNumeric();
                    UpdateMode(previousMode, _mode);
                }
            }
        }

        public string TextValue
        {
            get
            {
                // Trim drops the blank padding of the text modes, e.g. "AB   " reads as "AB". In
                // Numerical mode the string includes the sign and the separator, e.g. "+012.50".
                return new string(_value.ToArray()).Trim();
            }
            set
            {
                if (Mode == SpinButtonMode.Numerical)
                {
                    // Null, unparsable or out-of-range text is ignored and leaves the shown value
                    // unchanged.
                    try
                    {
                        NumericalValue = Double.Parse(value, CultureInfo.CurrentCulture);
                    }
                    catch (ArgumentNullException)
                    {}
                    catch (FormatException)
                    {}
                    catch (OverflowException)
                    {}
                }
                else
                {
                    //// This is needed so the case doesn't matter
                    string tempString;
                    if (Mode == SpinButtonMode.UppercaseOnly)
                        tempString = value.ToUpper();
                    else if (Mode == SpinButtonMode.LowercaseOnly)
                        tempString = value.ToLower();
                    else
                        tempString = value;

                    // Pads so that every position is written. Longer text is not cut here, but
                    // AssignValue reads only the first NumberOfCharacters characters.
                    tempString = tempString.PadRight(NumberOfCharacters);
                    AssignValue(tempString);
                }
            }
        }

        public double NumericalValue
        {
            get
            {
                // NaN is returned when the text is not a number, e.g. letters in a text mode.
                // CalculateLengthforNumeric relies on NaN to skip restoring a value.
                double doubleValue = Double.NaN;

                try
                {
                    doubleValue = Convert.ToDouble(TextValue, CultureInfo.CurrentCulture);
                }
                catch (FormatException)
                {}
                catch (OverflowException)
                {}
                return doubleValue;
            }
            set
            {
                if(Mode != SpinButtonMode.Numerical)
                    return;

                // Out-of-range input is clamped rather than rejected, e.g. 250 with MaxValue 100
                // is shown as "+100.00".
                double doubleValue = value;
                if (doubleValue > MaxValue)
                    doubleValue = MaxValue;
                if (doubleValue < MinValue)
                    doubleValue = MinValue;

                /// Define the formatting style of the double to proper parse it to string
                string displayFormat = new String('0', NumberOfCharacters - NumberOfDecimals - 1);
                // The integer part gets NumberOfCharacters - NumberOfDecimals - 1 zeros, because
                // one position is the sign. With 6 positions and 2 decimals the format is
                // "000.00"; the '.' of a custom format becomes the culture's separator.
                if(NumberOfDecimals > 0)
                    displayFormat += '.' + new string('0', NumberOfDecimals);
                
                // 12.5 becomes "012.50" and -3 becomes "-003.00". Only non-negative values get a
                // '+' added, giving "+012.50" with the separator at index 4, where AssignValue
                // checks for it.
                string display = doubleValue.ToString(displayFormat, CultureInfo.CurrentCulture);

                if (doubleValue >= 0)
                    display = '+' + display;
                //// Assume that the value will be correctly converted to a string that has the requested number of characters
                AssignValue(display);
            }
        }

        public int SelectedCharIndex
        {
            get
            {
                return _selectedCharIndex;
            }
            set
            {
                // Negative, unchanged or out-of-range indices are ignored silently. The upper
                // limit counts the separator when it is shown, e.g. 7 positions for "+012.50".
                if (value >= 0 && value != _selectedCharIndex)
                {
                    if ((value < (_isDecimalVisible ? NumberOfCharacters + 1 : NumberOfCharacters)))
                    {
                        // UpdateSelected must run before the field changes, because it reads the
                        // old SelectedCharIndex to remove the highlight from the previous
                        // position.
                        UpdateSelected(value);
                        _selectedCharIndex = value;
                    }
                }
            }
        }

        public int NumberOfCharacters
        {
            get
            {
                return _numberOfCharacters;
            }
            set
            {
                if (value != _numberOfCharacters)
                {
                    // Zero and negative counts throw before anything changes.
                    if (value <= 0)
                        throw new InvalidOperationException("NumberOfCharacters must be a non negative number");
                    // In Numerical mode the count comes from the bounds and decimals through
                    // CalculateLengthforNumeric, so assignments here are ignored.
                    if (Mode != SpinButtonMode.Numerical)
                    {
                        // UpdateControlsCount compares against the old _numberOfCharacters to
                        // decide whether to add or remove labels, so the field is updated only
                        // afterwards.
                        UpdateControlsCount(value);
                        _numberOfCharacters = value;
                        RaiseChangedEvent();
                    }
                }
            }
        }

        public string Unit
        {
            get { return lblUnit.Text; }
            set
            {
                // Null is ignored. Any other text, empty included, re-lays out the control,
                // because the unit's width shifts the strip.
                if (value != null)
                {
                    lblUnit.Text = value;
                    AdjustControlSize();
                }
            }
        }

        public ToutatisTextAlignment TextAlignment
        {
            get
            {
                return _textAlignment;
            }
            set
            {
                _textAlignment = value;
                AdjustControlSize();
            }
        }
               
        public ToutatisFont TextFont
        {
            get
            {
                return _textFont;
            }
            set
            {
                if (_textFont == value)
                    return;

                Font font = FontConfiguration.GetFont(value);

                // Covers every position in the strip, including lblSign and _decimalLabel while
                // they are in it.
                for (int i = 0; i < spControlHolder.Children.Count; i++)
                {
                    UILabel uiLabel = spControlHolder.Children[i] as UILabel;
                    if (uiLabel != null)
                        uiLabel.Font = font;
                }

                // Also set directly because the sign and separator are out of the strip in some
                // modes and lblUnit is never in it. Reinserting a label later does not reapply the
                // font.
                lblSign.Font = FontConfiguration.GetFont(value);
                lblUnit.Font = FontConfiguration.GetFont(value);
                _decimalLabel.Font = FontConfiguration.GetFont(value);
                _textFont = value;
            }
        }

        /// <summary>
        /// These ShouldSerialize/Reset pairs follow the Windows Forms designer convention. A
        /// property is written to designer code only when it differs from the value its Reset
        /// method sets: Numerical, Center or Large.
        /// </summary>
        private bool ShouldSerializeMode()
        {
            return !(Mode == SpinButtonMode.Numerical);
        }

        private void ResetMode()
        {
            Mode = SpinButtonMode.Numerical;
        }

        private bool ShouldSerializeTextAlignment()
        {
            return !(TextAlignment == ToutatisTextAlignment.Center);
        }

        private void ResetTextAlignment()
        {
            TextAlignment = ToutatisTextAlignment.Center;
        }

        private bool ShouldSerializeTextFont()
        {
            return !(TextFont == ToutatisFont.Large);
        }

        private void ResetTextFont()
        {
            TextFont = ToutatisFont.Large;
        }

        #endregion

        #region Events

        public event EventHandler ValueChanged;

        #endregion

        #region Run-Time Events

        private void uiLabel_Click(object sender, UIMouseEventArgs e)
        {
            int index;
            UILabel uiLabel;

            uiLabel = sender as UILabel;
            // Maps a tapped label to its position in the strip. IndexOf gives -1 for anything not
            // in the strip, and the SelectedCharIndex setter ignores -1.
            index = spControlHolder.Children.IndexOf(uiLabel);

            SelectedCharIndex = index;
        }
      
        private void uiElementPanelControl1_KeyDown(object sender, KeyEventArgs e)
        {

            int nextArray;
            UILabel selectedLabel;

            // The label under the cursor, read before any key changes the selection. Back and
            // Delete act only when it is a UILabel.
            selectedLabel = spControlHolder.Children[SelectedCharIndex] as UILabel;
            switch (e.KeyCode)
            {
                case Keys.Right:
                    // The setter ignores a step past the last position. If the new position is the
                    // separator, one more step skips it, e.g. 3 → 4 ('.') → 5 in "+012.50".
                    SelectedCharIndex = SelectedCharIndex + 1;
                    if (_isDecimalVisible && _value[SelectedCharIndex] == _decimalChar)
                        SelectedCharIndex = SelectedCharIndex + 1;
                    break;
                case Keys.Left:
                    // Blocks moving left of the first reachable position: index 1 when the sign is
                    // hidden, index 0 when it is shown.
                    if ((SelectedCharIndex != 1 || lblSign.Visible) && (SelectedCharIndex != 0 || !lblSign.Visible))
                    {
                        SelectedCharIndex = SelectedCharIndex - 1;
                        if (_isDecimalVisible && _value[SelectedCharIndex] == _decimalChar)
                            SelectedCharIndex = SelectedCharIndex - 1;
                    }
                    break;
                case Keys.Up:
                    // In Numerical mode position 0 is the sign, so both arrow keys simply toggle
                    // it.
                    if (SelectedCharIndex == 0 && Mode == SpinButtonMode.Numerical)
                        ChangeSign();
                    else
                    {
                        // The Tag holds the label's index in _chars. Stepping it and passing the
                        // result through CheckIndex wraps within the mode's slice, e.g. Up on '9'
                        // gives '0' in Numerical mode, and Down on 'A' gives '°' in UppercaseOnly
                        // mode.
                        nextArray = (int)((UIRectangle)spControlHolder.Children[SelectedCharIndex]).Tag;
                        nextArray++;
                        nextArray = CheckIndex(nextArray);
                        UpdatelabelContent(nextArray);
                    }
                    break;
                case Keys.Down:
                    if (SelectedCharIndex == 0 && Mode == SpinButtonMode.Numerical)
                        ChangeSign();
                    else
                    {
                        nextArray = (int)((UIRectangle)spControlHolder.Children[SelectedCharIndex]).Tag;
                        nextArray--;
                        nextArray = CheckIndex(nextArray);
                        UpdatelabelContent(nextArray);
                    }
                    break;
                case Keys.Home:
                    // Home goes to the first reachable position and End to the last child of the
                    // strip. The Focus call also moves element focus there.
                    SelectedCharIndex = lblSign.Visible ? 0 : 1;
                    (spControlHolder.Children[SelectedCharIndex]).Focus();
                    break;
                case Keys.End:
                    SelectedCharIndex = spControlHolder.Children.Count - 1;
                    (spControlHolder.Children[SelectedCharIndex]).Focus();
                    break;
                case Keys.Back:
                    // Deletes the character left of the cursor, then moves left. The move stops at
                    // the same first-position limit as the Left key.
                    if (selectedLabel != null)
                    {
                        RemoveCharacterOnBack();
                        if ((SelectedCharIndex != 1 || lblSign.Visible) && (SelectedCharIndex != 0 || !lblSign.Visible))
                            SelectedCharIndex = SelectedCharIndex - 1;
                    }
                    break;
                case Keys.Delete:
                    if (selectedLabel != null)
                        RemoveCharacterOnDelete(selectedLabel);
                    break;
                default:
                    break;
            }
        }

        private void uepParentPanel_KeyPress(object sender, KeyPressEventArgs e)
        {
            
            // Case is folded first so typed letters match the mode. ASCII letters of the two cases
            // differ by 32, e.g. 'b' (98) becomes 'B' (66).
            char number = e.KeyChar;
            switch (Mode)
            {
                case SpinButtonMode.UppercaseOnly:
                    if(number >= 'a' && number <= 'z')
                        number = Convert.ToChar(number - 32);
                    break;
                case SpinButtonMode.LowercaseOnly:
                    if(number >= 'A' && number <= 'Z')
                        number = Convert.ToChar(number + 32);
                    break;
            }

            if ((Mode == SpinButtonMode.Numerical && SelectedCharIndex != 0) || Mode != SpinButtonMode.Numerical)
            {
                // A character outside _chars gives -1, which CheckIndex wraps to the slice's last
                // index. It therefore fails the equality test just like a character outside the
                // mode's slice.
                int curentArrayIndex = _chars.IndexOf(number);

                if (curentArrayIndex == CheckIndex(curentArrayIndex))
                {
                    UpdatelabelContent(curentArrayIndex);
                    SelectedCharIndex++;
                    // After the last integer digit is typed, the cursor lands on the separator at
                    // NumberOfCharacters - NumberOfDecimals. It is moved on to the first decimal,
                    // e.g. 3 → 4 → 5.
                    if (SelectedCharIndex == NumberOfCharacters - NumberOfDecimals && Mode == SpinButtonMode.Numerical)
                        SelectedCharIndex++;
                }
            }
            else if (Mode == SpinButtonMode.Numerical && SelectedCharIndex == 0)
            {
                // On the sign position only '+' and '-' are taken. They are written to both
                // lblSign and _value[0], and the cursor moves to the first digit.
                if (number == '-' || number == '+')
                {
                    lblSign.Text = number.ToString(CultureInfo.InvariantCulture);
                    _value[0] = Convert.ToChar(lblSign.Text);
                    SelectedCharIndex++;
                }
            }
        }

        void SpinButton_Resize(object sender, EventArgs e)
        {
            // AdjustControlSize reads the last child of the strip, so it runs only once the strip
            // has children.
            if (spControlHolder.Children.Count > 0)
                AdjustControlSize();
        }

        private void SpinButton_GotFocus(object sender, EventArgs e)
        {
            // Colours are also set directly because the setter does nothing when this index is
            // already selected, e.g. when focus returns without the selection having moved.
            SelectedCharIndex = lblSign.Visible ? 0 : 1;
            if (spControlHolder.Children[SelectedCharIndex] != null)
            {
                ((UIRectangle)spControlHolder.Children[SelectedCharIndex]).BackColor = Constants.GarlaviaBlue;
                ((UILabel)spControlHolder.Children[SelectedCharIndex]).ForeColor = Constants.GarlaviaWhite;
            }
            // Keys reach the control through uepParentPanel's KeyDown and KeyPress handlers, so
            // focus is passed on to it.
            uepParentPanel.Focus();
        }

        private void SpinButton_LostFocus(object sender, EventArgs e)
        {

            ((UIRectangle)spControlHolder.Children[SelectedCharIndex]).BackColor = Constants.GarlaviaTransparent;
            ((UILabel)spControlHolder.Children[SelectedCharIndex]).ForeColor = Constants.GarlaviaBlack;
        }

       
        private void lblSign_Click(object sender, UIMouseEventArgs e)
        {
            // Asks for focus on the control, whose GotFocus handler is SpinButton_GotFocus.
            Focus();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The order matters. _chars and _value must exist before CreateControl runs, the separator
        /// is added right after lblSign, and the bounds are written to the fields directly,
        /// bypassing the setters' clamping and rebuilding.
        /// </summary>
        private void DefaultValues()
        {
            _chars = new List<char>() { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
                                        'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 
                                        'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 
                                        'U', 'V', 'W', 'X', 'Y', 'Z', ' ', '(', ')', '+', 
                                        '-', '>', '<', '%', '/', '.', '°', '?','*',
                                        'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h', 'i', 'j', 
                                        'k', 'l', 'm', 'n', 'o', 'p', 'q', 'r', 's', 't', 
                                        'u', 'v', 'w', 'x', 'y', 'z'};
            _value = new List<char>();
            // Entry for the sign, matching lblSign at index 0 of the strip.
            _value.Insert(0, '+');

            _maxValue = 100;
            _minValue = -100;
            _decimalLabel = CreateControl(true);
            spControlHolder.Children.Add(_decimalLabel);
            // Acts only when the mode is not Numerical. In Numerical mode the length comes from
            // the NumberOfDecimals assignment below.
            NumberOfCharacters = 5;
            // -1 makes the first selection skip removing a highlight from an earlier position.
            _selectedCharIndex = -1;
            // Differs from the initial -1, so CalculateLengthforNumeric runs. In Numerical mode
            // with bounds of ±100 this builds "+000.00".
            NumberOfDecimals = 2;
            spControlHolder.BorderColor = Constants.GarlaviaBlue;
            TextAlignment = ToutatisTextAlignment.Center;
            TextFont = ToutatisFont.Large;
        }

        private void CalculateLengthforNumeric()
        {
            if (Mode != SpinButtonMode.Numerical)
                return;

            int maxPositionOfDecimalSeparator;
            int minPositionOfDecimalSeparator;
            int calculatedNeededLength;
            // The current value is read before the rebuild so that it can be rewritten in the new
            // layout.
            double lastNumericalValue = NumericalValue;

            double maximumBetweenDoubles = Math.Abs(MaxValue);
            // "#.0" formats with the current culture, so the separator's index equals the number
            // of integer digits. For example 100 gives "100.0" and index 3, while 0.5 gives ".5"
            // and index 0.
            maxPositionOfDecimalSeparator = maximumBetweenDoubles.ToString("#.0").IndexOf(_decimalChar);
            minPositionOfDecimalSeparator = Math.Abs(MinValue).ToString("#.0").IndexOf(_decimalChar);
            // Decimals plus the integer digits of the larger bound, plus one for the sign, e.g. 2
            // + 3 + 1 = 6 for ±100.
            calculatedNeededLength = NumberOfDecimals + (maxPositionOfDecimalSeparator >= minPositionOfDecimalSeparator ? maxPositionOfDecimalSeparator : minPositionOfDecimalSeparator) + 1;
            // When both bounds are below 1, no integer digit was counted, so one is added for the
            // leading zero. For example ±0.5 with two decimals gives 4 positions: "+0.50".
            if (Math.Abs(MaxValue) < 1 && Math.Abs(MinValue) < 1)
                calculatedNeededLength++;
           
            // The field still holds the old length here, which UpdateControlsCount needs.
            // UpdateDecimal then places the separator for the new length.
            UpdateControlsCount(calculatedNeededLength);
            _numberOfCharacters = calculatedNeededLength;
            UpdateDecimal();
            // Restores through NumericalValue, which clamps and reformats, e.g. 12.5 becomes
            // "+012.5" after NumberOfDecimals goes from 2 to 1.
            if (!Double.IsNaN(lastNumericalValue))
                NumericalValue = lastNumericalValue;
            RaiseChangedEvent();
        }
        
        private void RaiseChangedEvent()
        {
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
        }

        private UILabel CreateControl(bool isDecimalLabel)
        {
            UILabel uiLabel = new UILabel()
            {
                AutoSize = false,
                BackColor = Constants.GarlaviaTransparent,
                Font = FontConfiguration.GetFont(TextFont),
                IsFocusable = true,
                IsHitTestVisible = true,
                Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0, 0, 0, 0, 24, 30),
                Name = "uiLabel1",
                TextAlignment = Alignment.MiddleCenter,
            };
            // Every new label also appends its character to _value. Callers must add the label at
            // the end of the strip or move that entry to match.
            if (isDecimalLabel)
            {
                uiLabel.Text = _decimalChar.ToString(CultureInfo.InvariantCulture);
                _value.Add(_decimalChar);
                uiLabel.Tag = -1;
                return uiLabel;
            }
            else
            {
                // New positions start on the mode's blank. CheckIndex keeps the space (36) in the
                // text modes but wraps it to '0' in Numerical mode, whose slice is 0–9.
                int index = CheckIndex(_chars.IndexOf(' '));
                uiLabel.Text = _chars[index].ToString(CultureInfo.InvariantCulture);
                _value.Add(_chars[index]);
                uiLabel.Tag = index;
                uiLabel.Click += new UIMouseEventHandler(uiLabel_Click);
                return uiLabel;
            }
        }
        
        private void UpdateControlsCount(int newCount)
        {
            // The separator is taken out first so that the loops below count only character
            // positions.
            if (spControlHolder.Children.Contains(_decimalLabel))
            {
                spControlHolder.Children.Remove(_decimalLabel);
                _value.Remove(_decimalChar);
            }

            // Growing or shrinking is decided against the old _numberOfCharacters. The loops run
            // until the child count, which includes lblSign in Numerical mode, equals newCount.
            if (newCount > _numberOfCharacters)
            {
                while (newCount != spControlHolder.Children.Count)
                {
                    UILabel uiLabel = CreateControl(false);
                    spControlHolder.Children.Add(uiLabel);
                }
            }
            else
            {
                // Labels are removed from the end, with one _value entry removed for each.
                while (newCount != spControlHolder.Children.Count)
                {
                    spControlHolder.Children.RemoveAt(spControlHolder.Children.Count - 1);
                    _value.RemoveAt(spControlHolder.Children.Count);
                }
            }
            if (SelectedCharIndex >= newCount)
                SelectedCharIndex = newCount - 1;

            if (_isDecimalVisible)
            {
                // The separator goes back only if it was shown before, at newCount -
                // NumberOfDecimals, e.g. index 4 for 6 positions with 2 decimals.
                spControlHolder.Children.Insert(newCount - NumberOfDecimals, _decimalLabel);
                _value.Insert(newCount - NumberOfDecimals, _decimalChar);
            }

            AdjustControlSize();                      
        }

        private void AdjustControlSize()
        {
            spControlHolder.InvalidateContent();
            spControlHolder.Invalidate();

            int startLocation;
            int numberLocationX;
            UIElement referenceWidthControl;

            int unitLabelWidth = String.IsNullOrEmpty(lblUnit.Text) ? 0 : lblUnit.DesiredSize.Width;

            numberLocationX = unitLabelWidth;
            // Left starts at 0. Right uses the panel width minus the strip and unit widths. Centre
            // uses half of that, e.g. (203 - (150 + 20)) / 2 = 16.
            switch (TextAlignment)
            {
                case ToutatisTextAlignment.Left:
                    startLocation = 0;
                    break;
                case ToutatisTextAlignment.Right:
                    startLocation = this.uepParentPanel.Width - (spControlHolder.Width + numberLocationX);
                    break;
                default:
                    startLocation = (this.uepParentPanel.Width - (spControlHolder.Width +numberLocationX)) / 2;
                    break;
            }
        
            int calculatedHeight = (Height - spControlHolder.Height) / 2;
            spControlHolder.Location = new Point(startLocation, calculatedHeight);
            referenceWidthControl = spControlHolder.Children[spControlHolder.Children.Count -1];
            // The strip is sized to end at its last child's right edge. The unit label follows
            // right after it, as tall as that child.
            spControlHolder.Width = referenceWidthControl.Location.X + referenceWidthControl.Width;
            lblUnit.Size = new Size(lblUnit.DesiredSize.Width, referenceWidthControl.Height);
            lblUnit.Location = new Point(spControlHolder.Width + spControlHolder.Location.X, calculatedHeight);
        }

        private void UpdateSelected(int value)
        {
            // Only an index inside the strip loses its highlight, so the -1 set at start-up is
            // skipped.
            if (SelectedCharIndex > -1 && SelectedCharIndex < spControlHolder.Children.Count)
            {
                ((UIRectangle)spControlHolder.Children[SelectedCharIndex]).BackColor = Constants.GarlaviaTransparent;
                ((UILabel)spControlHolder.Children[SelectedCharIndex]).ForeColor = Constants.GarlaviaBlack;
            }
            ((UIRectangle)spControlHolder.Children[value]).BackColor = Constants.GarlaviaBlue;
            ((UILabel)spControlHolder.Children[value]).ForeColor = Constants.GarlaviaWhite;
        }

        private void UpdatelabelContent(int curentArrayIndex)
        {
            // Writes the chosen _chars entry into both _value and the label. The Tag is kept equal
            // to its _chars index for the next Up or Down step.
            UILabel uiLabel = ((UILabel)spControlHolder.Children[SelectedCharIndex]);
            _value[SelectedCharIndex] = _chars[curentArrayIndex];
            uiLabel.Text = _chars[curentArrayIndex].ToString(CultureInfo.InvariantCulture);
            uiLabel.Tag = curentArrayIndex;
            RaiseChangedEvent();
        }

        private void UpdateMode(SpinButtonMode previousMode, SpinButtonMode presentMode)
        {
            if (presentMode == SpinButtonMode.Numerical)
            {
                // On entering Numerical mode, the starting value is the allowed value nearest
                // zero. That is MinValue when both bounds are non-negative, MaxValue when both are
                // negative, and 0 when the range spans zero.
                if (MinValue >= 0)
                    NumericalValue = MinValue;
                else if (MinValue < 0 && MaxValue < 0)
                    NumericalValue = MaxValue;
                else if(MinValue < 0 && MaxValue >= 0)
                    NumericalValue = 0;
            }
            else
            {
                switch (previousMode)
                {
                    // Leaving Numerical mode, UpdateDecimal hides the separator because the mode
                    // has already changed. The sign is then removed from both lists, and the count
                    // drops by one so the digit labels become the text positions.
                    case SpinButtonMode.Numerical:
                        UpdateDecimal();
                        spControlHolder.Children.RemoveAt(0);
                        _value.RemoveAt(0);
                        NumberOfCharacters--;
                        // Digits are kept only in Alphanumeric mode, because they fall outside the
                        // other text modes' slices.
                        if (presentMode != SpinButtonMode.Alphanumeric)
                            TextValue = new string(' ', NumberOfCharacters);
                        break;
                    // Narrowing the case converts the text to stay inside the new slice; widening
                    // it keeps the text as it is.
                    case SpinButtonMode.UppercaseOnly:
                        if (presentMode == SpinButtonMode.LowercaseOnly)
                            TextValue = TextValue.ToLower();
                        break;
                    case SpinButtonMode.LowercaseOnly:
                        if (presentMode == SpinButtonMode.UppercaseOnly)
                            TextValue = TextValue.ToUpper();
                        break;
                    case SpinButtonMode.BothCases:
                        if (presentMode == SpinButtonMode.LowercaseOnly)
                            TextValue = TextValue.ToLower();
                        else if (presentMode == SpinButtonMode.UppercaseOnly)
                            TextValue = TextValue.ToUpper();
                        break;
                    // Alphanumeric text may hold any character, so any switch to another text mode
                    // clears it to blanks.
                    case SpinButtonMode.Alphanumeric:
                        TextValue = new string(' ', NumberOfCharacters);
                        break;
                    default:
                        break;
                }
            }
        }

        private void ChangeSign()
        {
            // The sign is kept in both _value and lblSign, so both flip together.
            _value[0] = _value[0] == '+' ? '-' : '+';
            lblSign.Text = lblSign.Text == "+" ? "-" : "+";
            RaiseChangedEvent();
        }

        private void UpdateDecimal()
        {
            // Rebuilds the separator from scratch: it is removed if present, then inserted at
            // NumberOfCharacters - NumberOfDecimals when Numerical mode has decimals.
            _isDecimalVisible = Mode == SpinButtonMode.Numerical && (NumberOfDecimals > 0);
            if (spControlHolder.Children.Contains(_decimalLabel))
            {
                spControlHolder.Children.Remove(_decimalLabel);
                _value.Remove(_decimalChar);
            }

            if (_isDecimalVisible)
            {
                spControlHolder.Children.Insert(NumberOfCharacters - NumberOfDecimals, _decimalLabel);
                _value.Insert(NumberOfCharacters - NumberOfDecimals, _decimalChar);
            }
            AdjustControlSize();
        }

        /// <summary>
        /// Returns an index inside the mode's slice unchanged. Past the end it wraps to the slice's
        /// first index, and below the start to its last. The slices are Numerical 0–9,
        /// UppercaseOnly 10–46, LowercaseOnly 36–74, BothCases 10–74 and Alphanumeric 0–74.
        /// </summary>
        private int CheckIndex(int arrayIndex)
        {
            int maxIndex = 0;
            int minValue = 0;
            switch (Mode)
            {
                case SpinButtonMode.Numerical:
                    maxIndex = 10;
                    minValue = 0;
                    break;
                case SpinButtonMode.UppercaseOnly:
                    maxIndex = 47;
                    minValue = 10;
                    break;
                case SpinButtonMode.LowercaseOnly:
                    maxIndex = 75;
                    minValue = 36;
                    break;
                case SpinButtonMode.BothCases:
                    maxIndex = 75;
                    minValue = 10;
                    break;
                case SpinButtonMode.Alphanumeric:
                    maxIndex = _chars.Count;
                    minValue = 0;
                    break;
                default:
                    break;
            }

            // Callers also use equality with the input as a membership test, e.g. in Numerical
            // mode 'A' (10) comes back as 0 and is rejected.
            if (arrayIndex >= maxIndex)
                arrayIndex = minValue;
            else if (arrayIndex < minValue)
                arrayIndex = maxIndex - 1;

            return arrayIndex;
        }

        private void AssignValue(string value)
        {          
            try
            {
                int decimalIndex = -1;
                // The loop also covers the decimal slot when it is shown, so a numeric string must
                // be NumberOfCharacters + 1 long, e.g. 7 for "+012.50".
                int numOfChars = _isDecimalVisible ? (NumberOfCharacters + 1) : NumberOfCharacters;
                if (_isDecimalVisible)
                {
                    decimalIndex = NumberOfCharacters - NumberOfDecimals;
                    // The separator must already sit at NumberOfCharacters - NumberOfDecimals.
                    // Otherwise nothing is written and the FormatException reaches the caller.
                    if (value[decimalIndex] != _decimalChar)
                        throw new FormatException("Bad decimal position");
                }
                
                for (int i = 0; i < numOfChars; i++)
                {
                    // Index 0 in Numerical mode is the sign, and anything other than '+' is shown
                    // as '-'.
                    if (Mode == SpinButtonMode.Numerical && i == 0)
                    {
                        if (value[0] == '+')
                        {
                            _value[0] = '+';
                            lblSign.Text = "+";
                        }
                        else
                        {
                            _value[0] = '-';
                            lblSign.Text = "-";
                        }
                    }
                    else if (decimalIndex != i)
                    {
                        char currentChar = value[i];
                        int arrayCharIndex = _chars.IndexOf(currentChar);
                        // The Tag is set to the _chars index so that Up and Down continue from the
                        // written character.
                        if (arrayCharIndex == CheckIndex(arrayCharIndex))
                        {
                            _value[i] = currentChar;
                            UILabel currentLabel = (UILabel)spControlHolder.Children[i];
                            currentLabel.Text = currentChar.ToString(CultureInfo.InvariantCulture);
                            currentLabel.Tag = arrayCharIndex;
                        }
                        else // The character is not available so we remove it and  pad with a space at the end. We found i++ so we must i-- by one to stay in the same char index
                        {
                            // For example, in UppercaseOnly mode "A1B  " becomes "AB   ", and
                            // position 1 is tried again with 'B'.
                            value = value.Remove(i, 1);
                            value = value + " ";
                            i--;
                        }
                    }
                }
                AdjustControlSize();                
            }
            catch (FormatException) //// We had a wrong Decimal Index
            {
                // Any other failure, such as a string shorter than the positions, becomes a
                // FormatException. In both cases, positions written before the failure keep their
                // new characters.
                throw;
            }
            catch(Exception)
            {
                throw new FormatException("Unable to cast the value");
            }
            // Raised only after every position has been written.
            RaiseChangedEvent();
        }

        private void RemoveCharacterOnDelete(UIElement selectedLabel)
        {
            // In the text modes, the selected label is removed and a blank one is appended, so the
            // characters to its right shift left, e.g. "ABC" with B selected becomes "AC ".
            if (Mode != SpinButtonMode.Numerical)
            {
                UILabel newChar = CreateControl(false);
                _value.RemoveAt(SelectedCharIndex);
                spControlHolder.Children.Remove(selectedLabel);
                spControlHolder.Children.Add(newChar);
            }
            else if (SelectedCharIndex != 0) // Next detalle of the Mode == SpinButtonMode.Numerical
            {
                // CreateControl appends the new label's '0' to _value, and the second RemoveAt
                // takes that entry off again. So _value loses only the selected character until
                // the '0' is placed below.
                UILabel newChar = CreateControl(false);
                _value.RemoveAt(SelectedCharIndex);
                _value.RemoveAt(spControlHolder.Children.Count - 1);
                spControlHolder.Children.Remove(selectedLabel);
                // Deleting a decimal shifts the later decimals left and appends '0', e.g. index 5
                // in "+012.50" gives "+012.00". Deleting an integer digit refills with '0' after
                // the sign, e.g. index 2 gives "+002.50", so the separator keeps its index.
                if (SelectedCharIndex > (NumberOfCharacters - NumberOfDecimals))
                {
                    spControlHolder.Children.Add(newChar);
                    _value.Add('0');
                }
                else
                {
                    spControlHolder.Children.Insert(1, newChar);
                    _value.Insert(1, '0');
                }
               
            }
            // The selected index now holds a different label, so that label is highlighted.
            UpdateSelected(SelectedCharIndex);
            RaiseChangedEvent();
        }
        
        private void RemoveCharacterOnBack()
        {
            // The label left of the cursor; null at index 0, where nothing is removed.
            UIElement characterToRemove = SelectedCharIndex > 0 ? spControlHolder.Children[SelectedCharIndex - 1] : null;
            

             // Text modes behave like Delete, one position to the left: the gap closes up and a
             // blank is appended.
             if (Mode != SpinButtonMode.Numerical && SelectedCharIndex != 0)
            {
                UILabel newChar = CreateControl(false);
                _value.RemoveAt(SelectedCharIndex - 1);
                spControlHolder.Children.Remove(characterToRemove);
                spControlHolder.Children.Add(newChar);
            }
            else if (SelectedCharIndex != 0) // Next detalle of the Mode == SpinButtonMode.Numerical
            {
                // On the first decimal the left neighbour is the separator, so nothing is deleted.
                // The cursor steps onto the separator here and KeyDown steps once more, e.g. 5 → 4
                // → 3.
                if (SelectedCharIndex == NumberOfCharacters - NumberOfDecimals + 1)
                {
                    SelectedCharIndex--;
                    return;
                }
                // At index 1 the left neighbour is the sign, which Back never removes.
                if (SelectedCharIndex != 1)
                {
                    UILabel newChar = CreateControl(false);
                    _value.RemoveAt(SelectedCharIndex - 1);
                    _value.RemoveAt(spControlHolder.Children.Count - 1);
                    spControlHolder.Children.Remove(characterToRemove);
                    // Same refill rule as Delete, applied to the character left of the cursor,
                    // e.g. with the cursor at 3 in "+012.50", '1' is removed, giving "+002.50".
                    if (SelectedCharIndex > (NumberOfCharacters - NumberOfDecimals))
                    {
                        spControlHolder.Children.Add(newChar);
                        _value.Add('0');
                    }
                    else
                    {
                        spControlHolder.Children.Insert(1, newChar);
                        _value.Insert(1, '0');
                    }
                    UpdateSelected(SelectedCharIndex);
                    RaiseChangedEvent();
                }
            }
        }
        #endregion
        
    }
}
