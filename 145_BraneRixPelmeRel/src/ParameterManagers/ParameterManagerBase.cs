using System;
using System.Drawing;
using BraneRix.TrendViews;

namespace BraneRix.PelmeRel.ParameterManagers
{
    /// <summary>
    /// Written from its 29 subclasses and IParameterManager: a manager computes its
    /// value's text for one plot and hands the sheet a row to add or update, a row to remove (no value, or switched
    /// off) or the exception that the calculation threw.
    /// </summary>
    public abstract class ParameterManagerBase : IParameterManager
    {
        private bool _enabled = true;

        public abstract string Identifier { get; }
        public abstract string Label { get; }
        protected abstract string ToolTip { get; }
        protected abstract ParameterCategory Category { get; }
        public virtual (string id, string text) ComboboxIdentifier => (Identifier, Label);
        (string, string) IParameterManager.ComboboxIdentifier => ComboboxIdentifier;

        public void SetEnabled(bool value)
        {
            _enabled = value;
        }

        protected abstract string CalculateValue(SleepPlotInfo info);

        protected virtual (Color Text, Color Background) GetColors(string value)
        {
            return (SystemColors.ControlText, Color.Transparent);
        }

        public ParameterUpdateResult Calculate(SleepPlotInfo data)
        {
            if (!_enabled)
                return ParameterUpdateResult.RemoveRequired(Identifier);
            try
            {
                string value = CalculateValue(data);
                if (string.IsNullOrEmpty(value))
                    return ParameterUpdateResult.RemoveRequired(Identifier);
                var (text, background) = GetColors(value);
                return ParameterUpdateResult.New(new ParameterViewModel(Identifier, Label, ToolTip ?? string.Empty, Category, value, background, text));
            }
            catch (Exception ex)
            {
                return ParameterUpdateResult.Exception(Identifier, ex);
            }
        }
    }
}
