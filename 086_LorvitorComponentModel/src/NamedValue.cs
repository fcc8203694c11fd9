/*
 * Pairs a display label with any value. Both can be set freely after construction, and nothing
 * checks them, so either one may be null.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public sealed class NamedValue
    {
        // ReSharper disable once InconsistentNaming
        private string _label;
        // ReSharper disable once InconsistentNaming
        private object _value;

        public NamedValue(string label, object value)
        {
            _label = label;
            _value = value;
        }

        public String Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }

        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
}
