using System.Collections;
namespace BraneRix.SignalProcessing.FunctionParsing
{
    /// <summary>
    /// A class, whose instance can be used to hold <see cref="BraneRix.SignalProcessing.FunctionParsing.FormulaInfo"/> values, 
    /// mapped to any object.
    /// </summary>
    public class FormulaInfoHashtable : Hashtable
    {
        /// <summary>
        /// Used to get or set a <see cref="BraneRix.SignalProcessing.FunctionParsing.FormulaInfo"/> against any object
        /// </summary>
        public new FormulaInfo this[object obj]
        {
            get { return base[obj] as FormulaInfo; }
            set { base[obj] = value; }
        }
    }
}
