/*
 * Grid column whose value is a user formula evaluated per row by a CalcQuick engine.
 * OnPropertiesChanged parses the formula to learn its variable names and stores it in the engine's
 * "result" cell; GetRawValue then fills each variable with the same row's raw value from the
 * column of that name and reads "result" back. A numeric result is returned as a double, other
 * text as a trimmed string, and any failure as NaN.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;
using BraneRix.SignalProcessing.FunctionParsing;

namespace BraneRix.MarkerGridSheet
{
    public class MarkerFormulaColumn : MarkerColumn
    {
        private ColumnFunctionParser _functionParser;
        private readonly MarkerNumberFormat _numberFormat;
        private readonly MarkerFormulaFormat _formulaFormat;
        private readonly CalcQuick _calcEngine = new CalcQuick();

        public MarkerFormulaColumn(String name, String formula,  MarkerModel model)
            : base(name, Strings.FormulaLabel,  String.Empty, null, null, model)
        {
            // if European culture then set the parseArgument ; to be our list separator instead of default ,
            if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
            {
                // Referenced column values are converted with ToString under the current culture,
                // so the parser must accept the same decimal comma, and arguments then need a
                // semicolon to stay distinct.
                CalcEngine.ParseDecimalSeparator = ',';
                CalcEngine.ParseArgumentSeparator = ';';
            }

            _numberFormat               = new MarkerNumberFormat();
            _numberFormat.DecimalPlaces = 4;
            
            AddFormat(_numberFormat);

            _formulaFormat = new MarkerFormulaFormat();
            AddFormat(_formulaFormat);

            _formulaFormat.Formula = formula;

            TextFormat.Alignment = StringAlignment.Far;

            OnPropertiesChanged();
        }

        protected override void OnPropertiesChanged()
        {
            // The parser is created on first use and reinitialised on each change so its Variables
            // match the current formula.
            if (_functionParser == null)
            {
                _functionParser = new ColumnFunctionParser();
            }
            _functionParser.Init(_formulaFormat.Formula);
            // For example, formula A*2 is stored as "= A*2"; FormulaCharacter is set to '=' before
            // each read.
            _calcEngine["result"] = "= " + _formulaFormat.Formula;
        }

        public String Formula
        {
            get { return _formulaFormat.Formula; }
            set
            {
                // Comparison ignores case, so changing only letter case, such as "a+b" to "A+B",
                // neither stores the new text nor reparses.
                if (String.Compare(value, _formulaFormat.Formula, StringComparison.CurrentCultureIgnoreCase) != 0)
                {
                    _formulaFormat.Formula = value;
                    OnPropertiesChanged();
                }
            }
        }

        public override String[] GetFormattedValues(int rowIdx)
        {
            Object value    = GetRawValue(rowIdx);
            String msg      = String.Empty;
            
            if (value is string)
            {
                msg = (string)value;
            }
            if (value is double)
            {
                double dblValue = (double)value;                
                if (!Double.IsNaN(dblValue))
                {
                    // NaN gives an empty cell; other numbers are divided by the display scale's
                    // unit factor and formatted, with four decimal places as the starting setting.
                    dblValue /= GetUnitScaling(_numberFormat.DisplayScale);
                    msg = dblValue.ToString(_numberFormat.NumberFormatString);                    
                }               
            }
            return new string[] { msg };
        }

        public override Object GetRawValue(int rowIdx)
        {
            Double result = Double.NaN;
            if (Model != null)
            {
                try
                {
                    // get column references
                    foreach (String variable in _functionParser.Variables)
                    {
                        // Each variable is cleared first so a value from the previous row never
                        // carries over.
                        _calcEngine[variable] = String.Empty;
                        MarkerColumn column = Model.FindColumn(variable);
                        if (column != null)
                        {
                            Object rawValue = column.GetRawValue(rowIdx);
                            if (rawValue != null)
                            {
                                // A referenced column that is missing or returns null leaves that
                                // variable empty for this row.
                                _calcEngine[variable] = rawValue.ToString();
                            }
                        }
                    }

                    // get result
                    _calcEngine.SetDirty();
                    _calcEngine.FormulaCharacter = '=';
                    // Reading "result" after SetDirty recomputes it from this row's variables.
                    String msg = _calcEngine["result"].ToString();                    

                    // Parsed with the invariant culture; text that doesn't parse, such as a quoted
                    // string result, is returned with surrounding spaces and double quotes
                    // removed.
                    if (DoubleUtils.TryParseInvariant(msg, out result))
                    {
                        return result;
                    }
                    else
                    {
                        return msg.Trim(new char[] { ' ', '"' });
                    }
                    
                }
                catch
                {
                    // Any exception during lookup or evaluation yields NaN, which shows as an
                    // empty cell.
                    return result;
                }
            }
            return result;
        }

        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            if (writer == null)
            {
                return;
            }

            _numberFormat.GenerateDescription(writer);
            _formulaFormat.GenerateDescription(writer);            
        }

        static internal MarkerColumn CreateColumn(XmlDocument document, MarkerGridSheet sheet)
        {
            // Starts with an empty name and an empty formula; the XML document isn't read.
            return new MarkerFormulaColumn(String.Empty, String.Empty, sheet.Model);
        }

        public override Type DataType
        {
            get
            {
                return typeof(double);
            }
        }
    }
}
