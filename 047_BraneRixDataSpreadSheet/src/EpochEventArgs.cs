using System;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Event arguments for epoch events.
    /// </summary>
    public class EpochEventArgs : EventArgs
    {
        #region Private Fields

        private bool _cancel;
        private TimeSpan _epochDuration;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EpochEventArgs"/> class.
        /// </summary>
        public EpochEventArgs()
        {
            // Defaults are a zero duration and not cancelled, so a handler that sets nothing
            // leaves both unchanged.
            _epochDuration = TimeSpan.FromSeconds(0);
            _cancel = false;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Gets or sets the value of the epoch duration.
        /// </summary>
        public TimeSpan EpochDuration
        {
            get { return _epochDuration; }
            set { _epochDuration = value; }
        }

        /// <summary>
        /// Gets or sets whether the window opening should be cancelled.
        /// </summary>
        public bool Cancel
        {
            // With several handlers attached, the value left by the last one to run is the one the
            // raiser sees.
            get { return _cancel; }
            set { _cancel = value; }
        }

        #endregion Public Properties
    }
}
