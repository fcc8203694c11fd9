/*
 * Tags whether a formula, a plain value or a calculated value was set.
 */
namespace BraneRix.SignalProcessing.FunctionParsing
{
    public enum FormulaInfoSetAction
    {
        FormulaSet,
        NonFormulaSet,
        CalculatedValueSet,
    }
}
