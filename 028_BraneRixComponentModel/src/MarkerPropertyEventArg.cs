/*
 * Carries the name of a marker property that changed together with its old and new values as
 * untyped objects; the values are fixed at construction, where the new value comes before the old
 * one.
 */
using System;


namespace BraneRix.ComponentModel
{
    public class MarkerPropertyEventArg : EventArgs
    {
        private string _propertyName;
        private object _newValue;
        private object _oldValue;

        public MarkerPropertyEventArg(string propertyName, object newValue, object oldValue)
        {
            _propertyName = propertyName;
            _newValue = newValue;
            _oldValue = oldValue;
        }

        public object OldValue
        {
            get { return _oldValue; }
        }

        public object NewValue
        {
            get { return _newValue; }
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }
    }
}
