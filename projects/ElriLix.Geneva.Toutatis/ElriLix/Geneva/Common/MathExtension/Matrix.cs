/*
 * Holds a rectangular grid of doubles whose inclusive upper indices are _LineBound and _ColBound,
 * with -1 in either marking an empty matrix. It parses and formats text, rolls and copies rows and
 * columns, does column arithmetic and statistics, inverts by Gauss-Jordan elimination, and fits
 * polynomial and exponential curves. Text comes in through StringConvert or SetStringConvert.
 * Locate_DataBlock finds a block of numeric lines and Mx_Read rebuilds _Array from it, while
 * Mx_Format turns the array back into aligned text. Most operations change _Array in place and
 * return early, or yield 0 or false, when the matrix is empty or an index falls outside the
 * bounds. Exponential fit results are left in the public Exp_ fields and in Report, so they
 * reflect only the most recent fit call.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;

namespace ElriLix.Geneva.Common.MathExtension
{
    public partial class Matrix
    {
        // Members
        private int _LineBound;
        /// <summary>
        /// _LineBound and _ColBound are the inclusive upper indices of _Array, so a 3×4 matrix
        /// stores 2 and 3. Either one below 0 makes IsNull true, and most methods then return
        /// early.
        /// </summary>
        private int _ColBound;
        /// <summary>
        /// _Det is the determinant from the last Invert call, as Mx_Invert returned it. A value of
        /// 0 means the matrix was singular and was left unchanged.
        /// </summary>
        private double _Det;
        private double[,] _Array;
        /// <summary>
        /// _Fmt is the format string passed to Tools.Format_DP when StringConvert is read. Both
        /// constructors set it to 0.0000000E00.
        /// </summary>
        private string _Fmt;
        /// <summary>
        /// _Delims holds the argument delimiters. Mx_Format uses only its first character as the
        /// column separator, so with DefaultDelims the output columns are separated by ';'.
        /// </summary>
        private string _Delims;
        private const string DefaultDelims = ";,\t\r\n";

        /// <summary>
        /// Report holds a short text outcome written by Exp_BestFit. The constructors clear it.
        /// </summary>
        public string Report;
        /// <summary>
        /// Exp_a0, Exp_a1 and Exp_a2 are the coefficients of the model a0 + a1·exp(a2·x) that
        /// Exp_Func evaluates. Exp_Cnt, Exp_QF and Exp_sd are further results of the latest
        /// exponential fit, and Exp_BestFit compares Exp_sd to choose between Fit and Eval.
        /// </summary>
        public double Exp_a0;
        public double Exp_a1;
        public double Exp_a2;
        public int Exp_Cnt;
        public double Exp_QF;
        public double Exp_sd;

        // Privates functions
        private string Mx_Format(string F)
        {
            // Builds the text in two passes. The first pass finds the widest formatted cell of
            // each column, and the second pads every cell in front to that width. Each cell is
            // formatted twice so that all column widths are known before any line is written.
            const string NL = "\r\n";
            string name;
            // An empty matrix formats as the empty string.
            if (IsNull)
            {
                return "";
            }
            // iW[c] ends up holding the longest formatted length found in column c.
            int[] iW = new int[(_ColBound) + 1];
            int iC;
            int LenS;
            name = "";
            for (int ICol = 0; ICol <= _ColBound; ICol++)
            {
                iC = 0;
                for (int IRow = 0; IRow <= _LineBound; IRow++)
                {
                    string S = Conversions.ToString(Tools.Format_DP(_Array[IRow, ICol], F));
                    LenS = S.Length;
                    iC = Math.Max(iC, LenS);
                }
                iW[ICol] = iC;
            }
            name = "";
            for (int IRow = 0; IRow <= _LineBound; IRow++)
            {
                string sLn = "";
                for (int ICol = 0; ICol <= _ColBound; ICol++)
                {
                    string S = Conversions.ToString(Tools.Format_DP(_Array[IRow, ICol], F));
                    LenS = S.Length;
                    // NSp is the pad count: the column width minus this cell's length, plus two.
                    // In a column whose widest cell has 5 characters, a 3-character cell gets 4,
                    // and the widest cell still gets 2 as separation.
                    int NSp = iW[ICol] - LenS;
                    NSp = NSp + 2;
                    string Sp = Tools.Clone(" ", NSp);
                    S = Sp + S;
                    sLn = sLn + S;
                    // The separator goes only between columns and CRLF only between rows, so the
                    // result has no trailing delimiter or line break.
                    if (ICol < _ColBound)
                    {
                        sLn = sLn + _Delims.Substring(0, 1);
                    }
                }
                if (IRow < _LineBound)
                {
                    sLn = sLn + NL;
                }
                name = name + sLn;
            }
            return name;
        }
        /// <summary>
        /// Parses the whole text. Locate_DataBlock picks the first run of numeric lines, and the
        /// range overload builds the matrix from them. When no block is found, both line numbers
        /// stay -1 and the range overload falls back to a single zero cell.
        /// </summary>
        private void Mx_Read(string IStr)
        {
            int FirstLine = 0;
            int LastLine = 0;
            Locate_DataBlock(IStr, 0, ref FirstLine, ref LastLine);
            Mx_Read(IStr, FirstLine, LastLine);
        }
        /// <summary>
        /// Rebuilds the matrix from lines FirstLine..LastLine of IStr. The argument count of
        /// FirstLine sets the column count. Only lines in the range with exactly that many
        /// arguments become rows, so a line with a different count is skipped instead of breaking
        /// the shape.
        /// </summary>
        private void Mx_Read(string IStr, int FirstLine, int LastLine)
        {
            int NArgs;
            int NLine;
            int Idx;
            double[] Val;
            double Val13;
            bool BadParam = false;
            string S;

            // Parameter Validate
            if ((FirstLine > LastLine) || (FirstLine < 0) || (LastLine < 0))
            {
                BadParam = true;
            }
            // The first line of the range must be read here because its argument count NArgs is
            // needed both to reject an empty block and to filter rows in pass 1.
            S = Tools.Get_Line_Nb(ref IStr, ref FirstLine);
            NArgs = Tools.Count_Args(ref S);
            if ((IStr == null) || (IStr.Length == 0) || (NArgs == 0))
            {
                BadParam = true;
            }
            // On any bad input the matrix becomes one cell holding 0 through Resize(0, 0), rather
            // than staying empty.
            if (BadParam)
            {
                Resize(0, 0);
                _Array[0, 0] = 0;
                return;
            }
            // Pass 1: Get dimensions
            NLine = 0;
            // Pass 1 appends every value of each matching line to Val in row-major order, growing
            // the array by one element per value with Utils.CopyArray. For example, three matching
            // 2-argument lines give Val[0..5], with the second line's values at Val[2] and Val[3].
            Idx = -1;
            Val = new double[1];
            for (int ILine = FirstLine; ILine <= LastLine; ILine++)
            {
                S = Tools.Get_Line_Nb(ref IStr, ref ILine);
                if (Tools.Count_Args(ref S) == NArgs)
                {
                    NLine++;
                    for (int ICol = 0; ICol <= (NArgs) - 1; ICol++)
                    {
                        Val13 = Tools.Get_LineArgVal(ref S, ICol);
                        Idx = Idx + 1;
                        Val = (double[])Utils.CopyArray(Val, new double[(Idx) + 1]);
                        Val[Idx] = Val13;
                    }
                }
            }
            // Pass 2 sizes _Array from the matching-line count and NArgs, then copies Val back in
            // the same row-major order. For the example above, _LineBound is 2, _ColBound is 1 and
            // _Array[1,0] is Val[2].
            _LineBound = (NLine) - 1;
            _ColBound = (NArgs) - 1;
            _Array = new double[(_LineBound) + 1, (_ColBound) + 1];
            Idx = -1;
            for (int I = 0; I <= _LineBound; I++)
            {
                for (int J = 0; J <= _ColBound; J++)
                {
                    Idx = Idx + 1;
                    _Array[I, J] = Val[Idx];
                }
            }
        }
        /// <summary>
        /// Inverts the Size×Size block of Mx in place by Gauss-Jordan elimination with full
        /// pivoting and returns the determinant, or returns 0 as soon as a pivot is 0. Mx is
        /// 1-based: only rows and columns 1..Size are used and index 0 is ignored, which is why
        /// Invert copies into an array one larger in each dimension.
        /// </summary>
        private double Mx_Invert(double[,] Mx, int Size)
        {
            double name;
            int[] K;
            double S;
            double W;
            int k;
            int I;
            int J;
            double P;
            int Kk;
            int k13;
            bool Used;
            // IndRow[k] and K[k] record the row and column chosen as pivot at step k. IndCol is
            // scratch space, first for reordering and at the end for the permutation that fixes
            // the determinant's sign.
            int[] IndRow = new int[(Size) + 1];
            K = new int[(Size) + 1];
            double[] IndCol = new double[(Size) + 1];
            // S accumulates the product of the pivots, which equals the determinant up to a sign
            // that is settled after elimination.
            k = 0;
            S = 1;
            while (k < Size)
            {
                k = k + 1;
                W = 0;
                // Searches every row and column not yet used as a pivot for the entry of largest
                // magnitude. Because the test is >=, a later equal entry replaces an earlier one.
                for (J = 1; J <= Size; J++)
                {
                    Used = false;
                    for (k13 = 1; k13 <= (k) - 1; k13++)
                    {
                        if (J == IndRow[k13])
                        {
                            Used = true;
                            break;
                        }
                    }
                    if (Used)
                    {
                        continue;
                    }
                    for (I = 1; I <= Size; I++)
                    {
                        Used = false;
                        for (k13 = 1; k13 <= (k) - 1; k13++)
                        {
                            if (I == K[k13])
                            {
                                Used = true;
                                break;
                            }
                        }
                        if (Used)
                        {
                            continue;
                        }
                        P = Math.Abs(Mx[J, I]);
                        if (P >= W)
                        {
                            IndRow[k] = J;
                            K[k] = I;
                            W = P;
                        }
                    }
                }
                P = Mx[IndRow[k], K[k]];
                // A zero best pivot means every remaining entry is 0, so the matrix is singular.
                // Mx is left partly reduced, and Invert discards it.
                if (P == 0)
                {
                    return 0;
                }
                S = S * P;
                Kk = IndRow[k];
                I = K[k];
                // Scales the pivot row by 1/P and stores 1/P itself in the pivot cell, so the
                // inverse builds up in place without an augmented identity matrix.
                for (int J2 = 1; J2 <= Size; J2++)
                {
                    if (J2 == I)
                    {
                        Mx[Kk, I] = 1 / P;
                    }
                    else
                    {
                        Mx[Kk, J2] = Mx[Kk, J2] / P;
                    }
                }
                // Eliminates the pivot column from every other row. Each such row's pivot-column
                // cell becomes -W/P, which is its entry in the growing inverse.
                for (int ISrc = 1; ISrc <= Size; ISrc++)
                {
                    W = Mx[ISrc, I];
                    if (ISrc != Kk)
                    {
                        for (int J3 = 1; J3 <= Size; J3++)
                        {
                            if (J3 == I)
                            {
                                Mx[ISrc, I] = W / (-P);
                            }
                            else
                            {
                                Mx[ISrc, J3] = Mx[ISrc, J3] - W * Mx[Kk, J3];
                            }
                        }
                    }
                }
            }
            // Pivots were taken at (IndRow[k], K[k]) rather than on the diagonal. These two passes
            // therefore move the columns and then the rows of the result into place, using IndCol
            // as a one-column and then a one-row buffer.
            for (int I3 = 1; I3 <= Size; I3++)
            {
                for (int J4 = 1; J4 <= Size; J4++)
                {
                    IndCol[K[J4]] = Mx[IndRow[J4], I3];
                }
                for (int J5 = 1; J5 <= Size; J5++)
                {
                    Mx[J5, I3] = IndCol[J5];
                }
            }
            for (int I4 = 1; I4 <= Size; I4++)
            {
                for (int J6 = 1; J6 <= Size; J6++)
                {
                    IndCol[IndRow[J6]] = Mx[I4, K[J6]];
                }
                for (int J7 = 1; J7 <= Size; J7++)
                {
                    Mx[I4, J7] = IndCol[J7];
                }
            }
            // IndCol now maps each pivot row to its pivot column, which is a permutation. The
            // bubble sort below flips S once per swap, so S ends as the signed determinant. For
            // [[0,3],[2,0]], the pivots are (1,2)=3 and then (2,1)=2, the map is [2,1] with one
            // swap, and S = -6.
            for (int I5 = 1; I5 <= Size; I5++)
            {
                IndCol[IndRow[I5]] = K[I5];
            }
            for (int I6 = 1; I6 <= Size; I6++)
            {
                for (int J8 = 1; J8 <= (Size) - 1; J8++)
                {
                    if (IndCol[J8] > IndCol[J8 + 1])
                    {
                        W = IndCol[J8];
                        IndCol[J8] = IndCol[J8 + 1];
                        IndCol[J8 + 1] = W;
                        S = -S;
                    }
                }
            }
            name = S;
            return name;
        }

        // Class Properties
        public int LineBound
        {
            get
            {
                return _LineBound;
            }
        }

        public int ColBound
        {
            get
            {
                return _ColBound;
            }
        }

        /// <summary>
        /// Either bound below 0 counts as empty. Reset and Matrix(-1, -1) both produce this state.
        /// </summary>
        public bool IsNull
        {
            get
            {
                return ((_LineBound) < 0) | ((_ColBound) < 0);
            }
        }

        public double[,] Array
        {
            get
            {
                return _Array;
            }

            // Stores the given array by reference and takes the bounds from its upper bounds. A
            // zero-length dimension yields -1, making IsNull true, and later writes through the
            // caller's array change this matrix.
            internal set
            {
                _LineBound = value.GetUpperBound(0);
                _ColBound = value.GetUpperBound(1);
                _Array = value;
            }
        }

        /// <summary>
        /// Bounds-checked element access: reads outside the matrix return 0, and writes outside it
        /// are ignored instead of throwing.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("ArrayItem")]
        private double this[int I, int J]
        {
            get
            {
                if ((_LineBound) < 0 | (_ColBound) < 0)
                {
                    return 0;
                }
                if (Tools.IOutOf((I), 0, _LineBound))
                {
                    return 0;
                }
                if (Tools.IOutOf((J), 0, _ColBound))
                {
                    return 0;
                }
                return _Array[I, J];
            }

            set
            {
                if ((_LineBound) < 0 | (_ColBound) < 0)
                {
                    return;
                }
                if (Tools.IOutOf((I), 0, _LineBound))
                {
                    return;
                }
                if (Tools.IOutOf((J), 0, _ColBound))
                {
                    return;
                }
                _Array[I, J] = value;
            }
        }

        /// <summary>
        /// Returns column ColIdx at LineIdx and extends the column past its ends by point
        /// reflection through the first or last sample. With LineBound 4, index 6 gives 2·y[4] −
        /// y[2] and index −2 gives 2·y[0] − y[2]. A single-row matrix returns its only value for
        /// every index.
        /// </summary>
        private double get_xArray(int LineIdx, int ColIdx)
        {
            double name;
            int AI;
            int AJ;
            int J;
            double Y1;
            double YL;
            bool YIsON;
            // Note: ColIdx:  0..ColBound
            //       LineIdx: can be negative or beyond LineBound.
            if (IsNull)
            {
                return 0;
            }
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return 0;
            }
            // Reflect the range of LineIdx in [0 .. LineBound]
             if ((_LineBound) == 0)
            {
                return _Array[0, ColIdx];
            }
             if ((LineIdx) >= 0 & ((LineIdx) <= _LineBound))
            {
                return _Array[LineIdx, ColIdx];
            }
            // AJ folds |LineIdx| back into 0..J by reflection. For J = 4 and LineIdx 6, Fix(10/8)
            // = 1 and AJ = 8 − 6 = 2.
            J = _LineBound;
            AI = Math.Abs(LineIdx);
            AJ = checked((int)Math.Round((2 * J * Microsoft.VisualBasic.Conversion.Fix((double)(AI + J) / (2 * J))) - AI));
            AJ = Math.Abs(AJ);
            // Shifting a negative index by −J before the truncating division makes J count whole
            // periods on the negative side as well. LineIdx −2 becomes −6 and Fix(−1.5) gives −1,
            // while LineIdx 6 gives 1.
            if ((LineIdx) < 0)
            {
                LineIdx = LineIdx - J;
            }
            J = checked((int)Math.Round(Microsoft.VisualBasic.Conversion.Fix((LineIdx) / (double)(J))));
            // YIsON is true for an odd period count. Odd periods use (J+1)·YL − (J−1)·Y1 minus the
            // folded sample, and even periods use J·(YL − Y1) plus it. For J = 1 and J = −1, these
            // reduce to 2·YL − y[AJ] and 2·Y1 − y[AJ].
            YIsON = !((Microsoft.VisualBasic.Conversion.Int(J / 2.0) * 2.0) == J);
            Y1 = _Array[0, ColIdx];
            YL = _Array[_LineBound, ColIdx];
            if (YIsON)
            {
                name = ((J + 1) * YL - (J - 1) * Y1) - _Array[AJ, ColIdx];
            }
            else
            {
                name = J * YL - J * Y1 + _Array[AJ, ColIdx];
            }
            return name;
        }

        /// <summary>
        /// Setting null or empty restores DefaultDelims, so this setter never stores an empty value
        /// and Mx_Format can take its first character.
        /// </summary>
        public string ArgsDelims
        {
            get
            {
                return _Delims;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _Delims = DefaultDelims;
                }
                else
                {
                    _Delims = value;
                }
            }
        }

        public string OutputFormat
        {
            get
            {
                return _Fmt;
            }
            set
            {
                _Fmt = value;
            }
        }

        /// <summary>
        /// Formats with a caller-supplied format instead of OutputFormat. GetStringConvert exposes
        /// it publicly.
        /// </summary>
        private object get_StringConvert(string DataFormat)
        {
            return Mx_Format(DataFormat);
        }

        /// <summary>
        /// Reading formats the matrix with OutputFormat. Assigning parses the whole value as text,
        /// replacing both the contents and the shape.
        /// </summary>
        public object StringConvert
        {
            get
            {
                return Mx_Format(_Fmt);
            }
            set
            {
                Mx_Read(Conversions.ToString(value));
            }
        }

        /// <summary>
        /// Parses only lines FirstLine..LastLine of the text and skips the block search.
        /// SetStringConvert uses it.
        /// </summary>
        private void set_StringConvert(int FirstLine, int LastLine, object value)
        {
            Mx_Read(Conversions.ToString(value), FirstLine, LastLine);
        }

        /// <summary>
        /// Scans down from double.MaxValue, so a matrix with no rows returns double.MaxValue. A
        /// column index out of range returns 0.
        /// </summary>
        private double get_Col_MinVal(int ColIdx)
        {
            double name;
            double MinVal;
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return 0;
            }
            MinVal = double.MaxValue;
            for (int IRow = 0; IRow <= _LineBound; IRow++)
            {
                if (_Array[IRow, (ColIdx)] < MinVal)
                {
                    MinVal = _Array[IRow, (ColIdx)];
                }
            }
            name = MinVal;
            return name;
        }

        /// <summary>
        /// Scans up from double.MinValue, which is therefore the result when there are no rows. A
        /// column index out of range returns 0.
        /// </summary>
        private double get_Col_MaxVal(int ColIdx)
        {
            double name;
            double MaxVal;
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return 0;
            }
            MaxVal = double.MinValue;
            for (int IRow = 0; IRow <= _LineBound; IRow++)
            {
                if (_Array[IRow, (ColIdx)] > MaxVal)
                {
                    MaxVal = _Array[IRow, (ColIdx)];
                }
            }
            name = MaxVal;
            return name;
        }

        // Constructor and Destructor

        public Matrix()
        {
            // Starts empty, with the default format and delimiters.
            _Fmt = "0.0000000E00";
            _Delims = DefaultDelims;
            Report = "";
            Reset();
        }

        /// <summary>
        /// Creates a zero-filled matrix with rows 0..LBnd and columns 0..CBnd. Bounds below -1 are
        /// raised to -1, so Matrix(2, 3) is 3×4 and Matrix(-5, 3) is empty.
        /// </summary>
        public Matrix(int LBnd, int CBnd)
        {
            _Fmt = "0.0000000E00";
            _Delims = DefaultDelims;
            Report = "";
            _LineBound = Math.Max(LBnd, -1);
            _ColBound = Math.Max(CBnd, -1);
            _Array = new double[(_LineBound) + 1, (_ColBound) + 1];
        }

        // Public Functions

        public void Reset()
        {
            // Bounds of -1 give a 0×0 array, which is the empty state that IsNull checks for.
            _LineBound = -1;
            _ColBound = -1;
            _Array = new double[(_LineBound) + 1, (_ColBound) + 1];
        }

        /// <summary>
        /// Has an empty body. Exp_Fit, Exp_Eval and Exp_BestFit still call it on their temporary
        /// matrices.
        /// </summary>
        public void Dispose()
        {
        }

        public void SetToZeros()
        {
            if (IsNull)
            {
                return;
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                for (int ICol = 0; ICol <= _ColBound; ICol++)
                {
                    _Array[ILine, ICol] = 0;
                }
            }
        }

        /// <summary>
        /// Writes 1 on the main diagonal and 0 elsewhere. A non-square matrix gets ones at (i, i)
        /// up to the smaller bound.
        /// </summary>
        public void SetToUnit()
        {
            if (IsNull)
            {
                return;
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                for (int ICol = 0; ICol <= _ColBound; ICol++)
                {
                    if (ILine == ICol)
                    {
                        _Array[ILine, ICol] = 1;
                    }
                    else
                    {
                        _Array[ILine, ICol] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Copies every row of MSrc through the range overload. MSrc must not be null, because its
        /// LineBound is read first.
        /// </summary>
        public void CopyFrom(Matrix MSrc)
        {
            CopyFrom(MSrc, 0, (MSrc.LineBound));
        }

        public void CopyTo(ref Matrix MDst)
        {
            CopyTo(ref MDst, 0, _LineBound);
        }

        /// <summary>
        /// Rotates each row one column to the left, with the first value wrapping to the last
        /// column. A matrix with fewer than two columns is left unchanged.
        /// </summary>
        public void RollLeft()
        {
            double Save;
            if (_ColBound < 1)
            {
                return;
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                Save = _Array[ILine, 0];
                for (int ICol = 1; ICol <= _ColBound; ICol++)
                {
                    _Array[ILine, (ICol) - 1] = _Array[ILine, ICol];
                }
                _Array[ILine, _ColBound] = Save;
            }
        }

        /// <summary>
        /// Repeats the single-step rotation Count times, so Count 5 on 4 columns equals one step. A
        /// Count of 0 or less does nothing.
        /// </summary>
        public void RollLeft(int Count)
        {
            if (_ColBound < 1)
            {
                return;
            }
            while (Count >= 1)
            {
                RollLeft();
                Count = (Count) - 1;
            }
        }

        public void ShiftLeft()
        {
            ShiftLeft(1);
        }

        /// <summary>
        /// Rotating left moves the first Count columns to the end, and Resize then lowers the
        /// column bound by Count. A Count below 1 does nothing.
        /// </summary>
        public void ShiftLeft(int Count)
        {
            if (Count < 1)
            {
                return;
            }
            RollLeft(Count);
            Resize(_LineBound, (_ColBound) - Count);
        }

        /// <summary>
        /// Works like RollLeft in the other direction: each row rotates one column right, with the
        /// last value wrapping to column 0.
        /// </summary>
        public void RollRight()
        {
            double Save;
            if (_ColBound < 1)
            {
                return;
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                Save = _Array[ILine, _ColBound];
                for (int ICol = _ColBound; ICol >= 1; ICol--)
                {
                    _Array[ILine, ICol] = _Array[ILine, (ICol) - 1];
                }
                _Array[ILine, 0] = Save;
            }
        }

        public void RollRight(int Count)
        {
            if (_ColBound < 1)
            {
                return;
            }
            while (Count >= 1)
            {
                RollRight();
                Count = (Count) - 1;
            }
        }

        public void ShiftRight()
        {
            ShiftRight(1);
        }

        /// <summary>
        /// Resize first raises the column bound by Count, and rotating right then carries those new
        /// last columns to positions 0..Count-1. The order matters, because rolling first would
        /// only rotate the existing data.
        /// </summary>
        public void ShiftRight(int Count)
        {
            if (Count < 1)
            {
                return;
            }
            Resize(_LineBound, (_ColBound) + Count);
            RollRight(Count);
        }

        /// <summary>
        /// Rotates every column up one row, with row 0 wrapping to the bottom. It needs at least
        /// two rows.
        /// </summary>
        public void RollUp()
        {
            double Save;
            if (_LineBound < 1)
            {
                return;
            }
            for (int ICol = 0; ICol <= _ColBound; ICol++)
            {
                Save = _Array[0, ICol];
                for (int ILine = 0; ILine <= (_LineBound) - 1; ILine++)
                {
                    _Array[ILine, ICol] = _Array[(ILine) + 1, ICol];
                }
                _Array[_LineBound, ICol] = Save;
            }
        }

        public void RollUp(int Count)
        {
            if (_LineBound < 1)
            {
                return;
            }
            while (Count >= 1)
            {
                RollUp();
                Count = (Count) - 1;
            }
        }

        /// <summary>
        /// Rotates every column down one row, with the last row wrapping to row 0.
        /// </summary>
        public void RollDown()
        {
            double Save;
            if (_LineBound < 1)
            {
                return;
            }
            for (int ICol = 0; ICol <= _ColBound; ICol++)
            {
                Save = _Array[_LineBound, ICol];
                for (int ILine = _LineBound; ILine >= 1; ILine--)
                {
                    _Array[ILine, ICol] = _Array[(ILine) - 1, ICol];
                }
                _Array[0, ICol] = Save;
            }
        }

        public void RollDown(int Count)
        {
            if (_LineBound < 1)
            {
                return;
            }
            while (Count >= 1)
            {
                RollDown();
                Count = (Count) - 1;
            }
        }

        /// <summary>
        /// Only square matrices are inverted. A non-square matrix returns false, and an empty or
        /// 1×1 matrix returns true unchanged.
        /// </summary>
        public bool Invert()
        {
            double[,] Vs;
            if (_LineBound != _ColBound)
            {
                return false;
            }
            if (_LineBound < 1)
            {
                return true;
            }
            // Vs is one larger in each dimension because Mx_Invert indexes rows and columns from
            // 1. Row 0 and column 0 stay unused.
            Vs = new double[(_LineBound) + 1 + 1, (_ColBound) + 1 + 1];
            for (int A1 = 0; A1 <= _LineBound; A1++)
            {
                for (int A2 = 0; A2 <= _ColBound; A2++)
                {
                     checked {
                        Vs[(A1) + 1, (A2) + 1] = _Array[A1, A2];
                    }
                }
            }
            // _Det keeps the determinant. When it is 0, the inverse is not copied back and _Array
            // stays as it was.
            _Det = Mx_Invert(Vs, ((_LineBound) + 1));
            if ((_Det == 0))
            {
                return false;
            }
            for (int A3 = 0; A3 <= _LineBound; A3++)
            {
                for (int A4 = 0; A4 <= _ColBound; A4++)
                {
                    _Array[A3, A4] = Vs[A3 + 1, A4 + 1];
                }
            }
            return true;
        }

        public void ScalarMul(double ScalarValue)
        {
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                for (int ICol = 0; ICol <= _ColBound; ICol++)
                {
                    _Array[ILine, ICol] = _Array[ILine, ICol] * ScalarValue;
                }
            }
        }

        /// <summary>
        /// Swaps contents with Mx through a temporary copy. This matrix must be saved into MT1
        /// before CopyFrom overwrites it.
        /// </summary>
        public void Exchange(ref Matrix Mx)
        {
            Matrix MT1;
            MT1 = new Matrix();
            CopyTo(ref MT1);
            CopyFrom(Mx);
            Mx.CopyFrom(MT1);
        }

        // Public Row Functions

        public int Line_New()
        {
            // Appends one row through Resize and returns its index, which equals the previous row
            // count.
            int name;
            int L;
            L = (_LineBound) + 1;
            Resize(L, _ColBound);
            name = L;
            return name;
        }

        /// <summary>
        /// Copies row SrcIdx into row DstIdx and grows the matrix when DstIdx is past the last row.
        /// A negative destination or a source outside the rows does nothing.
        /// </summary>
        public void Line_Copy(int DstIdx, int SrcIdx)
        {
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((SrcIdx), 0, _LineBound))
            {
                return;
            }
            if ((DstIdx < 0))
            {
                return;
            }
            if ((DstIdx) > _LineBound)
            {
                Resize(DstIdx, _ColBound);
            }
            for (int ICol = 0; ICol <= _ColBound; ICol++)
            {
                _Array[DstIdx, ICol] = _Array[SrcIdx, ICol];
            }
        }

        // Public Column Functions

        public void Col_Copy(int DstIdx, int SrcIdx)
        {
            // Works like Line_Copy for columns: it grows the column count when DstIdx is past the
            // last column.
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((SrcIdx), 0, _ColBound))
            {
                return;
            }
            if ((DstIdx < 0))
            {
                return;
            }
            if ((DstIdx) > _ColBound)
            {
                Resize(_LineBound, DstIdx);
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                _Array[ILine, DstIdx] = _Array[ILine, SrcIdx];
            }
        }

        /// <summary>
        /// Swaps two columns through a temporary extra column at ColBound + 1, then shrinks back.
        /// The checked block makes an overflow of that index throw instead of wrapping.
        /// </summary>
        public void Col_Exchange(int ColIdx1, int ColIdx2)
        {
            int iSave;
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((ColIdx1), 0, _ColBound))
            {
                return;
            }
            if (Tools.IOutOf((ColIdx2), 0, _ColBound))
            {
                return;
            }
            iSave = _ColBound;
            checked {
                int N = iSave + 1;
                Resize(_LineBound, N);
                Col_Copy(N, ColIdx1);
                Col_Copy(ColIdx1, ColIdx2);
                Col_Copy(ColIdx2, N);
                Resize(_LineBound, iSave);
            }
        }

        public void Col_SetValue(int ColIdx, double Value)
        {
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return;
            }
            for (int I = 0; I <= _LineBound; I++)
            {
                _Array[I, ColIdx] = Value;
            }
        }

        /// <summary>
        /// Fills the column with an arithmetic sequence down the rows. For example, FromValue 1 and
        /// StepValue 0.5 give 1, 1.5, 2 and so on.
        /// </summary>
        public void Col_SetToSteps(int ColIdx, double FromValue, double StepValue)
        {
            double Y;
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return;
            }
            Y = FromValue;
            for (int I = 0; I <= _LineBound; I++)
            {
                _Array[I, ColIdx] = Y;
                Y = Y + StepValue;
            }
        }

        public void Col_Abs(int ColIdx)
        {
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return;
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                _Array[ILine, ColIdx] = Math.Abs(_Array[ILine, ColIdx]);
            }
        }

        public void Col_ScalarAdd(int ColIdx, double ScalarValue)
        {
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return;
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                _Array[ILine, ColIdx] = _Array[ILine, ColIdx] + ScalarValue;
            }
        }

        public void Col_ScalarSub(int ColIdx, double ScalarValue)
        {
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return;
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                _Array[ILine, ColIdx] = _Array[ILine, ColIdx] - ScalarValue;
            }
        }

        public void Col_ScalarMul(int ColIdx, double ScalarValue)
        {
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return;
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                _Array[ILine, ColIdx] = _Array[ILine, ColIdx] * ScalarValue;
            }
        }

        /// <summary>
        /// A zero divisor leaves the column unchanged.
        /// </summary>
        public void Col_ScalarDiv(int ColIdx, double ScalarValue)
        {
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return;
            }
            if ((ScalarValue == 0))
            {
                return;
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                _Array[ILine, ColIdx] = _Array[ILine, ColIdx] / ScalarValue;
            }
        }

        /// <summary>
        /// Uses Math.Pow with an integer exponent, so a negative IPwr applied to a 0 entry stores
        /// infinity.
        /// </summary>
        public void Col_IntPower(int ColIdx, int IPwr)
        {
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return;
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                _Array[ILine, ColIdx] = Math.Pow(_Array[ILine, ColIdx], IPwr);
            }
        }

        /// <summary>
        /// Math.Pow with a negative base and a fractional RPwr yields NaN, which is stored as is.
        /// The method returns false for an empty matrix, a bad column, or an exception in the loop.
        /// </summary>
        public bool Col_RealPower(int ColIdx, double RPwr)
        {
            bool name;
            try
            {
                if (IsNull)
                {
                    return false;
                }
                if (Tools.IOutOf((ColIdx), 0, _ColBound))
                {
                    return false;
                }
                for (int ILine = 0; ILine <= _LineBound; ILine++)
                {
                    _Array[ILine, ColIdx] = Math.Pow(_Array[ILine, ColIdx], RPwr);
                }
                name = true;
            }
            catch (Exception)
            {
                name = false;
            }
            return name;
        }

        /// <summary>
        /// Replaces each value with its natural logarithm. Values of 0 or below become 0 instead of
        /// the -Infinity or NaN that Math.Log would give.
        /// </summary>
        public void Col_NaturalLog(int ColIdx)
        {
            double Val;
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return;
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                Val = _Array[ILine, ColIdx];
                if ((Val > 0))
                {
                    _Array[ILine, ColIdx] = Math.Log(Val);
                }
                else
                {
                    _Array[ILine, ColIdx] = 0;
                }
            }
        }

        /// <summary>
        /// Applies the same rule with the base-10 logarithm.
        /// </summary>
        public void Col_DecimalLog(int ColIdx)
        {
            double Val;
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return;
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                Val = _Array[ILine, ColIdx];
                if ((Val > 0))
                {
                    _Array[ILine, ColIdx] = Math.Log10(Val);
                }
                else
                {
                    _Array[ILine, ColIdx] = 0;
                }
            }
        }

        /// <summary>
        /// Raises 10 to each value, except that a value of exactly 0 is stored as 0 rather than 1.
        /// </summary>
        public bool Col_PowerOf10(int ColIdx)
        {
            bool name;
            double Val;
            try
            {
                if (IsNull)
                {
                    return false;
                }
                if (Tools.IOutOf((ColIdx), 0, _ColBound))
                {
                    return false;
                }
                for (int ILine = 0; ILine <= _LineBound; ILine++)
                {
                    Val = _Array[ILine, ColIdx];
                    if (Val != 0)
                    {
                        _Array[ILine, ColIdx] = Math.Pow(10, Val);
                    }
                    else
                    {
                        _Array[ILine, ColIdx] = 0;
                    }
                }
                name = true;
            }
            catch (Exception)
            {
                name = false;
            }
            return name;
        }

        /// <summary>
        /// Stores column OperIdx1 plus column OperIdx2 in ResultIdx, adding columns first when
        /// ResultIdx lies past the last one. An operand may be the result column itself, because
        /// each row is read before it is written.
        /// </summary>
        public void Col_Add(int ResultIdx, int OperIdx1, int OperIdx2)
        {
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((OperIdx1), 0, _ColBound) | Tools.IOutOf((OperIdx2), 0, _ColBound))
            {
                return;
            }
            if ((ResultIdx > _ColBound))
            {
                Resize(_LineBound, ResultIdx);
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                _Array[ILine, ResultIdx] = _Array[ILine, OperIdx1] + _Array[ILine, OperIdx2];
            }
        }

        public void Col_Sub(int ResultIdx, int PlusIdx, int MinusIdx)
        {
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((PlusIdx), 0, _ColBound) | Tools.IOutOf((MinusIdx), 0, _ColBound))
            {
                return;
            }
            if ((ResultIdx > _ColBound))
            {
                Resize(_LineBound, ResultIdx);
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                _Array[ILine, ResultIdx] = _Array[ILine, PlusIdx] - _Array[ILine, MinusIdx];
            }
        }

        public void Col_Mul(int ResultIdx, int OperIdx1, int OperIdx2)
        {
            if (IsNull)
            {
                return;
            }
            if (Tools.IOutOf((OperIdx1), 0, _ColBound) | Tools.IOutOf((OperIdx2), 0, _ColBound))
            {
                return;
            }
            if ((ResultIdx > _ColBound))
            {
                Resize(_LineBound, ResultIdx);
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                _Array[ILine, ResultIdx] = _Array[ILine, OperIdx1] * _Array[ILine, OperIdx2];
            }
        }

        /// <summary>
        /// Divides row by row and stops at the first zero divisor, returning false with the earlier
        /// rows already written to ResultIdx.
        /// </summary>
        public bool Col_Div(int ResultIdx, int DividendIdx, int DivisorIdx)
        {
            if (IsNull)
            {
                return false;
            }
            if (Tools.IOutOf((DividendIdx), 0, _ColBound) | Tools.IOutOf((DivisorIdx), 0, _ColBound))
            {
                return false;
            }
            if ((ResultIdx > _ColBound))
            {
                Resize(_LineBound, ResultIdx);
            }
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                if (_Array[ILine, DivisorIdx] == 0)
                {
                    return false;
                }
                _Array[ILine, ResultIdx] = _Array[ILine, DividendIdx] / _Array[ILine, DivisorIdx];
            }
            return true;
        }

        /// <summary>
        /// An empty matrix or a bad column index returns 0, the same value as a column that sums to
        /// zero.
        /// </summary>
        public double Col_Sum(int ColIdx)
        {
            double name;
            double Total;
            if (IsNull)
            {
                return 0;
            }
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return 0;
            }
            Total = 0;
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                Total = Total + _Array[ILine, (ColIdx)];
            }
            name = Total;
            return name;
        }

        /// <summary>
        /// Divides the column sum by the row count, LineBound + 1.
        /// </summary>
        public double Col_Mean(int ColIdx)
        {
            double name;
            if (IsNull)
            {
                return 0;
            }
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return 0;
            }
            double Total = (Col_Sum(ColIdx));
            name = Total / ((_LineBound) + 1);
            return name;
        }

        /// <summary>
        /// Computes the sample standard deviation: squared deviations from the mean are summed,
        /// divided by LineBound (the row count minus one) and square-rooted. For 1, 2, 3 the mean
        /// is 2, the sum is 2, 2/2 = 1 and the result is 1. Fewer than three rows give 0.
        /// </summary>
        public double Col_StdDev(int ColIdx)
        {
            double name;
            double M;
            M = Col_Mean(ColIdx);
            if (IsNull)
            {
                return 0;
            }
            if (Tools.IOutOf((ColIdx), 0, _ColBound))
            {
                return 0;
            }
            if ((_LineBound < 2))
            {
                return 0;
            }
            double SumSqr = 0;
            for (int ILine = 0; ILine <= LineBound; ILine++)
            {
                SumSqr = SumSqr + Math.Pow(_Array[ILine, ColIdx] - M, 2);
            }
            SumSqr = Math.Pow(SumSqr / LineBound, 0.5);
            name = SumSqr;
            return name;
        }

        /// <summary>
        /// Covers all rows 0..LineBound through the range overload.
        /// </summary>
        public double Col_Noise(int XCol, int YCol)
        {
            return Col_Noise(XCol, YCol, 0, (_LineBound));
        }

        /// <summary>
        /// Maps the column linearly so that its minimum becomes MinVal and its maximum becomes
        /// MaxVal. A column spanning 2..6 rescaled to 0..1 gets A = 0.25 and offset −0.5, so 4
        /// becomes 0.5. Returns false for an equal target range or a constant column, where the
        /// slope is undefined.
        /// </summary>
        public bool Col_Rescale(int VCol, double MinVal, double MaxVal)
        {
            bool name;
            double D;
            double B;
            double A;
            double X;
            double Y;
            if (IsNull)
            {
                return false;
            }
            if (Tools.IOutOf((VCol), 0, _ColBound))
            {
                return false;
            }
            if (MinVal == (MaxVal))
            {
                return false;
            }
            D = (get_Col_MinVal(VCol));
            B = (get_Col_MaxVal(VCol));
            if (B == D)
            {
                return false;
            }
            // B is reused: it held the column maximum and now receives the offset that maps D to
            // MinVal.
            A = (MaxVal - MinVal) / (B - D);
            B = MinVal - A * D;
            for (int ILine = 0; ILine <= _LineBound; ILine++)
            {
                X = _Array[ILine, (VCol)];
                Y = A * X + B;
                _Array[ILine, VCol] = Y;
            }
            name = true;
            return name;
        }

        /// <summary>
        /// Returns the vertical offset of point iP1 from the straight line through points iP0 and
        /// iP2 in the XCol/YCol plane, positive when iP1 lies above it. For (0,0), (1,2), (2,2) the
        /// result is 2 − 1 = 1. Indices go through get_xArray, so indices outside the rows are
        /// reflected. A vertical chord (X0 = X2) gives 0.
        /// </summary>
        public double DistFromLine(int XCol, int YCol, int iP0, int iP1, int iP2)
        {
            double name;
            double X0, X1, X2;
            double Y0, Y1, Y2;
            X0 = get_xArray(iP0, XCol);
            Y0 = get_xArray(iP0, YCol);
            X1 = get_xArray(iP1, XCol);
            Y1 = get_xArray(iP1, YCol);
            X2 = get_xArray(iP2, XCol);
            Y2 = get_xArray(iP2, YCol);
            if (X0 == X2)
            {
                return 0;
            }
            name = Y1 - Y0 - (X1 - X0) * (Y2 - Y0) / (X2 - X0);
            return name;
        }

        /// <summary>
        /// Reads column 0, rows 0 and 1, as intercept and slope in the same layout CalcPoly uses,
        /// and returns the residual Y − (a0 + a1·X). It needs at least two rows.
        /// </summary>
        public double DistFromLine(double X, double Y)
        {
            double name;
            double A0;
            double A1;
            double Y0;
                A0 = _Array[0, 0];
            A1 = _Array[1, 0];
            Y0 = (A0) + A1 * X;
            name = Y - Y0;
            return name;
        }

        /// <summary>
        /// Fits a straight line, which is FitPoly with degree 1.
        /// </summary>
        public bool FitLine(ref Matrix ResultCoefs, int XColIdx, int YColIdx)
        {
            bool name;
            name = FitPoly(ref ResultCoefs, XColIdx, YColIdx, 1);
            return name;
        }

        /// <summary>
        /// Also reports r2, the squared correlation between the observed and the fitted Y.
        /// </summary>
        public bool FitLine(ref Matrix ResultCoefs, int XColIdx, int YColIdx, ref double r2)
        {
            bool name;
            name = FitPoly(ref ResultCoefs, XColIdx, YColIdx, 1, ref r2);
            return name;
        }

        /// <summary>
        /// The degree 2 counterparts of the FitLine overloads.
        /// </summary>
        public bool FitPara(ref Matrix ResultCoefs, int XColIdx, int YColIdx)
        {
            bool name;
            name = FitPoly(ref ResultCoefs, XColIdx, YColIdx, 2);
            return name;
        }

        public bool FitPara(ref Matrix ResultCoefs, int XColIdx, int YColIdx, ref double r2)
        {
            bool name;
            name = FitPoly(ref ResultCoefs, XColIdx, YColIdx, 2, ref r2);
            return name;
        }

        /// <summary>
        /// Runs the plain fit, then sets r2 to the squared correlation between the observed Y and
        /// the fitted values CalcPoly gives at each X: (Σyŷ − Σy·Σŷ/n)² / ((Σŷ² − (Σŷ)²/n)·(Σy² −
        /// (Σy)²/n)). A failed fit sets r2 to 0.
        /// </summary>
        public bool FitPoly(ref Matrix ResultCoefs, int XColIdx, int YColIdx, int Degree, ref double r2)
        {
            bool name;
            double X1, X2;
            double Y1, Y2, Y3;
            int I;
            double XVal, YVal, Y13;
            double Y;
            double Y5;
            double Denominator;
            name = FitPoly(ref ResultCoefs, XColIdx, YColIdx, Degree);
            if (!name)
            {
                r2 = 0;
                return false;
            }
            Y = 0;
            Y5 = 0;
            Y1 = 0;
            Y2 = 0;
            Y3 = 0;
            for (int A = 0; A <= _LineBound; A++)
            {
                XVal = _Array[A, XColIdx];
                YVal = _Array[A, YColIdx];
                Y13 = ResultCoefs.CalcPoly(XVal);
                Y = Y + YVal;
                Y5 = Y5 + YVal * YVal;
                Y1 = Y1 + Y13;
                Y2 = Y2 + (Y13 * Y13);
                Y3 = Y3 + (YVal * Y13);
            }
            I = (_LineBound) + 1;
            X1 = (Math.Pow(Y3 - Y1 * Y / I, 2));
            X2 = Y2 - Math.Pow(Y1, 2) / I;
            Denominator = Y5 - Math.Pow(Y, 2) / I;
            r2 = X1 / (X2 * Denominator);
            return true;
        }

        /// <summary>
        /// Evaluates the polynomial whose coefficient for X^A sits in row A of column 0, building
        /// each power by repeated multiplication. Rows 1, 2, 3 at X = 2 give 1 + 4 + 12 = 17. An
        /// empty matrix gives 0.
        /// </summary>
        public double CalcPoly(double X)
        {
            double name;
            double Y1;
            double X1;
            if (IsNull)
            {
                return 0;
            }
            Y1 = _Array[0, 0];
            if (_LineBound == 0)
            {
                return Y1;
            }
            X1 = 1;
            for (int A = 1; A <= _LineBound; A++)
            {
                X1 = X1 * (X);
                Y1 = Y1 + _Array[A, 0] * (X1);
            }
            name = Y1;
            return name;
        }

        /// <summary>
        /// Sets r2 to the squared Pearson correlation of the two columns, (Σxy − ΣxΣy/n)² / ((Σx² −
        /// (Σx)²/n)(Σy² − (Σy)²/n)); for y = 2x over x = 1, 2, 3 this gives 16/16 = 1. Returns
        /// false only for an empty matrix or a bad column index.
        /// </summary>
        public bool Correl(int XColIdx, int YColIdx, ref double r2)
        {
            double X1, X2;
            double Y1, Y2, Y3;
            int I;
            double X, Y;
            double Numerator;
            double Denominator;
            // Check parameters
            if (IsNull)
            {
                return false;
            }
            if (Tools.IOutOf((XColIdx), 0, _ColBound))
            {
                return false;
            }
            if (Tools.IOutOf((YColIdx), 0, _ColBound))
            {
                return false;
            }
            X1 = 0;
            X = 0;
            X2 = 0;
            Y1 = 0;
            Y2 = 0;
            Y3 = 0;
            for (int A = 0; A <= _LineBound; A++)
            {
                X = _Array[A, XColIdx];
                Y = _Array[A, YColIdx];
                X1 = (X1 + X);
                Y1 = (Y1 + Y);
                X2 = (X2 + X * X);
                Y2 = (Y2 + Y * Y);
                Y3 = (Y3 + (X * Y));
            }
            I = (_LineBound) + 1;
            Numerator = (Math.Pow(Y3 - X1 * Y1 / I, 2));
            X2 = X2 - (X1 * X1) / I;
            Denominator = (Y2) - (Y1 * Y1) / I;
            r2 = Numerator / (X2 * Denominator);
            return true;
        }

        /// <summary>
        /// Zeroes the exponential results but leaves Exp_Cnt as it is.
        /// </summary>
        private void Exp_ClearResults()
        {
            Exp_a0 = 0;
            Exp_a1 = 0;
            Exp_a2 = 0;
            Exp_QF = 0;
            Exp_sd = 0;
        }

        /// <summary>
        /// Evaluates a0 + a1·exp(a2·X) with the exponent capped at ln(double.MaxValue) − 10, about
        /// 699.78, so Math.Exp stays finite instead of overflowing to infinity.
        /// </summary>
        private double Exp_Func(double X)
        {
            double name;
            double MaxE;
            double Y;
            MaxE = Math.Log(double.MaxValue) - 10;
            Y = Exp_a2 * X;
            Y = Math.Min(Y, MaxE);
            name = Exp_a0 + Exp_a1 * Math.Exp(Y);
            return name;
        }

        /// <summary>
        /// Exp_GetPoints collects the points for BegIdx..EndIdx into a temporary matrix, and the
        /// fit runs only if that succeeds. The results go to the Exp_ fields.
        /// </summary>
        public bool Exp_Fit(int BegIdx, int EndIdx, int XColIdx, int YColIdx)
        {
            bool name;
            Matrix MPts;
            MPts = new Matrix();
            name = Exp_GetPoints(BegIdx, EndIdx, XColIdx, YColIdx, MPts);
            if (name)
            {
                name = Exp_Fit(MPts);
            }
            MPts.Dispose();
            return name;
        }

        /// <summary>
        /// Gathers the points the same way as Exp_Fit but runs the Exp_Eval overload on them.
        /// </summary>
        public bool Exp_Eval(int BegIdx, int EndIdx, int XColIdx, int YColIdx)
        {
            bool name;
            Matrix MPts;
            MPts = new Matrix();
            name = Exp_GetPoints(BegIdx, EndIdx, XColIdx, YColIdx, MPts);
            if (name)
            {
                name = Exp_Eval(MPts);
            }
            MPts.Dispose();
            return name;
        }

        /// <summary>
        /// Runs both Exp_Fit and Exp_Eval on the same points and keeps the better result. Fit's
        /// fields are saved first because Eval overwrites the same Exp_ fields.
        /// </summary>
        public bool Exp_BestFit(int BegIdx, int EndIdx, int XColIdx, int YColIdx)
        {
            double ExpFit_a0, ExpFit_a1, ExpFit_a2;
            double ExpFit_QF, ExpFit_sd;
            int ExpFit_Cnt;
            bool Fit_Ok, Eval_Ok;
            bool name;
            Matrix MPts;
            MPts = new Matrix();
            name = Exp_GetPoints(BegIdx, EndIdx, XColIdx, YColIdx, MPts);
            if (name)
            {
                Fit_Ok = Exp_Fit(MPts);
                ExpFit_a0 = Exp_a0;
                ExpFit_a1 = Exp_a1;
                ExpFit_a2 = Exp_a2;
                ExpFit_QF = Exp_QF;
                ExpFit_sd = Exp_sd;
                ExpFit_Cnt = Exp_Cnt;
                Eval_Ok = Exp_Eval(MPts);
                // If both fail, everything is zeroed. Fit wins when it succeeded and Eval either
                // failed or has an Exp_sd no smaller than Fit's, so a tie goes to Fit. Otherwise
                // Eval's values, already in the fields, stay.
                if (!Fit_Ok & !Eval_Ok)
                {
                    Exp_a0 = 0;
                    Exp_a1 = 0;
                    Exp_a2 = 0;
                    Exp_QF = 0;
                    Exp_sd = 0;
                    Exp_Cnt = 0;
                    Report = "Error, no result";
                    name = false;
                }
                else if (Fit_Ok && !(Eval_Ok && ExpFit_sd > Exp_sd))
                {
                    Report = "No error, best= Fit";
                    Exp_a0 = ExpFit_a0;
                    Exp_a1 = ExpFit_a1;
                    Exp_a2 = ExpFit_a2;
                    Exp_QF = ExpFit_QF;
                    Exp_sd = ExpFit_sd;
                    name = true;
                }
                else
                {
                    Report = "No error, best= Eval";
                    name = true;
                }
            }
            MPts.Dispose();
            return name;
        }

        /// <summary>
        /// Finds the first block of data lines at or after Start: a run of at least two consecutive
        /// lines whose Tools.Get_Args_Sign values are equal and positive. FirstLine and LastLine
        /// receive its first and last lines, or stay -1 when no block is found.
        /// </summary>
        public void Locate_DataBlock(string IStr, int Start, ref int FirstLine, ref int LastLine)
        {
            int SignNxt;
            int SignCur;
            string S;
            bool IsOk;
            int NumLines;
            FirstLine = -1;
            LastLine = -1;
            IsOk = false;
            NumLines = Tools.Count_Lines(ref IStr);
            if ((NumLines) == 0)
            {
                if ((IStr.Length) == 0)
                {
                    return;
                }
                FirstLine = 0;
                LastLine = 0;
                return;
            }
            if (Start > (NumLines - 1))
            {
                return;
            }
            // When Start is the last line, that line alone is returned without checking its sign.
            if (Start == (NumLines - 1))
            {
                FirstLine = Start;
                LastLine = Start;
                return;
            }
            SignNxt = -1;
            IsOk = false;
            for (int ILine = Start; ILine <= (NumLines) - 1; ILine++)
            {
                S = Tools.Get_Line_Nb(ref IStr, ref ILine);
                SignCur = Tools.Get_Args_Sign(ref S);
                // A change of sign ends a block already found; otherwise the new sign becomes the
                // one the next line must match. A match with a positive sign starts the block at
                // the previous line or extends it, and because SignNxt starts at -1 the first line
                // can never match positively.
                if ((SignCur != SignNxt))
                {
                    if (IsOk)
                    {
                        break;
                    }
                    SignNxt = SignCur;
                }
                else if ((SignCur > 0))
                {
                    if (!IsOk)
                    {
                        FirstLine = (ILine) - 1;
                        LastLine = ILine;
                        IsOk = true;
                    }
                    else
                    {
                        LastLine = ILine;
                    }
                }
            }
        }

        /// <summary>
        /// These public methods expose the private getters and setter above under plain method
        /// names.
        /// </summary>
        public double GetxArray(int LineIdx, int ColIdx)
        {
            return get_xArray(LineIdx, ColIdx);
        }

        public object GetStringConvert(string DataFormat)
        {
            return get_StringConvert(DataFormat);
        }

        public void SetStringConvert(int FirstLine, int LastLine, string Value)
        {
            set_StringConvert(FirstLine, LastLine, Value);
        }

        public double GetCol_MinVal(int ColIdx)
        {
            return get_Col_MinVal(ColIdx);
        }

        public double GetCol_MaxVal(int ColIdx)
        {
            return get_Col_MaxVal(ColIdx);
        }

    }

}
