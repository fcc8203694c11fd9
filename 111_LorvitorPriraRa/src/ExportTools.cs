/*
 * Two small holders for export data. The first carries a signal's offset, scale, sample count and
 * reader as freely settable properties. The second fixes a previous session, a current session and
 * the time between them at construction and exposes them read-only.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.PriraRa
{
    #region Internal Classes

    /// <summary>
    /// All four values stay at zero or null until a caller sets them.
    /// </summary>
    internal class LorvitorExportSignalInfo
    {
        private double _offset;
        private double _scale;
        private int    _numSamples;
        private SerialSignalReader _signalReader;

        public double Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }
        public double Scale
        {
            get { return _scale; }
            set { _scale = value; }
        }
        public SerialSignalReader SignalReader
        {
            get { return _signalReader; }
            set { _signalReader = value; }
        }
        public int NumberOfSamples
        {
            get { return _numSamples; }
            set { _numSamples = value; }
        }

    }

    internal class LorvitorShortSessionDiffInfo
    {
        private TimeSpan _timeDiff;
        private ISession _previousSession;
        private ISession _currentSessoin;

        /// <summary>
        /// Stores the arguments unchanged; nothing checks for null sessions or that the time
        /// difference matches the two sessions.
        /// </summary>
        public LorvitorShortSessionDiffInfo(ISession previousSession, ISession currentSession, TimeSpan timeDiff)
        {
            _previousSession = previousSession;
            _currentSessoin = currentSession;
            _timeDiff = timeDiff;
        }

        public ISession CurrentSession { get { return _currentSessoin; } }
        public ISession PreviousSession { get { return _previousSession; } }
        public TimeSpan TimeDifference { get { return _timeDiff; } }
    }

    #endregion
}
