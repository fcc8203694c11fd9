using System;
using System.Collections.Generic;

namespace Lorvitor.ApplicationModel {
	using Lorvitor.ComponentModel;

	/// <summary>
	/// Stores snippets by name and category.
	/// </summary>
	public interface ISnippetManager {
		event EventHandler SnippetsChanged;

		List<SnippetEntry> Snippets { get; }
		List<string> Categories { get; }

		ISnippetDescription GetSnippet(SnippetEntry snippetEntry);

		/// <summary>
		/// The bool result reports whether the snippet was saved.
		/// </summary>
		bool Save(string name, string category, byte[] content);

		/// <summary>
		/// Removes snippet from the the snippet manager
		/// </summary>
		bool Remove(SnippetEntry snippetEntry);

		/// <summary>
		/// Permanently changes the name of a snippet
		/// </summary>
		bool Rename(SnippetEntry snippetEntry, string newName);

		/// <summary>
		/// Derives a snippet name from wantedName that can be used in the category.
		/// </summary>
		string GetValidSnippetName(string wantedName, string category);
		bool SnippetExists(string name, string category);
	}
}
