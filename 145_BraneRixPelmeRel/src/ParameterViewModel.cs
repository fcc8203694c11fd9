/*
 * Holds one parameter's display data as immutable properties and can turn its text value into a
 * number.
 */
using System;
using System.Globalization;
using System.Drawing;

namespace BraneRix.PelmeRel
{
    public class ParameterViewModel
    {
        public string Identifier { get; }
        public string Label { get; }
        public string ToolTipText { get; }
        public ParameterCategory Category { get; }
        public string Value { get; }
        public Color Color { get; }
        public Color TextColor { get; }

        /// <summary>
        /// Every string argument must be non-null or an ArgumentNullException is thrown, while the
        /// category and both colors are value types and need no check.
        /// </summary>
        public ParameterViewModel(string identifier, string label, string toolTipText, ParameterCategory category, string value, Color color, Color textColor)
        {
            Identifier      = identifier ?? throw new ArgumentNullException(nameof(identifier));
            Label           = label ?? throw new ArgumentNullException(nameof(label));
            ToolTipText     = toolTipText ?? throw new ArgumentNullException(nameof(toolTipText));
            Category        = category;
            Value           = value ?? throw new ArgumentNullException(nameof(value));
            Color           = color;
            TextColor       = textColor;
        }

        /// <summary>
        /// Parsing uses the invariant culture with NumberStyles.Float, so "1.5" gives 1.5, while
        /// "1,5", "abc" or an empty value give NaN instead of throwing.
        /// </summary>
        public double ValueAsDouble()
        {
            return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var result) 
                ? result 
                : double.NaN;
        }
    }
}
