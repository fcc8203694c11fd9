using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>
    /// Represents a signal container used to store parameters computed by Garrezo.
    /// </summary>
    public sealed class GarrezoParameterSignal : Signal
    {
        private ParameterInfo parameterInfo;
        private GarrezoParameterSession session = null;

        /// <summary>
        /// Initializes a new instance of the GarrezoParameterSignal class.
        /// </summary>
        /// <param name="info">Represents a parameter info.</param>
        public GarrezoParameterSignal(ParameterInfo info) :
            base(new ChannelTemplate { Type = SignalType.Parse(info.Type.ToString()), Label = info.Parameter + " - " + info.Label + ")", Unit = string.Empty, ChannelNumber = info.Column, SourceType = SourceType.Parameters })
        {
            parameterInfo = info;
        }

        /// <summary>
        /// Gets the type of SourceType that this signal wraps.
        /// </summary>
        public SourceType SourceType
        {
            get { return SourceType.Parameters; }
        }

        public string Name
        {
            // Name returns the file extension constant, not the parameter label.
            get { return GarrezoConstants.FileExtension; }
        }

        internal void Add(double value, DateTime timestamp)
        {
            // The first value opens a session, and a gap found by NeedPersist opens another, so
            // gaps end up as separate sessions.
            if (session == null)
            {
                session = new GarrezoParameterSession(timestamp);
                Sessions.Add(session);
            }
            else if (session.NeedPersist(timestamp))
            {
                session = new GarrezoParameterSession(timestamp);
                Sessions.Add(session);
            }

            // The value always goes into the current session, the new one included.
            session.Add(value, timestamp);
        }
    }
}
