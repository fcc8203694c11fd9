/*
 * Holds ChannelTemplate objects sorted ascending by ChannelNumber, re-sorting after every Add or
 * AddRange and silently skipping null entries. Lookups by label, SignalType, channel number or
 * Name return the first match or null. Enumeration walks the internal list in its sorted order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
	public class ChannelTemplates : IEnumerable<ChannelTemplate>
	{
		private List<ChannelTemplate> channels = new List<ChannelTemplate>();

		//ctor
		public ChannelTemplates()
		{
		}

		public int Count
		{
			get { return this.channels.Count; }
		}

		public void Add(ChannelTemplate channel)
		{
			if (channel == null) return;
			this.channels.Add(channel);
			// List.Sort is not stable, so templates that share a ChannelNumber may change their
			// relative order after any add.
			this.channels.Sort(comparer);
		}
		public void AddRange(IEnumerable<ChannelTemplate> channels)
		{
			foreach (ChannelTemplate ch in channels)
				if (ch != null)
					this.channels.Add(ch);

			this.channels.Sort(comparer);
		}
		public bool Contains(SignalType type)
		{
			return Find(type) != null;
		}
		public bool ContainsName(string name)
		{
			return FindByName(name) != null;
		}
		public void Remove(ChannelTemplate channel)
		{
			this.channels.Remove(channel);
		}
		/// <summary>
		/// The loop removes every template with this number; its last pass calls Remove(null),
		/// which finds nothing and ends the loop.
		/// </summary>
		public void Remove(int channelNumber)
		{
			ChannelTemplate ch = null;
			do
			{
				ch = this.Find(channelNumber);
				this.channels.Remove(ch);
			} while (ch != null);
		}
		public void RemoveByName(string name)
		{
			ChannelTemplate ch = this.FindByName(name);
			if (ch != null)
				this.Remove(ch);
		}
		public void Clear()
		{
			this.channels.Clear();
		}

		#region IEnumerable<ChannelTemplate> Members
		public IEnumerator<ChannelTemplate> GetEnumerator()
		{
			return this.channels.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.channels.GetEnumerator();
		}
		#endregion

		/// <summary>
		/// Null operands sort as less, but the add methods keep nulls out of the list.
		/// </summary>
		private static int comparer(ChannelTemplate x, ChannelTemplate y)
		{
			if (x == null || y == null)
				return -1;

			return x.ChannelNumber.CompareTo(y.ChannelNumber);
		}
		public ChannelTemplate Find(string label)
		{
			return this.channels.Find(ch => ch.Label == label);
		}
		public ChannelTemplate Find(SignalType type)
		{
			return this.channels.Find(ch => ch.Type == type);
		}
		public ChannelTemplate Find(int channelNumber)
		{
			return this.channels.Find(ch => ch.ChannelNumber == channelNumber);
		}
		public ChannelTemplate FindByName(string name)
		{
			return this.channels.Find(ch => ch.Name == name);
		}
	}
}
