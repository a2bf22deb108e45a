using System;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ElriLix.Geneva.Common.MathExtension
{
    public class Tools
    {
        const string _LETTERS = "_ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        const string _DEC_DIGITS = "0123456789";
        const string _NUM_SIGN = "+-.";
        const string _MUM_DIGITS = "+-.0123456789 Ee";
        const string _HEX_DIGITS = "0123456789ABCDEF";
        const string _ALTERNATE_CHARS = "&#^@éèçàù";
        /// <summary>
        /// This constant correspond of letter used for parameter name.
        /// </summary>
        const string _PARAM_LETTERS = "_ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        const string _TAG_CHARS = "+-._ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789&#^@éèçàù";
        const string _FILE_REJECT = "\\/:*?\"<>|";
        const string _FIELD_CHARS = "+-._ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789&#^@éèçàù%<>";
        const string Default_ParameterDelims = ";|\t\r\n";
        const string Default_CommentsDelim = "'";
        /// <summary>
        /// This constant is the delimiter set of parameter in a line string.
        /// </summary>
        static string _ParameterDelims = ";|\t\r\n";
        static string _CommentsDelim = "'";

        public static bool IOutOf(int IVal, int IMin, int IMax)
        {
            if (IMin > IMax)
            {
                int r = IMax;
                IMax = IMin;
                IMin = r;
            }
            return IVal < IMin | IVal > IMax;
        }
        /// <summary>
        /// This function test if X is included in [A;B]. If no, return true.
        /// </summary>
        /// <param name="X">Number that must be tested</param>
        /// <param name="A">A, inferior limit of the set [A;B]</param>
        /// <param name="B">B, superior limit of the set [A;B]</param>
        /// <returns>True if X not in [A;B], False else.</returns>
        /// <remarks></remarks>
        public static bool OutOf(int X, int A, int B)
        {
            if (A > B)
            {
                double r = B;
                B = A;
                A = (int)Math.Round(r);
            }
            return X < A | X > B;
        }
        /// <summary>
        /// This function test if X is included in [A;B]. If no, return true.
        /// </summary>
        /// <param name="X">Number that must be tested</param>
        /// <param name="A">A, inferior limit of the set [A;B]</param>
        /// <param name="B">B, superior limit of the set [A;B]</param>
        /// <returns>True if X not in [A;B], False else.</returns>
        /// <remarks></remarks>
        public static bool OutOf(double X, double A, double B)
        {
            if (A > B)
            {
                double r = B;
                B = A;
                A = r;
            }
            return X < A | X > B;
        }
        /// <summary>
        /// This function test if X is included in [A;B]. If yes, return true.
        /// </summary>
        /// <param name="X">Number that must be tested</param>
        /// <param name="A">A, inferior limit of the set [A;B]</param>
        /// <param name="B">B, superior limit of the set [A;B]</param>
        /// <returns>True if X in [A;B], False else.</returns>
        /// <remarks></remarks>
        public static bool Included(int X, int A, int B)
        {
            return !OutOf(X, A, B);
        }
        /// <summary>
        /// This function test if X is included in [A;B]. If yes, return true.
        /// </summary>
        /// <param name="X">Number that must be tested</param>
        /// <param name="A">A, inferior limit of the set [A;B]</param>
        /// <param name="B">B, superior limit of the set [A;B]</param>
        /// <returns>True if X in [A;B], False else.</returns>
        /// <remarks></remarks>
        public static bool Included(double X, double A, double B)
        {
            return !OutOf(X, A, B);
        }
        /// <summary>
        /// This function restricts the value of X with the interval [A;B].
        /// </summary>
        /// <param name="X">Tested number.</param>
        /// <param name="A">A, inferior limit of the set [A;B]</param>
        /// <param name="B">B, superior limit of the set [A;B]</param>
        /// <returns>Return a number coresponding with this rule: A<=result<=B.</returns>
        /// <remarks>If A is higher than B, this function switches their values.</remarks>
        public static double Restrict(double X, double A, double B)
        {
            double r;
            if (A > B)
            {
                r = A;
                A = B;
                B = r;
            }
            double rc = Math.Max(X, A);
            rc = Math.Min(rc, B);
            return rc;
        }
        /// <summary>
        /// This function calculates the Y value of the linear interpolation.
        /// </summary>
        /// <param name="X0">This value corresponds to the X0 of the given point that leads to coordinate Y0 (X0;Y0)</param>
        /// <param name="X1">This value corresponds to the X1 of the given point that leads to coordinate Y1 (X1;Y1)</param>
        /// <param name="Y0">This value corresponds to the Y0 of the given point (X0;Y0)</param>
        /// <param name="Y1">This value corresponds to the Y1 of the given point (X1;Y1)</param>
        /// <param name="fromX">Coordinate X value of the calculated point, i.e. (fromX;toY).</param>
        /// <param name="toY">The result of the interpolation.</param>
        /// <returns>True if the coordinate has been determined, False else.</returns>
        /// <remarks>This function needs four coordinates: (X0;Y0), (X1;Y1), and (fromX), and this function calculates
        /// the toY value corresponding to the fromX coordinate.</remarks>
        public static bool Interpolate(double X0, double X1, double Y0, double Y1, double fromX, ref double toY)
        {
            try
            {
                if (X1 == X0)
                    throw new DivideByZeroException();
                toY = Y0 + (Y1 - Y0) * (fromX - X0) / (X1 - X0);
                return true;
            }
            catch (Exception)
            {
                toY = (Y1 + Y0) / 2;
                return false;
            }
        }
        /// <summary>
        /// Inverse fonction of sin hyperboluque.
        /// </summary>
        /// <param name="X">The value.</param>
        /// <returns>Function result.</returns>
        /// <remarks></remarks>
        public static double Arsinh(double X)
        {
            return Math.Log(X + Math.Sqrt(Math.Pow(X, 2) + 1));
        }
        /// <summary>
        /// Inverse fonction of cos hyperboluque.
        /// </summary>
        /// <param name="X">The value.</param>
        /// <returns>Function result.</returns>
        /// <remarks></remarks>
        public static double Arcosh(double X)
        {
            if (X >= 1)
                return Math.Log(X + Math.Sqrt(Math.Pow(X, 2) - 1));
            return 0;
        }
        /// <summary>
        /// Inverse fonction of tan hyperboluque.
        /// </summary>
        /// <param name="X">The value.</param>
        /// <returns>Function result.</returns>
        /// <remarks></remarks>
        public static double Artanh(double X)
        {
            if (Math.Abs(X) < 1)
                return 0.5 * Math.Log((1 + X) / (1 - X));
            return 0;
        }
        /// <summary>
        /// Inverse fonction of cot hyperboluque.
        /// </summary>
        /// <param name="X">The value.</param>
        /// <returns>Function result.</returns>
        /// <remarks></remarks>
        public static double Arcoth(double X)
        {
            if (Math.Abs(X) > 1)
                return 0.5 * Math.Log((X + 1) / (X - 1));
            return 0;
        }

        /// <summary>
        /// Remove all spaces in the string.
        /// </summary>
        /// <param name="IStr">String to compress.</param>
        /// <returns>The result corresponding to the sum of all string that contains the input string IStr 
        /// a concatenation of no space strings.</returns>
        /// <example>Compress("a b/ c+e") return "ab/c+e".</example>
        /// <example>Compress("  toto   titi fe f   e f ") return "tototitifefef".</example>
        public static string Compress(string IStr)
        {
            string s;
            int i;
            string r = "";
            if (IStr.Length == 0)
                return r;
            for (i = 0; i < IStr.Length; i++)
            {
                s = Conversions.ToString(IStr[i]);
                if (s != " ")
                    r += s;
            }
            return r;
        }
        /// <summary>
        /// This function, clone the IStr string N times.
        /// </summary>
        /// <param name="IStr">A string to clone.</param>
        /// <param name="N">The number of clone that has to be performed.</param>
        /// <returns>A string, corresponding to N fois the string IStr.</returns>
        /// <example>Clone(toto, 4) returns "totototo" </example>
        public static string Clone(string IStr, int N)
        {
            int i;
            string r = "";
            if (N <= 0)
                return r;
            for (i = 1; i <= N; i++)
            {
                r += IStr;
            }
            return r;
        }
        /// <summary>
        /// This function extend a string to the characÃ¨re at the position ToCol+1.
        /// </summary>
        /// <param name="IStr">Input string is the string that must be extended.</param>
        /// <param name="ToIdx">The index of the character that must be ended. ToIdx correspond to the number of character of 
        /// the extended string.</param>
        /// <returns>The result corresponding to the IStr input string that should be extended, and which one is extended at 
        /// the position ToIdx.</returns>
        /// <example>Xpand("John", 10) returns John      </example>
        public static string Xpand(string IStr, int ToIdx)
        {
            int l;
            string r = "";
            if (IStr == null)
                r = "";
            else
                r = IStr;
            l = r.Length;
            if (l - 1 < ToIdx)
                r += Clone(" ", ToIdx - l + 1);
            return r;
        }
        /// <summary>
        /// This function extend a string to the character at the position ToCol+1, and add a delimiter string.
        /// </summary>
        /// <param name="IStr">Input string is the string that must be extended.</param>
        /// <param name="ToIdx">The index of the character that must be ended. ToIdx correspond to the number of
        /// the extended string.</param>
        /// <param name="Delim">Delimiter string that must be added at the extended string.</param>
        /// <returns>The result corresponding to the IStr input string that should be extended, and which one is extended at 
        /// the position ToIdx, added with the delimiter string.</returns>
        /// <example>Xpand("John", 10, ":") returns "John      :".</example>
        public static string Xpand(string IStr, int ToIdx, string Delim)
        {
            int l;
            string r = "";
            if (IStr == null)
                r = "";
            else
                r = IStr;
            l = r.Length;
            if (l > ToIdx)
                r = Xtract(r, 0, ToIdx - 1);
            l = r.Length;
            if (l < ToIdx)
                r += Clone(" ", ToIdx - l);
            r += Delim;
            return r;
        }
        /// <summary>
        /// This fonction returns a sub string defined by IStr[B] to IStr[E], IStr[B] and IStr[E] are included.
        /// </summary>
        /// <param name="IStr">Original string</param>
        /// <param name="B">Begin of the sub-string.</param>
        /// <param name="E">End of the sub-string.</param>
        /// <returns>The sub string that starts at IStr[B] and stops at IStr[E].</returns>
        /// <remarks></remarks>
        public static string Xtract(string IStr, int B, int E)
        {
            if (E < B | E < 0)
                return "";
            int L = IStr.Length;
            if (L == 0)
                return "";
            B = Math.Min(Math.Max(B, 0), L - 1);
            E = Math.Max(B, Math.Min(E, L - 1));
            return IStr.Substring(B, E - B + 1);
        }
        /// <summary>
        /// This routine returns the value of the hexadecimal digit Dnb of the iDat integer
        /// </summary>
        /// <param name="iDat">iDat is the integer which data will be returned as an hexadecimal</param>
        /// <param name="Dnb">Dnb is the indice of the hexadecimal digit</param>
        /// <returns>The routine returns the value of the hexadecimal digit</returns>
        /// <remarks>Dnb=0 for the last hexadeimal (right).
        /// The first hexadecimal can be retreive for Dnb=nb digits -1 of the integer
        /// </remarks>
        public static int GetDig(int iDat, int Dnb)
        {
            iDat = Math.Min(iDat, int.MaxValue);
            if (Dnb >= 1)
                for (int i = 1; i <= Dnb; i++)
                    iDat = iDat / 16;
            return iDat & 0xF;
        }
        /// <summary>
        /// Return the character corresponding to the byte number Bnb of the Integer iDat
        /// </summary>
        /// <param name="iDat">The integer word whose the function  return the byte.</param>
        /// <param name="Bnb">The position of the byte of the input integer</param>
        /// <returns>Return the character corresponding to the byte number Bnb of the Integer iDat</returns>
        /// <remarks>Bnb=0 for the least significant byte</remarks>
        public static char GetByte(int iDat, int Bnb)
        {
            iDat = Math.Min(iDat, int.MaxValue);
            if (Bnb >= 1)
                for (int i = 1; i <= Bnb; i++)
                    iDat = iDat / 256;
            return Strings.Chr(iDat & 0xFF);
        }
        /// <summary>
        /// This routine returns the integer corresponding to the decimal value of the hexadecimal number of the
        /// input string sDat
        /// </summary>
        /// <param name="sDat">sDat is a character string containing the hexadecimal value</param>
        /// <returns>The routine returns the decimal value of the hexadecimal number</returns>
        public static int HexVal(string sDat)
        {
            int i;
            string sTmp;
            int l;
            double dTmp;
            l = sDat.Length;
            if (l == 0)
                return 0;
            string sDat_local = sDat.ToUpper();
            dTmp = 0;
            for (l = 0; l <= sDat.Length - 1; l++)
            {
                sTmp = Conversions.ToString(sDat_local[l]);
                i = _HEX_DIGITS.IndexOf(sTmp);
                if (i < 0)
                    break;
                try
                {
                    dTmp *= 16.0;
                    dTmp += i;
                }
                catch (Exception)
                {
                    dTmp = 2147483647;
                    break;
                }
            }
            return (int)Math.Round(Math.Min(dTmp, int.MaxValue));
        }
        /// <summary>
        /// This routine returns the hexadecimal value of the integer iDat on 2 digits
        /// </summary>
        /// <param name="cc">set of digit</param>
        /// <returns>This fonction returns the hexadecimal code of the character cc on 2 digits</returns>
        /// <remarks></remarks>
        public static string HexFmt(string cc)
        {
            int i = Strings.Asc(cc);
            return HexFmt(i, 2);
        }
        /// <summary>
        /// This routine returns the hexadecimal value of the integer iDat on NbDigs digits
        /// </summary>
        /// <param name="iDat">the integer</param>
        /// <param name="NbDigs">number of digit</param>
        /// <returns>result of the function</returns>
        /// <remarks></remarks>
        public static string HexFmt(int iDat, int NbDigs)
        {
            iDat = Math.Max(iDat, 0);
            iDat = Math.Min(iDat, int.MaxValue);
            int i, j;
            string r = "";
            for (i = NbDigs - 1; i >= 0; i--)
            {
                j = GetDig(iDat, i);
                r += Conversions.ToString(_HEX_DIGITS[j]);
            }
            return r;
        }
        /// <summary>
        /// This function return the hexadecimal resulat of long bytes, the separator is the space
        /// </summary>
        /// <param name="sBytes">bytes to convert in hexadecimal</param>
        /// <returns>result of conversion</returns>
        /// <remarks></remarks>
        public static string Bytes_to_HexASCII(string sBytes)
        {
            int i, cc;
            string r = "";
            if (sBytes.Length > 0)
            {
                for (i = 0; i <= sBytes.Length - 1; i++)
                {
                    if (i >= 1)
                        r += " ";
                    cc = Strings.Asc(sBytes[i]);
                    r += HexFmt(cc, 2);
                }
            }
            return r;
        }
        /// <summary>
        /// This function return bytes result from conversion of hexadecimal string
        /// </summary>
        /// <param name="sHex">String that contains hexadecimal information</param>
        /// <returns>bytes result from conversion of hexadecimal string</returns>
        /// <remarks></remarks>
        public static string HexASCII_to_Bytes(string sHex)
        {
            int i, cc, k;
            string sc;
            string sTmp;
            sHex = Compress(sHex);
            sHex = sHex.ToUpper();
            k = sHex.Length;
            if (k == 0)
                return "";
            // If sHex is a odd number of character, add a "0" at the begining.
            if ((k & 1) == 1)
            {
                sHex = "0" + sHex;
                k += 1;
            }
            sTmp = "";
            for (i = 1; i <= k; i += 2)
            {
                sc = Strings.Mid(sHex, i, 2);
                cc = HexVal(sc);
                sTmp += Conversions.ToString(Strings.Chr(cc));
            }
            return sTmp;
        }
        /// <summary>
        /// This routine converts textual message to hexadecimal ASCII textual message
        /// </summary>
        /// <param name="Txt">String containing the textual message. This method is reentrant type, i.e. Txt will contain
        ///     hexa deciaml ASCII message </param>
        /// <returns>The routine returns the hexadecimal ASCII string of the textual message</returns>
        /// <remarks></remarks>
        public static string Text_to_HexASCII(ref string Txt)
        {
            string s;
            int i, l;
            string r = "";
            l = Txt.Length;
            if (l == 0)
                return r;
            for (i = 0; i <= l - 1; i++)
            {
                s = Conversions.ToString(Txt[i]);
                r += HexFmt(s) + " ";
                if (s == "\r" | s == "\n")
                    r += "\r\n";
            }
            return r;
        }
        /// <summary>
        /// Receive a variant that contain a number, 
        /// then format it with empty sFmt function and 
        /// replace "," by "."
        /// </summary>
        /// <param name="iDat">data</param>
        /// <param name="sFmt">Format String</param>
        /// <returns>Format data</returns>
        /// <remarks></remarks>
        public static object Format_DP(object iDat, string sFmt)
        {
            object r;
            string s = Strings.Format(iDat, sFmt);
            s = Strings.Replace(s, ",", ".", 1, -1, CompareMethod.Binary);
            r = s;
            return r;
        }
        /// <summary>
        /// Given a string and a position, returns the start position of the line following this position.
        /// Returns -1 if this position does not exist (that means that this position is the last line of the given text).
        /// Also returns -1 if there is no text in the checked string.
        /// The end of line can be #0x0A, #0x0D or #0x0D#0x0A.
        /// </summary>
        /// <param name="Text">The text that contains several lines. </param>
        /// <param name="Idx">First character of the current line.</param>
        /// <returns>Return the position of the first character of the following line.</returns>
        /// <example>NextLineBEGIN("bonjour le bois"+chr(10)+" je suis petit", 0)=16</example>
        public static int NextLine_Begin(ref string Text, int Idx)
        {
            int iv;
            int ic;
            iv = Text.IndexOf("\r", Idx);
            ic = Text.IndexOf("\n", Idx);
            if (iv == -1 & ic == -1)
                return -1;
            int r;
            if (iv == -1)
                r = ic + 1;
            else if (ic == -1)
                r = iv + 1;
            else if (iv == ic - 1)
                r = ic + 1;
            else if (ic == iv - 1)
                r = iv + 1;
            else if (iv < ic)
                r = iv + 1;
            else
                r = ic + 1;
            return r;
        }
        /// <summary>
        /// This function returns the end position of the current line. This position corresponds to the
        /// position of the last character.
        /// We define a line from the Idx position to the end a the line.
        /// </summary>
        /// <param name="Text">Text contains the data processed.</param>
        /// <param name="Idx">Position of the first character of the line.</param>
        /// <returns></returns>
        /// <remarks>This function returns -1 if there is no valid character at the position of the input parameter Idx.</remarks>
        public static int Line_End(ref string Text, int Idx)
        {
            string s;
            int i, l;
            l = Text.Length;
            if (l == 0)
                return -1;
            i = Idx - 1;
            do
            {
                i = i + 1;
                if (i >= l)
                    return i - 1;
                s = Conversions.ToString(Text[i]);
            } while (!(s == "\r" | s == "\n"));
            return i - 1;
        }

        /// <summary>
        /// This function returns the number of text lines from the input string.
        /// </summary>
        /// <param name="Text">Text must be checked.</param>
        /// <returns></returns>
        /// <remarks>If Text contents two or more lines with "\r" or "\n", or "\n\r" or "\r\n" at the end, there is not 
        /// additional line number.
        /// But if Text contents two or more lines but the last character of the Text is not "\n" and "\r", there is an
        /// additional line.</remarks>
        public static int Count_Lines(ref string Text)
        {
            string s;
            int n, i;
            int l = Text.Length;
            if (l == 0)
                return 0;
            i = 0;
            n = 0;
            do
            {
                i = NextLine_Begin(ref Text, i);
                if (i == -1)
                    break; 
                n = n + 1;
            } while (true);
            s = Conversions.ToString(Text[l - 1]);
            // If the last character is not an EOL character, there is one otehr line.
            if (!(s == "\r" | s == "\n"))
                n = n + 1;
            return n;
        }

        /// <summary>
        /// This function returns the position of the Nb Line begining. Nb begins by 0.
        /// </summary>
        /// <param name="Text">Text that must be processed</param>
        /// <param name="Nb">Line number processed. Nb begins to 0</param>
        /// <returns>This fundtion returns the
        ///  position of the character corresponding to the Nb Line begining.
        ///  This function returns -1 if the Nb line is not defined.</returns>
        public static int Beg_Line_Nb(ref string Text, int Nb)
        {
            int i;
            int idx;
            if (Text.Length == 0)
                return -1;
            idx = 0;
            i = 0;
            do
            {
                if (i == Nb)
                    break; 
                idx = NextLine_Begin(ref Text, idx);
                if (idx == -1)
                    return -1;
                i = i + 1;
            } while (true);
            if (idx >= Text.Length)
                return -1;
            return idx;
        }

        /// <summary>
        /// This function returns the end position of the Nb line. Nb lne position begins to 0.
        /// </summary>
        /// <param name="Text">Text processed.</param>
        /// <param name="Nb">Nb index of line processed.</param>
        /// <returns>This function returns the position of the Nb line end. If there is not Nb line, this function 
        /// returns -1.</returns>
        public static int End_Line_Nb(ref string Text, ref int Nb)
        {
            int l;
            int i;
            l = Text.Length;
            if (l == 0)
                return -1;
            i = Beg_Line_Nb(ref Text, Nb);
            if (i == -1)
                return -1;
            i = Line_End(ref Text, i);
            return i;
        }
        /// <summary>
        /// This function returns the Nb th line. Nb th line begins by 0.
        /// </summary>
        /// <param name="Text">Text that must be processed.</param>
        /// <param name="Nb">Line number that must be returned.</param>
        /// <returns>This function returns the Nb line of the text Text. If there is not Nb line, 
        /// the result is an empty string.</returns>
        public static string Get_Line_Nb(ref string Text, ref int Nb)
        {
            bool Found = false;
            return Get_Line_Nb(ref Text, ref Nb, ref Found);
        }
        public static string Get_Line_Nb(ref string Text, ref int Nb, ref bool Found)
        {
            int Begin = Beg_Line_Nb(ref Text, Nb);
            if (Begin < 0)
            {
                Found = false;
                return "";
            }
            int End = Line_End(ref Text, Begin);
            Found = true;
            return Xtract(Text, Begin, End);
        }
        /// <summary>
        /// This function count the arguments from the IStr string.
        /// </summary>
        /// <param name="IStr">IStr contains arguments separated by the ParameterDelims string.</param>
        /// <returns></returns>
        /// <remarks>If IStr is in the [0x1,0x1f] then the separator is #0x0A, #0x0D, #0x0D#0x0A, #0x0A#0x0D.
        /// If the IStr starts with "'" then the line is commented, then Result=0
        /// else // If it is not comment. // and IStr does not contain cr lf chars.
        /// Else // IStr is ^@, one argument one line exists.
        /// 
        /// The function calculates the result of these instructions.</remarks>
        public static int Count_Args(ref string IStr)
        {
            int i, n;
            int l = IStr.Length;
            if (l == 0)
                return 0;
            string c;
            string s = IStr + "\r";
            if (s.IndexOf("\r") == 0)
                return 0;
            if (s.IndexOf(_CommentsDelim) == 0)
                return 0;
            n = 1;
            l = s.Length;
            for (i = 0; i <= l - 1; i++)
            {
                c = s.Substring(i, 1);
                if (_ParameterDelims.IndexOf(c) != -1 && c != "\r")
                    n = n + 1;
                if (c == "\r")
                    break;
            }
            return n;
        }
        /// <summary>
        /// This function returns the "No" argument of a String line.
        /// </summary>
        /// <param name="IStr">That contains arguments, real strings Chr(0x09) (tab character) are accepted to separate the
        ///  arguments.</param>
        /// <param name="Nb">the "no" argument that must be returned, begins by &gt;=0</param>
        /// <returns>This fnction return the argument if successful.</returns>
        /// <remarks>The first fromnatting rule for the string IStr supposes that the line contains arguments separated by
        ///  _ParameterDelims</remarks>
        public static string Get_LineArgStr(string IStr, int Nb)
        {
            bool Fd;
            string c;
            int j = 0;
            int b, e;
            string r;
            int il;
            string s = IStr + _ParameterDelims.Substring(0, 1);
            r = "";
            il = s.Length;
            Fd = false;
            b = 0;
            e = -1;
            j = 0;
            for (int i = 0; i <= il - 1; i++)
            {
                c = s.Substring(i, 1);
                if (_ParameterDelims.IndexOf(c) != -1)
                {
                    if (j == Nb)
                    {
                        e = i - 1;
                        r = Xtract(s, b, e);
                        Fd = true;
                        break;
                    }
                    else
                    {
                        if (c == "\r" | c == "\n")
                            break; //The first delimiter discards the last "\r".
                        j = j + 1;
                        b = i + 1;
                    }
                }
            }
            r = r.Trim();
            return r;
        }
        /// <summary>
        /// This function returns the "No" argument of a String line.
        /// </summary>
        /// <param name="IStr">That contains the value of the argument</param>
        /// <param name="No">The number of the argument</param>
        /// <returns>
        /// This function returns the value of the "No" argument of a Srting line.
        /// If the line, given by the string IStr, does not contains "No" argument, the result is 0.
        /// </returns>
        /// <remarks>This function is an implementation of MS Ac23Basic Vall function.</remarks>
        public static double Get_LineArgVal(ref string IStr, int No)
        {
            string s = Get_LineArgStr(IStr, No);
            return Conversion.Val(s);
        }
        /// <summary>
        /// This function test is the input string *IStr* is a number or not.
        /// This function discards the characters set supported by the *SpaceDelims* set.
        /// </summary>
        /// <param name="IStr">Test if this string contains a digit</param>
        /// <returns>This function test if *IStr* is a number or not.</returns>
        /// <remarks>This method makes some exceptions on the first character.
        /// Representation of numbers are those accepted by the MS VBasic, except if the first character is '&'. In this 
        /// case the basic method returns False. If there is only one character, this method test only if the only one 
        /// is a digit.
        /// If the first character is a basic digit, the function test for the second character the condition "&" that 
        /// generates the False result. These expression are not accepted by the MS VBasic.
        /// If IStr has the reduce form "-." or "+." and if IStr does not end by a digit, the result is False.
        /// If IStr has the reduce form "." and if IStr does not end by a digit, the result is False. 
        ///</remarks>
        public static bool Test_Num(ref string IStr)
        {
            string b;
            int l, k;
            string s;
            s = IStr;
            s = s.Trim(' ');
            s = s.ToUpper();
            l = s.Length;
            if (l == 0)
                return false;
            b = s.Substring(0, 1);
            if (l == 1)
                return !(_DEC_DIGITS.IndexOf(b) == -1);
            if (_DEC_DIGITS.IndexOf(b) != -1)
            {
                b = s.Substring(1, 1);
                if (b == "X")
                    return false;
                else
                    return true;
            }
            else
            {
                if (l == 2)
                {
                    if (_NUM_SIGN.IndexOf(b) != -1)
                        b = s.Substring(1, 1);
                    return !(_DEC_DIGITS.IndexOf(b) == -1);
                }
                else
                {
                    if (b == ".")
                    {
                        b = s.Substring(1, 1);
                        return !(_DEC_DIGITS.IndexOf(b) == -1);
                    }
                    else if (b == "+" | b == "-")
                    {
                        b = s.Substring(1, 1);
                        if (b == ".")
                            b = s.Substring(2, 1);
                        return !(_DEC_DIGITS.IndexOf(b) == -1);
                    }
                    else
                        return false;
                }
            }
        }
        /// <summary>
        /// This function returns the number corresponding to the sign of a String line parameter.
        /// </summary>
        /// <param name="IStr">That contains the desired argument.</param>
        /// <returns>The number corresponding to the sign of a String line parameter</returns>
        /// <remarks>
        /// If IStr contains 0x1 .. 0x1F and 0x0D and 0x0A, this function returns the sign of the line 
        /// passed as parameter.
        /// If the sole sign is a + The result is "+".
        /// If the sole sign is a - The result is "-".
        /// If the sole sign is a digit The result is "  ".
        /// else The result is "??".
        /// 
        /// This function checks the argument of a line to determine the sign of a line. The sign corresponding to each 
        /// argument is counted. Arguments must be recognized as numbers, if the Test_Num function returns True, the 
        /// argument is a number. The test about the sign is:
        /// If there is no argument (integer) IStrClassif = 0.
        /// Else if there is only one argument (integer = 1)
        /// 
        /// Example
        /// 
        /// Dim i as integer, stmp as string
        /// 
        /// For i= 0 to Count_Args(IStr)
        /// sTmp = Get_LineArgStr(IStr, i)
        /// If Test_Num(sTmp) and (i < 32) Then
        /// // (i - Index of argument in string) SHR offset
        /// IStrClassif = IStrClassif + Math.Pow(2, (i - Index of argument in string))
        /// End If
        /// Next i
        /// </remarks>
        public static int Get_Args_Sign(ref string IStr)
        {
            string s;
            int i, n, r, p;
            string J0 = IStr + "\r";
            n = Count_Args(ref J0);
            if (n == 0)
                return 0;
            p = 0;
            r = 0;
            for (i = 0; i <= n - 1; i++)
            {
                s = Get_LineArgStr(J0, i);
                if (Test_Num(ref s) && p < 31)
                    r = r + System.Convert.ToInt32(Math.Pow(2, p));
                p = p + 1;
            }
            return r;
        }

    }
}
