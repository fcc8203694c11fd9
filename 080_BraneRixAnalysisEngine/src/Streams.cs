/*
 * Keeps the streams opened on one recording and reports their mean reading progress. Open resolves
 * a description to a direct signal, a type name or a group, and opens the first matching signal in
 * the recording that has sessions. openStream checks sampling rate and period, clips the window,
 * finds the matching unfiltered signal and builds a SignalStream, registering it unless it was
 * opened disconnected. Progress and Items read the registered list, and Reset empties it.
 */
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace BraneRix.AnalysisEngine
{
    public class Streams
    {
        private IRecording recording;
        private ISignalTypeManager signalTypeManager;
        private List<IStream> streams;
        /// <summary>
        /// The logger is named after the AnalysisEngine type, not this class.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(AnalysisEngine));

        private Streams(ISignalTypeManager manager)
        {
            this.streams = new List<IStream>();
            this.recording = null;
            this.signalTypeManager = manager;
        }

        /// <summary>
        /// Creates an empty stream list for the recording.
        /// </summary>
        /// <param name="recording">Recording the streams represent</param>
        /// <param name="manager">Signal type manager used to resolve types and groups</param>
        public Streams(IRecording recording, ISignalTypeManager manager) : this(manager)
        {
            this.recording = recording;

        }

        /// <summary>
        /// Adds a stream to the analysis stream list.
        /// </summary>
        /// <param name="stream">Stream to add</param>
        public void Add(IStream stream)
        {
            // A stream already in the list, by Equals, is not added twice.
            if (!streams.Contains(stream))
                streams.Add(stream);
        }

        /// <summary>
        /// Creates a new stream based on the description
        /// </summary>
        /// <param name="info">Signal type, group or signal reference and constraints</param>
        /// <returns>Stream from described signal source. NULL if not found</returns>
        public IStream Open(InputSourceDescription info, bool openDisconnected, Period analysisPeriod)
        {
            ISignal signal;
            List<SignalType> list = new List<SignalType>();

            // A direct signal skips both the type lookup and the wait for derived signals below.
            if (info.Signal != null)
                return openStream(info, info.Signal, analysisPeriod, openDisconnected);
            else if (!String.IsNullOrEmpty(info.Type))
            {
                // A name the manager doesn't know is parsed as a signal type instead.
                SignalType type = signalTypeManager.FindType(info.Type);
                if (type == null)
                    type = SignalType.Parse(info.Type);

                list.Add(type);
            }
            else if (!String.IsNullOrEmpty(info.Group))
            {
                ISignalGroup group = signalTypeManager.Groups.Find(info.Group);
                if (group != null)
                    list.AddRange(group);
            }

            // Neither a type nor a group could be resolved.
            if (list.Count == 0)
                return null;

            // Types are tried in list order, so for a group the first member whose signal exists
            // and has sessions wins.
            foreach (SignalType type in list)
            {
                signal = recording.Signals[type];
                if (signal != null)
                {
                    // In an offline recording, a derived signal that is still online is polled
                    // every 100 ms up to 600 times, about 60 s; after that a warning is logged and
                    // opening goes on with the signal as it is.
                    if (!recording.IsOnlineRecording && signal.IsDerivedSignal())
                    {
                        int waitCount = 0;
                        while (signal.IsOnline)
                        {
                            Thread.Sleep(100);
                            waitCount++;
                            if (waitCount >= 600)
                            {
                                log.Warn(StringTable.br(-645976659) + signal.Info.Label + StringTable.br(-645976689));
                                break;
                            }
                        }
                    }

                    if (signal.Sessions.Count > 0)
                        return openStream(info, signal, analysisPeriod, openDisconnected);
                }
            }

            return null;
        }

        /// <summary>
        /// Creates a new stream based on the signal provided.
        /// </summary>
        /// <param name="info">Describes how to create signal, such as derived signals</param>
        /// <param name="signal">Signal to use for creating stream</param>
        /// <returns>Stream from signal</returns>
        private IStream openStream(InputSourceDescription info, ISignal signal, Period analysisPeriod, Boolean openDisconnected)
        {
            Boolean validSampling = true;

            // Only the first session's rate is checked, and a NaN bound is skipped; with a period
            // set, at least one session must fall in that period.
            if (info.EnableSamplingRateFilter && signal.Sessions.Count > 0)
            {
                double rate = signal.Sessions[0].SamplingRate;
                
                if (!Double.IsNaN(info.LowSamplingRate))
                    validSampling &= rate >= info.LowSamplingRate;
                if (!Double.IsNaN(info.HighSamplingRate))
                    validSampling &= rate <= info.HighSamplingRate;

                if (analysisPeriod != null)
                    validSampling &= signal.Sessions.FromTimeRange(analysisPeriod.From, analysisPeriod.To, false).Length != 0;
            }

            if (validSampling)
            {
                DateTime from = signal.StartTime;
                DateTime to = signal.StopTime;

                // The window is the overlap of the signal's span and the analysis period.
                if (analysisPeriod != null )
                {
                    from = from > analysisPeriod.From ? from : analysisPeriod.From;
                    to = to < analysisPeriod.To ? to : analysisPeriod.To;
                }

                // The recording's signal with the same label and channel number becomes the
                // unfiltered source for ECG artifact filtering; it is null if none matches.
                ISignal unfilteredSignal = (ISignal) recording.Signals.FirstOrDefault(s => s.Info.Label == signal.Info.Label && s.Info.ChannelNumber == signal.Info.ChannelNumber);

                SignalStream stream = new SignalStream(signal, unfilteredSignal, info.MaxEpochDuration, info.Constraints, from, to);
                // A disconnected stream is returned but not counted in Progress or Items.
                if (!openDisconnected)
                    streams.Add(stream);

                return stream;
            }
            return null;
            
        }

        /// <summary>
        /// Recording the streams represent
        /// </summary>
        public IRecording Recording { get { return recording;  } }


        /// <summary>
        /// Current simulation progress.
        /// </summary>
        public double Progress
        {
            get
            {
                int count = 0;
                double progress = 0.0;
                foreach (IStream stream in streams)
                {
                    // Mean of each stream's Position/Length: streams at 50/100 and 100/100 give
                    // 0.75; an empty list reports 1.0.
                    progress += (double)stream.Position / stream.Length;
                    count++;
                }

                if (count > 0)
                    return progress / count;
                else return 1.0;
            }
        }

        /// <summary>
        /// The list of streams.
        /// </summary>
        public IStream[] Items { get { return streams.ToArray(); }  }

        /// <summary>
        /// Only clears the list; the streams themselves are left as they are.
        /// </summary>
        public void Reset()
        {
            streams.Clear();
        }
    }
}
