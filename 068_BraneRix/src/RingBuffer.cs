/*
 * Fixed-capacity circular buffer that overwrites its oldest element when full and enumerates
 * newest first. One slot of the backing array is always left empty, so equal front and end indices
 * mean empty. That lets Count and IsFull be derived from the two indices alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


sealed class RingBuffer<T> : IEnumerable<T>
{
    #region Member Variables

    private readonly T[] elements;
    private readonly int _arrayLength;              // Includes dead space
    private int frontOfBuffer;       // Index of FrontOfBuffer element
    private int endOfBuffer;     // Index of EndOfBuffer (last element) element

    #endregion

    #region Constructors


    public RingBuffer(int capacity)
    {
        // One extra slot separates a full buffer from an empty one; capacity 3 uses a 4-element
        // array.
        elements = new T[capacity + 1];
        _arrayLength = capacity + 1;
        Clear();
    }


    #endregion

    #region Properties

    public int MaxCount
    {
        get
        {
            return _arrayLength - 1;
        }
    }

    #endregion

    #region Circular Buffer methods

    public void Clear()
    {
        frontOfBuffer = 0;
        endOfBuffer = 0;
    }


    private int GetNext(int index)
    {
        return ((index + 1) == _arrayLength) ? 0 : (index + 1);
    }


    private int GetPrevious(int index)
    {
        return (index == 0) ? _arrayLength - 1 : (index - 1);
    }


    public void Add(T element)
    {
        elements[endOfBuffer] = element;
        endOfBuffer = GetNext(endOfBuffer);

        if (endOfBuffer == frontOfBuffer)
        {
            // The buffer was full, so the oldest element is dropped and its slot becomes the
            // spare.
            frontOfBuffer = GetNext(frontOfBuffer);      // Make room to fill in buffer spot
        }
    }


    public bool Contains(T element)
    {
        return this.Contains<T>(element);
    }


    public int Count()
    {
        int retVal = endOfBuffer - frontOfBuffer;
        if (retVal < 0)
        {
            // End has wrapped behind front; for example, array length 4, front 2 and end 1 give -1
            // + 4 = 3 elements.
            return retVal + _arrayLength;
        }
        else
        {
            return retVal;
        }
    }


    public bool IsFull()
    {
        return (Count() == (_arrayLength - 1));
    }


    #endregion


    #region Enumeration

    public IEnumerator<T> GetEnumerator()
    {
        if (frontOfBuffer != endOfBuffer)
        {
            // Walks backward from the slot before end, so the most recently added element comes
            // first.
            int currentElement = endOfBuffer;
            do
            {
                currentElement = GetPrevious(currentElement);
                yield return elements[currentElement];
            } while (currentElement != frontOfBuffer);
        }
    }


    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion

}
