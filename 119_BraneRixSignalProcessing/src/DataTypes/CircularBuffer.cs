/*
 * Keeps the most recent values in a fixed array and overwrites the oldest once capacity is
 * reached. Add writes at iStart and advances it; when iStart reaches capacity it wraps to 0 and
 * bOverflow stays true from then on, after which iStart marks the oldest element. The indexer,
 * Length, ToBuffer and ToLinearArray all read this pair to tell the filling phase from the full
 * phase.
 */
using System;

namespace BraneRix.SignalProcessing.DataTypes
{
    /// <summary>
    /// Fixed-size circular buffer that overwrites the oldest values once it is full.
    /// </summary>
    ///
    public class CircularBuffer<T>
    {
        private T[] aBuffer;
        #region Private Members declaration
        /// <summary>
        /// Next write position; before the buffer fills, it also counts the stored elements.
        /// </summary>
        private int iStart;
        private bool bOverflow;
        #endregion
        /// <summary>
        /// With a size of 0, Add throws IndexOutOfRangeException and the indexer divides by zero in
        /// Rotate.
        /// </summary>
        public CircularBuffer(int size)
        {
            this.aBuffer = new T[size];
            this.iStart = 0;
            this.bOverflow = false;
        }
        /// <summary>
        /// Index 0 is the oldest value. Example: capacity 3 after adding a, b, c, d stores [d, b,
        /// c] with iStart 1, so this[0] reads slot 1 (b) and this[2] reads slot (2 + 1) % 3 = 0
        /// (d).
        /// </summary>
        public T this[int index]
        {
            get
            {
                if (bOverflow)
                    return this.aBuffer[Rotate(index + this.iStart)];
                else
                    return this.aBuffer[Rotate(index)];
            }
        }


        public bool IsFull
        {
            get
            {
                return bOverflow;
            }
        }

        public int Length
        {
            get
            {
                if (bOverflow)
                    return aBuffer.Length;
                else
                    return iStart;
            }
        }
        /// <summary>
        /// Convert the cirular buffer to a linear buffer
        /// </summary>
        /// <returns></returns>
        public T[] ToBuffer()
        {
            // Once the buffer is full, the internal array itself is returned in storage order
            // rather than oldest-first, and later Adds change it; ToLinearArray gives a
            // chronological copy.
            if (!bOverflow)
            {
                T[] data = new T[iStart];
                for (int i = 0; i < iStart; i++)
                {
                    data[i] = aBuffer[i];
                }
                return data;
            }
            return aBuffer;
        }


        /// <summary>
        /// Copies from slot iStart to the end, then from slot 0 up to iStart: [d, b, c] with iStart
        /// 1 gives [b, c, d]. Before the buffer fills, Length equals iStart, so the first loop is
        /// skipped and only the written prefix is copied.
        /// </summary>
        public T[] ToLinearArray()
        {
            T[] data = new T[Length];
            int ind = 0;
            for (int i = iStart; i < Length; i++)
                data[ind++] = aBuffer[i];
            for (int i = 0; i < iStart; i++)
                data[ind++] = aBuffer[i];
            return data;
        }
        public void Add(T value)
        {
            this.aBuffer[this.iStart] = value;
            this.iStart++;
            if (this.iStart == this.aBuffer.Length)
            {
                this.bOverflow = true;
                this.iStart = 0;
            }

        }

        public void AddRange(T[] array)
        {
            foreach (T tmpItem in array)
                this.Add(tmpItem);
        }


        /// <summary>
        /// Wraps the index into the buffer range; an index equal to the size becomes 0
        /// </summary>
        /// <param name="i">index</param>
        /// <returns></returns>
        private int Rotate(int i)
        {
            return i % this.aBuffer.Length;
        }
    }
}
