using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BraneRix.SignalProcessing.FunctionParsing
{
    /// <summary>
    /// Named values over CalcEngine, as the formula columns use it:
    /// each key is a cell of column A, and a value that starts with FormulaCharacter is a formula over [key] references,
    /// computed when it is read.
    /// </summary>
    public class CalcQuick : ICalcData
    {
        private readonly Dictionary<string, int> _rows = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, object> _cells = new Dictionary<int, object>();

        public CalcQuick()
        {
            Engine = new CalcEngine(this);
        }

        public CalcEngine Engine { get; }

        public event ValueChangedEventHandler ValueChanged;

        public char FormulaCharacter
        {
            get { return CalcEngine.FormulaCharacter; }
            set { CalcEngine.FormulaCharacter = value; }
        }

        public string this[string key]
        {
            get
            {
                _cells.TryGetValue(Row(key), out var value);
                var text = value?.ToString() ?? string.Empty;
                return text.Length > 0 && text[0] == FormulaCharacter ? ParseAndCompute(text) : text;
            }
            set { _cells[Row(key)] = value; }
        }

        /// <summary>Formulas are computed each time they are read: nothing is kept to mark stale.</summary>
        public void SetDirty()
        {
        }

        /// <summary>
        /// Computes a formula whose [key] references name the values set here. Its callers write formulas with spaces
        /// ("= " + a typed formula), which the engine's parser does not take: they are dropped outside quoted text and [key]s.
        /// </summary>
        public string ParseAndCompute(string formula)
        {
            FormulaCharacter = '=';
            var compact = Regex.Replace(formula, "\"[^\"]*\"|\\[[^\\]]*\\]|\\s+", m => char.IsWhiteSpace(m.Value[0]) ? string.Empty : m.Value);
            var cells = Regex.Replace(compact, @"\[(.+?)\]", m => _rows.ContainsKey(m.Groups[1].Value) ? "A" + _rows[m.Groups[1].Value] : m.Value);
            return Engine.ParseAndComputeFormula(cells);
        }

        private int Row(string key)
        {
            if (!_rows.TryGetValue(key, out var row))
                _rows[key] = row = _rows.Count + 1;
            return row;
        }

        public object GetValueRowCol(int row, int col)
        {
            return col == 1 && _cells.TryGetValue(row, out var value) ? value : null;
        }

        public void SetValueRowCol(object value, int row, int col)
        {
            if (col == 1)
                _cells[row] = value;
        }

        public void WireParentObject()
        {
        }
    }
}
