/*
 * Keeps one contiguous window of samples, addressed by absolute sample index from StartIndex to
 * EndIndex. Inserts that touch or overlap the window's end are merged, and the oldest samples are
 * dropped once the window grows past the maximum length; any other insert replaces the window. A
 * null Data with StartIndex -1 means the cache is empty.
 */
using System;

namespace BraneRix.DataEngine
{
    public class SignalCache
    {
        private readonly long _maximumLength;

        public SignalCache(long maximumLength)
        {
            _maximumLength = maximumLength;
            Reset();
        }

        public double[] GetData(long startIndex, long length)
        {
            // Returns an empty array when the cache is empty or the requested start lies outside
            // the window.
            if (StartIndex < 0 || Data == null || Data.Length == 0 || startIndex < StartIndex || startIndex > EndIndex)
                return new double[] { };

            // Clips the request at the window end: with a window of 100..199, a request for 100
            // samples starting at 150 copies only 50.
            var lengthToCopy = startIndex + length - 1 > EndIndex ? EndIndex - startIndex + 1 : length;

            var ret = new double[lengthToCopy];
            Array.Copy(Data, startIndex - StartIndex, ret, 0, lengthToCopy);

            return ret;
        }

        /// <summary>
        /// This method inserts data into the signal cache.  If there exists data which cannot fit into the rest of the
        /// cache, it will be thrown away and will be unable to be accessed.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="data">The data.</param>
        public void InsertData(long startIndex, double[] data)
        {
            // An insert before the window, or one leaving a gap after EndIndex, replaces the whole
            // window without trimming. With a window of 100..199, an insert at 201 replaces and
            // one at 200 appends. An empty cache has EndIndex -2, so any start at 0 or later
            // replaces.
            if (startIndex < StartIndex || startIndex - EndIndex > 1)
            {
                Data = data;
                StartIndex = startIndex;
                return;
            }

            // Old samples from StartIndex up to startIndex are kept and the new data overwrites
            // from there: in a window of 100..199, inserting 50 samples at 150 gives 100..199 made
            // of 50 old and 50 new samples.
            var index = (int)(startIndex - StartIndex);

            var buffer = new double[index + data.Length];

            Buffer.BlockCopy(Data, 0, buffer, 0, index * sizeof(double));
            Buffer.BlockCopy(data, 0, buffer, index * sizeof(double), data.Length * sizeof(double));

            if (buffer.Length <= _maximumLength)
            {
                Data = buffer;
                return;
            }

            // Keeps the newest samples: with a maximum of 120 and a 150-sample buffer, diff is 30,
            // so the first 30 are dropped and StartIndex advances by 30.
            Data = new double[_maximumLength];
            var diff = buffer.Length - _maximumLength;
            Buffer.BlockCopy(buffer, (int)diff*sizeof(double), Data, 0, (int)_maximumLength * sizeof(double));
            StartIndex = StartIndex + diff;
        }

        public void Reset()
        {
            Data = null;
            StartIndex = -1;
        }

        public double[] Data { get; private set; }
        public long StartIndex { get; private set; }
        /// <summary>
        /// When Data is null the lifted sum is null, so EndIndex falls back to StartIndex - 1,
        /// which is -2 for a reset cache.
        /// </summary>
        public long EndIndex => StartIndex + Data?.Length - 1 ?? StartIndex - 1;
    }
}
