using System;
using System.Collections;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;


namespace BraneRix.DataEngine.SignalTyping
{
	/// <summary>
	/// A list of groups kept sorted by label, with no two groups matching the same name.
	/// </summary>
	public class SignalGroups : ISignalGroups
	{
		private readonly List<ISignalGroup> _groups;

		/// <summary>
		/// Initializes a new instance of the <see cref="SignalGroups"/> class.
		/// </summary>
		public SignalGroups()
		{
			_groups=new List<ISignalGroup>();
		}


		/// <summary>
		/// Adds the specified group.
		/// </summary>
		/// <param name="group">The group.</param>
		public void Add(ISignalGroup group)
		{
			InternalAdd(group);
		}

		/// <summary>
		/// Adds the specified unique ID.
		/// </summary>
		/// <param name="id">The unique ID.</param>
		/// <param name="name">The name.</param>
		public ISignalGroup Add(string id,string name)
		{
			return InternalAdd(new SignalGroup(id,name,false));
		}

		/// <summary>
		/// Adds the specified unique ID.
		/// </summary>
		/// <param name="id">The unique ID.</param>
		/// <param name="name">The name.</param>
		/// <param name="types">The types.</param>
		public ISignalGroup Add(string id,string name,SignalType[] types)
		{
			return InternalAdd(new SignalGroup(id,name,false,types));
		}

		/// <summary>
		/// Removes the specified id.
		/// </summary>
		/// <param name="id">The id.</param>
		public bool Remove(string id)
		{
			ISignalGroup sg=Find(id);
			// When nothing matches, Remove gets null and returns false.
			return _groups.Remove(sg);
		}

		/// <summary>
		/// Removes the specified group.
		/// </summary>
		/// <param name="group">The group.</param>
		public bool Remove(ISignalGroup group)
		{
			return _groups.Remove(group);
		}

		/// <summary>
		/// Removes the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		public void Remove(int index)
		{
			_groups.RemoveAt(index);
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void Clear()
		{
			_groups.Clear();
		}

		/// <summary>
		/// Finds the first group.
		/// </summary>
		/// <param name="type">The type.</param>
		public ISignalGroup FindFirstGroup(SignalType type)
		{
			// Returns the first group in label order that holds the type, or null.
			return _groups.Find(delegate(ISignalGroup g) { return g.Contains(type); });
		}

		/// <summary>
		/// Finds the specified id.
		/// </summary>
		/// <param name="id">The id.</param>
		public ISignalGroup Find(string id)
		{
			// Uses each group's Matches, so the id may be the name, the label or the name with
			// spaces added.
			return _groups.Find(delegate(ISignalGroup g) { return g.Matches(id); });
		}

		/// <summary>
		/// Internals the add.
		/// </summary>
		/// <param name="group">The group.</param>
		private ISignalGroup InternalAdd(ISignalGroup group)
		{
			// A group whose name matches an existing one is not added; the existing group is
			// returned instead and the argument is discarded.
			ISignalGroup sg=Find(group.Name);
			if(sg!=null)
			{
				return sg;
			}

			_groups.Add(group);
			// Re-sorting after each add keeps enumeration in case-insensitive label order.
			_groups.Sort(Compare);
			sg=group;
			return sg;
		}
		
		/// <summary>
		/// Compares the specified a.
		/// </summary>
		/// <param name="a">A.</param>
		/// <param name="b">The b.</param>
		private static int Compare(ISignalGroup a,ISignalGroup b)
		{
			return string.Compare(a.Label,b.Label,StringComparison.CurrentCultureIgnoreCase);
		}


				#region IEnumerable<ISignalGroup> Members

		public IEnumerator<ISignalGroup> GetEnumerator()
		{
			return _groups.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _groups.GetEnumerator();
		}

		#endregion
	}
}
