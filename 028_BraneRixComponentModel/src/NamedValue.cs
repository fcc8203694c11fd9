/*
 * Pairs a text label with a value of any type; both can be reassigned after construction, and
 * neither is checked for null.
 */
namespace BraneRix.ComponentModel
{
    public sealed class NamedValue
    {
        private string _label;
        private object _value;

        public NamedValue(string label, object value)
        {
            _label = label;
            _value = value;
        }

        public string Label 
        { 
            get { return _label; } 
            set { _label = value; }
        }
        
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
