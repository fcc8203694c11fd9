/*
 * Keeps two cross-reference tables of cell dependencies, rewrites formula text into the bracketed
 * prefix form the evaluator reads, and implements several worksheet functions. SetDependency and
 * ExtendDependentFormulaCells fill DependentCells and DependentFormulaCells while ParseArgument
 * and ParseParenthsis scan formula text, and RemoveDependency clears them. Both tables key cells
 * by their reference text, prefixed with the sheet token from ParentObjectToToken when the sheet
 * family has a sheet map. ParseParenthsis turns function calls and groupings into bracketed or
 * marked text, and ParseArgument folds each binary operator and its two operands into a "q...]"
 * token. The lookup and text functions read cells through hb, and the lookups point hb at another
 * sheet during a call and restore it afterwards.
 */
using System;
using System.Text;
using System.Collections;
using System.Globalization;
using Lorvitor.SystemUtilities;
using static Lorvitor.SystemUtilities.SignalUtils;
namespace BraneRix.SignalProcessing.FunctionParsing
{
    public partial class CalcEngine
    {
        /// <summary>
        /// When true, SetDependency returns at once, so parsing records no dependencies while this
        /// is set.
        /// </summary>
        public bool LockDependencies
        {
            get { return lockDependencies; }
            set { lockDependencies = value; }
        }
        /// <summary>
        /// Records that the current cell (hd, sheet-prefixed) depends on arg1. DependentCells maps
        /// a referenced cell to a Hashtable whose keys are the cells that depend on it.
        /// DependentFormulaCells maps a formula cell to the cells it references. Keys and values in
        /// every inner table are the same string.
        /// </summary>
        internal void SetDependency(string arg1)
        {
            // Also skipped when UseDependencies is off, so neither table changes.
            if (lockDependencies || !this.UseDependencies) return;

            string key1;
            Hashtable dc, fdc;
            GridSheetFamilyItem item = GetSheetFamilyItem(hb);
            key1 = hd;
            // Prefixes both keys with the current sheet's token unless they already carry a '!'
            // sheet part. Keys from different sheets then stay distinct in the shared tables.
            if (item.SheetNameToParentObject != null && key1.IndexOf('!') == -1)
                key1 = item.ParentObjectToToken[hb] as string + key1;
            if (item.SheetNameToParentObject != null && arg1.IndexOf('!') == -1)
                arg1 = item.ParentObjectToToken[hb] as string + arg1;


            // First reference to arg1: create its dependent set with the current cell as the first
            // member.
            if (!this.DependentCells.ContainsKey(arg1))
            {
                Hashtable ht = new Hashtable();
                this.DependentCells.Add(arg1, ht);
                ht.Add(key1, key1);
                // If arg1 is itself a formula cell, the current cell also becomes a dependent of
                // every cell arg1 references. A change two levels down then reaches it directly.
                if (this.DependentFormulaCells.ContainsKey(arg1))
                {
                    Hashtable ht1 = (Hashtable)this.DependentFormulaCells[arg1];
                    if (ht1 != null)
                    {
                        foreach (object o in ht1.Keys)
                        {
                            string key = o as string;
                            dc = (Hashtable)this.DependentCells[key];
                            if (dc == null)
                            {
                                dc = new Hashtable();
                                DependentCells.Add(key, dc);
                            }
                            if (!dc.ContainsKey(key1))
                                dc.Add(key1, key1);
                        }
                    }
                }
                // Stores arg1 under the current cell in DependentFormulaCells before copying
                // dependents.
                ExtendDependentFormulaCells(arg1);
                // Anything that already depends on the current cell is added as a dependent of
                // arg1 as well. This copy runs only in the branch that creates the entry for arg1.
                if (this.DependentCells.ContainsKey(key1))
                {
                    Hashtable ht1 = (Hashtable)this.DependentCells[key1];
                    if (ht1 != null)
                    {
                        foreach (object o in ht1.Keys)
                        {
                            string key = o as string;
                            ht.Add(key, key);
                        }
                    }
                }
            }
            else
            {
                // arg1 already tracked: add the current cell to its set unless it is present.
                Hashtable ht1 = (Hashtable)this.DependentCells[arg1];
                if (!ht1.ContainsKey(key1))
                    ht1.Add(key1, key1);
                ExtendDependentFormulaCells(arg1);
                // Same transitive step as in the first branch: cells referenced by formula cell
                // arg1 gain the current cell as a dependent, and missing sets are created.
                if (this.DependentFormulaCells.ContainsKey(arg1))
                {
                    Hashtable ht = (Hashtable)this.DependentFormulaCells[arg1];
                    if (ht != null)
                    {

                        foreach (object o in ht.Keys)
                        {
                            string key = o as string;
                            fdc = (Hashtable)this.DependentCells[key];
                            if (fdc == null)
                            {
                                fdc = new Hashtable();
                                DependentCells.Add(key, fdc);
                            }
                            if (!fdc.ContainsKey(key1))
                                fdc.Add(key1, key1);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Drops the whole DependentCells entry of every cell that formula cell arg1 references,
        /// not only arg1's membership in those entries, then forgets arg1's own reference list. If
        /// arg1 has no reference list, nothing changes.
        /// </summary>
        internal void RemoveDependency(string arg1)
        {
            Hashtable dc;
            dc = (Hashtable)this.DependentFormulaCells[arg1];
            if (dc != null)
            {
                foreach (object o in dc.Keys)
                {
                    string key = o as string;
                    this.DependentCells.Remove(key);
                }
                this.DependentFormulaCells.Remove(arg1);
            }
        }
        /// <summary>
        /// Adds arg1 to the reference set of the current cell, building the same sheet-prefixed key
        /// as SetDependency. The set is created on first use and duplicates are ignored.
        /// </summary>
        private void ExtendDependentFormulaCells(string arg1)
        {
            string key;
            GridSheetFamilyItem item;
            key = hd;
            item = GetSheetFamilyItem(hb);
            if (item.SheetNameToParentObject != null && key.IndexOf('!') == -1)
                key = item.ParentObjectToToken[hb] as string + key;

            if (!this.DependentFormulaCells.ContainsKey(key))
            {
                this.DependentFormulaCells.Add(key, new Hashtable());
                ((Hashtable)this.DependentFormulaCells[key]).Add(arg1, arg1);
            }
            else
                if (!((Hashtable)this.DependentFormulaCells[key]).ContainsKey(arg1))
                ((Hashtable)this.DependentFormulaCells[key]).Add(arg1, arg1);
        }

        /// <summary>
        /// Repeatedly takes the first operator character from sep2 and replaces the operator and
        /// its two operands with "q" + V(left) + V(right) + sep1[k] + "]". Here k is the operator's
        /// index in sep2, so sep1 and sep2 are parallel arrays. Example: "A1+B2" with '+' in sep2
        /// records dependencies on A1 and B2 and becomes "q" + V("A1") + V("B2") + sep1[k] + "]".
        /// Malformed operands throw ArgumentException with a message from FormulaErrorStrings.
        /// </summary>
        private string ParseArgument(string formula, char[] sep1, char[] sep2, ref bool changed)
        {
            int pos, p, t, j;
            string range, newRange;
            string delim = string.Empty;
            int argPos, lastChar;

            // delim holds the operator characters in sep2 order, so delim.IndexOf later gives the
            // matching index into sep1.
            for (int n = 0; n < sep2.Length; n++)
                delim += sep2[n].ToString();
            // Both replacement chains work on the same StringBuilder, so the second chain sees the
            // output of the first.
            StringBuilder sb = new StringBuilder(formula);
            formula = sb.Replace("$<", "</").Replace(">$", "//").Replace("P{", "=").Replace("^$", "$=").Replace(">>", "!=")
                .ToString();
            formula = sb.Replace("<<", @"x\x").Replace(">>", "x/x").Replace(@"}\}", "}x}").Replace(@"}/}", "}x}")
            .ToString();
            // A leading '-' gets "{" in front, and a leading '+' is dropped.
            if ((formula.Length > 0) && (formula[0] == '-'))
                formula = "{" + formula;
            else
                if ((formula.Length > 0) && (formula[0] == '+'))
                formula = formula.Substring(1);

            if (formula.IndexOfAny(sep2) > -1)
            {
                // Each pass consumes one operator. The loop ends once no character of sep2 remains
                // in the rewritten text.
                while ((pos = formula.IndexOfAny(sep2)) > -1)
                {
                    range = string.Empty;
                    newRange = string.Empty;
                    argPos = 0;
                    lastChar = 0;
                    //existing argument
                    if ((pos < 1) && (formula[pos] != '-'))
                        throw new System.ArgumentException(this.FormulaErrorStrings[this.hq]);
                    p = pos - 1;
                    // A leading '-' is rewritten as "{" + rest + "}0" instead of forming a binary
                    // token.
                    if ((pos == 0) && (formula[pos] == '-'))
                        formula = "{" + formula.Substring(1) + "}0";
                    else
                    {
                        // The left operand ends with jf[0], so the code searches back for the
                        // opening jf. The kept range includes both ends.
                        if (formula[p] == this.jf[0])    //text within quotes
                        {
                            j = formula.Substring(0, p - 1).LastIndexOf(this.jf);
                            if (j < 0)
                                throw new System.ArgumentException(this.FormulaErrorStrings[this.hr]);
                            argPos = j;
                            range = formula.Substring(j, p - j + 1);
                        }
                        else
                            if (formula[p] == 'b')                    // multi quoted text
                        {
                            j = reverseMultipleQuotes(formula.Substring(0, p - 1));
                            if (j < 0)
                                throw new System.ArgumentException(this.FormulaErrorStrings[this.hr]);
                            range = formula.Substring(j + 1, p - j - 1);
                            argPos = j + 1;
                        }
                        else
                            if (formula[p] == ']')
                        {   //equation on-the-fly
                            t = 0;
                            for (j = p - 1; j > 0 && ((formula[j] != 'q') || t != 0); j--)
                                if (formula[j] == 'q') t--;
                                else if (formula[j] == ']') t++;
                            if (j < 0)
                                throw new System.ArgumentException(this.FormulaErrorStrings[this.hs]);
                            range = formula.Substring(j, p - j + 1);
                            argPos = j;
                        }
                        else
                        if (!char.IsDigit(formula[p]) && formula[p] != '%')
                        {   //cell ref
                            for (j = p; j >= 0 && char.IsUpper(formula[j]); j--) ;
                            range = formula.Substring(j + 1, pos - j - 1);
                            argPos = j + 1;
                            if (NamedRanges.ContainsKey(range))
                                range = ResolveNamedRange(NamedRanges[range] as string);
                            else
                             if (range == trueValue)
                                range = "T" + trueValue;
                            else
                             if (range == falseValue)
                                range = "T" + falseValue;
                            else
                                throw new System.ArgumentException(this.FormulaErrorStrings[this.ht] + ":" + formula[pos]);
                        }
                        else
                        {  //number
                            // The walk back accepts digits, at most one decimal separator and at
                            // most one '%'. A second separator just before the number throws.
                            bool fDecimalSeparator = false;
                            bool isDecimalSeparator = false;
                            for (j = p; j > -1 && (char.IsDigit(formula[j]) || (!fDecimalSeparator && formula[j] == ParseDecimalSeparator) ||
                               (!isDecimalSeparator && formula[j] == '%')); j--)
                                if (formula[j] == ParseDecimalSeparator)
                                    fDecimalSeparator = true;
                                else
                                    if (formula[j] == '%')
                                    isDecimalSeparator = true;
                            if ((j > -1) & fDecimalSeparator && formula[j] == ParseDecimalSeparator)
                                throw new System.ArgumentException(this.FormulaErrorStrings[this.hu]);
                            j++;
                            // The number is a literal when nothing uppercase precedes it, or when
                            // its only prefix is a 'u' at index 0. The 'u' is then kept. Literals
                            // get a "T" prefix, for example "12+3" gives "T12".
                            if ((j == 0) || ((j > 0) && (!char.IsUpper(formula[j - 1])) ||
                                ((j == 1) && formula[0] == 'u')))
                            {
                                if (j == 1 && formula[0] == 'u')
                                    --j;
                                range = "T" + formula.Substring(j, pos - j);
                                argPos = j;
                            }
                            else
                            {
                                // Uppercase letters precede the digits, so this is a cell
                                // reference such as B3. The walk continues back over the letters
                                // and over a sheet token enclosed in '!' characters, and the
                                // reference is recorded as a dependency.
                                j--;
                                for (; j > -1 && char.IsUpper(formula[j]); j--) ;
                                if (j > -1 && formula[j] == '!')
                                {
                                    j--;//skip over letters
                                    for (; j > -1 && formula[j] != '!'; j--) ;
                                    if (j > -1 && formula[j] == '!')
                                        j--;
                                }
                                j++;
                                range = formula.Substring(j, pos - j);
                                SetDependency(range);
                                argPos = j;
                            }
                        }
                        //new argument
                        if (pos == formula.Length - 1)
                            throw new System.ArgumentException(this.FormulaErrorStrings[this.hv]);
                        p = pos + 1;
                        // Quoted right operand: j is the offset of the closing jf after p+1.
                        // newRange spans both marks, and lastChar is the index just past the
                        // closing one.
                        if (formula[p] == this.jf[0])    //text within quotes
                        {
                            j = formula.Substring(p + 1).IndexOf(this.jf);
                            if (j < 0)
                                throw new System.ArgumentException(this.FormulaErrorStrings[this.hr]);
                            newRange = formula.Substring(p, j + 2);
                            lastChar = j + p + 2;
                        }
                        else
                            if (formula[p] == 'b')                    // multi quoted text
                        {
                            j = seekMultipleQuotes(formula.Substring(p + 1));
                            if (j < 0)
                                throw new System.ArgumentException(this.FormulaErrorStrings[this.hr]);
                            newRange = formula.Substring(p + 1, j);
                            lastChar = j + p + 2;
                        }
                        else
                            if (formula[p] == 'q')
                        {   //equation on-the-fly
                            t = 0;
                            for (j = p + 1; (j < formula.Length) && ((formula[j] != ']') || t != 0); j++)
                            {
                                if (formula[j] == ']') t++;
                                else if (formula[j] == 'q') t--;
                            }
                            if (j == formula.Length)
                                throw new System.ArgumentException(this.FormulaErrorStrings[this.hr]);
                            newRange = formula.Substring(p, (j - p) + 1);
                            lastChar = j + 1;
                        }
                        else
                        if (char.IsDigit(formula[p]) || formula[p] == ParseDecimalSeparator)
                        {   //number
                            // Literal number on the right: digits with one separator and an
                            // optional trailing '%'. Example: in "A1+2.5", newRange is "T2.5" and
                            // lastChar is 6.
                            bool fDecimalSeparator = (formula[p] == ParseDecimalSeparator);
                            for (p++; (p < formula.Length) && (char.IsDigit(formula[p]) ||
                                (!fDecimalSeparator && formula[p] == ParseDecimalSeparator)); p++)
                                if (formula[p] == ParseDecimalSeparator) fDecimalSeparator = true;
                            if (p < formula.Length && formula[p] == '%')
                                p++;
                            if (fDecimalSeparator && p < formula.Length && formula[p] == ParseDecimalSeparator)
                                throw new System.ArgumentException(this.FormulaErrorStrings[this.hu]);
                            newRange = "T" + formula.Substring(pos + 1, p - pos - 1);
                            lastChar = p;
                        }
                        else
                            if (char.IsUpper(formula[p]) || formula[p] == '!' || formula[p] == 'u')
                        {   //cell ref
                            // A leading '!' starts a sheet token. The scan skips to its closing
                            // '!' before the letters.
                            if (formula[p] == '!')
                            {
                                p++;
                                for (; (p < formula.Length) && (formula[p] != '!'); p++) ;
                            }
                            p++;
                            t = 0;
                            for (; p < formula.Length && (char.IsUpper(formula[p])); p++, t++) ;
                            // Letters followed by digits make a cell reference. If more than four
                            // further letters follow the first, the operand is treated as a name
                            // and letters and digits are consumed together. Example: in "2*B12",
                            // newRange is "B12", which becomes a dependency.
                            bool textFound = (p == formula.Length) || !char.IsDigit(formula[p]);
                            if (t > 4)
                            {
                                for (; (p < formula.Length) && (char.IsUpper(formula[p]) || char.IsDigit(formula[p])); p++) ;
                                textFound = true;
                            }
                            while ((p < formula.Length) && (char.IsDigit(formula[p]) || formula[p] == ParseDecimalSeparator))
                                p++;
                            p--;
                            newRange = formula.Substring(pos + 1, p - pos);
                            if (!textFound)
                                SetDependency(newRange);
                            else
                                if (NamedRanges.ContainsKey(newRange))
                                newRange = ResolveNamedRange(NamedRanges[newRange] as string);
                            else
                                 if (newRange == trueValue)
                                newRange = "T" + trueValue;
                            else
                                 if (newRange == falseValue)
                                newRange = "T" + falseValue;
                            else
                                throw new System.ArgumentException(this.FormulaErrorStrings[this.hw]);
                            lastChar = p + 1;
                        }
                        else
                            throw new System.ArgumentException(this.FormulaErrorStrings[this.hw]);

                        // Splices the new token between the text before the left operand (argPos)
                        // and the text after the right operand (lastChar).
                        int sepIndex = delim.IndexOf(formula[pos]);
                        string newFormula = "q" + V(range) + V(newRange) + sep1[sepIndex].ToString() + "]";
                        if (argPos > 0)
                            newFormula = formula.Substring(0, argPos) + newFormula;
                        if (lastChar < formula.Length)
                            newFormula += formula.Substring(lastChar);
                        // The "][" collapse applies to the whole rebuilt formula, not only to the
                        // new token.
                        newFormula = newFormula.Replace("][", "]");
                        formula = newFormula;
                    }
                }
            }
            else
            {  // check for single expression

                // No operator is present. The code only validates the final token: an unmatched
                // multi-quote, an unbalanced bracket or a number with two separators throws.
                lastChar = formula.Length - 1;
                if (formula[lastChar] == 'b')
                {
                    if (reverseMultipleQuotes(formula.Substring(0, lastChar - 1)) < 0)
                        throw new System.ArgumentException(this.FormulaErrorStrings[this.hr]);
                }
                else
                    if (formula[lastChar] == ']')
                {   //equation on-the-fly
                    t = 0;
                    for (j = lastChar - 1; j > 0 && ((formula[j] != 'q') || t != 0); j--)
                        if (formula[j] == 'q') t--;
                        else if (formula[j] == ']') t++;
                    if (j < 0)
                        throw new System.ArgumentException(this.FormulaErrorStrings[this.hs]);
                }
                else
                        if (char.IsDigit(formula[lastChar]))
                {   //number
                    bool fDecimalSeparator = false;
                    bool isDecimalSeparator = false;
                    for (j = lastChar; j > -1 && (char.IsDigit(formula[j]) || (!fDecimalSeparator && formula[j] == ParseDecimalSeparator) ||
                       (!isDecimalSeparator && formula[j] == '%')); j--)
                        if (formula[j] == ParseDecimalSeparator)
                            fDecimalSeparator = true;
                        else
                            if (formula[j] == '%')
                            isDecimalSeparator = true;
                    if ((j > -1) & fDecimalSeparator && formula[j] == ParseDecimalSeparator)
                        throw new System.ArgumentException(this.FormulaErrorStrings[this.hu]);
                }
                //Walk up the range name
                if (formula.Length > 0)
                    if ((formula[0] == '!') || (Char.IsUpper(formula, 0)))
                    {
                        // Decides whether the whole text is one plain reference. Letters may not
                        // follow a digit or lowercase character, characters other than letters,
                        // digits and '!' fail, and each '!' must be followed by digits and a
                        // closing '!'. For example, "AB12" passes and "A1B" does not.
                        bool isRange = true;
                        bool endsIsUpper = true;
                        for (int i = 0; i < formula.Length; i++)
                        {
                            if (formula[i] == '!')
                            {
                                i++;
                                for (; i < formula.Length && Char.IsDigit(formula[i]); i++) ;
                                if (i == formula.Length || formula[i] != '!')
                                {
                                    isRange = false;
                                    break;
                                }
                            }
                            else if (!endsIsUpper && Char.IsLetter(formula, i))
                            {
                                isRange = false;
                                break;
                            }
                            else if (!Char.IsLetterOrDigit(formula, i) && formula[i] != '!')
                            {
                                isRange = false;
                                break;
                            }
                            else
                                endsIsUpper = char.IsUpper(formula, i);
                        }
                        if (isRange)
                        {
                            // A single reference is recorded and changed is cleared so the caller
                            // knows no operator rewrite happened.
                            SetDependency(formula);
                            changed = false;
                        }
                    }
            }
            return (formula);
        }

        /// <summary>
        /// Scans an argument list that starts with '(' piece by piece between the separator
        /// characters. Each piece that names an entry in NamedRanges is replaced in place by the
        /// stored range, after uppercasing it and passing it through ParseArgument. Pieces that are
        /// not names are skipped up to the next uppercase character.
        /// </summary>
        private void MatchFormulaLet(ref string equation)
        {
            int brIndex;
            int from;

            brIndex = equation.IndexOf(')');
            char[] separators = { ')', ParseArgumentSeparator, '}', '+', '-', '*', '/', '<', '>', '=' };
            from = 1;
            int nextPos = equation.Substring(from).IndexOfAny(separators);
            while ((nextPos > -1) && (nextPos + from < equation.Length))
            {
                string range = NamedRanges[equation.Substring(from, nextPos)] as string;
                if (range != null)
                {
                    range = range.ToUpper();
                    ParseArgument(ref range);
                }
                if (range != null)
                {
                    equation = equation.Substring(0, from) + range.ToString() + equation.Substring(from + nextPos);
                    // Moves past the inserted text plus one separator so the substituted range is
                    // not scanned again.
                    from += range.ToString().Length + 1;
                }
                else
                {
                    from += nextPos + 1;
                    for (; (from < equation.Length) && (!Char.IsUpper(equation[from])); from++) ;
                }
                nextPos = equation.Substring(from).IndexOfAny(separators);
            };
        }

        /// <summary>
        /// Resolves parentheses one pair at a time, always starting from the first ')'. A call
        /// NAME(args) of a registered library function becomes "$NAME[args]", and a plain group (x)
        /// becomes "P{xP}". Removing the ')' each time lets the loop advance. Example:
        /// "SUM(A1,B1)*(2+3)" with SUM registered, and neither A1 nor B1 a named range, ends as
        /// "$SUM[A1,B1]*P(2+3P)".
        /// </summary>
        private void ParseParenthsis(ref string equation)
        {
            int brIndex;
            int reverseSearch;
            string formulaEval;
            int forwardSearch;
            brIndex = equation.IndexOf(')');

            while (brIndex > -1)
            {
                int corIndex = 0;
                reverseSearch = brIndex - 1;
                for (; ((reverseSearch > -1) && (equation[reverseSearch] != '(' || corIndex != 0)); reverseSearch--)
                    if (equation[reverseSearch] == ')')
                        corIndex++;
                    else if (equation[reverseSearch] == ')') corIndex--;
                // No '(' before this ')' means unbalanced parentheses.
                if (reverseSearch == -1)
                    throw new System.ArgumentException(this.FormulaErrorStrings[this.hy]);

                forwardSearch = reverseSearch - 1;
                // The letters and digits directly before '(' form the function name. funcLen is 0
                // for a plain group.
                for (; ((forwardSearch > -1) && char.IsLetterOrDigit(equation[forwardSearch])); forwardSearch--) ;
                int funcLen = reverseSearch - forwardSearch - 1;
                // The lookup uses the name as written, while AddFunction stores names uppercased.
                if ((funcLen > 0) && (LibraryFunctions[equation.Substring(forwardSearch + 1, funcLen)] != null))
                {
                    string formula = equation.Substring(reverseSearch, brIndex - reverseSearch + 1);
                    MatchFormulaLet(ref formula);
                    equation = equation.Substring(0, forwardSearch + 1) + "$" + equation.Substring(forwardSearch + 1, funcLen) +
                        formula.Replace('(', '[').Replace(')', ']') + equation.Substring(brIndex + 1);
                }
                else if (funcLen > 0)
                    throw new System.ArgumentException(this.FormulaErrorStrings[hz] + ":" + equation.Substring(forwardSearch + 1, funcLen));
                else
                {
                    formulaEval = string.Empty;
                    if (reverseSearch > 0)
                        formulaEval = equation.Substring(0, reverseSearch);
                    formulaEval += "P{" + equation.Substring(reverseSearch + 1, brIndex - reverseSearch - 1) + "P}";
                    if (brIndex < equation.Length)
                        formulaEval += equation.Substring(brIndex + 1);
                    equation = formulaEval;
                }
                brIndex = equation.IndexOf(')');
            }

            // Runs last, so the braces added by this pass and by ParseArgument's leading-minus
            // rewrite become parentheses.
            equation = equation.Replace('{', '(').Replace('}', ')');
        }

        public System.Collections.Hashtable NamedRanges
        {
            get { return namedRanges; }
            set { namedRanges = value; }
        }
        /// <summary>
        /// Names are uppercased with the invariant culture before storing, so lookups must use the
        /// uppercase form. The range text is stored as given. Returns false, leaving the table
        /// unchanged, when the name already has a value.
        /// </summary>
        public bool AddNamedRange(string name, string range)
        {
            name = name.ToUpper(CultureInfo.InvariantCulture);
            if (NamedRanges[name] == null)
            {
                NamedRanges.Add(name, range);
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// Uppercases the name the same way as AddNamedRange. Returns false if nothing is stored
        /// under it.
        /// </summary>
        public bool RemoveNamedRange(string name)
        {
            name = name.ToUpper(CultureInfo.InvariantCulture);
            if (NamedRanges[name] != null)
            {
                NamedRanges.Remove(name);
                return (true);
            }
            return (false);
        }


        public System.Collections.Hashtable LibraryFunctions
        {
            get { return jm; }
        }
        /// <summary>
        /// Stores the function under its uppercased name. Returns false without replacing an
        /// existing entry.
        /// </summary>
        public bool AddFunction(string name, LibraryFunction func)
        {
            name = name.ToUpper(CultureInfo.InvariantCulture);
            if (LibraryFunctions[name] == null)
            {
                LibraryFunctions.Add(name, func);
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// Uses the name as given, so it must match the uppercase key that AddFunction stored.
        /// </summary>
        public bool RemoveFunction(string name)
        {
            if (LibraryFunctions[name] != null)
            {
                LibraryFunctions.Remove(name);
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// HLOOKUP(key, range, row[, flag]): scans the first row of range; when the flag is the trueValue
        /// token or missing, an approximate match is allowed.
        /// </summary>
        public string ComputeHLookUp(string range)
        {
            string cell, lookUpRange;
            string keyi, keyValue;
            int lookUpIndex;
            double d;
            string[] list = range.Split(new char[] { ParseArgumentSeparator });
            int startRow;
            int endRow, startCol, endColumn, innerCol;

            // The key has every jf removed and is uppercased, so comparisons ignore case and
            // quoting.
            keyi = GetValueFromArg(list[0]);
            keyi = keyi.Replace(jf, string.Empty).ToUpper();
            lookUpRange = list[1];
            // The row index is parsed as a number and truncated to int. A value that does not
            // parse makes the result EXCEPTION.
            string idxVal = GetValueFromArg(list[2]).ToString().ToUpper();
            if (!DoubleUtils.TryParseInvariant(idxVal, out d))
                return EXCEPTION;
            int idx = (int)d;
            bool greaterThenNum = true;
            // With a fourth argument, approximate matching stays on only if that argument
            // evaluates to trueValue. With three arguments it is on.
            if (list.GetLength(0) == 4)
                greaterThenNum = GetValueFromArg(list[3]) == trueValue;
            bool greaterThenNumIsANumber;
            // From here on, d holds the key as a number, and the scan compares cell values against
            // it. The numeric compare is used only when matching is approximate and the key
            // parses.
            greaterThenNumIsANumber = greaterThenNum ? DoubleUtils.TryParseInvariant(keyi, out d) : false;

            lookUpIndex = lookUpRange.IndexOf(':');
            // A single cell is treated as the one-cell range "X:X".
            if (lookUpIndex == -1)
            {
                lookUpRange = lookUpRange + ":" + lookUpRange;
                lookUpIndex = lookUpRange.IndexOf(':');
            }
            // endRow briefly holds the position of the last '!' in the start reference. If a sheet
            // token is present, hb is pointed at that sheet until it is restored at the end.
            endRow = lookUpRange.Substring(0, lookUpIndex).LastIndexOf('!');
            object data = hb;
            var item = GetSheetFamilyItem(hb);
            if (endRow > -1)
                hb = (ICalcData)item.TokenToParentObject[lookUpRange.Substring(0, endRow + 1)];
            startRow = RowIndex(lookUpRange.Substring(0, lookUpIndex));
            startCol = ColIndex(lookUpRange.Substring(0, lookUpIndex));
            endRow = RowIndex(lookUpRange.Substring(lookUpIndex + 1));
            endColumn = ColIndex(lookUpRange.Substring(lookUpIndex + 1));
            cell = string.Empty;
            innerCol = startCol;
            keyValue = string.Empty;
            double valNum = 0;
            int c;
            // Scans the first row from left to right. It stops at an exact match, or in
            // approximate mode at the first value greater than the key. Otherwise innerCol trails
            // one column behind. Example: row 10, 20, 30 with key 25 stops at 30 and keeps the
            // column of 20. If no value is greater, innerCol ends on the last column.
            for (c = startCol; c <= endColumn; c++)
            {
                keyValue = GetValueFromParentObject(startRow, c).ToString().ToUpper().Replace(TICText, string.Empty);
                if (keyValue == keyi || (greaterThenNum ? greaterThenNumIsANumber ?
                    DoubleUtils.TryParseInvariant(keyValue, out valNum) && (valNum.CompareTo(d) > 0) :
                    (keyValue.CompareTo(keyi) > 0) : false))
                {
                    if (keyValue == keyi)
                        innerCol = c;
                    break;
                }
                innerCol = c;
            }
            // Exact mode succeeds only if the last value scanned equals the key. Approximate mode
            // returns a value even when the first column already exceeds the key.
            if (greaterThenNum || keyValue == keyi)
            {
                // Row index 1 means the first row of the range. A fetched value starting with hc
                // goes through ParseFormula.
                cell = GetValueFromParentObject(idx + startRow - 1, innerCol).ToString();
                if (cell.Length > 0 && cell[0] == hc)
                    cell = ParseFormula(cell);
                d = 0;
                // Non-numeric results are wrapped in jf unless they already start with it. An
                // empty cell stays empty.
                if (cell.Length > 0 && cell[0] != jf[0])
                    if (!DoubleUtils.TryParseInvariant(cell, out d))
                        cell = jf + cell + jf;
            }
            else
                cell = EXCEPTION;
            // Restores the hb that was current on entry.
            hb = (ICalcData)data;

            return cell;
        }


        /// <summary>
        /// Mirrors ComputeHLookUp with rows and columns swapped. It scans the first column downward
        /// and returns the value idx columns to the right of the chosen row, with the same exact
        /// and approximate rules.
        /// </summary>
        public string ComputeVLookUp(string range)
        {
            string cell, lookUpRange;
            string keyi, keyValue;
            int lookUpIndex;
            double d;
            string[] list = range.Split(new char[] { ParseArgumentSeparator });
            int startRow, endRow, startCol;
            int innerRow;
            keyi = GetValueFromArg(list[0]);
            keyi = keyi.Replace(jf, string.Empty).ToUpper();
            lookUpRange = list[1];
            string idxVal = GetValueFromArg(list[2]).ToString().Replace(TICText, string.Empty);
            d = 0;
            // The column index must parse as a number. A value equal to EXCEPTION is also
            // rejected.
            if ((!DoubleUtils.TryParseInvariant(idxVal, out d)) || (idxVal == EXCEPTION))
                return EXCEPTION;
            int idx = (int)d;
            bool greaterThenNum = true;
            if (list.GetLength(0) == 4)
                greaterThenNum = GetValueFromArg(list[3]) == trueValue;
            bool greaterThenNumIsANumber;
            greaterThenNumIsANumber = greaterThenNum ? DoubleUtils.TryParseInvariant(keyi, out d) : false;

            lookUpIndex = lookUpRange.IndexOf(':');
            if (lookUpIndex == -1)
            {
                lookUpRange = lookUpRange + ":" + lookUpRange;
                lookUpIndex = lookUpRange.IndexOf(':');
            }
            // startRow briefly holds the last '!' position, used as for the horizontal lookup to
            // switch hb to the named sheet.
            startRow = lookUpRange.Substring(0, lookUpIndex).LastIndexOf('!');
            object data = hb;
            var item = GetSheetFamilyItem(hb);
            if (startRow > -1)
                hb = (ICalcData)item.TokenToParentObject[lookUpRange.Substring(0, startRow + 1)];
            int startRowI = RowIndex(lookUpRange.Substring(0, lookUpIndex));
            startCol = ColIndex(lookUpRange.Substring(0, lookUpIndex));
            endRow = RowIndex(lookUpRange.Substring(lookUpIndex + 1));
            ColIndex(lookUpRange.Substring(lookUpIndex + 1));
            cell = string.Empty;
            innerRow = startRowI;
            keyValue = string.Empty;
            double valNum = 0;
            int r;
            for (r = startRowI; r <= endRow; r++)
            {
                keyValue = GetValueFromParentObject(r, startCol).ToString().ToUpper().Replace(TICText, string.Empty);
                if (keyValue == keyi || (greaterThenNum ? greaterThenNumIsANumber ?
                    DoubleUtils.TryParseInvariant(keyValue, out valNum) && (valNum.CompareTo(d) > 0) :
                    (keyValue.CompareTo(keyi) > 0) : false))
                {

                    if (keyValue.ToUpper() == keyi)
                        innerRow = r;
                    break;
                }
                innerRow = r;
            }
            if (greaterThenNum || keyValue == keyi)
            {
                // Column index 1 is the first column of the range.
                cell = GetValueFromParentObject(innerRow, idx + startCol - 1).ToString();
                if (cell.Length > 0 && cell[0] == hc)
                    cell = ParseFormula(cell);
                d = 0;
                if (cell.Length > 0 && cell[0] != jf[0])
                    if (!DoubleUtils.TryParseInvariant(cell, out d))
                        cell = jf + cell + jf;
            }
            else
                cell = EXCEPTION;
            hb = (ICalcData)data;

            return cell;
        }
        /// <summary>
        /// Returns the first n characters, where n is the second argument or 1 if it is missing.
        /// The count is parsed as a literal integer, so anything else throws FormatException. For a
        /// jf-wrapped value the count is raised by one to step over the opening jf, and the closing
        /// jf is re-added. A count longer than the text keeps it whole.
        /// </summary>
        public string ComputeLeft(string range)
        {
            string text;
            int rint;

            string[] args = range.Split(new char[] { ParseArgumentSeparator });
            int nArgs = args.GetLength(0);


            // Any number of arguments other than one or two gives the error string, not an
            // exception.
            if (nArgs != 1 && nArgs != 2)
            {
                return FormulaErrorStrings[ir];
            }

            text = args[0];
            text = GetValueFromArg(text);
            bool isTIC = text.StartsWith(jf) && text.EndsWith(jf);

            rint = Int32.Parse(nArgs == 2 ? args[1] : "1") + (isTIC ? 1 : 0);
            rint = (text.Length >= rint) ? rint : text.Length;
            text = text.Substring(0, rint);
            if (isTIC && !text.EndsWith(jf))
                text += jf;

            return text;
        }

        /// <summary>
        /// Returns the last n characters, with the same argument rules as ComputeLeft. For a
        /// wrapped value the extra character covers the closing jf, and the opening jf is put back
        /// in front.
        /// </summary>
        public string ComputeRight(string range)
        {
            string text;
            int rint;

            string[] args = range.Split(new char[] { ParseArgumentSeparator });
            int nArgs = args.GetLength(0);

            if (nArgs != 1 && nArgs != 2)
            {
                return FormulaErrorStrings[ir];
            }

            text = args[0];
            text = GetValueFromArg(text);
            bool isTIC = text.StartsWith(jf) && text.EndsWith(jf);
            int shift;
            rint = Int32.Parse(nArgs == 2 ? args[1] : "1") + (isTIC ? 1 : 0);
            // If the text is shorter than the count, shift is 0 and the whole text is kept.
            shift = (text.Length >= rint) ? text.Length - rint : 0;
            text = text.Substring(shift);
            if (isTIC && !text.StartsWith(jf))
                text = jf + text;

            return text;
        }

        /// <summary>
        /// Reports whether an argument separator occurs inside a jf-wrapped part. The scan starts
        /// just after the first jf, and cont flips at every jf[0], so it is true only between an
        /// opening and a closing mark. With no jf in s, i starts at 0 and the loop does not run.
        /// </summary>
        public bool IsSeparatorInTIC(string s)
        {
            int i = s.IndexOf(jf) + 1;
            bool cont = true;
            for (; i > 0 && i < s.Length; ++i)
            {
                if (s[i] == ParseArgumentSeparator && cont)
                    return true;
                if (s[i] == jf[0])
                    cont = !cont;
            }
            return (false);
        }

        /// <summary>
        /// Splits an argument list whose wrapped parts may contain separators. It sizes the array
        /// from the separators before the first jf and after the last jf, plus half the pieces
        /// between. It then fills plain arguments, rewrapped middle pieces and trailing arguments.
        /// Example, writing the jf mark as Q: "A1,Qx,yQ,QzQ" gets 1 + 4/2 = 3 slots and yields A1,
        /// Qx,yQ and QzQ.
        /// </summary>
        public string[] GetStringArray(string s)
        {
            int crossCountLeft = 0;
            int i;
            int ticIndex = s.IndexOf(jf);
            if (ticIndex > 0)
                crossCountLeft = s.Substring(0, ticIndex + 1).Split(new char[] { ParseArgumentSeparator }).GetLength(0) - 1;
            int ticIndexRight = s.LastIndexOf(jf);
            if (ticIndexRight > -1 && ticIndexRight < s.Length - 1)
                crossCountLeft = crossCountLeft + s.Substring(ticIndexRight).Split(new char[] { ParseArgumentSeparator }).GetLength(0) - 1;
            crossCountLeft = crossCountLeft + (s.Substring(ticIndex, ticIndexRight - ticIndex).Split(new char[] { jf[0] }).GetLength(0) / 2);
            string[] list = new string[crossCountLeft];

            i = 0;
            if (ticIndex > 0)
            {

                // Stopping at ticIndex - 1 drops the separator just before the first jf.
                foreach (string ss in s.Substring(0, ticIndex - 1).Split(new char[] { ParseArgumentSeparator }))
                {
                    list[i] = ss;
                    i++;
                }
            }
            // Pieces beginning with a separator are the gaps between wrapped items and are
            // skipped, as are empty pieces.
            foreach (string ss in s.Substring(ticIndex, ticIndexRight - ticIndex + 1).Split(new char[] { jf[0] }))
                if (ss.Length != 0 && ss[0] != ParseArgumentSeparator)
                {
                    list[i] = jf + ss + jf;
                    i++;
                }
            if (ticIndexRight > -1 && ticIndexRight < s.Length - 2)
            {
                // ticIndexRight + 2 skips the closing jf and the separator after it.
                foreach (string ss in s.Substring(ticIndexRight + 2).Split(new char[] { ParseArgumentSeparator }))
                {
                    list[i] = ss;
                    i++;
                }
            }
            return (list);
        }

        /// <summary>
        /// Joins all arguments as text. Wrapped items are kept as they are, and any other item is
        /// evaluated and wrapped. If EXCEPTION appears anywhere in the joined text, the whole
        /// result is EXCEPTION.
        /// </summary>
        public string ComputeConcatenate(string range)
        {
            string prodItem;
            string concatenateResult = string.Empty;

            string[] list = IsSeparatorInTIC(range) ? GetStringArray(range) : range.Split(new char[] { ParseArgumentSeparator });
            foreach (string s in list)
            {
                if (s.Length > 0 && s[0] == jf[0])
                    prodItem = s;
                else
                    prodItem = jf + GetValueFromArg(s) + jf;
                concatenateResult = concatenateResult + prodItem;
            }
            if (concatenateResult.IndexOf(EXCEPTION) > -1)
                concatenateResult = EXCEPTION;
            else
            {
                // Removing the doubled jf marks where two wrapped pieces meet fuses them. For
                // example QaQ followed by QbQ is QaQQbQ, which becomes QabQ. The outer marks are
                // then re-added if missing.
                concatenateResult = concatenateResult.Replace(jf + jf + jf, string.Empty);
                concatenateResult = concatenateResult.Replace(jf + jf, string.Empty);
                if (concatenateResult.Length > 0 && concatenateResult[0] != jf[0])
                    concatenateResult = jf + concatenateResult;
                if (concatenateResult.Length > 1 && !concatenateResult.EndsWith(jf))
                    concatenateResult = concatenateResult + jf;
            }
            return concatenateResult;
        }

        /// <summary>
        /// Multiplies the numeric cells of every argument that contains ':'. Arguments without a
        /// range are ignored, and cells that do not parse are skipped. The start and end references
        /// give the row and column bounds on the current hb, and with no numeric cell the result is
        /// "1".
        /// </summary>
        public string ComputeProduct(string range)
        {

            string[] list = range.Split(new char[] { ParseArgumentSeparator });
            int sepIndex;
            double doubleProd = 1;
            int startRow;
            int endRow, startCol, endColumn;
            int row, col;

            foreach (string s in list)
            {
                if (s.IndexOf(':') > -1)
                {
                    sepIndex = s.IndexOf(":");
                    startRow = RowIndex(s.Substring(0, sepIndex));
                    startCol = ColIndex(s.Substring(0, sepIndex));
                    endRow = RowIndex(s.Substring(sepIndex + 1));
                    endColumn = ColIndex(s.Substring(sepIndex + 1));
                    for (row = startRow; row <= endRow; row++)
                        for (col = startCol; col <= endColumn; col++)
                        {
                            double val;
                            if (DoubleUtils.TryParseInvariant(GetValueFromParentObject(row, col).Replace(jf, string.Empty), out val))
                                doubleProd = doubleProd * val;
                        }
                }
            }
            return (doubleProd.ToString());
        }
        /// <summary>
        /// Formats the first argument with the second, which has every jf removed, as a numeric
        /// format string. If the output equals the format itself, no numeric placeholder took
        /// effect. The value is then formatted as an OLE Automation date instead, after mapping m
        /// to M, Y to y and D to d. Example: "dd/mm/yyyy" ends up as the date format "dd/MM/yyyy".
        /// A non-number is returned wrapped and unchanged.
        /// </summary>
        public string ComputeText(string range)
        {
            string arg1 = range.Split(new char[] { ParseArgumentSeparator })[0];
            string arg2 = range.Split(new char[] { ParseArgumentSeparator })[1].Replace(jf, string.Empty);
            arg1 = GetValueFromArg(arg1);
            double arg;
            if (DoubleUtils.TryParseInvariant(arg1, out arg))
            {
                arg1 = arg.ToString(arg2);
                if (arg1 == arg2)
                {
                    arg2 = arg2.Replace('m', 'M').Replace('Y', 'y').Replace('D', 'd');
                    arg1 = DateTime.FromOADate(arg).ToString(arg2);
                }
            }
            return jf + arg1 + jf;
        }
        public string ComputeValue(string range)
        {
            return (range);
        }
        /// <summary>
        /// Both arguments must parse as int, or FormatException is thrown. A divisor of 0 throws
        /// DivideByZeroException. C# % keeps the dividend's sign, so -7 and 3 give -1.
        /// </summary>
        public string ComputeMod(string range)
        {
            string arg1 = range.Split(new char[] { ParseArgumentSeparator })[0];
            string arg2 = range.Split(new char[] { ParseArgumentSeparator })[1];
            arg1 = GetValueFromArg(arg1);
            arg2 = GetValueFromArg(arg2);
            return (((int.Parse(arg1)) % int.Parse(arg2)).ToString());
        }
        public string ComputeInt(string range)
        {
            range = GetValueFromArg(range);
            double arg;
            if (DoubleUtils.TryParseInvariant(range, out arg))
            {
                // Rounds toward minus infinity: for non-integer negatives 1 is added before flooring the
                // magnitude. Example: -2.5 gives -floor(3.5) = -3, and 2.5 gives 2.
                double sign = (arg < 0) ? -1 : 1;
                double add = (arg < 0 && arg != Math.Floor(arg)) ? 1 : 0;
                return ((sign * Math.Floor(add + Math.Abs(arg))).ToString("0.########"));
            }
            // A value that does not parse gives EXCEPTION wrapped in jf.
            return jf + EXCEPTION + jf;
        }
        /// <summary>
        /// Uses only the first argument, and text after the first separator is dropped. Truncates
        /// toward zero by flooring the magnitude and restoring the sign. Example: -2.7 gives -2 and
        /// 2.7 gives 2.
        /// </summary>
        public string ComputeTrunc(string range)
        {
            int i = range.IndexOf(ParseArgumentSeparator);
            if (i > -1)
                range = range.Substring(0, i);
            range = GetValueFromArg(range);
            double arg;
            if (DoubleUtils.TryParseInvariant(range, out arg))
                return ((((arg < 0) ? -1 : 1) * Math.Floor(Math.Abs(arg))).ToString("0.########"));
            return jf + EXCEPTION + jf;
        }
    }
}
