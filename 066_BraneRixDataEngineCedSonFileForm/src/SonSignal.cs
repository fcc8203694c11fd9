/*
 * Represents one named signal whose waveform channels are grouped into sessions by time. The
 * constructor builds a channel template from the title, unit and channel index. AddWaveform takes
 * channels in start-time order and either extends the current session or opens a new one.
 */
using System;
using System.Text;

using Lorvitor.ComponentModel;
using BraneRix.DataEngine.CedSonFileFormat.Channels;


namespace BraneRix.DataEngine.CedSonFileFormat
{
    public class SonSignal : Signal, IDisposable
    {
        #region Member Variables

        private SonSession _session;

        #endregion


        #region Constructors

        public SonSignal(string title, string unit, double physicalMinimum, double physicalMaximum, int channelIndex)
            : base(new ChannelTemplate { Label = title, Type = new SignalType(title), Unit = unit, ChannelNumber = channelIndex })
        {
        }

        #endregion


        #region Implementation

        public string Name {
            get { return StringResolver.GetString(1549765103); }
        }
        
        internal void AddWaveform(WaveformChannel channel)
        {
            // A channel joins the current session when it starts at most 0.1 s after the session's
            // stop, including before it. With a stop at 10.0 s, 10.08 s joins and 10.2 s opens a
            // new session. SonSession.AddChannel still drops a channel that overlaps.
            if (this._session != null && (channel.StartTime - this._session.StopTime).TotalSeconds <= 0.1) {
                this._session.AddChannel(channel);
            }
            else{
                this._session = new SonSession(channel);
                this.Sessions.Add(this._session);
            }
        }

        #endregion


        #region IDisposable Members

        void IDisposable.Dispose()
        {
            // Disposes each session that implements IDisposable and leaves the others as they are.
            foreach (ISession s in this.Sessions.Items) {
                IDisposable d = s as IDisposable;
                if (d != null)
                {
                    d.Dispose();
                }
            }
        }

        #endregion

    }
}
