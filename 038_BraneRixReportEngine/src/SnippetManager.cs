/*
 * Manages report snippets through a settings provider, listing them sorted by category and then
 * name, and loading, saving, removing and renaming them. Save, Remove and Rename each catch and
 * log provider exceptions and return false on failure. Each raises SnippetsChanged from a finally
 * block, whether or not the call succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.SystemUtilities.Extensions;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.ReportEngine
{
	public class SnippetManager : ISnippetManager
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(SnippetManager));

		private readonly ISnippetSettingsProvider _settingsProvider;

		public event EventHandler SnippetsChanged;

		public SnippetManager(ISnippetSettingsProvider settingsProvider)
		{
			_settingsProvider = settingsProvider;
		}

		/// <summary>
		/// The sorted list is rebuilt from the provider on every read. Categories is derived from
		/// it, as distinct values in sorted order.
		/// </summary>
		public List<SnippetEntry> Snippets => _settingsProvider.GetSnippetEntries().OrderBy(a => a.Category).ThenBy(a => a.Name).ToList();

		public List<string> Categories => Snippets.Select(o => o.Category).Distinct().OrderBy(x => x).ToList();

		public ISnippetDescription GetSnippet(SnippetEntry snippetEntry)
		{
			try
			{
				return _settingsProvider.GetSnippet(snippetEntry);
			}
			catch (Exception ex)
			{
				Logger.Error("Failed to get report snippet " + snippetEntry?.Name, ex);
				// Failures are logged, and null is returned instead of an exception.
				return null;
			}
		}

		public bool Save(string name, string category, byte[] content)
		{
			try
			{
				name = name.Trim();
				// A blank category becomes null here, not an empty string. The match below trims
				// stored names but compares categories exactly, so a null category matches only
				// snippets whose category is null.
				category = category.IsNullOrWhiteSpace() ? null : category.Trim();
				var snippet = Snippets.FirstOrDefault(s => s.Name.Trim() == name && s.Category == category);
				// The matching snippet, or null when there is none, lets the provider tell an
				// overwrite from a new snippet.
				_settingsProvider.Save(name, category, content, snippet);
				return true;
			}
			catch (Exception ex)
			{
				Logger.Error("Failed to save report snippet " + name, ex);
				return false;
			}
			finally
			{
				SnippetsChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public bool Remove(SnippetEntry snippet)
		{
			try
			{
				_settingsProvider.Remove(snippet);
				return true;
			}
			catch (Exception ex)
			{
				Logger.Error("Failed to remove report snippet " + (snippet?.Name), ex);
				return false;
			}
			finally
			{
				SnippetsChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public bool Rename(SnippetEntry snippet, string newName)
		{
			try
			{
				// A null newName throws here, which is logged and reported as false.
				newName = newName.Trim();
				_settingsProvider.Rename(snippet, newName);
				return true;
			}
			catch (Exception ex)
			{
				Logger.Error("Failed to rename report snippet " + (snippet?.Name), ex);
				return false;
			}
			finally
			{
				SnippetsChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public string GetValidSnippetName(string wantedName, string category)
		{
			// The suffix is always added to wantedName, counting up from 1. If "Header" and
			// "Header (1)" exist in the category, the result is "Header (2)".
			int suffix = 1;
			string result = wantedName;
			while (SnippetExists(result, category))
			{
				result = wantedName + " (" + suffix + ")";
				suffix++;
			}
			return result;
		}

		public bool SnippetExists(string name, string category)
		{
			return Snippets.Any(s => s.HasIdentification(name, category));
		}
	}
}
