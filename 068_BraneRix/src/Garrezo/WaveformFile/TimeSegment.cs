/*
 * Represents a time span that includes Start and excludes End, and merges lists of such spans.
 * SortAndJoinSegments orders spans by start and extends the previous span whenever the next one
 * begins exactly where it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garrezo.WaveformFile
{
    public class TimeSegment
    {
        private DateTime _start;
        private DateTime _end;

        public TimeSegment()
        {

        }

        public TimeSegment(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start
        {
            get { return _start; }
            set { _start = value; }
        }

        public DateTime End
        {
            get { return _end; }
            set { _end = value; }
        }

        public bool Contains(DateTime time)
        {
            // Example: Start 10:00 and End 10:05 contain 10:00 but not 10:05. If End is not after
            // Start, no time is contained.
            return Start <= time && End > time;
        }

        //
        // Give an array of segments, we sort ascending and join adjoining segements.
        // This assumes no overlaps. If you input overlapping segments, the return
        // value is garbage
        //
        public static List<TimeSegment> SortAndJoinSegments(IEnumerable<TimeSegment> segments)
        {
            var cleanedList = new List<TimeSegment>();
            // OrderBy is a stable sort, so segments with equal starts keep their input order.
            foreach (var seg in segments.OrderBy(s => s.Start))
            {
                // Only exact equality joins two segments, so a gap of a single tick keeps them
                // apart. Example: [1,3), [3,5), [6,8) becomes [1,5), [6,8).
                if (cleanedList.Count > 0 && cleanedList.Last().End == seg.Start)
                {
                    // Changes a segment object that came from the input, so the caller's segments
                    // are altered in place and the returned list shares objects with the input.
                    cleanedList.Last().End = seg.End;
                }
                else
                {
                    cleanedList.Add(seg);
                }
            }

            return cleanedList;
        }


    }
}
