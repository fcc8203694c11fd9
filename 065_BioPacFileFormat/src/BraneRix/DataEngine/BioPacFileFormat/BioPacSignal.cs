/*
 * Wraps one channel as a signal. The constructor builds its ChannelTemplate from the channel info,
 * computes the sampling rate and adds a single BioPacSession that reads through the shared
 * SignalReader.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.BioPacFileFormat
{
    public class BioPacSignal : Signal, IDisposable
    {
        private readonly ChannelInfo _physiology;
        private readonly SignalReader _provider;
        private readonly DateTime _startTime;

        internal BioPacSignal(ChannelInfo physiology, SignalReader provider, DateTime startTime) : base(new ChannelTemplate { Format = DataFormat.Int16,
                Label = physiology.Name, Type = SignalType.Parse(physiology.Name),
                Unit = physiology.Unit,
                ChannelNumber = physiology.Kind,
                // raw min and max: the Int16 range times the scale (ChannelTemplate's PhysicalMinimum/Maximum)
                Scale = physiology.Scale })
        {
            _provider = provider;
            _physiology = physiology;
            _startTime = startTime;

            // sampling rate
            double hz = 1.0 / ( _provider.GetHeader().TimeStep * 0.001 *_physiology.Repeat );

            // sanity check
            if (hz > 1000000.0) 
                hz /= 1000.0;

            // The rate comes from the header's millisecond TimeStep and the channel's Repeat.
            // Rates above 1 MHz are divided by 1000, so 2,000,000 Hz becomes 2000 Hz before the
            // session is built.
            BioPacSession session = new BioPacSession ( _physiology, _provider, _startTime, hz );

            Sessions.Add(session);
        }
                
        #region ISignal Implementation

        public string Name
        {
            get
            {
                return "CAED4706-56F3-11D4-9EAC-00001C22C5FB";
            }
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            // The provider is the single SignalReader shared by all signals of the recording, so
            // disposing any one signal closes it for the others too.
            _provider.Close();
        }
        #endregion

        #endregion
    }
}
