using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
  /// <summary>
  /// Generic collection for holding the basic properties of a streams.
  /// </summary>
  public class ChannelTemplates : IEnumerable<ChannelTemplate>
  {
    /// <summary>
    /// Kept sorted by ChannelNumber after every Add and AddRange.
    /// </summary>
    private readonly List<ChannelTemplate> _channelTemplates = new List<ChannelTemplate>();

    /// <summary>
    /// Gets the Count.
    /// </summary>
    public int Count
    {
      get { return _channelTemplates.Count; }
    }

    /// <summary>
    /// Adds the specified channel.
    /// </summary>
    /// <param name="channel">The channel.</param>
    public void Add(ChannelTemplate channel)
    {
      // Null entries are ignored, so the list never holds null.
      if (channel == null)
      {
        return;
      }

      _channelTemplates.Add(channel);
      // Re-sorts the whole list on every add. List.Sort is not stable, so channels that share a
      // number may change their order.
      _channelTemplates.Sort(CompareInts);
    }

    /// <summary>
    /// Adds the specified channels.
    /// </summary>
    /// <param name="channels">The channels.</param>
    public void AddRange(IEnumerable<ChannelTemplate> channels)
    {
      foreach (ChannelTemplate channel in channels)
      {
        if (channel != null)
        {
          _channelTemplates.Add(channel);
        }
      }

      // Sorts once after the whole batch instead of after each item.
      _channelTemplates.Sort(CompareInts);
    }

    /// <summary>
    /// Determines whether a channel with the specified signal type exists in this instance.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns>
    /// 	<c>true</c> if this instance contains channel with the signal type; otherwise, <c>false</c>.
    /// </returns>

    public bool Contains(SignalType type)
    {
      return Find(type) != null;
    }

    /// <summary>
    /// Determines whether a channel with the specified name exists in this instance.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>
    ///   <c>true</c> if this instance contains channel with the name; otherwise, <c>false</c>.
    /// </returns>
    public bool ContainsName(string name)
    {
      return FindByName(name) != null;
    }

    /// <summary>
    /// Removes the specified channel.
    /// </summary>
    /// <param name="channel">The channel.</param>
    public void Remove(ChannelTemplate channel)
    {
      _channelTemplates.Remove(channel);
    }

    /// <summary>
    /// Removes the specified channel number.
    /// </summary>
    /// <param name="channelNumber">The channel number.</param>
    public void Remove(int channelNumber)
    {
      ChannelTemplate channel;
      do
      {
        channel = Find(channelNumber);
        // Repeats until Find returns null, so every channel with that number is removed; the last
        // pass removes nothing.
        _channelTemplates.Remove(channel);
      } 
      while (channel != null);
    }

    /// <summary>
    /// Removes the specified channel number.
    /// </summary>
    /// <param name="name">The name.</param>
    public void RemoveByName(string name)
    {
      // Only the first channel that matches the name is removed.
      ChannelTemplate channel = FindByName(name);
      if (channel != null)
      {
        Remove(channel);
      }
    }

    /// <summary>
    /// Removes all given elements from the collection.
    /// </summary>
    /// <param name="channels">The channels.</param>
    public void RemoveAll(IEnumerable<ChannelTemplate> channels)
    {
      // Matches by the ordinal full type name, not by reference; every element in both sets needs
      // a non-null Type.
      _channelTemplates.RemoveAll(c => channels.Any(r => String.Equals(r.Type.FullType, c.Type.FullType, StringComparison.Ordinal)));
    }

    /// <summary>
    /// Clears all elements from the collection.
    /// </summary>
    public void Clear()
    {
      _channelTemplates.Clear();
    }

    /// <summary>
    /// Returns a enumerator for the collection.
    /// </summary>
    /// <returns></returns>
    public IEnumerator<ChannelTemplate> GetEnumerator()
    {
      return _channelTemplates.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return _channelTemplates.GetEnumerator();
    }

    private static int CompareInts(ChannelTemplate i1, ChannelTemplate i2)
    {
      if (i1 == null || i2 == null)
      {
        return -1;
      }

      return i1.ChannelNumber.CompareTo(i2.ChannelNumber);
    }

    /// <summary>
    /// Finds the channel given by the label.
    /// </summary>
    /// <param name="label">The label.</param>
    /// <returns>The channel with the given label. Returns null if no such channel found.</returns>
    public ChannelTemplate Find(string label)
    {
      // Compares with culture rules and ignores case; the first match in channel-number order
      // wins.
      return _channelTemplates.Find(c => String.Compare(label, c.Label, StringComparison.CurrentCultureIgnoreCase) == 0);
    }

    /// <summary>
    /// Finds the channel with a signal of the given type.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns>The channel with a signal of the given type. Returns null if no such channel found.</returns>
    public ChannelTemplate Find(SignalType type)
    {
      // Every stored template needs a non-null Type, because IsMatch is called on each one.
      return _channelTemplates.Find(c => c.Type.IsMatch(type));
    }

    /// <summary>
    /// Finds the template with the specified channel number.
    /// </summary>
    /// <param name="channelNumber">The channel number.</param>
    /// <returns>The channel with a signal of the given type. Returns null if no such channel found.</returns>
    public ChannelTemplate Find(int channelNumber)
    {
      return _channelTemplates.Find(c => channelNumber == c.ChannelNumber);
    }

    /// <summary>
    /// Finds the template with the specified name.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>The template with the given label. Returns null if no such channel found.</returns>
    public ChannelTemplate FindByName(string name)
    {
      return _channelTemplates.Find(c => c != null && String.Compare(name, c.Name, StringComparison.CurrentCultureIgnoreCase) == 0);
    }

    /// <summary>
    /// Returns a <see cref="System.string" /> that represents this instance.
    /// </summary>
    /// <returns>A <see cref="System.string" /> that represents this instance.</returns>
    public override string ToString()
    {
      return string.Format("{0} ChannelTemplates", Count);
    }
  }
}
