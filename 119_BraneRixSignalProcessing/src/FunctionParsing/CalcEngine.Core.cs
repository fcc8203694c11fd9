using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using Lorvitor.SystemUtilities;

namespace BraneRix.SignalProcessing.FunctionParsing
{
    /// <summary>
    /// The evaluation core of CalcEngine, written from its callers in the other CalcEngine files.
    ///
    /// Parsed form (made by DoParseFormula / DoOperate / ParseArgument): an operation is the group
    /// "q" + V(left) + V(right) + token + "]", where V ends an operand with markerChar and the token
    /// is the lowercase letter DoOperate pairs with the operator ('a' +, 's' -, 'm' *, 'd' /, ...).
    /// A library function call is the group "q" + V(arguments) + "$" + NAME + "]". Operands are
    /// cells ("A1", with a sheet token in front), literals ("T" + number, "T" + trueValue / falseValue), quoted
    /// text, or groups.
    /// </summary>
    public partial class CalcEngine
    {
        // The obfuscated names below are the engine's named fields under another name (the
        // sequence hq..ir is error1..error28: the three names absent from the callers, hx, il and
        // in, are the three that were renamed, errorParenMismatch, errorParam, errorNotCompleted).
        private ICalcData hb { get { return parentObject; } set { parentObject = value; } }
        private char hc { get { return formulaChar; } }
        private string hd { get { return currentCell; } }
        private int hq { get { return error1; } }
        private int hr { get { return error2; } }
        private int hs { get { return error3; } }
        private int ht { get { return error4; } }
        private int hu { get { return error5; } }
        private int hv { get { return error6; } }
        private int hw { get { return error7; } }
        private int hy { get { return error9; } }
        private int hz { get { return error10; } }
        private int ia { get { return error11; } }
        private int ib { get { return error12; } }
        private int ic { get { return error13; } }
        private int id { get { return error14; } }
        private int ir { get { return error28; } }

        /// <summary>Error index used by the math functions for a bad argument: the wrong-arguments
        /// error (ir), as the code tells of no other entry for it.</summary>
        private int it
        {
            get { return ir; }
        }

        /// <summary>The quote that encloses text ("text within quotes", isTIC): quoteString.</summary>
        private string jf { get { return quoteString; } }
        private string TICText { get { return quoteString; } }
        private char[] jj { get { return mathOperators; } }
        /// <summary>LockDependencies: while set, SetDependency records nothing.</summary>
        private bool lockDependencies;
        /// <summary>NamedRanges: name (upper case) to range text.</summary>
        private Hashtable namedRanges = new Hashtable();
        private Hashtable jm { get { return libraryFunctions; } }
        private Random jn { get { return random; } set { random = value; } }
        private int[] jo { get { return factorials; } }
        private DateTime jp { get { return defaultSheetDate; } }
        private double[] jq { get { return logGammaCoefficients; } }
        /// <summary>The logical literals: the callers compare upper-cased names and the
        /// range_lookup flag of HLOOKUP/VLOOKUP against them and return them from AND, OR, NOT.</summary>
        private string trueValue = "TRUE";
        private string falseValue = "FALSE";
        /// <summary>Result of a function that failed (name as its text).</summary>
        private const string EXCEPTION = "EXCEPTION";

        /// <summary>Registers every public ComputeXxx(string) method as library function XXX.</summary>
        private void InitLibraryFunctions()
        {
            foreach (MethodInfo m in typeof(CalcEngine).GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] p = m.GetParameters();
                if (m.Name.StartsWith("Compute") && m.Name != "ComputeFormula" && m.ReturnType == typeof(string)
                    && p.Length == 1 && p[0].ParameterType == typeof(string))
                    AddFunction(m.Name.Substring(7), (LibraryFunction)Delegate.CreateDelegate(typeof(LibraryFunction), this, m));
            }
        }

        /// <summary>One operator stage of DoOperate: the same work as ParseArgument (tokens, then
        /// the operators paired with them by index).</summary>
        private string DoBasicOperation(string formula, char[] tokens, char[] operators, ref bool contin)
        {
            return ParseArgument(formula, tokens, operators, ref contin);
        }

        /// <summary>Ends an operand inside a group.</summary>
        private string V(string operand)
        {
            return operand + markerChar.ToString();
        }

        private void ParseArgument(ref string range)
        {
            range = ResolveNamedRange(range);
        }

        /// <summary>The parsed form of a named range's text.</summary>
        private string ResolveNamedRange(string range)
        {
            return DoParseFormula(range);
        }

        private string ParseNestedFormula(string formula)
        {
            return DoComputeFormula(formula);
        }

        /// <summary>Evaluates a parsed formula to its value text.</summary>
        internal string DoComputeFormula(string formula)
        {
            if (IsEmptyString(formula))
                return formula;
            if (++computeLevel > MaxStackDepth)
            {
                computeLevel = 0;
                throw new InvalidOperationException("CalcEngine: formula nested deeper than MaxStackDepth");
            }
            try
            {
                return GetValueFromArg(formula);
            }
            finally
            {
                if (computeLevel > 0)
                    computeLevel--;
            }
        }

        /// <summary>The value of one argument of a function or operand of an operation: a group is
        /// computed, a cell is read, a literal loses its "T".</summary>
        private string GetValueFromArg(string arg)
        {
            double d;
            if (arg == null || arg.Length == 0)
                return string.Empty;
            if (arg[0] == 'q' && arg[arg.Length - 1] == ']')
                return ComputeGroup(arg.Substring(1, arg.Length - 2));
            if (arg.Length > 0 && arg[0] == jf[0])
                return arg;
            if (arg == trueValue || arg == falseValue)
                return arg;
            if (TryParseNumber(arg, out d))
                return d.ToString(CultureInfo.InvariantCulture);
            if (IsCellReference(arg))
                return GetValueFromParentObject(arg);
            throw new ArgumentException(this.FormulaErrorStrings[hw] + ":" + arg);
        }

        /// <summary>A number with the parse decimal separator and an optional trailing '%'.</summary>
        private static bool TryParseNumber(string s, out double d)
        {
            bool percent = s.EndsWith("%");
            if (percent)
                s = s.Substring(0, s.Length - 1);
            s = s.Replace(ParseDecimalSeparator, '.');
            if (s.Length > 0 && (char.IsDigit(s[0]) || s[0] == '.' || s[0] == '-')
                && DoubleUtils.TryParseInvariant(s, out d))
            {
                if (percent)
                    d /= 100;
                return true;
            }
            d = 0;
            return false;
        }

        private static bool IsCellReference(string s)
        {
            int i = s.Length;
            while (i > 0 && char.IsDigit(s[i - 1])) i--;
            int digits = s.Length - i;
            int j = i;
            while (j > 0 && char.IsUpper(s[j - 1])) j--;
            return digits > 0 && i - j > 0 && i - j <= 4;
        }

        /// <summary>Computes the inside of a "q...]" group: operands ended by markerChar, then the
        /// token (or "$" + function name).</summary>
        private string ComputeGroup(string inner)
        {
            ArrayList parts = new ArrayList();
            int depth = 0, start = 0;
            for (int i = 0; i < inner.Length; i++)
            {
                char c = inner[i];
                if (c == 'q') depth++;
                else if (c == ']') depth--;
                else if (c == markerChar && depth == 0)
                {
                    parts.Add(inner.Substring(start, i - start));
                    start = i + 1;
                }
            }
            string op = inner.Substring(start);
            if (op.Length > 1 && op[0] == '$')
            {
                // function call: the arguments go as they stand, the function resolves them
                string name = op.Substring(1);
                LibraryFunction func = LibraryFunctions[name] as LibraryFunction;
                if (func == null)
                    throw new ArgumentException(this.FormulaErrorStrings[hz] + ":" + name);
                return func(inner.Substring(0, inner.Length - op.Length - 1));
            }
            if (op.Length != 1 || parts.Count != 2)
                throw new ArgumentException(this.FormulaErrorStrings[hw] + ":" + inner);
            string left = GetOperandValue((string)parts[0]);
            string right = GetOperandValue((string)parts[1]);
            switch (op[0])
            {
                case 'a': return (ToNumber(left) + ToNumber(right)).ToString(CultureInfo.InvariantCulture);
                case 's': return (ToNumber(left) - ToNumber(right)).ToString(CultureInfo.InvariantCulture);
                case 'm': return (ToNumber(left) * ToNumber(right)).ToString(CultureInfo.InvariantCulture);
                case 'd': return (ToNumber(left) / ToNumber(right)).ToString(CultureInfo.InvariantCulture);
                case 'l': return Compare(left, right) < 0 ? trueValue : falseValue;
                case 'g': return Compare(left, right) > 0 ? trueValue : falseValue;
                case 'e': return Compare(left, right) == 0 ? trueValue : falseValue;
                case '~': return Compare(left, right) != 0 ? trueValue : falseValue;
                default:
                    // 'k', 'j', 'o' stand for operators spelt by hidden strings, 't' and 'v' for the
                    // absolute-reference markers and 'c' for IF: what they compute is not told by the
                    // code.
                    throw new NotSupportedException("CalcEngine: operation token '" + op + "' is not known");
            }
        }

        /// <summary>An operand of a group: "T" marks a literal (ParseArgument), so "T2" is the number
        /// 2 there, while in a function's arguments T2 is a cell.</summary>
        private string GetOperandValue(string operand)
        {
            double d;
            if (operand.Length > 1 && operand[0] == 'T')
            {
                string lit = operand.Substring(1);
                if (lit == trueValue || lit == falseValue)
                    return lit;
                if (TryParseNumber(lit, out d))
                    return d.ToString(CultureInfo.InvariantCulture);
            }
            return GetValueFromArg(operand);
        }

        /// <summary>An empty value counts as 0; any other text that is no number is an error.</summary>
        private double ToNumber(string s)
        {
            double d;
            if (s.Length == 0)
                return 0;
            if (DoubleUtils.TryParseInvariant(s, out d))
                return d;
            throw new ArgumentException(this.FormulaErrorStrings[hw] + ":" + s);
        }

        private int Compare(string left, string right)
        {
            double l, r;
            if (DoubleUtils.TryParseInvariant(left, out l) && DoubleUtils.TryParseInvariant(right, out r))
                return l.CompareTo(r);
            return string.CompareOrdinal(left.Replace(jf, string.Empty).ToUpper(), right.Replace(jf, string.Empty).ToUpper());
        }

        /// <summary>The sheet token in front of a cell key, or an empty string.</summary>
        private string GetTokenFromFormula(string s)
        {
            int i = s.Length;
            while (i > 0 && char.IsDigit(s[i - 1])) i--;
            while (i > 0 && char.IsUpper(s[i - 1])) i--;
            return s.Substring(0, i);
        }

        /// <summary>1-based row of a cell such as "B12" (12).</summary>
        private int RowIndex(string s)
        {
            int i = s.Length;
            while (i > 0 && char.IsDigit(s[i - 1])) i--;
            if (i == s.Length)
                throw new ArgumentException(this.FormulaErrorStrings[hw] + ":" + s);
            return int.Parse(s.Substring(i), CultureInfo.InvariantCulture);
        }

        /// <summary>1-based column of a cell such as "AB3" (28), the inverse of
        /// RangeInfo.GetAlphaLabel.</summary>
        private int ColIndex(string s)
        {
            int i = s.Length;
            while (i > 0 && char.IsDigit(s[i - 1])) i--;
            int j = i;
            while (j > 0 && char.IsUpper(s[j - 1])) j--;
            if (j == i)
                throw new ArgumentException(this.FormulaErrorStrings[hw] + ":" + s);
            int col = 0;
            for (; j < i; j++)
                col = col * 26 + (s[j] - 'A' + 1);
            return col;
        }

        /// <summary>Every cell of the arguments: "A1:B2" gives A1, B1, A2, B2 (a sheet token stays
        /// in front of each); a single cell or value stands for itself.</summary>
        private string[] GetCellsFromArgs(string args)
        {
            ArrayList cells = new ArrayList();
            foreach (string arg in args.Split(ParseArgumentSeparator))
            {
                int sep = arg.IndexOf(':');
                if (sep == -1)
                {
                    cells.Add(arg);
                    continue;
                }
                string first = arg.Substring(0, sep), last = arg.Substring(sep + 1);
                string token = GetTokenFromFormula(first);
                int r1 = RowIndex(first), c1 = ColIndex(first), r2 = RowIndex(last), c2 = ColIndex(last);
                for (int r = Math.Min(r1, r2); r <= Math.Max(r1, r2); r++)
                    for (int c = Math.Min(c1, c2); c <= Math.Max(c1, c2); c++)
                        cells.Add(token + RangeInfo.GetAlphaLabel(c) + r.ToString(CultureInfo.InvariantCulture));
            }
            return (string[])cells.ToArray(typeof(string));
        }

        /// <summary>The value of a cell key, read from the grid its sheet token names (else hb).</summary>
        private string GetValueFromParentObject(string cell)
        {
            ICalcData grid = hb;
            string token = GetTokenFromFormula(cell);
            if (token.Length > 0)
            {
                Hashtable sheets = CalcEngine.GetSheetFamilyItem(hb).TokenToParentObject;
                grid = sheets == null ? null : sheets[token] as ICalcData;
                if (grid == null)
                    throw new ArgumentException(this.FormulaErrorStrings[hw] + ":" + cell);
            }
            object o = grid.GetValueRowCol(RowIndex(cell), ColIndex(cell));
            return o == null ? string.Empty : o.ToString();
        }

        private string GetValueFromParentObject(int row, int col)
        {
            object o = hb.GetValueRowCol(row, col);
            return o == null ? string.Empty : o.ToString();
        }

        /// <summary>A cell that no longer holds a formula stops depending on the cells it read.</summary>
        private void RemoveObsoleteDependency(string cell)
        {
            Hashtable read = (Hashtable)this.DependentFormulaCells[cell];
            if (read == null)
                return;
            foreach (string s in read.Keys)
            {
                Hashtable dependents = (Hashtable)this.DependentCells[s];
                if (dependents != null)
                    dependents.Remove(cell);
            }
            this.DependentFormulaCells.Remove(cell);
        }

        /// <summary>Applies a rounding function to the single argument of ROUND.</summary>
        private string DoMathSign(string arg, Func<double, double> f)
        {
            double d;
            if (DoubleUtils.TryParseInvariant(GetValueFromArg(arg), out d))
                return f(d).ToString(CultureInfo.InvariantCulture);
            return FormulaErrorStrings[it];
        }

        /// <summary>Number of ways to choose k of n (COMBIN(n, k) calls it as _factorial(k, n)).</summary>
        private double _factorial(int k, int n)
        {
            if (k < 0 || n < 0 || k > n)
                return 0;
            double result = 1;
            for (int i = 1; i <= k; i++)
                result = result * (n - k + i) / i;
            return Math.Round(result);
        }

        /// <summary>NEGBINOMDIST's binomial coefficient, same order as _factorial.</summary>
        private double Permutation(int k, int n)
        {
            return _factorial(k, n);
        }

        /// <summary>Cumulative normal distribution (LOGNORMDIST, ZTEST).</summary>
        private double standardNormal(double x, double mean, double std)
        {
            double z = (x - mean) / (std * Math.Sqrt(2));
            // erf by Abramowitz and Stegun 7.1.26 (error below 1.5e-7)
            double t = 1 / (1 + 0.3275911 * Math.Abs(z));
            double erf = 1 - t * (0.254829592 + t * (-0.284496736 + t * (1.421413741 + t * (-1.453152027 + t * 1.061405429)))) * Math.Exp(-z * z);
            return 0.5 * (1 + (z < 0 ? -erf : erf));
        }

        /// <summary>Inverse of standardNormal (LOGINV takes its exponential).</summary>
        private double Loginv(double p, double mean, double std)
        {
            if (p <= 0 || p >= 1)
                return double.NaN;
            double lo = mean - 40 * std, hi = mean + 40 * std;
            for (int i = 0; i < 200; i++)
            {
                double mid = (lo + hi) / 2;
                if (standardNormal(mid, mean, std) < p) lo = mid; else hi = mid;
            }
            return (lo + hi) / 2;
        }

        /// <summary>SUMIF's criterion on one cell ("A1" + "&gt;3") parsed as a formula.</summary>
        private string ParenthasizeTimeFormulaElement(string s)
        {
            return DoParseFormula(s);
        }

        /// <summary>The parsed criterion's value (TRUE or FALSE).</summary>
        private string CleanTimesFromArgs(string s)
        {
            return DoComputeFormula(s);
        }
    }
}
