/*
 * Binary search over an ordered sequence that is reached only through a length and an index
 * function, tested against a target with two predicates. happensBefore(entry) means the target
 * lies before that entry, and happensAfter(entry) means it lies after it. The sequence must be
 * ordered: entries the target comes after, then matching entries, then entries it comes before.
 * FindEntry returns the position of one matching entry, FindRange returns the first and last
 * matching positions, and both set Suggested to the insertion index when nothing matches.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public static class ItemFinder
    {
        /// <summary>
        /// Position is -1 when nothing matched. Suggested is set only in that case, otherwise it
        /// stays -1.
        /// </summary>
        public struct Result
        {
            public int Position;
            public int Suggested;

            public Result(int position)
            {
                Position = position;
                Suggested = -1;
            }

            public bool IsEmpty
            {
                get { return Position < 0; }
            }

            public static Result Empty
            {
                get { return new Result(-1); }
            }
        }

        /// <summary>
        /// Empty is Start 0 and Stop -1, so Count is 0.
        /// </summary>
        public struct RangeResult
        {
            public int Start;
            public int Stop;
            public int Suggested;

            public RangeResult(int start, int stop)
            {
                Start = start;
                Stop = stop;
                Suggested = -1;
            }

            public static RangeResult Empty
            {
                get { return new RangeResult(0, -1); }
            }

            public bool IsEmpty
            {
                get { return Stop < Start; }
            }

            public int Count
            {
                get { return (Stop - Start) + 1; }
            }
        }

        public static Result FindEntry<T>(int length, Func<int, T> indexer, Func<T, bool> happensBefore, Func<T, bool> happensAfter)
        {
            var result = Result.Empty;

            // An empty sequence needs no search: the target would be inserted at 0.
            if (length == 0)
            {
                result.Suggested = 0;
                return result;
            }

            var firstEntry = indexer(0);

            // A target before the first entry or after the last one is settled without bisecting,
            // with Suggested set to 0 or length.
            if (happensBefore(firstEntry))
            {
                result.Suggested = 0;

                return result;
            }

            var lastEntry = indexer(length - 1);

            if (happensAfter(lastEntry))
            {
                result.Suggested = length;

                return result;
            }

            // invariants
            int before = -1;
            // before always marks an entry the target comes after (or -1), and after marks one it
            // comes before (or length). No match can lie outside the indices between them.
            int after = length;

            int position;

            while (true)
            {
                position = CalcNextCheckPosition(before, after);

                // When before and after are adjacent, the midpoint equals before and no index is
                // left to test, so after is the insertion point. For example, before 2 and after 3
                // give 2 + 1/2 = 2.
                if (position == before)
                {
                    result.Suggested = after;

                    break;
                }

                var entry = indexer(position);

                if (happensAfter(entry))
                {
                    before = position;
                }
                else if (happensBefore(entry))
                {
                    after = position;
                }
                else
                {
                    result.Position = position;

                    break;
                }
            }

            return result;
        }

        public static RangeResult FindRange<T>(int length, Func<int, T> indexer, Func<T, bool> happensBefore, Func<T, bool> happensAfter)
        {
            // backward dependence: implementation reimplemented here from FindEntry and optimized to obtain range

            var result = RangeResult.Empty;

            if (length == 0)
            {
                result.Suggested = 0;
                return result;
            }

            var firstEntry = indexer(0);

            if (happensBefore(firstEntry))
            {
                result.Suggested = 0;

                return result;
            }

            var lastEntry = indexer(length - 1);

            if (happensAfter(lastEntry))
            {
                result.Suggested = length;

                return result;
            }

            // invariants
            int before = -1;
            int after = length;

            int position;

            while (true)
            {
                // After the first match, the search bisects between before and Start to find the
                // lowest match, then jumps before to Stop and bisects toward after to find the
                // highest. Example with length 8 and matches at 3 to 5: it probes 3 (match), then
                // 1 and 2 (before), then 5 (Stop = 5) and 6 (after), giving Start 3 and Stop 5.
                if (result.IsEmpty || before >= result.Stop)
                {
                    position = CalcNextCheckPosition(before, after);

                    if (position == before)
                    {
                        // A range that was already found keeps Suggested at -1.
                        if (result.IsEmpty)
                        {
                            result.Suggested = after;
                        }
                        break;
                    }
                }
                else
                {
                    position = CalcNextCheckPosition(before, result.Start);

                    if (position == before)
                    {
                        // The lower edge is settled, so the search restarts from the known upper
                        // match toward after.
                        before = result.Stop;

                        continue;
                    }
                }

                var entry = indexer(position);

                if (happensAfter(entry))
                {
                    before = position;
                }
                else if (happensBefore(entry))
                {
                    after = position;
                }
                else if (result.IsEmpty)
                {
                    result.Start = position;
                    result.Stop = position;
                }
                else if (position < result.Start)
                {
                    result.Start = position;
                }
                else
                {
                    result.Stop = position;

                    before = position;
                }
            }

            return result;
        }

        private static int CalcNextCheckPosition(int fromIndex, int toIndex)
        {
            // The midpoint is rounded down toward fromIndex and equals fromIndex only when the two
            // indices are adjacent, for example -1 and 0 give -1.
            return fromIndex + ((toIndex - fromIndex)/2);
        }
    }
}
