/*
 * Holds one formula's source text, its parsed form and its value, all as strings, plus an internal
 * calcID that starts at -0x7fffffff.
 */
namespace BraneRix.SignalProcessing.FunctionParsing {
	public class FormulaInfo {
		private string _formulaText;
		private string _parsedFormula;
		private string _formulaValue;
		public string FormulaText {
		get { return this._formulaText; }
		set { this._formulaText = value; }
		}
		public string ParsedFormula {
		get { return this._parsedFormula; }
		set { this._parsedFormula = value; }
		}

		public string FormulaValue {
			get { return _formulaValue; }
			set { _formulaValue = value; }
		}

		internal int calcID = -0x7fffffff;
	}
}
