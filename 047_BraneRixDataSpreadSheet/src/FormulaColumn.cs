using System;
using System.Drawing;
using System.Xml;
using BraneRix.SignalProcessing.FunctionParsing;
using Lorvitor.SystemUtilities;
using System.Globalization;
using Lorvitor.CommonStrings;



namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Formula column in the signal grid
    /// </summary>
    public class FormulaColumn : Column
    {
        /// <summary>
        /// Built in OnPropertiesChanged from the formula text. GetRawValue reads its Variables
        /// without a null check, so the constructor must call OnPropertiesChanged before any row is
        /// read.
        /// </summary>
        private ColumnFunctionParser _functionParser = null;
        private CalcQuick _calcEngine            = new CalcQuick() ;
        
        private TextFormat    _textFormat    ;
        private NumberFormat  _numberFormat  ;
        private FormulaFormat _formulaFormat  ;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name of 'column'.</param>
        /// <param name="label">Displayed label.</param>
        /// <param name="unit">(Optional) unit.</param>
        /// <param name="formula">The actual formula.</param>
        /// <param name="parent">Parent signal grid model.</param>
        public FormulaColumn( string name, string label, string unit, string formula, SignalGridModel parent)
            : base(name, label, unit, parent)
        {
            // When the current culture writes decimals with a comma, the engine is told to read
            // ',' as the decimal point. Function arguments must then be split by ';' so that "1,5"
            // stays one number.
            if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
            {
                CalcEngine.ParseDecimalSeparator = ',';
                CalcEngine.ParseArgumentSeparator = ';';
            }

            _textFormat    = new TextFormat()   ;
            _textFormat.Alignment = StringAlignment.Far ;
            AddFormat(_textFormat) ;

            _numberFormat  = new NumberFormat() ;
            AddFormat(_numberFormat) ;

            _formulaFormat  = new FormulaFormat() ;
            AddFormat(_formulaFormat) ;
            _formulaFormat.Formula = formula ;

            // This must run after the formula is set. It builds the parser and the engine's
            // "result" cell from that formula.
            OnPropertiesChanged() ;
        }

        /// <summary>
        /// Gets or sets the formula as a string.
        /// </summary>
        public string Formula
        {
            get { return _formulaFormat.Formula ; }
            set
            {
                // The formula is only replaced when the text differs in more than letter case. A
                // change in case alone keeps the stored formula.
                if (string.Compare(value, _formulaFormat.Formula, StringComparison.CurrentCultureIgnoreCase) != 0)
                {
                    _formulaFormat.Formula = value;
                    _formulaFormat.RaisePropertyChanged();
                }
            }
        }

        #region Overrides 

        /// <summary>
        /// Called when properties changed.
        /// </summary>
        protected override void OnPropertiesChanged()
        {
            // update function parser
            if(_functionParser == null)
                _functionParser = new ColumnFunctionParser();
            // The parser's Variables are the names that GetRawValue looks up as columns for each
            // row.
            _functionParser.Init(_formulaFormat.Formula) ;

            // The whole formula lives in one engine cell named "result", prefixed with the formula
            // character. For example, "A + B" becomes "= A + B".
            _calcEngine["result"] = "= " + _formulaFormat.Formula    ;
        }

        /// <summary>
        /// Gets the formatted values associated with the column and row. For grid
        /// for example, the formated values 
        /// are obtained as strings using an appropriate number of digits.
        /// </summary>
        /// <param name="rowIdx">Row index.</param>
        /// <returns>An array of strings with the formatted values.</returns>
        public override string[] GetFormattedValues(int rowIdx)
        {
            object value     = GetRawValue(rowIdx) ;
            string formatted = string.Empty ;

            if (value != null)
            {
                if (value is string)
                {
                    formatted = (string)value;
                }          
                else if (value is Double)
                {                            
                    double dvalue = (double)value;
                    if (!(Double.IsNaN(dvalue)))
                    {
                        // The value is divided by the display scaling before formatting. A scaling
                        // of 1000 turns 2500 into 2.5.
                        dvalue /= GetUnitScaling(_numberFormat.DisplayScale);
                        formatted = dvalue.ToString(_numberFormat.NumberFormatString) ;
                    }          
                }
            }
         
            return(new string[] {formatted}) ;
        }

        /// <summary>
        /// Gets the raw value in the 
        /// </summary>
        /// <param name="rowIdx">The row idx.</param>
        /// <returns></returns>
        public override object GetRawValue(int rowIdx)
        {
            // NaN is what a failed evaluation returns, and GetFormattedValues shows it as an empty
            // cell.
            double result = Double.NaN ;

            try
            {
                // update parameters
                foreach (string variable in _functionParser.Variables)
                {
                    // A variable that names no column, or whose value is null for this row, is
                    // empty for this row.
                    _calcEngine[variable] = String.Empty;
                    Column col = Parent.FindColumn(variable);
                    if (col != null)
                    {
                        object value = col.GetRawValue(rowIdx);
                        if (value != null)
                            _calcEngine[variable] = value.ToString();
                    }
                }

                // calc result
                _calcEngine.SetDirty();
                _calcEngine.FormulaCharacter = '=';

                string resultString = _calcEngine["result"].ToString();
                // A numeric result is parsed invariantly and returned as a double. Any other
                // result is returned as text with surrounding spaces and quotes removed.
                if (DoubleUtils.TryParseInvariant(resultString, out result))
                    return result;
                return resultString.Trim(' ', '"');
            }
            catch
            {
                return result;
            }
        }

        /// <summary>
        /// Appends the column specific XML description to the given       
        /// <see cref="XmlTextWriter"/>.
        /// </summary>
        /// <param name="writer">The XmlTextWriter</param>
        protected override void OnGenerateDescription(XmlTextWriter writer)
        {
            if (writer != null)
            {
                _textFormat.GenerateDescription(writer) ;
                _numberFormat.GenerateDescription(writer);
                _formulaFormat.GenerateDescription(writer);
            }
        }


        internal static Column CreateColumn(XmlDocument document, DataSheet sheet)
        {
            // The column starts with an empty name and formula and the default label. The document
            // argument is not read here.
            return new FormulaColumn(string.Empty, Resources.Strings.FormulaLabel, string.Empty, string.Empty, sheet.Model);
        }

        #endregion               

        /// <summary>
        /// Returns a value indicating whether this instance needs epoch duration.
        /// </summary>
        public override bool NeedsEpochDuration
        {
            get { return false; }
        }

        /// <summary>
        /// Data type of the columns in the spreadsheet. Due to genericity, the data types
        /// has to be accessed dynamically. This returns the static type of the data and
        /// not the concrete type of the underlying object. 
        /// If unknown an empty string be be returned.
        /// </summary>
        public override Type DataType
        {
            get { return typeof(Double); }
        }

    }
}
