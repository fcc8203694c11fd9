using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Describes a collection of reference templates.
	/// </summary>
	/// <remarks>
	/// The collection takes no responsibility to save
	/// changes made to the templates.
	/// </remarks>
	public class ReferenceTemplates : IEnumerable<ReferenceTemplate>
	{
		#region Private Members

		/// <summary>
		/// Gets the reference templates.
		/// </summary>
		/// <value>The reference templates.</value>
		readonly List<ReferenceTemplate> _referenceTemplates = new List<ReferenceTemplate>();

		#endregion
	
		/// <summary>
		/// Gets the number of available reference templates.
		/// </summary>
		/// <value>The count.</value>
		public int Count => _referenceTemplates.Count;

	    /// <summary>
		/// Clears all reference templates from the collection.
		/// </summary>
		public void Clear()
		{
			_referenceTemplates.Clear();
		}

		/// <summary>
		/// Adds the specified reference template to the collection.
		/// </summary>
		/// <param name="template">The template.</param>
		public void Add(ReferenceTemplate template)
		{
			// No duplicate check is made, so two templates may share a name and Find returns the
			// first one.
			_referenceTemplates.Add(template);
		}

		/// <summary>
		/// Removes the specified template.
		/// </summary>
		/// <param name="template">The template.</param>
		/// <returns></returns>
		public bool Remove(ReferenceTemplate template)
		{
			return _referenceTemplates.Remove(template);
		}

		/// <summary>
		/// Removes the template with specified name.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>True if a reference was found and removed.</returns>
		public bool Remove(string name)
		{
			ReferenceTemplate reference = Find(name);
			// Only the first template matching the name is removed.
			return reference != null && _referenceTemplates.Remove(reference);
		}

		/// <summary>
		/// Finds the template with the specified name.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>A reference template instance, or null.</returns>
		public ReferenceTemplate Find(string name)
		{
			// Matching ignores case under the current culture, so results can vary with the thread
			// culture; a null name matches only templates whose Name is null.
			return _referenceTemplates.Find(t => string.Compare(t.Name, name, StringComparison.CurrentCultureIgnoreCase) == 0);
		}

		#region IEnumerable<ReferenceTemplate> Members

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
		/// </returns>
		public System.Collections.Generic.IEnumerator<ReferenceTemplate> GetEnumerator()
		{ return _referenceTemplates.GetEnumerator(); }

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
		/// </returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{ return _referenceTemplates.GetEnumerator(); }

		#endregion

	}
}
