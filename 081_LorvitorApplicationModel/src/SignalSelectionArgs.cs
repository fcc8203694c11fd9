/*
 * Event data that holds a newly selected signal, the signal it replaces, and an in-place flag. All
 * three values are set once by a constructor and can only be read afterwards.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public class SignalSelectionArgs : EventArgs
    {
        private ISignal _oldSignal;
        private ISignal _newSignal;
        private bool _isInplace;

        /// <summary>
        /// Passes false as the in-place flag to the full constructor.
        /// </summary>
        public SignalSelectionArgs(ISignal newSignal, ISignal oldSignal) : this (newSignal , oldSignal, false)
        { }

        /// <summary>
        /// The new signal comes before the old one. Values, including nulls, are stored without
        /// checks.
        /// </summary>
        public SignalSelectionArgs(ISignal newSignal, ISignal oldSignal, bool isinplace)
        {
            _newSignal = newSignal;
            _oldSignal = oldSignal;
            _isInplace = isinplace;
        }

        public ISignal OldSignal
        {
            get
            {
                return _oldSignal;
            }
        }

        public ISignal NewSignal
        {
            get
            {
                return _newSignal;
            }
        }
        
        public bool IsInplace
        {
            get
            {
                return _isInplace;
            }
        }
    }
}
