/*
 * Keeps the bytes written to it as a sorted list of chunks keyed by their absolute start offset,
 * so data already read can be dropped from the front while offsets stay the same. Write always
 * appends a copied chunk at the current Length, whatever Position is. Read walks the chunks in key
 * order and copies the parts that overlap the requested range. Flush discards chunks that end
 * before the current position and raises MinimumPosition to the first kept chunk; after that,
 * Position and Seek refuse offsets below it.
 */
using System.Collections.Generic;
using System.IO;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class FragmentedStream : Stream
    {
        /// <summary>
        /// Each key equals the total length written before that chunk, so the chunks cover
        /// MinimumPosition up to Length with no gaps.
        /// </summary>
        SortedList<long, byte[]> _bytes = new SortedList<long, byte[]>();

        long _actualPosition;
        long _length;
        /// <summary>
        /// Only Flush changes this, and it never moves it below a previous value, because it is
        /// always set to the key of a chunk that is kept.
        /// </summary>
        long _minimumPosition;

        public FragmentedStream()
        {
            _minimumPosition = 0;
            _length = 0;

            _actualPosition = 0;
        }

        public override bool CanRead { get { return true; } }

        public override bool CanSeek { get { return true; } }

        public override bool CanWrite { get { return true; } }

        public override void Flush()
        {
            // Keys are collected first because removing from the SortedList while enumerating its
            // Keys would break the enumeration.
            List<long> removeKeys = new List<long>();

            foreach (long offset in _bytes.Keys)
            {
                // The strict comparison keeps a chunk that ends exactly at the position. Example:
                // two 10-byte chunks at 0 and 10 with position 15; the first ends at 10 and is
                // removed, and the second becomes the new minimum at 10. If every chunk is
                // removed, MinimumPosition keeps its old value.
                if (offset + _bytes[offset].Length < _actualPosition)
                {
                    removeKeys.Add(offset);
                }
                else
                {
                    _minimumPosition = offset;
                    break;
                }
            }

            foreach (long rk in removeKeys)
            {
                _bytes.Remove(rk);
            }
        }

        public override long Length { get { return _length; } }
        /// <summary>
        /// Counts only the bytes still held, so after Flush it can be smaller than Length, which
        /// counts every byte ever written.
        /// </summary>
        public long InternalLength
        {
            get
            {
                long length = 0;
                foreach (KeyValuePair<long,byte[]> kvp in _bytes)
                {
                    length += kvp.Value.Length;
                }
                return length;
            }
        }

        public long MinimumPosition
        {
            get { return _minimumPosition; }
        }

        public override long Position
        {
            get { return _actualPosition; }
            set
            {
                // The setter checks both bounds; Seek checks only the lower one.
                if (value < _minimumPosition)
                    throw new System.ArgumentException("Cannot seek outside of the known limits.");
                else if (value > _length)
                    throw new System.ArgumentException("Cannot seek outside of the known limits.");
                else
                    _actualPosition = value;
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
                throw new System.ArgumentNullException("buffer");

            if (offset < 0 || count < 0)
                throw new System.ArgumentOutOfRangeException();

            if (count + offset > buffer.Length)
                throw new System.ArgumentException();

            int readCount, maxOffset;
            long readUntil;

            long start = _actualPosition;
            // The end of the read is clipped to Length, so a read near the end returns fewer bytes
            // than asked for, and a read at or past Length returns 0.
            readUntil = System.Math.Min(_length, _actualPosition + count);

            readCount = 0;

            foreach (KeyValuePair<long, byte[]> kvp in _bytes)
            {
                // Example: two 10-byte chunks at 0 and 10, position 5, count 10, so readUntil is
                // 15. The first chunk gives its offsets 5 to 9 and the second gives 0 to 4, and
                // the two parts land back to back in the buffer.
                if (CheckRange(kvp, start, readUntil))
                {
                    int startOffset, currentReadCount;

                    startOffset = (int)(System.Math.Max(kvp.Key, start) - kvp.Key);
                    currentReadCount = (int)(System.Math.Min(kvp.Value.Length, readUntil - kvp.Key) - startOffset);

                    System.Buffer.BlockCopy(kvp.Value, startOffset, buffer, readCount + offset, currentReadCount);
                    readCount += currentReadCount;
                }
                else if (kvp.Key > readUntil)
                {
                    break;
                }
            }

            _actualPosition += readCount;
            return readCount;
        }

        bool CheckRange(KeyValuePair<long, byte[]> kvp, long start, long readUntil)
        {
            long kvpStart = kvp.Key;
            long kvpEnd = kvp.Key + kvp.Value.Length;
            // Half-open overlap test between the chunk [key, key+length) and the requested range
            // [start, readUntil).
            return kvpEnd > start && readUntil > kvpStart;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            switch (origin)
            {
                case SeekOrigin.Begin:
                    return move_to(offset);
                case SeekOrigin.Current:
                    return move_to(_actualPosition + offset);
                case SeekOrigin.End:
                    // SeekOrigin.End adds the offset, so a negative offset moves back from
                    // the end.
                    return move_to(_length + offset);
            }
            // Origin values outside the three named members are treated like SeekOrigin.Current.
            return move_to(_actualPosition + offset);
        }

        /// <summary>
        /// Only the lower bound is enforced, so Seek can move past Length; a Read from there
        /// returns 0, and Write still appends at Length.
        /// </summary>
        long move_to(long position)
        {
            if (position < _minimumPosition)
                throw new System.ArgumentException("Offset is before minimum position.");

            _actualPosition = position;
            return _actualPosition;
        }

        public override void SetLength(long value)
        {
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
                throw new System.ArgumentNullException();

            if (offset < 0 || count < 0)
                throw new System.ArgumentOutOfRangeException();

            if (offset + count > buffer.Length)
                throw new System.ArgumentException();

            byte[] toAdd = new byte[count];
            System.Buffer.BlockCopy(buffer, offset, toAdd, 0, count);

            // A zero-length write adds no chunk, because the next write would use the same key and
            // SortedList.Add throws on a duplicate key.
            if (count > 0)
                _bytes.Add(_length, toAdd);
            _length += count;
        }
    } // end class FragmentedStream
} // end namespace BraneRix.DataEngine.DeviceSupport
