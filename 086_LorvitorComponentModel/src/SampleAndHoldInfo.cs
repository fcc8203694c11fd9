using System;


namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Holds two interval settings and has no behaviour of its own.
    /// </summary>
    public class SampleAndHoldInfo
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the new session interval.
        /// </summary>
        public TimeSpan NewSessionInterval { get; set; }

        /// <summary>
        /// Gets or sets the new session append interval.
        /// </summary>
        public TimeSpan NewSessionAppendInterval { get; set; }

        #endregion
    }
}
