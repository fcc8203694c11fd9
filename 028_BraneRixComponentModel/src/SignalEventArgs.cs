using System;
namespace BraneRix.ComponentModel {

    /// <summary>
    /// Describes an <see cref="ISignal"/> as an <see cref="EventArgs"/> object.
    /// </summary>
    public class SignalEventArgs : EventArgs
    {
        /// <summary>
        /// The signal is set only by the constructor and is never changed afterwards.
        /// </summary>
        private ISignal signal;
        /// <summary>
        /// Initializes a new instance of the <see cref="SignalEventArgs"/> class.
        /// </summary>
        /// <param name="signal">The signal.</param>
        public SignalEventArgs(ISignal signal)
        {
            this.signal = signal;
        }

        /// <summary>
        /// Gets the <see cref="ISignal"/>.
        /// </summary>
        /// <value>The <see cref="ISignal"/>.</value>
        public ISignal Signal
        {
            get
            {
                return signal;
            }
        }
    }
}
