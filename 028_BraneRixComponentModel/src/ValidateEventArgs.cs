/*
 * Event data that carries a value of type T alongside a writable Cancel flag. The value is fixed
 * at construction, while Cancel starts false and is the only member a receiver can change.
 */
namespace BraneRix.ComponentModel
{
    using System;

    public class ValidateEventArgs<T> : EventArgs
    {
        // Fields
        private bool _cancel;
        private T _value;

        // Methods
        public ValidateEventArgs(T value)
        {
            this._value = value;
            this._cancel = false;
        }

        // Properties
        public bool Cancel
        {
            get
            {
                return this._cancel;
            }
            set
            {
                this._cancel = value;
            }
        }

        public T Value
        {
            get
            {
                return this._value;
            }
        }
    }
}
