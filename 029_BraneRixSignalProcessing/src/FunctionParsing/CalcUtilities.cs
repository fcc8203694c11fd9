using System;
using System.Globalization;

namespace BraneRix.SignalProcessing.FunctionParsing
{
    /// <summary>
    /// A class, which contains static utility methods for <b>Calculation Package</b>.
    /// </summary>
    public static class CalcUtilities
    {
        /// <summary>
        /// Converts any formula in the current culture format, to the Invariant formula format.
        /// This method should be used onlyafter you have determined that the calculation package has been instantiated to use
        /// a specific culture.
        /// </summary>
        /// <param name="formula">The formula to be converted</param>
        /// <returns>Returns the Invariant form of the formula</returns>
        public static string ToInvariantFormula(string formula)
        {
            if ((CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ","))
            {
                // We need to convert all the argument separators to comma, and all the decimal separators to "."
                formula = formula.Replace(",", ".");
                return formula.Replace(";", ","); // DO NOT CHANGE THE ORDER OF THes REPLACEMENT
            }
            return formula;
        }

        /// <summary>
        /// Converts any Invariant formula to the formula in the current culture format.
        /// This method should be used onlyafter you have determined that the calculation package has been instantiated to use
        /// a specific culture.
        /// </summary>
        /// <param name="formula">The Invariant formula to be converted</param>
        /// <returns>Returns the converted formula</returns>
        public static string ToLocalizedFormula(string formula)
        {
            if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
            {
                // We need to convert all the argument separators to semicolon, and all the decimal separators to ","
                formula = formula.Replace(",", ";");
                return formula.Replace(".", ","); // DO NOT CHANGE THE ORDER OF THes REPLACEMENT
            }

            return formula;
        }
    }
}
