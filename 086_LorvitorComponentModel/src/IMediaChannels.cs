/*
 * Enumerable collection of media channels with add, remove, positional indexing and a count.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public interface IMediaChannels : IEnumerable<IMediaChannel>
    {
        void Add(IMediaChannel channel);
        bool Remove(IMediaChannel channel);

        IMediaChannel this[int i] { get; }

        int Count { get; }
    }
}
