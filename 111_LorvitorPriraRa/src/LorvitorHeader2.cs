/*
 * Holds the segment table read by LorvitorLoader2 (id, payload position, size) and interprets
 * known segment ids against a reader. GetChannelTemplate parses the XML in segment 0x100, maps its
 * label and type, and takes the sampling rate from segment 144 when that rate is positive.
 * GetSessions walks the segments in table order, taking a start time from 512 and a value from 514
 * ahead of each 513 data segment. Each read seeks the shared reader, so its position changes after
 * any of these calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.PriraRa
{
    public class LorvitorHeader2
    {
        private bool _update;

        /// <summary>
        /// Stays at 3 unless the loader sets the version byte read from the file.
        /// </summary>
        private int _version = 3;

        private List<LorvitorSegment> _segments = new List<LorvitorSegment>();

        public LorvitorHeader2()
        {
        }

        public int Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        /// <summary>
        /// Set by the loader when it filled in a zero size for a 256 or 513 segment.
        /// </summary>
        public bool UpdateSegments
        {
            get
            {
                return _update;
            }
            set
            {
                _update = value;
            }
        }

        public bool HasSegment(short id)
        {
            return FindSegment(id) != null;
        }

        private LorvitorSegment FindSegment(short id)
        {
            // Returns the first segment with this id in table order, or null if there is none.
            return _segments.Find(m => m.ID == id);
        }

        private LorvitorSegment[] FindAllSegments(short id)
        {
            return _segments.FindAll(m => m.ID == id).ToArray();
        }

        public bool HasSegments
        {
            get
            {
                return _segments.Count > 0;
            }
        }

        public LorvitorSegment[] Segments
        {
            get
            {
                return _segments.ToArray();
            }
        }

        public void AddSegment(LorvitorSegment segment)
        {
            _segments.Add(segment);
        }

        public void AddSegment(short id, long position, uint size)
        {
            LorvitorSegment item = new LorvitorSegment(id, position, size);
            _segments.Add(item);
        }

        public ChannelTemplate GetChannelTemplate(BinaryReader reader)
        {
            if (!HasSegment(0x100))
            {
                // Without segment 0x100 there is no channel description, and callers get null.
                return null;
            }
            ChannelTemplate result = ChannelTemplate.FromXML(LorvitorLoader2.ReadSegmentString(FindSegment(0x100), reader));
            BraneRix.DataEngine.Mapping.SignalMarkerMapper instance = BraneRix.DataEngine.Mapping.SignalMarkerMapper.Instance;
            result.Label = instance.MapSignalLabel(result.Type, result.Label, string.Empty);
            result.Type = instance.MapSignalType(result.Type, string.Empty);
            result.Name = string.Empty;
            LorvitorSegment lorvitorSegment = FindSegment(144);
            if (lorvitorSegment == null)
            {
                return result;
            }
            double samplingRate = LorvitorLoader2.ReadSegmentDouble(lorvitorSegment, reader);
            // A zero, negative or NaN rate leaves the template's own rate unchanged.
            if (samplingRate > 0.0)
            {
                result.SamplingRate = samplingRate;
            }
            return result;
        }

        public LorvitorSessionHeader2[] GetSessions(BinaryReader reader, ChannelTemplate channel)
        {
            List<LorvitorSessionHeader2> sessions = new List<LorvitorSessionHeader2>();
            DateTime startTime = DateTime.MinValue;
            double num = double.NaN;
            foreach (LorvitorSegment current in _segments)
            {
                switch (current.ID)
                {
                // The start time and value persist across iterations, so one 512/514 pair placed
                // before several 513 segments applies to all of them.
                case 512:
                    startTime = LorvitorLoader2.ReadSegmentString(current, reader).CompactISOAsDateTime();
                    continue;
                case 514:
                    num = LorvitorLoader2.ReadSegmentDouble(current, reader);
                    continue;
                case 513:
                    // A 513 segment becomes a session only after both a 512 and a 514 segment have
                    // appeared earlier in the table; otherwise it is skipped.
                    if (startTime != DateTime.MinValue && !double.IsNaN(num))
                    {
                        // Sample count is the segment size divided by bytes per sample: 4000 bytes
                        // at 2 bytes per sample give 2000 samples.
                        sessions.Add(new LorvitorSessionHeader2(startTime, (int)((long)current.Size / (long)((ulong)channel.BytesPerSample)), channel, current.Position));
                        continue;
                    }
                    continue;
                }
            }
            return sessions.ToArray();
        }

        public long GetSamplingRatePosition()
        {
            LorvitorSegment lorvitorSegment = FindSegment(144);
            if (lorvitorSegment != null)
            {
                // Steps back over the 6-byte segment head (Int16 id, UInt32 size), so the result
                // is where segment 144 starts; returns -1 when there is no such segment.
                return lorvitorSegment.Position - 6L;
            }
            return -1L;
        }
    }
}
