/*
 * An enumerable list of media channels, indexed by int; Remove returns a bool and Count gives the
 * size.
 */
#region References

using System.Collections;
using System.Collections.Generic;

#endregion References

namespace BraneRix.ComponentModel
{
    public interface IMediaChannels : IEnumerable<IMediaChannel>
    {
        void Add(IMediaChannel channel);

        bool Remove(IMediaChannel channel);

        IMediaChannel this[int i] { get; }

        int Count { get; }
    }
}
