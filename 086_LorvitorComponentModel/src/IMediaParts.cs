/*
 * Enumerable, indexable collection of media parts that also exposes a start and stop time of its
 * own.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public interface IMediaParts : IEnumerable<IMediaPart>
    {
        void Add(IMediaPart part);
        bool Remove(IMediaPart part);

        IMediaPart this[int index] { get; }
        int Count { get; }

        System.DateTime StartTime { get; }
        System.DateTime StopTime { get; }
    }
}
