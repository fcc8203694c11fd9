/*
 * Builds a data-engine signal from the blocks LorvitorSessionReader2 indexed for one id, creating
 * a LorvitorSession2 for each block. It also copies the header's properties into the signal's
 * custom properties. Blocks whose session throws during construction, or whose session spans ten
 * seconds or less, are left out.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.PriraRa.Legacy
{
    /// <summary>
    /// Signal built from the data blocks indexed by LorvitorSessionReader2, one session per block.
    /// </summary>
    public class LorvitorSignal2 : BraneRix.DataEngine.Signal, IDisposable
    {
        private LorvitorSignalInfo _info;

        public LorvitorSignal2(LorvitorHeader header, LorvitorSignalInfo info, LorvitorSessionReader2 reader, LorvitorDataMap[] maps)
            : base(info.GetChannelTemplate())
        {
            base.Info.CustomProperties.Add(header.Properties);
            _info = info;
            foreach (LorvitorDataMap map in maps)
            {
                try
                {
                    LorvitorSession2 session = new LorvitorSession2(header, info, reader, map);
                    // Keeps only sessions longer than 10 s; a session spanning exactly 10.0 s is
                    // dropped.
                    if ((session.StopTime - session.StartTime).TotalSeconds > 10.0)
                    {
                        base.Sessions.Add(session);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Falls back to the info's rate when every block was filtered out or failed.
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
