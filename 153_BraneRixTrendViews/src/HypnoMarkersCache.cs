// Written from its callers (the hypnogram and position views), which call only Create(markers, group) and
// Release(hypnoMarkers): views of one marker store and scoring group share one HypnogramMarkers (equal by its
// CompareTo), which is disposed when the last view releases it.
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
	public static class HypnoMarkersCache
	{
		private static readonly List<HypnogramMarkers> _items = new List<HypnogramMarkers>();
		private static readonly List<int> _users = new List<int>();

		public static HypnogramMarkers Create(IMarkers markers, IEventGroup group)
		{
			var created = new HypnogramMarkers(group, markers, true);
			lock (_items)
			{
				int i = _items.FindIndex(h => h.CompareTo(created) == 0);
				if (i >= 0)
				{
					_users[i]++;
					return _items[i];
				}
				_items.Add(created);
				_users.Add(1);
				return created;
			}
		}

		public static void Release(HypnogramMarkers hypnoMarkers)
		{
			lock (_items)
			{
				int i = _items.IndexOf(hypnoMarkers);
				if (i < 0)
					return;
				if (--_users[i] > 0)
					return;
				_items.RemoveAt(i);
				_users.RemoveAt(i);
			}
			hypnoMarkers.Dispose();
		}
	}
}
