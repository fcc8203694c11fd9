using System;

namespace BraneRix.SignalProcessing.FunctionParsing
{
    using Lorvitor.SystemUtilities;

    /// <summary>
    /// Evaluates the built-in formula functions.
    /// </summary>
    public partial class CalcEngine
    {
        /// <summary>
        /// Computes the sum of the products of the corresponding values in the given ranges.
        /// </summary>
        /// <param name="range">A list of ranges.</param>
        /// <returns>The sum of the products as a string.</returns>
        public string ComputeSumProduct(string range)
        {
            // Multiplies matching cells of every leading range argument element by element and
            // returns the sum of those products. The first range fixes the vector length, and the
            // vector is never resized afterwards.
            int i, j, k;
            double sum;
            int numberInRange;
            double[] vector;
            int splitIndex;
            string tempVectorString;
            int tempVectorStartRow;
            int tempVectorStartCol;
            int tempVectorEndRow;
            int tempVectorEndCol;
            double cellValue;
            sum = 0.0;
            numberInRange = 0;
            vector = null;
            // Only the leading run of arguments that contain ':' is used. The first argument
            // without ':' ends the loop, so any later ranges are ignored.
            foreach (string entireRange in range.Split(ParseArgumentSeparator))
            {
                if (true == entireRange.Contains(":"))
                {
                    // The two corner addresses of the range are separated by ':'.
                    // The text before it gives the start row and column, and the text after it
                    // gives the end row and column.
                    splitIndex = entireRange.IndexOf(':');
                    tempVectorStartRow = this.RowIndex(entireRange.Substring(0, splitIndex));
                    tempVectorStartCol = this.ColIndex(entireRange.Substring(0, splitIndex));
                    tempVectorEndRow = this.RowIndex(entireRange.Substring(splitIndex + 1));
                    tempVectorEndCol = this.ColIndex(entireRange.Substring(splitIndex + 1));
                    // The vector is created only for the first range. Every later range writes
                    // into the same slots in row-major order.
                    if (null == vector)
                    {
                        // Example: a range from row 2, column 1 to row 4, column 2 gives
                        // (4-2+1)*(2-1+1) = 6 slots.
                        numberInRange = ((tempVectorEndRow - tempVectorStartRow) + 1) * ((tempVectorEndCol - tempVectorStartCol) + 1);
                        vector = new double[numberInRange];
                        // initialize vector
                        for (splitIndex = 0; splitIndex < numberInRange; ++splitIndex)
                        {
                            // Every slot starts at 1.0, the multiplicative identity, so the first
                            // range leaves its own values in place. For instance, 1*3 = 3.
                            vector[splitIndex] = 1.0;
                        }
                    }
                    // The slot index is reset for each range, so cell k of every range lands in
                    // the same slot k.
                    splitIndex = 0;
                    for (i = tempVectorStartRow; i <= tempVectorEndRow; ++i)
                    {
                        for (j = tempVectorStartCol; j <= tempVectorEndCol; ++j)
                        {
                            // do range
                            this.GetValueFromParentObject(i, j);
                            // The jf text is removed before parsing, so a cell still parses as a
                            // number when it carries that text.
                            if (DoubleUtils.TryParseInvariant(this.GetValueFromParentObject(i, j).Replace
                                (this.jf, string.Empty),
                                out cellValue))
                            {
                                vector[splitIndex] = vector[splitIndex] * cellValue;
                            }
                            else 
                            {
                                // A cell that does not parse zeroes its slot. That product then
                                // stays 0 however many ranges follow.
                                vector[splitIndex] = 0.0;
                            }
                            ++splitIndex;
                        }
                    }
                }
                else 
                {
                    break;
                }
            }
            // When no argument contained ':', numberInRange is 0 and this loop does not run, so
            // the result is 0.
            for (tempVectorEndCol = 0; tempVectorEndCol < numberInRange; ++tempVectorEndCol)
            {
                sum = sum + vector[tempVectorEndCol];
            }
            return sum.ToString();
        }

        /// <summary>
        /// This function determines if the value of the argument is an error code.
        /// </summary>
        /// <param name="range">A string value.</param>
        /// <returns>A string either true or false.</returns>
        public string ComputeIsError(string range)
        {
            // The value is upper-cased and the jf text is removed before the prefix checks.
            // Because of this, the check ignores letter case and that surrounding text.
            range = this.GetValueFromArg(range).ToUpper().Replace(this.jf, string.Empty);
            // Only these four prefixes count. Any other text, including other strings that start
            // with '#', produces falseValue.
            if (range.StartsWith("#VALUE") || range.StartsWith("#NAME") || range.StartsWith("#REF") || range.StartsWith("#NULL"))
            {
                return this.trueValue;
            }
            return this.falseValue;
        }

        /// <summary>
        /// This function determines if the value of the argument is a number.
        /// </summary>
        /// <param name="range">A string value.</param>
        /// <returns>A string either true or false.</returns>
        public string ComputeIsNumber(string range)
        {
            // determine if argument is a number
            range = this.GetValueFromArg(range);
            // The argument is resolved first, so a cell address is tested by its content and not
            // by its address text.
            double result;
            // return result
            if (DoubleUtils.TryParseInvariant(range, out result))
            {
                return this.trueValue;
            }
            else 
            {
                return this.falseValue;
            }
        }

        /// <summary>
        /// This function computes the avergae of the value in the row/rows and column/columns specified in the
        /// argument.
        /// </summary>
        /// <param name="range">A string value for row/rows and column/columns.</param>
        /// <returns>A string value representing the average value.</returns>
        public string ComputeAvg(string range)
        {
            // With no numeric values, avgCount stays 0, the division is skipped, and the result is
            // "0".
            double result = 0;
            int avgCount = 0;
            string value;
            string errorValue;


            // compute avg
            foreach (string arg in range.Split(ParseArgumentSeparator))
            {
                // An argument containing ':' is expanded into its cells. Any other argument is
                // resolved as a single value.
                if (arg.IndexOf(':') > -1)
                {
                    // this is a range
                    // go thru each row and column
                    // A2:B17
                    foreach (string cell in this.GetCellsFromArgs(arg))
                    {
                        // If resolving a cell throws, the whole average stops and the exception
                        // message is returned as the result.
                        try
                        {
                            value = this.GetValueFromArg(cell);
                        }
                        catch (Exception er)
                        {
                            errorValue = er.Message;
                            goto finishCompute;
                        }

                        // Empty cells and text that does not parse are skipped, so they add to
                        // neither the sum nor the count. Example: 2, empty, 4 averages to 3, not
                        // 2.
                        if (value.Length > 0)
                        {
                            double val;
                            if (DoubleUtils.TryParseInvariant(value, out val))
                            {
                                result += val;
                                avgCount++;
                            }
                        }
                    }
                }
                else
                {
                    // single cell argument - not a range
                    try
                    {
                        value = this.GetValueFromArg(arg);
                    }
                    catch (Exception er)
                    {
                        errorValue = er.Message;
                        goto finishCompute;
                    }


                    if (value.Length > 0)
                    {
                        double val;
                        if (DoubleUtils.TryParseInvariant(value, out val))
                        {
                            result += val;
                            avgCount++;
                        }
                    }
                }
            }


            // This guard keeps an all-empty argument list from dividing 0 by 0.
            if (avgCount > 0)
            {
                result /= avgCount;
            }

            return result.ToString();

        // Only reached by goto, so errorValue always holds an exception message when it is
        // returned.
        finishCompute:
            return errorValue;
        }

        /// <summary>
        /// This function evaluates each value in the list of arguments.  If any argument is true then 
        /// return true; else return false.
        /// </summary>
        /// <param name="range">A string that is the list of arguments.</param>
        /// <returns>A string - true or false.</returns>
        public string ComputeOr(string range)
        {
            // Each value counts only if it equals trueValue exactly. Numbers and other text never set
            // found.
            bool found = false;
            string data;
            string error;


            foreach (string arg in range.Split(ParseArgumentSeparator))
            {
                if (arg.IndexOf(':') > -1)
                {
                    foreach (string cell in this.GetCellsFromArgs(arg))
                    {
                        try
                        {
                            data = this.GetValueFromArg(cell);
                        }
                        catch (Exception er)
                        {
                            error = er.Message;
                            goto finishCompute;
                        }
                        // The loop does not stop at the first match: every cell is still resolved,
                        // so a later failing cell still turns the result into an error message.
                        found |= data == this.trueValue;
                    }
                }
                else
                {
                    // single cell argument - not a range
                    try
                    {
                        data = this.GetValueFromArg(arg);
                    }
                    catch (Exception er)
                    {
                        error = er.Message;
                        goto finishCompute;
                    }

                    found |= data == this.trueValue;
                }

            }

            // return result
            if (false == found)
            {
                return this.falseValue;
            }
            return this.trueValue;

        // Only reached by goto after a resolve failure, which then takes precedence over any match
        // already found.
        finishCompute:
            return error;
        }

        /// <summary>
        /// This function evaluates the values in the arguemnt list and if all values eval to true then it 
        /// returns true. e.g. and(true, true, true, false) is false. and(true, false, true, false) is false.
        /// </summary>
        /// <param name="range">A string value that is a list of arguments.</param>
        /// <returns>A string value - true or false.</returns>
        public string ComputeAnd(string range)
        {
            // pass starts as true, so an empty argument list returns trueValue.
            bool pass = true;
            string data;
            string error;

            foreach (string arg in range.Split(ParseArgumentSeparator))
            {
                if (arg.IndexOf(':') > -1)
                {
                    foreach (string cell in this.GetCellsFromArgs(arg))
                    {
                        try
                        {
                            data = this.GetValueFromArg(cell);
                        }
                        catch (Exception er)
                        {
                            error = er.Message;
                            goto finishCompute;
                        }
                        // A value other than trueValue, including a number or empty text, clears pass for
                        // good.
                        pass &= data == this.trueValue;
                    }
                }
                else
                {
                    // single cell argument - not a range
                    try
                    {
                        data = this.GetValueFromArg(arg);
                    }
                    catch (Exception er)
                    {
                        error = er.Message;
                        goto finishCompute;
                    }

                    pass &= data == this.trueValue;
                }

            }

            // return result
            if (false == pass)
            {
                return this.falseValue;
            }
            else 
            {
                return this.trueValue;
            }

        finishCompute:
            return error;
        }

        /// <summary>
        /// This function returns false if the argument is true and vice versa.
        /// </summary>
        /// <param name="args">A string that is either true or false.</param>
        /// <returns>A string that is either true or false.</returns>
        public string ComputeNot(string args)
        {
            // Returns the argument unchanged when it is neither empty nor numeric after resolving.
            double value;
            string result = args;


            // pass in argument list
            if (0 < args.Length)
            {
                // A raw argument that does not start with a letter must be a single value. A
                // separator or ':' in it returns the error string at index ia.
                if (false == Char.IsLetter(args[0]))
                {
                    if (-1 < args.IndexOfAny(new char[] { ParseArgumentSeparator, ':' }))
                    {
                        return (string)this.FormulaErrorStrings[this.ia];
                    }
                }
            }

            try
            {
                // A resolve failure returns the exception message instead of a logical value.
                result = this.GetValueFromArg(result);

                if (DoubleUtils.TryParseInvariant(result, out value))
                {
                    // Any magnitude above 1e-10 counts as a true number. Example: 0.00000000001 is
                    // treated as zero, so its negation is trueValue.
                    if (Math.Abs(value) > 1e-10)
                    {
                        //it is true - so make not false
                        result = this.falseValue;
                    }
                    else
                    {
                        // it is false - so make not true
                        result = this.trueValue;
                    }
                }

            }
            catch (Exception er)
            {
                return er.Message;
            }



            return result;
        }

        /// <summary>
        /// This function takes in three arguments and computes a result based upon those arguments.
        /// </summary>
        /// <param name="args">A string that represents three arguments.</param>
        /// <returns>
        /// The result of the if statement.
        /// </returns>
        public string ComputeIf(string args)
        {
            // Only trueValue or falseValue as the resolved test chooses a branch. Any other test value yields
            // "#VALUE?".
            string result = string.Empty;
            // validate arguments

            // arguments must have separator bewteen them

            if (0 < args.Length)
            {
                // A non-empty argument list with neither separator nor ':' cannot hold three
                // parts, so the error string at index ib is returned early.
                if (-1 == args.IndexOfAny(new char[] { ParseArgumentSeparator, ':' }))
                {
                    return (string)this.FormulaErrorStrings[this.ib];
                }
            }

            // exlpode arguments into array
            string[] arguments = this.GetCellsFromArgs(args);
            // Exactly three parts are needed: the test, the true result and the false result.
            if (3 == arguments.GetLength(0))
            {
                // compute based on boolean being true or false
                try
                {
                    result = this.GetValueFromArg(arguments[0]);


                    // Only the branch that is chosen gets resolved, so an error in the other
                    // branch is never raised.
                    if (true == result.Equals(this.trueValue))
                    {
                        // return argument[1] as result
                        result = this.GetValueFromArg(arguments[1]);
                    }
                    else if (true == result.Equals(this.falseValue))
                    {
                        // return argument[2] as result
                        result = this.GetValueFromArg(arguments[2]);
                    }
                    else 
                    {
                        result = ("#VALUE?");
                    }

                }
                catch (Exception er)
                {
                    return er.Message;
                }
            }
            else 
            {
                // format incorrect - number of arguments
                return (string)this.FormulaErrorStrings[this.ib];
            }

            return result;
        }

        /// <summary>
        /// Computes the sum of the arguments.
        /// </summary>
        /// <param name="range">A collection representing the arguments.</param>
        /// <returns>A string representing the sum of the arguments.</returns>
        /// <example>
        /// sum( a1 [, b1 , ... fn1 ] )
        /// </example>
        public string ComputeSum(string range)
        {
            string value;
            string errorValue;
            // Text that does not parse is skipped, so an argument list with no numbers returns
            // "0".
            double result = 0;


            // compute sum
            foreach (string arg in range.Split(ParseArgumentSeparator))
            {
                double val;
                // An argument containing ':' is expanded into its cells. A single argument is
                // resolved directly.
                if (arg.IndexOf(':') > -1)
                {
                    // this is a range
                    // go thru each row and column
                    // A2:B17
                    foreach (string cell in this.GetCellsFromArgs(arg))
                    {
                        try
                        {
                            value = this.GetValueFromArg(cell);
                        }
                        catch (Exception er)
                        {
                            // The first resolve failure replaces the whole sum with its message.
                            errorValue = er.Message;
                            goto finishCompute;
                        }

                        if (value.Length > 0)
                        {
                            if (DoubleUtils.TryParseInvariant(value, out val))
                            {
                                result += val;
                            }
                        }
                    }
                }
                else
                {
                    // single cell argument - not a range
                    try
                    {
                        value = this.GetValueFromArg(arg);
                    }
                    catch (Exception er)
                    {
                        errorValue = er.Message;
                        goto finishCompute;
                    }


                    if (value.Length > 0)
                    {
                        if (DoubleUtils.TryParseInvariant(value, out val))
                        {
                            result += val;
                        }
                    }
                }
            }

            return result.ToString();
        finishCompute:
            return errorValue;
        }

        /// <summary>
        /// This function determines the maximum value in the range of arguments.
        /// </summary>
        /// <param name="range">A string value that contains a collection of arguments.</param>
        /// <returns>The maximum value in the range of arguments in string format.</returns>
        /// <example>
        /// max( a1 [,b1 ,...] )
        /// </example>
        public string ComputeMax(string range)
        {
            // double.MinValue marks "nothing found". A result still equal to it returns an empty
            // string, including when the only values seen equal double.MinValue.
            double result = double.MinValue;
            string value;
            string errorValue;


            foreach (string arg in range.Split(ParseArgumentSeparator))
            {
                double val;
                if (arg.IndexOf(':') > -1)
                {
                    // this is a range
                    // go thru each row and column
                    // A2:B17
                    foreach (string cell in this.GetCellsFromArgs(arg))
                    {
                        try
                        {
                            value = this.GetValueFromArg(cell);
                        }
                        catch (Exception er)
                        {
                            errorValue = er.Message;
                            goto finishCompute;
                        }

                        if (value.Length > 0)
                        {
                            if (DoubleUtils.TryParseInvariant(value, out val))
                            {
                                result = Math.Max(result, val);
                            }
                        }
                    }
                }
                else
                {
                    // single cell argument - not a range
                    try
                    {
                        value = this.GetValueFromArg(arg);
                    }
                    catch (Exception er)
                    {
                        errorValue = er.Message;
                        goto finishCompute;
                    }

                    if (value.Length > 0)
                    {
                        if (DoubleUtils.TryParseInvariant(value, out val))
                        {
                            result = Math.Max(result, val);
                        }
                    }
                }

            }

            // return result
            if (result != double.MinValue)
            {
                return result.ToString();
            }

            // No numeric values gives empty text here, unlike ComputeSum, which gives "0".
            return string.Empty;
        finishCompute:
            return errorValue;
        }

        /// <summary>
        /// This computes the minimum value in the range of arguments.
        /// </summary>
        /// <param name="range">A string value representing the arguments.</param>
        /// <returns>The minimum value in the range of arguments.</returns>
        public string ComputeMin(string range)
        {
            // double.MaxValue marks "nothing found", in the same way double.MinValue does in
            // ComputeMax.
            double result = double.MaxValue;
            string value;
            string errorValue;


            foreach (string arg in range.Split(ParseArgumentSeparator))
            {
                double val;
                if (arg.IndexOf(':') > -1)
                {
                    // this is a range
                    // go thru each row and column
                    // A2:B17
                    foreach (string cell in this.GetCellsFromArgs(arg))
                    {
                        try
                        {
                            value = this.GetValueFromArg(cell);
                        }
                        catch (Exception er)
                        {
                            errorValue = er.Message;
                            goto finishCompute;
                        }

                        if (value.Length > 0)
                        {
                            if (DoubleUtils.TryParseInvariant(value, out val))
                            {
                                result = Math.Min(result, val);
                            }
                        }
                    }
                }
                else
                {
                    // single cell argument - not a range
                    try
                    {
                        value = this.GetValueFromArg(arg);
                    }
                    catch (Exception er)
                    {
                        errorValue = er.Message;
                        goto finishCompute;
                    }

                    if (value.Length > 0)
                    {
                        if (DoubleUtils.TryParseInvariant(value, out val))
                        {
                            result = Math.Min(result, val);
                        }
                    }
                }
            }

            // return result
            if (result != double.MaxValue)
            {
                return result.ToString();
            }

            // No numeric values gives empty text.
            return string.Empty;
        finishCompute:
            return errorValue;
        }

        /// <summary>
        /// Computes PI.
        /// </summary>
        /// <returns>A string value for PI.</returns>
        public string ComputePI(string args)
        {
            return Math.PI.ToString();
        }

        /// <summary>
        /// This function computes the sign of the argument.
        /// </summary>
        /// <param name="args">Either a string value or a cell address.</param>
        /// <returns>-1 for a negative number, 1 for a positive number, or 0 for zero.</returns>
        public string ComputeSign(string args)
        {
            string value;
            int sign = 0;
            double number;


            // if first element is not a letter
            // and no cell will be specified - a ':'
            // then this is a raw argument
            // e.g. sign(-0.3)
            if (0 < args.Length)
            {
                // A raw numeric argument with no letter lead and no separator or ':' is handled
                // right away. Example: "-0.3" gives "-1".
                if (false == Char.IsLetter(args[0]))
                {
                    if (-1 == args.IndexOfAny(new char[] { ParseArgumentSeparator, ':' }))
                    {
                        if (DoubleUtils.TryParseInvariant(args, out number))
                        {
                            sign = (int)Math.Sign(number);
                            goto finishComputeSign;
                        }
                        else
                        {
                            // A raw argument that does not parse gives the error string at index
                            // ic and does not fall through to the cell lookup.
                            return (string)this.FormulaErrorStrings[this.ic];
                        }
                    }
                }

                // The formula may contain nested formulas
                if (0 < args.Length)
                {
                    // An argument starting with 'b', 'u' or 'n', or one containing a character
                    // from jj, is treated as a nested formula and evaluated first.
                    if ('b' == args[0] || 'u' == args[0] || 'n' == args[0] || (-1 < args.IndexOfAny(this.jj)))
                    {
                        // rename brackets
                        args = args.Replace('{', '(');
                        // Braces are turned back into parentheses before the nested formula is
                        // parsed.
                        args = args.Replace('}', ')');
                        try
                        {
                            value = this.ParseNestedFormula(args);
                        }
                        catch (Exception ex)
                        {
                            return ex.Message;
                        }

                        if (DoubleUtils.TryParseInvariant(value, out number))
                        {
                            sign = (int)Math.Sign(number);
                            goto finishComputeSign;
                        }
                        else
                        {
                            return (string)this.FormulaErrorStrings[this.ic];
                        }
                    }
                }
            }


            // With cell arguments, only the first cell that holds a number decides the sign. An
            // argument with no numeric cell returns "0".
            string[] cellAddresses = this.GetCellsFromArgs(args);
            foreach (string address in cellAddresses)
            {
                try
                {
                    value = this.GetValueFromArg(address);
                }
                catch (Exception er)
                {
                    return er.Message;
                }

                if (value.Length > 0)
                {
                    if (DoubleUtils.TryParseInvariant(value, out number))
                    {
                        sign = (int)Math.Sign(number);
                        break;
                    }
                }
            }

        finishComputeSign:
            // return results
            return sign.ToString();
        }

        /// <summary>
        /// This function computes the power of the first value based on the exponent 
        /// argument - the second value.
        /// </summary>
        /// <param name="args">The base and the exponent.</param>
        /// <returns>The power of the base - the first value</returns>
        public string ComputePow(string args)
        {
            string[] arguments;
            double result = 0;

            // if first element is not a letter
            // and no cell will be specified - a ':'
            // then this is a raw argument
            if (0 < args.Length)
            {
                // A raw argument needs a separator or ':' to carry both a base and an exponent.
                // Otherwise the error string at index id is returned.
                if (false == Char.IsLetter(args[0]))
                {
                    if (-1 == args.IndexOfAny(new char[] { ParseArgumentSeparator, ':' }))
                    {
                        return (string)this.FormulaErrorStrings[this.id];
                    }
                }
            }


            arguments = this.GetCellsFromArgs(args);
            // Exactly two parts are needed: the base first, then the exponent.
            if (2 == arguments.GetLength(0))
            {
                string value, exp;
                try
                {
                    value = this.GetValueFromArg(arguments[0]);
                    exp = this.GetValueFromArg(arguments[1]);
                }
                catch (Exception er)
                {
                    return er.Message;
                }

                double valueFirst, valueExponent;

                // If either part fails to parse, the result stays 0 and no error string is
                // returned. Example: pow(2,3) gives 8.
                if (DoubleUtils.TryParseInvariant(value, out valueFirst)
                    && DoubleUtils.TryParseInvariant(exp, out valueExponent))
                {
                    result = Math.Pow(valueFirst, valueExponent);
                }
            }
            else 
            {
                return (string)this.FormulaErrorStrings[this.id];
            }

            return result.ToString();
        }

        /// <summary>
        /// Applies a single-valued math function to the first argument, which may be a raw value,
        /// a nested formula or a cell address.
        /// </summary>
        /// <param name="args">The argument list.</param>
        /// <param name="c">The function to apply.</param>
        /// <returns>The result of the function or an error string.</returns>
        private string ComputeGeneralTrigMath(string args, Func<double, double> c)
        {
            // Shared path for the single-argument functions. A raw number, a nested formula or the
            // first cell is passed to c, and the result is returned as text.
            double result = 0.0;
            // support negation
            args = args.Replace('u', '-');
            // only execute first formula
            // as common curve algebraic eqs are limited to one value input
            if (0 < args.Length)
                args = args.Split(ParseArgumentSeparator)[0];
            // if first element is not a letter
            // and no cell will be specified - a ':'
            // then this is a raw argument
            // e.g. sign(-0.3)
            if (0 < args.Length)
            {
                // Every 'u' in the argument is replaced by '-' before any check, and only the text
                // up to the first separator is kept.
                if (false == Char.IsLetter(args[0]))
                {
                    if (-1 == args.IndexOfAny(new char[] { ParseArgumentSeparator, ':' }))
                    {
                        double valueParsed;
                        if (DoubleUtils.TryParseInvariant(args, out valueParsed))
                        {
                            result = c(valueParsed);
                        }
                        else
                        {
                            return (string)this.FormulaErrorStrings[this.ic];
                        }

                        // A raw number skips the cell lookup entirely.
                        goto returnResult;
                    }
                }

                // The formula may contain nested formulas
                if (0 < args.Length)
                {
                    // The nested-formula prefixes here are 'b' and 'n' only, because any 'u' has
                    // already been replaced.
                    if ('b' == args[0] || 'n' == args[0] || (-1 < args.IndexOfAny(this.jj)))
                    {
                        // rename brackets
                        args = args.Replace('{', '(');
                        args = args.Replace('}', ')');
                        string valueNested;
                        try
                        {
                            valueNested = this.ParseNestedFormula(args);
                        }
                        catch (Exception ex)
                        {
                            return ex.Message;
                        }

                        double valueNestedParsed;
                        if (DoubleUtils.TryParseInvariant(valueNested, out valueNestedParsed))
                        {
                            result = c(valueNestedParsed);
                            goto returnResult;
                        }
                        else
                        {
                            return (string)this.FormulaErrorStrings[this.ic];
                        }
                    }
                }
            }

            // Only the first cell is looked at. If it is empty or not numeric, the result stays 0.
            foreach (string address in this.GetCellsFromArgs(args))
            {
                string value;
                try
                {
                    value = this.GetValueFromArg(address);
                }
                catch (Exception er)
                {
                    return er.Message;
                }

                if (value.Length > 0)
                {
                    double valueParsed;
                    if (DoubleUtils.TryParseInvariant(value, out valueParsed))
                    {
                        result = c(valueParsed);
                        break;
                    }
                }
                // only the first cell is evaluated
                break;
            }

        // Values outside the domain of c are passed through as the text of whatever c returns.
        // Example: Sqrt(-1) gives the text of NaN.
        returnResult:
            // return results
            return result.ToString();
        }

        /// <summary>
        /// Computes the arc cosine of the argument value.
        /// </summary>
        /// <param name="args">A string that is the argument for arc cosine</param>
        /// <returns>A string that is the arc cosine of the argument.</returns>
        public string ComputeAcos(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Acos).ToString();
        }

        /// <summary>
        /// Computes the arc sine of the argument value.
        /// </summary>
        /// <param name="args">A string that is the argument for arc sine</param>
        /// <returns>A string that is the arc sine of the argument.</returns>
        public string ComputeAsin(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Asin).ToString();
        }

        /// <summary>
        /// Computes the arc tangent of the argument value.
        /// </summary>
        /// <param name="args">A string that is the argument for arc tangent</param>
        /// <returns>A string that is the arc tangent of the argument.</returns>
        public string ComputeAtan(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Atan).ToString();
        }


        /// <summary>
        /// Computes the cosine of the argument value.
        /// </summary>
        /// <param name="args">A string that is the argument for cosine</param>
        /// <returns>A string that is the cosine of the argument.</returns>
        public string ComputeCos(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Cos).ToString();
        }

        /// <summary>
        /// Computes the sine of the argument value.
        /// </summary>
        /// <param name="args">A string that is the argument for sine</param>
        /// <returns>A string that is the sine of the argument.</returns>
        public string ComputeSin(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Sin).ToString();
        }

        /// <summary>
        /// Computes the hyperbolic consine of the argument value.
        /// </summary>
        /// <param name="args">A string that is the argument for hyperbolic cosine</param>
        /// <returns>A string that is the hyperbolic cosine of the argument.</returns>
        public string ComputeCosh(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Cosh).ToString();
        }

        /// <summary>
        /// Computes the hyperbolic sine of the argument value.
        /// </summary>
        /// <param name="args">A string that is the argument for hyperbolic sine</param>
        /// <returns>A string that is the hyperbolic sine of the argument.</returns>
        public string ComputeSinh(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Sinh).ToString();
        }

        /// <summary>
        /// Computes the hyperbolic tangent of the argument value.
        /// </summary>
        /// <param name="args">A string that is the argument for hyperbolic tangent</param>
        /// <returns>A string that is the hyperbolic tangent of the argument.</returns>
        public string ComputeTanh(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Tanh).ToString();
        }

        /// <summary>
        /// Computes the ceiling of the argument value.
        /// </summary>
        /// <param name="args">A string that is the argument for ceiling</param>
        /// <returns>A string that is the ceiling of the argument.</returns>
        public string ComputeCeiling(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Ceiling).ToString();
        }

        /// <summary>
        /// Round down (round toward negative infinity)
        /// </summary>
        /// <param name="args">A string that is the argument for ceiling</param>
        /// <returns>A string that is the Math.Floor of the argument.</returns>
        public string ComputeFloor(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Floor).ToString();
        }

        /// <summary>
        /// Computes the log of the argument value.
        /// </summary>
        /// <param name="argList">A string that is the argument for log.</param>
        /// <returns>A string that is the log of the argument.</returns>
        public string ComputeLog(string argList)
        {
            string[] args;
            args = argList.Split(ParseArgumentSeparator);
            int argc = args.GetLength(0);
            // More than two arguments returns the error string at index it.
            if (argc > 2)
            {
                return FormulaErrorStrings[this.it];
            }
            double a, b;
            // With two numeric arguments this returns the log of the first to the base of the
            // second. Example: log(8,2) = log10(8)/log10(2) = 3.
            if (argc == 2 && DoubleUtils.TryParseInvariant(this.GetValueFromArg(args[0]), out a) && DoubleUtils.TryParseInvariant(this.GetValueFromArg(args[1]), out b))
            {
                return (Math.Log10(a) / Math.Log10(b)).ToString();
            }
            else
            {
                // With one argument, or if either of two fails to parse, this falls back to the
                // base-10 log of the first argument only.
                return this.ComputeGeneralTrigMath(argList, Math.Log10).ToString();
            }
        }

        /// <summary>
        /// Computes the Ln of the argument value.
        /// </summary>
        /// <param name="argList">A string that is the argument for Ln.</param>
        /// <returns>A string that is the Ln of the argument.</returns>
        public string ComputeLn(string argList)
        {
            return this.ComputeGeneralTrigMath(argList, Math.Log).ToString();
        }

        /// <summary>
        /// Computes the log10 of the argument value.
        /// </summary>
        /// <param name="args">A string that is the argument for log10.</param>
        /// <returns>A string that is the log10 of the argument.</returns>
        public string ComputeLog10(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Log10).ToString();
        }

        /// <summary>
        /// Computes the expoenet of the argument value.
        /// </summary>
        /// <param name="args">A string that is the argument for expoenet.</param>
        /// <returns>A string that is the expoenet of the argument.</returns>
        public string ComputeExp(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Exp).ToString();
        }

        /// <summary>
        /// Computes the square root of the argument value.
        /// </summary>
        /// <param name="args">A string that is the argument for square root.</param>
        /// <returns>A string that is the square root of the argument.</returns>
        public string ComputeSqrt(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Sqrt).ToString();
        }

        /// <summary>
        /// Computes the absolute value of the argument.
        /// </summary>
        /// <param name="args">A string that is the argument for absolute value.</param>
        /// <returns>A string that is the absolute value of the argument.</returns>
        public string ComputeAbs(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Abs).ToString();
        }

        /// <summary>
        /// Computes the tangent of the argument.
        /// </summary>
        /// <param name="args">A string representing the argument.</param>
        /// <returns>A string that is the tangent of the argument.</returns>
        public string ComputeTan(string args)
        {
            return this.ComputeGeneralTrigMath(args, Math.Tan).ToString();
        }

        /// <summary>
        /// This function computes the Unit Step of the argument.  It only returns either
        /// a real 0 or 1.  A real 1 is returned when the argument is greater than or equal to
        /// zero.  A real 0 is returned when the argument is less than zero.
        /// </summary>
        /// <param name="args">A string that represetns the argument.</param>
        /// <returns>A string value - either real 0 or real 1.</returns>
        public string ComputeU(string args)
        {
            // Example: u(0) gives 1 and u(-0.001) gives 0.
            return this.ComputeGeneralTrigMath(args, this.UnitStep).ToString();
        }

        /// <summary>
        /// Computes the unit step.
        /// Returns real 1 if numeric value is greater than equal to 0 otherwise returns real 0.
        /// </summary>
        /// <param name="b">A real value.</param>
        /// <returns>A real value that is equal to either 0 or 1.</returns>
        private double UnitStep(double b)
        {
            // Zero counts as non-negative, so the step is 1 at 0.
            if (b >= 0.0)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Computes the depreciation for a period using the fixed-declining balance method.
        /// </summary>
        /// <param name="argList">cost, salvage, life, period [, month]</param>
        /// <returns>The depreciation or an error string.</returns>
        public string ComputeDb(string argList)
        {
            string[] args;
            args = argList.Split(ParseArgumentSeparator);
            int argc = args.GetLength(0), index;
            // Four or five arguments are needed. Anything else returns the error string at index
            // ir.
            if (argc != 5 && argc != 4)
            {
                return FormulaErrorStrings[this.ir];
            }
            double result, i, cost, salvage, life, period;
            double month = 12;

            result = 0.0;
            for (index = 0; index < argc; index++)
            {
                // Every argument is resolved before parsing, so cell addresses and literals are
                // both accepted.
                args[index] = GetValueFromArg(args[index]);
            }
            if (DoubleUtils.TryParseInvariant(args[0], out cost)
                && DoubleUtils.TryParseInvariant(args[1], out salvage)
                && DoubleUtils.TryParseInvariant(args[2], out life)
                && DoubleUtils.TryParseInvariant(args[3], out period))
            {
                // month defaults to 12 when the fifth argument is absent.
                if (argc == 4 || DoubleUtils.TryParseInvariant(args[4], out month))
                {
                    // The fixed rate is rounded to three decimals. Example: cost 10000, salvage
                    // 1000, life 5 gives 1-0.1^(1/5) = 1-0.631 = 0.369.
                    i = Math.Round((1 - Math.Pow(salvage / cost, 1 / life)), 3);
                    double m = 0;
                    // Each period is rebuilt from the start, because every period depends on the
                    // running total m. With the numbers above and month 12, period 1 gives
                    // 10000*0.369 = 3690.
                    for (index = 1; index <= period; index++)
                    {
                        // The first period is pro-rated by month/12.
                        if (index == 1)
                        {
                            result = cost * i * month / 12;
                        }
                        else if (index > life)
                        {
                            // A period past the life gets only the remaining (12-month)/12 share.
                            result = (cost - m) * i * (12 - month) / 12;
                        }
                        else
                        {
                            result = (cost - m) * i;
                        }

                        // m holds the total depreciation so far, and later periods use it as
                        // cost-m.
                        m += result;
                    }

                    goto computeReturn;
                }
            }

            return FormulaErrorStrings[this.it];
        computeReturn:
            return result.ToString();
        }
        /// <summary>
        /// Computes the depreciation for a period using the double-declining balance method.
        /// </summary>
        /// <param name="argList">cost, salvage, life, period [, factor]</param>
        /// <returns>The depreciation or an error string.</returns>
        public string ComputeDdb(string argList)
        {
            string[] args;
            args = argList.Split(ParseArgumentSeparator);
            int argc = args.GetLength(0), index;
            // Four or five arguments are needed. The optional fifth argument replaces the default
            // factor of 2.
            if (argc != 5 && argc != 4)
            {
                return FormulaErrorStrings[this.ir];
            }
            double result, cost, salvage, rate, period;
            double factor = 2.0;
            double prevResult = 0.0;

            result = 0.0;
            for (index = 0; index < argc; index++)
            {
                args[index] = GetValueFromArg(args[index]);
            }
            if (DoubleUtils.TryParseInvariant(args[0], out cost) && DoubleUtils.TryParseInvariant(args[1], out salvage) && DoubleUtils.TryParseInvariant(args[2], out rate) && DoubleUtils.TryParseInvariant(args[3], out period))
            {
                if (argc == 4 || DoubleUtils.TryParseInvariant(args[4], out factor))
                {
                    // Example: cost 1000, life 5, factor 2 gives a rate of 0.4, so period 1
                    // depreciates 1000*0.4 = 400.
                    double i = factor / rate;
                    double prevCost = 0.0F;
                    for (index = 1; index <= period; index++)
                    {
                        // The period equal to the life takes whatever is left above salvage.
                        if (index == rate)
                        {
                            result = cost - salvage - prevCost;
                        }
                        else
                        {
                            result = (cost - prevCost) * i;
                        }
                        prevCost += result;
                    }

                    goto computeReturn;
                }
            }

            return FormulaErrorStrings[this.it];
        computeReturn:
            return result.ToString();
        }
        /// <summary>
        /// Computes the future value of an investment.
        /// </summary>
        /// <param name="argList">rate, nper, pmt [, pv [, type]]</param>
        /// <returns>The future value or an error string.</returns>
        public string ComputeFv(string argList)
        {
            string[] args;
            args = argList.Split(ParseArgumentSeparator);
            int argc = args.GetLength(0), index;
            // Three to five arguments are needed. pv and type default to 0.
            if (argc != 5 && argc != 4 && argc != 3)
            {
                return FormulaErrorStrings[this.ir];
            }
            double result, rate, nper, pmt, npmt, pv;

            pmt = 0.0;
            npmt = 0.0;
            result = 0.0;
            pv = 0.0;

            for (index = 0; index < argc; index++)
            {
                args[index] = GetValueFromArg(args[index]);
            }
            if (DoubleUtils.TryParseInvariant(args[0], out rate) && DoubleUtils.TryParseInvariant(args[1], out nper) && DoubleUtils.TryParseInvariant(args[2], out pmt))
            {
                if (argc == 3 || DoubleUtils.TryParseInvariant(args[3], out pv))
                {
                    if (argc <= 4 || DoubleUtils.TryParseInvariant(args[4], out npmt))
                    {
                        // Any type with magnitude above 0.5 counts as 1, which is payment at the
                        // start of the period. Anything else counts as 0.
                        if (Math.Abs(npmt) > 0.5)
                        {
                            npmt = 1;
                        }
                        else
                        {
                            npmt = 0;
                        }
                        double pwr = Math.Pow((1.0F + rate), nper);
                        // Example: rate 0.1, nper 2, pmt -100, pv 0, type 0 gives pwr 1.21 and
                        // -100*(1-1.21)/0.1 = 210. A rate of 0 divides by zero here.
                        result = pmt * (1 + rate * npmt) * (1 - pwr) / rate - (pv) * pwr;
                        goto computeReturn;
                    }
                }
            }

            return FormulaErrorStrings[this.it];
        computeReturn:
            return result.ToString();
        }

        /// <summary>
        /// Computes the interest payment for a given period.
        /// </summary>
        /// <param name="argList">rate, per, nper, pv [, fv [, type]]</param>
        /// <returns>The interest payment or an error string.</returns>
        public string ComputeIpmt(string argList)
        {
            string[] args;
            args = argList.Split(ParseArgumentSeparator);
            double period;
            int argc = args.GetLength(0), index;
            // Four to six arguments are needed. fv and type default to 0.
            if (argc != 6 && argc != 5 && argc != 4)
            {
                return FormulaErrorStrings[this.ir];
            }
            double result, rate;
            double frpv = 0.0;
            double frp = 0.0;

            for (index = 0; index < argc; index++)
            {
                args[index] = GetValueFromArg(args[index]);
            }
            double amortize, principal, annuities;
            if (DoubleUtils.TryParseInvariant(args[0], out rate) && DoubleUtils.TryParseInvariant(args[1], out period) && DoubleUtils.TryParseInvariant(args[2], out annuities) && DoubleUtils.TryParseInvariant(args[3], out principal))
            {
                if (argc == 4 || DoubleUtils.TryParseInvariant(args[4], out frpv))
                {
                    if (argc <= 5 || DoubleUtils.TryParseInvariant(args[5], out frp))
                    {
                        if (Math.Abs(frp) > 0.5)
                        {
                            frp = 1;
                        }
                        else
                        {
                            frp = 0;
                        }
                        double power_N = Math.Pow((1.0F + rate), annuities);
                        double power_A = Math.Pow((1.0F + rate), period);
                        // payment is the level payment for the loan, worked out as in ComputePmt.
                        double payment = rate * (frpv + principal * power_N) / ((1.0F + rate * frp) * (1.0F - power_N));
                        // amortize is the balance after period payments.
                        amortize = payment * (1.0F + (rate * frp)) * (1.0F - power_A) / rate - (principal) * power_A;

                        // principal is reused here to hold the balance after period-1 payments, so
                        // its original value is gone after this line.
                        double power_B = Math.Pow((1.0F + rate), (period - 1.0F));
                        principal = payment * (1.0F + rate * frp) * (1.0F - power_B) / rate - ((principal) * power_B);

                        // The result is the payment combined with the change in balance between
                        // the two periods.
                        result = payment - principal + amortize;

                        goto computeReturn;
                    }
                }
            }

            return FormulaErrorStrings[this.it];
        computeReturn:
            return result.ToString();
        }

        /// <summary>
        /// Computes the internal rate of return of a series of cash flows.
        /// </summary>
        /// <param name="argList">values [, guess]</param>
        /// <returns>The internal rate of return or an error string.</returns>
        public string ComputeIrr(string argList)
        {
            int index;
            double guess, function, function_dot, multiplier_A;
            string[] args;
            args = argList.Split(ParseArgumentSeparator);
            int argc = args.GetLength(0);
            // One or two arguments are needed: a cash-flow range and an optional guess that
            // defaults to 0.1.
            if (argc != 1 && argc != 2)
            {
                return FormulaErrorStrings[this.ir];
            }
            guess = 0.1;
            int iter;
            double tempDouble;
            double[] cashflow;
            string sRange;
            sRange = args[0];
            if (argc == 2)
            {
                // A guess that does not parse leaves guess set to 0 by TryParse, and the relative
                // test below then divides by that 0.
                DoubleUtils.TryParseInvariant(GetValueFromArg(args[1]), out guess);
            }

            args = GetCellsFromArgs(sRange);
            argc = args.GetLength(0);
            cashflow = new double[argc];
            index = 0;
            foreach (string arg in args)
            {
                // Cells that do not parse stay 0 in cashflow but still take their place in the
                // sequence of periods.
                if (true == DoubleUtils.TryParseInvariant(GetValueFromArg(arg), out tempDouble))
                {
                    cashflow[index] = tempDouble;
                }
                ++index;
            }

            // Newton iteration, with function/function_dot as the step. The first flow is
            // discounted one period, not zero.
            for (iter = 0; iter < 20; iter++)
            {
                function = 0;
                function_dot = 0;
                multiplier_A = Math.Abs(guess + 1.0);
                double pwr = multiplier_A;
                for (index = 0; index < argc; index++)
                {
                    function += cashflow[index] / pwr;
                    pwr = pwr * multiplier_A;
                    function_dot += (index + 1) * cashflow[index] / pwr;
                }
                function /= function_dot;
                // The loop stops when the step is smaller than 1e-5 of the current guess.
                if (Math.Abs(function / guess) < 1e-5)
                {
                    guess += function;
                    break;
                }
                guess += function;
            }
            // No convergence within 20 steps returns the error string at index it.
            if (iter >= 20)
            {
                return FormulaErrorStrings[this.it];
            }
            return guess.ToString();
        }

        /// <summary>
        /// Computes the interest paid during a period with even principal payments.
        /// </summary>
        /// <param name="argList">rate, per, nper, pv</param>
        /// <returns>The interest or an error string.</returns>
        public string ComputeIspmt(string argList)
        {
            string[] args;
            args = argList.Split(ParseArgumentSeparator);
            int argc = args.GetLength(0), index;
            if (argc != 4)
            {
                return FormulaErrorStrings[this.ir];
            }
            double result, rate, pv;
            double amt = 0;
            double pmt = 0.0;

            result = 0.0;
            for (index = 0; index < argc; index++)
            {
                args[index] = GetValueFromArg(args[index]);
            }
            double period, nper;
            if (DoubleUtils.TryParseInvariant(args[0], out rate) && DoubleUtils.TryParseInvariant(args[1], out period)
                && DoubleUtils.TryParseInvariant(args[2], out nper) && DoubleUtils.TryParseInvariant(args[3], out pv))
            {
                // Example: rate 0.1, per 1, nper 4, pv 1000 gives -1000*0.1*(4-1)/4 = -75.
                result = -1 * pv * rate * (nper - period) / nper;
            }
            else
            {
                return FormulaErrorStrings[this.it];
            }
            return result.ToString();
        }
        /// <summary>
        /// Computes the modified internal rate of return of a series of cash flows.
        /// </summary>
        /// <param name="argList">values, finance rate, reinvest rate</param>
        /// <returns>The modified internal rate of return or an error string.</returns>
        public string ComputeMirr(string argList)
        {
            int index;
            string[] args;
            args = argList.Split(ParseArgumentSeparator);
            int argc = args.GetLength(0);
            if (argc != 3)
            {
                return FormulaErrorStrings[this.ir];
            }
            double result, rate, multiplier_A, multiplier_B;
            double reinRate, frate, positive, negative;
            double[] cashflow;
            reinRate = 0.1;
            frate = 0.1;
            // The second argument goes into reinRate and the third into frate. A value that does
            // not parse becomes 0, not 0.1.
            DoubleUtils.TryParseInvariant(GetValueFromArg(args[1]), out reinRate);
            DoubleUtils.TryParseInvariant(GetValueFromArg(args[2]), out frate);

            string sRange;
            sRange = args[0];

            args = GetCellsFromArgs(sRange);
            argc = args.GetLength(0);
            cashflow = new double[argc];
            int index2 = 0;
            double tempDouble;
            foreach (string arg in args)
            {
                if (DoubleUtils.TryParseInvariant(GetValueFromArg(arg), out tempDouble))
                {
                    cashflow[index2] = tempDouble;
                }
                ++index2;
            }

            positive = 0;
            negative = 0;
            multiplier_A = 1.0;
            multiplier_B = 1.0F + reinRate;
            // Positive flows are discounted with frate and all others with reinRate, starting one
            // period out.
            for (index = 0; index < argc; index++)
            {
                multiplier_A = multiplier_A * (1.0F + frate);

                if (cashflow[index] > 0)
                {
                    positive += cashflow[index] / multiplier_A;
                }
                else
                {
                    negative += cashflow[index] / multiplier_B;
                }

                multiplier_B = multiplier_B * (1.0F + reinRate);
            }
            // The positives are moved forward to the last period, and the negatives are brought
            // back by one reinRate period.
            positive = -1 * positive * multiplier_A;
            negative = negative * (1 + reinRate);
            // The ratio is rooted over argc-1 periods, so a single cash flow divides by zero in
            // the exponent.
            result = Math.Pow(((positive) / (negative)), 1.0 / (argc - 1.0)) - 1;

            return result.ToString();
        }

        /// <summary>
        /// Computes the number of periods for an investment.
        /// </summary>
        /// <param name="argList">rate, pmt, pv [, fv [, type]]</param>
        /// <returns>The number of periods or an error string.</returns>
        public string ComputeNper(string argList)
        {
            string[] args;
            args = argList.Split(ParseArgumentSeparator);
            int argc = args.GetLength(0), index;
            if (argc != 5 && argc != 4 && argc != 3)
            {
                return FormulaErrorStrings[this.ir];
            }
            double result, rate, pmt, npmt, pv, fv;

            pmt = 0.0;
            npmt = 0.0;
            result = 0.0;
            pv = 0.0;
            fv = 0.0;

            for (index = 0; index < argc; index++)
            {
                args[index] = GetValueFromArg(args[index]);
            }
            if (DoubleUtils.TryParseInvariant(args[0], out rate) && DoubleUtils.TryParseInvariant(args[1], out pmt) && DoubleUtils.TryParseInvariant(args[2], out pv))
            {
                if (argc == 3 || DoubleUtils.TryParseInvariant(args[3], out fv))
                {
                    if (argc <= 4 || DoubleUtils.TryParseInvariant(args[4], out npmt))
                    {
                        if (Math.Abs(npmt) > 0.5)
                        {
                            npmt = 1;
                        }
                        else
                        {
                            npmt = 0;
                        }
                        // Example: rate 0.1, pmt -576.19, pv 1000 gives (-576.19)/(-476.19) =
                        // 1.21, and log(1.21)/log(1.1) = 2 periods.
                        result = Math.Log10((pmt * (1 + rate * npmt) - fv * rate) / (pmt * (1 + rate * npmt) + pv * rate)) / Math.Log10(1 + rate);

                        goto computeReturn;
                    }
                }
            }

            return FormulaErrorStrings[this.it];
        computeReturn:
            return result.ToString();
        }
        /// <summary>
        /// Computes the net present value of a series of cash flows.
        /// </summary>
        /// <param name="argList">rate, value1 [, value2, ...]</param>
        /// <returns>The net present value or an error string.</returns>
        public string ComputeNpv(string argList)
        {
            double multiplier_B;
            double nvp, rate;
            int index;
            string[] args;
            args = argList.Split(ParseArgumentSeparator);
            string arg;
            int argc = args.GetLength(0);
            if (argc < 2)
            {
                return FormulaErrorStrings[this.ir];
            }
            // A rate that does not parse becomes 0, so the flows are summed without discounting.
            DoubleUtils.TryParseInvariant(GetValueFromArg(args[0]), out rate);
            nvp = 0.0;
            multiplier_B = 1.0;
            for (index = 1; index < argc; index++)
            {
                arg = args[index];
                double tempValue;
                if (arg.IndexOf(':') > -1)
                {
                    // this is a range
                    foreach (string cell in GetCellsFromArgs(arg))
                    {
                        if (DoubleUtils.TryParseInvariant(GetValueFromArg(cell), out tempValue))
                        {
                            // The discount factor grows only for values that parse, so skipped
                            // cells do not use up a period. Example: rate 0.1, values 110 and 121
                            // give 100+100 = 200.
                            multiplier_B = multiplier_B * (1.0 + rate);
                            nvp = nvp + (tempValue / multiplier_B);
                        }
                    }
                }
                else
                {
                    // single cell argument - not a range
                    if (DoubleUtils.TryParseInvariant(GetValueFromArg(arg), out tempValue))
                    {
                        multiplier_B = multiplier_B * (1.0 + rate);
                        nvp = nvp + (tempValue / multiplier_B);
                    }
                }
            }
            return nvp.ToString();
        }

        /// <summary>
        /// Computes the payment for a loan.
        /// </summary>
        /// <param name="argList">rate, nper, pv [, fv [, type]]</param>
        /// <returns>The payment or an error string.</returns>
        public string ComputePmt(string argList)
        {
            string[] args;
            args = argList.Split(ParseArgumentSeparator);
            int argc = args.GetLength(0), index;
            if (argc != 5 && argc != 4 && argc != 3)
            {
                return FormulaErrorStrings[ir];
            }
            double pmt, rate, multiplier_A;
            double nper, nmpt, pv;
            // The fourth argument is read into pmt and is used as the future value in the formula
            // below.
            nper = 0.0;
            nmpt = 0.0;
            pmt = 0.0;
            pv = 0.0;
            pmt = 0.0;
            for (index = 0; index < argc; index++)
            {
                args[index] = GetValueFromArg(args[index]);
            }
            if (DoubleUtils.TryParseInvariant(args[0], out rate)
                && DoubleUtils.TryParseInvariant(args[1], out nper)
                && DoubleUtils.TryParseInvariant(args[2], out pv))
            {
                if (argc == 3 || DoubleUtils.TryParseInvariant(args[3], out pmt))
                {
                    if (argc <= 4 || DoubleUtils.TryParseInvariant(args[4], out nmpt))
                    {
                        if (Math.Abs(nmpt) > 0.5)
                        {
                            nmpt = 1;
                        }
                        else
                        {
                            nmpt = 0;
                        }
                        multiplier_A = Math.Pow((1.0F + rate), nper);
                        // pv is reused to hold the payment. Example: rate 0.1, nper 2, pv 1000
                        // gives 0.1*1210/(-0.21) = -576.19.
                        pv = rate * (pmt + pv * multiplier_A) / ((1.0F + rate * (nmpt)) * (1.0F - multiplier_A));
                        goto computeReturn;
                    }
                }
            }

            return FormulaErrorStrings[it];
        computeReturn:
            return pv.ToString();
        }

        /// <summary>
        /// This function computes the Principle for the given values.
        /// </summary>
        /// <param name="argList">A string.</param>
        /// <returns>A string.</returns>
        public string ComputePpmt(string argList)
        {
            string[] args;
            args = argList.Split(ParseArgumentSeparator);
            int argc = args.GetLength(0), index;
            if (argc != 6 && argc != 5 && argc != 4)
            {
                return FormulaErrorStrings[this.ir];
            }
            double pmt, rate, multiplier_A;
            double nmpt = 0.0;
            double pv = 0.0;
            double period = 0.0;
            double apr, amt;
            nmpt = 0.0;
            pmt = 0.0;
            pv = 0.0;
            amt = 0.0;
            for (index = 0; index < argc; index++)
            {
                args[index] = GetValueFromArg(args[index]);
            }
            // The arguments are read in order as rate, period, number of periods and present
            // value, matching ComputeIpmt.
            if (DoubleUtils.TryParseInvariant(args[0], out rate)
                && DoubleUtils.TryParseInvariant(args[1], out apr)
                && DoubleUtils.TryParseInvariant(args[2], out amt)
                && DoubleUtils.TryParseInvariant(args[3], out pmt))
            {
                if (argc == 4 || DoubleUtils.TryParseInvariant(args[4], out pv))
                {
                    if (argc <= 5 || DoubleUtils.TryParseInvariant(args[5], out nmpt))
                    {
                        if (Math.Abs(nmpt) > 0.5)
                        {
                            nmpt = 1;
                        }
                        else
                        {
                            nmpt = 0;
                        }
                        multiplier_A = Math.Pow((1.0F + rate), amt);
                        // aPinput is the level payment for the loan, the same quantity ComputePmt
                        // returns.
                        double aPinput = (rate * (pv + pmt * multiplier_A) / ((1.0F + rate * ((nmpt))) * (1.0F - multiplier_A)));
                        double aPOutput;

                        period = 0;
                        // The interest part comes from ComputeIpmt on the same arguments. If that
                        // returns an error string, period stays 0 and the full payment is
                        // returned.
                        DoubleUtils.TryParseInvariant(this.ComputeIpmt(argList), out period);

                        aPOutput = aPinput - period;
                        return aPOutput.ToString();
                    }
                }
            }

            return FormulaErrorStrings[this.it];
        }

    }
}
