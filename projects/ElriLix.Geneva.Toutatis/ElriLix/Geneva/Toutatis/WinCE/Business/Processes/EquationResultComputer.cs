/*
 * Evaluates a user-written result formula to a double by recursive descent over its text, and
 * gathers the alarms of every titration or global value it reads. Compute resets the scratch
 * state, strips whitespace, lowercases the text, then calls Evaluate. Evaluate tries in turn a
 * bracketed whole, a number, pi, a two-character variable, a three-letter function and finally a
 * split at one top-level operator, recursing on the parts. Variable lookups go through
 * TryVariable, which reads the values given to the constructor and ORs their alarms into a shared
 * field. Failures never throw; they set a flag that Compute returns as false while still handing
 * back a number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;

using ParseHelper = ElriLix.Geneva.WinCE.Tools.ParseHelper;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Process class in charge of computing the result of the calculation of an equation by a method.
    /// </summary>
    internal class EquationResultComputer
    {
        /// <summary>
        /// Read only by TryVariable: the r and t variables index _titrationResults, and the v and y
        /// variables index _equivalencePoints, both one-based in the formula.
        /// </summary>
        private readonly IList<TitrationResult> _titrationResults;
        private readonly IList<EquivalencePoint> _equivalencePoints;
        private readonly double _titrantConcentration;
        private readonly Amount _sampleAmount;

        /// <summary>
        /// Set by any failing step and not cleared until Init, so one bad sub-expression makes the
        /// whole Compute return false while the other parts are still evaluated.
        /// </summary>
        private bool _evaluateError;
        /// <summary>
        /// Union of the alarms of every value read so far, kept even when evaluation fails.
        /// </summary>
        private ResultAlarms _alarms;

        /// <summary>
        /// Scratch state shared by all recursive Evaluate calls: _pos is a split or bracket
        /// position, _bracket the bracket depth, _level the rank of the best operator found so far.
        /// Nested calls overwrite them, so Evaluate copies what it needs into locals before
        /// recursing, and concurrent Compute calls on one instance would share them.
        /// </summary>
        private int _pos;
        private int _bracket;
        private int _level;

        /// <summary>
        /// Instanciates a new instance of the <see cref="EquationResultComputer">EqutionResultComputer</see> 
        /// class.
        /// </summary>
        /// <param name="titrationResults">List of titration results to use to compute with.</param>
        /// <param name="equivalencePoints">List of equivalence points to use to compute with.</param>
        /// <param name="titrantConcentration">Concentration of the titrant.</param>
        /// <param name="sampleAmount">Sample amount in the sample.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="titrationResults"/> is null.
        /// <para>Or <paramref name="equivalencePoints"/> is null.</para></exception>
        public EquationResultComputer(IList<TitrationResult> titrationResults, IList<EquivalencePoint> equivalencePoints,
                                      double titrantConcentration, Amount sampleAmount)
        {
            if (titrationResults == null)
            {
                throw new ArgumentNullException("titrationResults", "titrationResults is null");
            }

            if (equivalencePoints == null)
            {
                throw new ArgumentNullException("equivalencePoints", "equivalencePoints is null");
            }

            _titrationResults = titrationResults;
            _equivalencePoints = equivalencePoints;
            _titrantConcentration = titrantConcentration;
            _sampleAmount = sampleAmount;

            _alarms = ResultAlarms.None;

            // Compute calls Init again, so one instance can evaluate several equations in turn.
            Init();
        }

        /// <summary>
        /// Processes the evaluation of the result of a specified equation.
        /// </summary>
        /// <remarks>
        /// The <see paramref="alarms">result alarms</see> is always returned with the 
        /// equation result, even if the evaluation fails. This is to return the 
        /// strongest alarms set on the evaluation, so that the result can be set 
        /// an invalid by the caller.
        /// </remarks>
        /// <param name="equation">Equation to evaluate.</param>
        /// <param name="factor">Factor from the titration.</param>
        /// <param name="result">Equation result.</param>
        /// <param name="alarms">Result alarms to set.</param>
        /// <returns>True if the equation has been evaluated sucessfully, false otherwise.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="equation"/> is null.</exception>
        public bool Compute(string equation, double factor, out double result, out ResultAlarms alarms)
        {
            if (equation == null)
            {
                throw new ArgumentNullException("equation", "equation is null");
            }

            // Clears the error flag, alarms and counters left by an earlier call; GetBracket in
            // particular continues from the current _bracket value.
            Init();

            // All later name matching compares against lowercase text and the scanners assume no
            // spaces, e.g. "SIN( 30 )" becomes "sin(30)".
            equation = PrepareEquation(equation);
            result = Evaluate(equation, factor);
            // Alarms are returned even when the error flag is set, so the caller can still mark
            // the result.
            alarms = _alarms;
            return !_evaluateError;
        }

        /// <summary>
        /// Initializes internal ressources.
        /// </summary>
        private void Init()
        {
            _evaluateError = false;

            _bracket = _pos = _level = 0;

            _alarms = ResultAlarms.None;
        }

        /// <summary>
        /// Prepares the equation to be evaluate this.
        /// </summary>
        /// <param name="equation">Equation to prepare.</param>
        /// <returns>Prepared equation.</returns>
        private static string PrepareEquation(string equation)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in equation.Where(c => !Char.IsWhiteSpace(c)))
            {
                builder.Append(Char.ToLower(c));
            }

            equation = builder.ToString();
            return equation;
        }

        /// <summary>
        /// Evaluates a specified equation.
        /// </summary>
        /// <param name="equation">Equation to evaluate.</param>
        /// <param name="factor">Factor from the titration.</param>
        /// <returns>Value of <paramref name="equation"/>.</returns>
        private double Evaluate(string equation, double factor)
        {
            // Catches an empty formula and an empty function argument such as "sin()"; the
            // operator split below never produces empty operands.
            if (equation.Length == 0)
            {
                _evaluateError = true;
                return (double)0;
            }
            // Strips outer pairs, one at a time, while the opening bracket closes at the very end: for
            // "(2+3)" GetBracket returns 4, equal to Length-1, so the text becomes "2+3"; for
            // "(2+3)*4" the match is also 4, not 6, so the text is kept for the operator split.
            while (equation.StartsWith("(") && (GetBracket(equation, 0) == equation.Length - 1))
            {
                equation = equation.Substring(1, equation.Length - 2);
            }

            // The whole text must parse as a number under the invariant culture for this branch to
            // return.
            double value;

            // Number.
            if (ParseHelper.TryParse(equation, out value, CultureInfo.InvariantCulture))
            {
                return value;
            }

            // Constant Pi.
            if (equation.Length == 2 && equation == "pi")
            {
                return Math.PI;
            }

            // Variables.
            if (equation.Length == 2 && TryVariable(equation, factor, out value))
            {
                // Only two-character text reaches TryVariable, so indexed variables carry a single
                // digit; a rejected name falls through to the operator scan, finds no operator and
                // ends as an error at the _pos check.
                return value;
            }

            // Function.
            if ((equation.Length > 4) && (equation.Substring(3, 1) == "("))
            {
                // Starting at the "(" at index 3 with _bracket at zero, GetBracket returns its
                // matching ")"; the function form applies only when that match is the last
                // character, so "sin(30)*2" (match 6, length 9) goes to the operator split
                // instead.
                _pos = GetBracket(equation, 3);
                if (_pos == equation.Length - 1)
                {
                    // Argument and name are copied before recursing because the nested call
                    // overwrites _pos; for "sin(30)", _pos is 6, giving argument "30" and name
                    // "sin".
                    string sValue = equation.Substring(4, _pos - 4);
                    string function = equation.Substring(0, 3);
                    switch (function)
                    {
                        case "sin":
                            // The trigonometric functions take degrees: sin(30) is
                            // Math.Sin(π·30/180) = 0.5.
                            return Math.Sin(Math.PI * Evaluate(sValue, factor) / 180.0);
                        case "cos":
                            return Math.Cos(Math.PI * Evaluate(sValue, factor) / 180.0);
                        case "tan":
                            return Math.Tan(Math.PI * Evaluate(sValue, factor) / 180.0);
                        // sqr is a square root, not a square: sqr(9) gives 3.
                        case "sqr":
                            return Math.Sqrt(Evaluate(sValue, factor));
                        case "log":
                            // log is base 10: log(100) gives 2.
                            return Math.Log10(Evaluate(sValue, factor));
                        case "abs":
                            return Math.Abs(Evaluate(sValue, factor));
                        case "exp":
                            return Math.Exp(Evaluate(sValue, factor));
                    }
                }
            }

            // Operator.
            _pos = 0;
            // Starting above every rank makes the first top-level operator always taken; ranks are
            // + 0, - 1, * 2, % 3, / 4, ^ 5, and only a strictly lower rank replaces the current
            // choice.
            _level = 6;
            _bracket = 0;
            // Scanning from the right with a strict comparison keeps the rightmost operator of the
            // lowest rank outside brackets, which becomes the last operation applied: "2*3+4"
            // splits at the + to give 6+4 = 10, "8-2-1" splits at the second - to give (8-2)-1 =
            // 5, and "2^3^2" gives (2^3)^2 = 64.
            for (int index = equation.Length - 1; index > -1; index--)
            {
                string charValue = equation.Substring(index, 1);
                switch (charValue)
                {
                    case "(":
                        {
                            // Because the scan runs backwards, a ")" is met first and drives
                            // _bracket negative; operators count only when the depth is back to
                            // zero, outside every bracket pair.
                            _bracket++;
                            continue;
                        }
                    case ")":
                        {
                            _bracket--;
                            continue;
                        }
                    case "+":
                        {
                            if ((_bracket == 0) && (_level > 0))
                            {
                                _pos = index;
                                _level = 0;
                            }
                            continue;
                        }
                    case "-":
                        {
                            if ((_bracket == 0) && (_level > 1))
                            {
                                _pos = index;
                                _level = 1;
                            }
                            continue;
                        }
                    case "*":
                        {
                            if ((_bracket == 0) && (_level > 2))
                            {
                                _pos = index;
                                _level = 2;
                            }
                            continue;
                        }
                    case "%":
                        {
                            if ((_bracket == 0) && (_level > 3))
                            {
                                _pos = index;
                                _level = 3;
                            }
                            continue;
                        }
                    case "/":
                        {
                            if ((_bracket == 0) && (_level > 4))
                            {
                                _pos = index;
                                _level = 4;
                            }
                            continue;
                        }
                    case "^":
                        {
                            if ((_bracket == 0) && (_level > 5))
                            {
                                _pos = index;
                                _level = 5;
                            }
                            continue;
                        }
                }
            }

            // _pos stays 0 when no top-level operator exists, and an operator in first or last
            // place would leave an empty operand, so "*2", "2+" and an unknown name like "zz" all
            // end here as errors.
            if ((_pos == 0) || (_pos == equation.Length - 1))
            {
                _evaluateError = true;
                return 0.0;
            }

            // Operator and operands are copied before the recursive calls change _pos.
            string strOperation = equation.Substring(_pos, 1);
            string firstEquation = equation.Substring(0, _pos);
            string secondEquation = equation.Substring(_pos + 1, equation.Length - (_pos + 1));

            switch (strOperation)
            {
                case "+":
                    return Evaluate(firstEquation, factor) + Evaluate(secondEquation, factor);
                case "-":
                    return Evaluate(firstEquation, factor) - Evaluate(secondEquation, factor);
                case "*":
                    return Evaluate(firstEquation, factor) * Evaluate(secondEquation, factor);
                case "/":
                    // Double division does not throw: a zero divisor yields infinity or NaN
                    // without setting the error flag.
                    return Evaluate(firstEquation, factor) / Evaluate(secondEquation, factor);
                case "%":
                    // IEEERemainder rounds the quotient to the nearest integer, unlike the C# %
                    // operator: 7%4 gives 7 - 4·2 = -1, not 3.
                    return Math.IEEERemainder(Evaluate(firstEquation, factor), Evaluate(secondEquation, factor));
                case "^":
                    return Math.Pow(Evaluate(firstEquation, factor), Evaluate(secondEquation, factor));
            }
            _evaluateError = true;
            return (double)0;
        }

        /// <returns>Bracket depending of the start and the string <paramref name="op"/>.</returns>
        private int GetBracket(string op, int start)
        {
            // Walks forward from start, updating the shared _bracket depth, and returns the first
            // index where the depth is zero; with _bracket zero on entry and a "(" at start that
            // is its matching ")", e.g. 2 for "(a)+(b)". If the depth never returns to zero the
            // result is start itself and _bracket keeps the remaining depth.
            int position = start;
            for (int index = start; index < op.Length; index++)
            {
                switch (op.Substring(index, 1))
                {
                    case "(":
                        _bracket++;
                        break;
                    case ")":
                        _bracket--;
                        break;
                }
                if (_bracket == 0)
                {
                    position = index;
                    break;
                }
            }
            return position;
        }

        private bool TryVariable(string variable, double factor, out double value)
        {
            // Returns false for any unknown name or missing entry so Evaluate treats it as an
            // error; fx, tc and sa are tested before the prefix rules, so fx never reaches the
            // FinalVolumeResult lookup.
            value = 0;

            // fx - Factor value.
            if (variable == "fx")
            {
                value = factor;
                return true;
            }

            // tc - titrant concentration value.
            if (variable == "tc")
            {
                value = _titrantConcentration;
                return true;
            }

            // sa - Sample amount value.
            if (variable == "sa")
            {
                value = _sampleAmount.Value;
                return true;
            }

            // FX
            if (variable.StartsWith("f"))
            {
                try
                {
                    // Enum.Parse ignores case and throws ArgumentException for a name outside
                    // FinalVolumeResult, which becomes false.
                    FinalVolumeResult key = (FinalVolumeResult)Enum.Parse(typeof(FinalVolumeResult), variable, true);
                    value = FinalVolume.GetValue(key).VolumeValue.Value;

                    // ORs this value's alarms into the running set, so an alarm from any variable
                    // in the formula reaches Compute's output even if another part later fails.
                    _alarms |= FinalVolume.GetValue(key).Alarms;

                    return true;
                }
                catch (ArgumentException)
                {
                    return false;
                }
            }

            // GX
            if (variable.StartsWith("g"))
            {
                try
                {
                    // Same pattern as the f branch, with GlobalResult names and GlobalVariable
                    // values.
                    GlobalResult key = (GlobalResult)Enum.Parse(typeof(GlobalResult), variable, true);
                    value = GlobalVariable.GetValue(key).MeasurementValue.Value;

                    _alarms |= GlobalVariable.GetValue(key).Alarms;

                    return true;
                }
                catch (ArgumentException)
                {
                    return false;
                }
            }

            // Every remaining rule needs a one-based index in the last character; without a digit
            // there the name is unknown.
            int numValue = ExtractIndexFromVariable(variable);
            if (numValue == -1)
            {
                return false;
            }

            // RX
            if (variable.StartsWith("r"))
            {
                try
                {
                    // "r1" reads the first titration result; an index the list rejects with
                    // ArgumentOutOfRangeException makes the name unknown.
                    value = _titrationResults[numValue].Result.Value;

                    _alarms |= _titrationResults[numValue].Alarms;

                    return true;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return false;
                }
            }

            // TX
            if (variable.StartsWith("t"))
            {
                try
                {
                    // Reads the temperature of the same titration result an r variable would use,
                    // and adds that result's alarms too.
                    value = _titrationResults[numValue].Temperature.Value;
                    _alarms |= _titrationResults[numValue].Alarms;
                    return true;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return false;
                }
            }

            // VX
            if (variable.StartsWith("v"))
            {
                try
                {
                    EquivalencePoint calPoint = _equivalencePoints[numValue];
                    // Only points in the Valid or Invalid state give a volume; any other state
                    // makes the name unknown, and equivalence point values add no alarms.
                    if ((calPoint.Status != EquivalencePoint.States.Accepted) && (calPoint.Status != EquivalencePoint.States.Ignored))
                    {
                        return false;
                    }

                    value = calPoint.Volume.Value;

                    return true;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return false;
                }
            }

            // YX
            if (variable.StartsWith("y"))
            {
                try
                {
                    // Same state rule as the v branch, reading the ordinate instead of the volume.
                    EquivalencePoint calPoint = _equivalencePoints[numValue];
                    if ((calPoint.Status != EquivalencePoint.States.Accepted) && (calPoint.Status != EquivalencePoint.States.Ignored))
                    {
                        return false;
                    }

                    value = calPoint.Ordinate.Value;

                    return true;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return false;
                }
            }
            return false;
        }

        /// <returns>The index (R1, R2, ..., R9, R10, R11, ..) extracted - 1 to respect the list order.</returns>
        private static int ExtractIndexFromVariable(string variable)
        {
            int numValue;
            // Only the final character is parsed, so the index is one digit: "r3" gives 3 - 1 = 2,
            // and "r0" gives -1, which the caller treats as failure like a non-digit.
            if (!ParseHelper.TryParse(variable.Remove(0, variable.Length - 1), out numValue, CultureInfo.InvariantCulture))
            {
                return -1;
            }
            return --numValue;
        }
    }
}
