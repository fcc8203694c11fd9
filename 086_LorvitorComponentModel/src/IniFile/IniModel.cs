/*
 * Holds the ordered sections of a parsed INI document, finds sections by name ignoring case, and
 * writes the whole document back as text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Lorvitor.ComponentModel.IniFile
{
	public sealed class IniModel : IEnumerable<IniRoot>
	{
		private readonly List<IniRoot> _roots;

		public IniModel()
		{
			_roots = new List<IniRoot>();
		}

		public bool Contains(string name)
		{
			return (Find(name) != null);
		}

		public IniRoot this[string name] => Find(name);

		public IniRoot this[int index] => _roots[index];

		#region IEnumerable<IniRoot> Members

		public int Count => _roots.Count;

		/// <summary>
		/// Returns the first section whose name matches ignoring case, or null; duplicate names can
		/// exist because Add never checks.
		/// </summary>
		public IniRoot Find(string name)
		{
			return _roots.Find(
				 delegate(IniRoot root) { return (String.Compare(root.Name, name, StringComparison.CurrentCultureIgnoreCase) == 0); });
		}

		public IniRoot Add(string name)
		{
			var root = new IniRoot(name);
			_roots.Add(root);
			return root;
		}

		public string GetValueOrEmptyString(string blockName, string keyName)
		{
			var block = this[blockName];
			// Returns an empty string when the section, the key or its value is missing, never
			// null.
			return block?[keyName]?.Value ?? string.Empty;
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			foreach (var root in this)
			{
				// Each section prints its header, its items and a blank line; blank lines are
				// dropped again on parsing.
				sb.AppendLine(root.ToString());
				foreach (var item in root)
				{
					sb.AppendLine(item.ToString());
				}
				sb.AppendLine();
			}
			return sb.ToString();
		}

		#endregion

		#region IEnumerable<IniRoot> Members

		public IEnumerator<IniRoot> GetEnumerator()
		{
			return _roots.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _roots.GetEnumerator();
		}

		#endregion

		internal static void FromString(string profile)
		{
			throw new Exception("The method or operation is not implemented.");

		}
	}
}
