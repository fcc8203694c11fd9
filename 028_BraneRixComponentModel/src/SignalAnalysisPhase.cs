using System;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// An analysis phase that follows the session events of its streams.
    /// </summary>
    public abstract class SignalAnalysisPhase : AnalysisPhase, IDisposable
    {
        /// <summary>
        /// Subclasses call ConnectSessionEvents once the streams exist; this constructor leaves the
        /// session handlers unattached.
        /// </summary>
        protected SignalAnalysisPhase() : base()
        {
        }

        /// <summary>
        /// Gets the progress.
        /// </summary>
        /// <value>The progress.</value>
        public override double Progress
        {
            get
            {
                // Progress and completion come from the stream collection, not from any state kept
                // by the phase.
                return Streams.Progress;
            }
        }

        /// <summary>
        /// Gets a value indicating whether all streams are at their end.
        /// </summary>
        public override bool IsDone
        {
            get
            {
                return Streams.IsAtEnd;
            }
        }

        /// <summary>
        /// Called when a session starts.
        /// </summary>
        protected virtual void StartSession(object sender, StreamEventArgs args)
        {
        }

        /// <summary>
        /// Called when a session ends.
        /// </summary>
        protected virtual void EndSession(object sender, StreamEventArgs args)
        {
        }

        /// <summary>
        /// Connects the session events.
        /// </summary>
        protected void ConnectSessionEvents()
        {
            // Each call adds one more handler per stream, so calling it twice makes every session
            // event fire the overrides twice.
            for (int i = 0; i < this.Streams.Count; i++)
            {
                this.Streams[i].EndSession += new SessionStateEventHandler(EndSession);
                this.Streams[i].StartSession += new SessionStateEventHandler(StartSession);
            }
        }

        /// <summary>
        /// Scores the marker.
        /// </summary>
        protected void ScoreMarker(DateTime startTime, DateTime stopTime, MarkerType markerType, SignalType signalType, TimeSpan sampleWidth)
        {
            try
            {
                // The stop time is widened by one sample width so the marker covers the last
                // sample, not just its start: a stop at 10:00:00 with 4 ms samples gives
                // 10:00:00.004.
                Scoring.Add(new Marker(new Period(startTime, stopTime + sampleWidth), markerType, signalType, null));
            }
            catch
            {
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Dispose removes the same two handlers that ConnectSessionEvents added, once per
            // stream; it only undoes connections made to the streams that are in Streams at this
            // moment.
            for (int i = 0; i < this.Streams.Count; i++)
            {
                this.Streams[i].EndSession -= new SessionStateEventHandler(EndSession);
                this.Streams[i].StartSession -= new SessionStateEventHandler(StartSession);
            }
        }

        #endregion
    }
}
