/*
 * Represents one INI section: a trimmed name plus name=value items kept in insertion order, looked
 * up by name ignoring case.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.IniFile
{
	public sealed class IniRoot : IEnumerable<IniItem>
	{
		private readonly List<IniItem> _items;
		private string _name;

		public IniRoot(string name)
		{
			_name = name.Trim();
			_items = new List<IniItem>();
		}

		public bool Contains(string name)
		{
			return (Find(name) != null);
		}

		public string Name
		{
			get => _name; set => _name = value.Trim();
		}

		public IniItem this[string name] => Find(name);

		public IniItem this[int index] => _items[index];

		public int Count => _items.Count;

		public IniItem Find(string name)
		{
			// Yields the first item whose name matches under a current-culture ignore-case
			// comparison, or null when none does, so the string indexer returns null for an
			// unknown key.
			return _items.Find(
				 delegate(IniItem item) { return (String.Compare(item.Name, name, StringComparison.CurrentCultureIgnoreCase) == 0); });
		}

		public IniItem Add(string name, string value)
		{
			// An item whose name already exists is appended as well.
			var item = new IniItem(name, value);
			_items.Add(item);
			return item;
		}

		public override string ToString()
		{
			return "[" + _name + "]";
		}
		#region IEnumerable<IniItem> Members
		public IEnumerator<IniItem> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		#endregion
	}
}
