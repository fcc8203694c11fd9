using System;
using System.Diagnostics;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Describes event-arguments for when a signal is changing
    /// its sampling rate.
    /// </summary>
    public class SamplingRateChangeEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Constructs an instance using specified signal and sampling rates.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="oldSamplingRate">The original sampling rate.</param>
        /// <param name="newSamplingRate">The new sampling rate.</param>
        [DebuggerStepThrough]
        public SamplingRateChangeEventArgs(ISignal signal, double oldSamplingRate, double newSamplingRate)
        {
            // Carries both rates so handlers can rescale indexes; for example, going from 256 to
            // 512 doubles the sample index for the same time.
            Signal = signal;
            OldSamplingRate = oldSamplingRate;
            NewSamplingRate = newSamplingRate;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the signal.
        /// </summary>
        /// <value>The signal.</value>
        public ISignal Signal { get; }

        /// <summary>
        /// Gets the original sampling rate.
        /// </summary>
        /// <value>The old sampling rate.</value>
        public double OldSamplingRate { get; }

        /// <summary>
        /// Gets the new sampling rate.
        /// </summary>
        /// <value>The new sampling rate.</value>
        public double NewSamplingRate { get; }

        #endregion
    }
}
