/*
 * Event data carrying a set of signals for handlers to enumerate.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public class SignalsArgs : EventArgs
    {
        private IEnumerable<ISignal> _signals;

        /// <summary>
        /// The sequence is stored as given, so a lazy query runs again each time a handler
        /// enumerates Signals.
        /// </summary>
        public SignalsArgs(IEnumerable<ISignal> signals)
        {
            _signals = signals;
        }

        public IEnumerable<ISignal> Signals { get { return _signals; } }
    }
}
