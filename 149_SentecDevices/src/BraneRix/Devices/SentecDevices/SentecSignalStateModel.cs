/*
 * Tracks the signal quality of one channel and tells a caller what a new quality means: whether to
 * write data, open a session or close a questionable period with a marker. The query methods
 * compare the new quality with the stored one, so they must be called before Update replaces it.
 * Good and Questionable count as potentially valid, while NotAvailable, Invalid and Unstable count
 * as invalid.
 */
using log4net;
using Lorvitor.ComponentModel;
using System;

namespace BraneRix.Devices.SentecDevices
{
    public class SentecSignalStateModel
    {
        private readonly SignalType mSignalType;
        private SentecConstants.Quality mState;
        private DateTime mLastUpdate;
        private readonly int mChannelId;


        public SentecSignalStateModel(int channelId, SignalType signalType)
        {
            mChannelId = channelId;
            mSignalType = signalType;
            mState = SentecConstants.Quality.NotAvailable;
            mLastUpdate = DateTime.MinValue;
        }

        private static readonly ILog mLog = LogManager.GetLogger("SentecSignalStateModel");
        public int ChannelId
        {
            get { return mChannelId; }
        }

        /// <summary>
        /// The same quality changes nothing, so LastUpdate keeps the time at which the current
        /// quality began.
        /// </summary>
        public void Update(SentecConstants.Quality newState, DateTime newStateTimeStamp)
        {
            if (newState == mState)
            {
                return;
            }

            mLog.Info(string.Format("{0} StateChange: {1} -> {2}", mSignalType, mState,newState));


            mState = newState;
            mLastUpdate = newStateTimeStamp;
        }
        private static bool IsInvalidState(SentecConstants.Quality newState)
        {
            return newState == SentecConstants.Quality.NotAvailable
                || newState == SentecConstants.Quality.Invalid
                || newState == SentecConstants.Quality.Unstable;
        }
        private static bool IsPotentientallyValidState(SentecConstants.Quality newState)
        {
            return newState == SentecConstants.Quality.Good
                || newState == SentecConstants.Quality.Questionable;
        }

        public Marker GetMarker(DateTime endOfMarkerTimeStamp)
        {
            return new Marker(new Period(mLastUpdate, endOfMarkerTimeStamp), FullTypes.Device.Questionable, mSignalType, null);
        }

        /// <summary>
        /// True if either quality is potentially valid, so the sample that marks a drop from Good
        /// to Invalid is still written.
        /// </summary>
        public bool ShouldWriteData(SentecConstants.Quality newState)
        {
            return IsPotentientallyValidState(newState) || IsPotentientallyValidState(mState);
        }

        public bool NeedsNewSession(SentecConstants.Quality newState)
        {
            return IsPotentientallyValidState(newState)
                && IsInvalidState(mState);
        }

        /// <summary>
        /// True only when leaving Questionable; GetMarker then spans from the start of that quality
        /// to the given end.
        /// </summary>
        public bool ShouldWriteEvent(SentecConstants.Quality newState)
        {
            return mState == SentecConstants.Quality.Questionable
                && !(newState == SentecConstants.Quality.Questionable);
        }

        public DateTime LastUpdate { get { return mLastUpdate; } }
        public SentecConstants.Quality State
        {
            get { return mState; }
        }
    }
}
