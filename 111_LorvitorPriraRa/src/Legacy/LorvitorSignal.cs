/*
 * Adapts legacy file entries into a data-engine signal built from the signal info's channel
 * template, adding one LorvitorSession per entry through AddFileEntry and disposing every session
 * with the signal.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.PriraRa.Legacy
{
    /// <summary>
    /// Signal whose sessions each wrap one file entry through LorvitorSessionReader.
    /// </summary>
    public class LorvitorSignal : BraneRix.DataEngine.Signal, IDisposable
    {
        private LorvitorSignalInfo _info;

        public LorvitorSignal(LorvitorSignalInfo info)
            : base(info.GetChannelTemplate())
        {
            _info = info;
        }

        public void AddFileEntry(LorvitorSessionReader reader, LorvitorHeader header, LorvitorSignalInfo info, int index)
        {
            base.Sessions.Add(new LorvitorSession(header, info, reader, index));
        }

        /// <summary>
        /// While no sessions have been added, the rate comes from the signal info instead of the
        /// base class.
        /// </summary>
        public override double SamplingRate
        {
            get
            {
                if (base.Sessions.Count > 0)
                {
                    return base.SamplingRate;
                }
                return _info.SamplingRate;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Every session must implement IDisposable, since each one is cast before disposal.
        /// </summary>
        void IDisposable.Dispose()
        {
            foreach (ISession current in base.Sessions.Items)
            {
                ((IDisposable)current).Dispose();
            }
        }

        #endregion
    }
}
