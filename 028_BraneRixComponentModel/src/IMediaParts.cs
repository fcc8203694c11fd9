/*
 * An indexed, enumerable list of media parts with add, remove, count, and its own start and stop
 * times.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public interface IMediaParts : IEnumerable<IMediaPart>
    {
        void Add(IMediaPart part);

        bool Remove(IMediaPart part);

        IMediaPart this[int index] { get; }

        int Count { get; }

        DateTime StartTime { get; }

        DateTime StopTime { get; }
    }
}
