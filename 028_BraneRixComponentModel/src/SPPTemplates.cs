/*
 * Wraps a list of SPPTemplate in insertion order. DeviceID is the uniqueness key on Add, and Name
 * is the lookup key for Find and Remove(string); both lookups take the first match.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
	public class SPPTemplates : IEnumerable, IEnumerable<SPPTemplate>
	{
		private List<SPPTemplate> templateSelfCollection = new List<SPPTemplate>();

		public int Count
		{
			get
			{
				return this.templateSelfCollection.Count;
			}
		}

		/// <summary>
		/// A null channel throws on the DeviceID read. Two templates with a null DeviceID count as
		/// duplicates, so only the first is kept.
		/// </summary>
		public void Add(SPPTemplate channel)
		{
			// The duplicate check compares the DeviceID against the DeviceID of each existing template.
			if (!this.ContainsDeviceID(channel.DeviceID))
			{
				this.templateSelfCollection.Add(channel);
			}
		}

		public void AddRange(IEnumerable<SPPTemplate> channels)
		{
			// The count is tested once, before adding, so with 6 present a range of 10 makes 16;
			// the range entries also skip the DeviceID check.
			if (this.templateSelfCollection.Count <= 6)
			{
				this.templateSelfCollection.AddRange(channels);
			}
		}

		public bool Remove(SPPTemplate template)
		{
			return this.templateSelfCollection.Remove(template);
		}

		public bool Remove(string name)
		{
			SPPTemplate sPPTemplate = this.Find(name);
			return sPPTemplate != null && this.templateSelfCollection.Remove(sPPTemplate);
		}

		public void Clear()
		{
			this.templateSelfCollection.Clear();
		}

		public SPPTemplate Find(string name)
		{
			return this.templateSelfCollection.Find((SPPTemplate x) => x.Name == name);
		}

		public bool ContainsDeviceID(string deviceID)
		{
			return this.templateSelfCollection.Find((SPPTemplate x) => x.DeviceID == deviceID) != null;
		}

		public IEnumerator<SPPTemplate> GetEnumerator()
		{
			return (IEnumerator<SPPTemplate>)this.templateSelfCollection.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.templateSelfCollection.GetEnumerator();
		}
	}
}
