/*
 * Manages stored report templates through a settings provider, listing entries and loading,
 * finding, saving, removing and renaming them. Save, Remove and the entry-based Rename catch and
 * log provider exceptions and return false on failure. They raise ReportsChanged from a finally
 * block, so listeners are notified after every attempt, whether or not it succeeded. Names are
 * trimmed before saving or renaming. Lookups match entries by exact name and category.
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
	public class ReportManager : IReportManager
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(ReportManager));

		private readonly IReportTemplateSettingsProvider _settingsProvider;

		public event EventHandler ReportsChanged;

		public ReportManager(IReportTemplateSettingsProvider settingsProvider)
		{
			_settingsProvider = settingsProvider;
		}

		/// <summary>
		/// Each read asks the provider for a new list; nothing is cached here.
		/// </summary>
		public List<ReportTemplateEntry> Reports => _settingsProvider.GetReportTemplateEntries();

		public List<ReportTemplateEntry> LocalReports => _settingsProvider.GetLocalReportTemplateEntries();

		public List<ReportTemplateEntry> GlobalReports => _settingsProvider.GetGlobalReportTemplateEntries();

		public List<ReportTemplateEntry> FindReportEntries(string name)
		{
			var entries = new List<ReportTemplateEntry>();
			// Names are compared trimmed and case-insensitively. When both the searched name and
			// the entry name contain "aasm" in any case, the bracketed suffix is cut from both
			// first: "Sleep AASM [v2]" and "sleep aasm [v3]" both reduce to "Sleep AASM" and
			// match.
			bool nameAASM = name.ToLower().Contains("aasm");
			foreach (var reportTemplate in Reports)
			{
				var item = reportTemplate.Name.Trim();
				bool itemAASM = item.ToLower().Contains("aasm");
				var text = name.Trim();

				if (nameAASM && itemAASM)
				{
					text = RemoveAASMLabel(name);
					item = RemoveAASMLabel(reportTemplate.Name);
				}

				if (item.Equals(text, StringComparison.OrdinalIgnoreCase))
				{
					entries.Add(reportTemplate);
				}
			}
			return entries;
		}

		public IReportDescription GetReportTemplate(ReportTemplateEntry reportTemplateEntry)
		{
			IReportDescription result;
			try
			{
				result = _settingsProvider.GetReportTemplate(reportTemplateEntry);
			}
			catch (Exception ex)
			{
				// Failures are logged, and null is returned instead of an exception.
				Logger.Error("Failed to get report template " + (reportTemplateEntry?.Name), ex);
				result = null;
			}
			return result;
		}

		public IReportDescription Save(string name, string category, byte[] content)
		{
			IReportDescription reportTemplate = new ReportDescription(name, category, content);
			// A failed save gives null. On success, the stored template is read back by its
			// trimmed name and normalized category.
			if (!Save(reportTemplate))
				return null;
			// The saved template is read back by exact name and category, as normalized by the
			// save.
			return GetReportTemplate(Reports.FirstOrDefault(r => r.Name == reportTemplate.Name && r.Category == reportTemplate.Category));
		}

		public bool Save(IReportDescription description)
		{
			try
			{
				description.Name = description.Name.Trim();
				// A null or whitespace-only category becomes an empty string, so the lookup below
				// matches entries stored with an empty category.
				description.Category = description.Category.IsNullOrWhiteSpace() ? string.Empty : description.Category.Trim();
				// An existing entry with the same name and category is passed to the provider to
				// be replaced. For a new template it is null.
				var reportTemplateEntry = Reports.FirstOrDefault(r => r.Name == description.Name && r.Category == description.Category);
				_settingsProvider.Save(description, reportTemplateEntry);
				return true;
			}
			catch (Exception ex)
			{
				Logger.Error("Failed to save report template " + (description?.Name), ex);
				return false;
			}
			finally
			{
				RaiseReportsChanged();
			}
		}

		public bool Remove(ReportTemplateEntry reportTemplateEntry)
		{
			try
			{
				_settingsProvider.Remove(reportTemplateEntry);
				return true;
			}
			catch (Exception ex)
			{
				Logger.Error("Failed to delete report template " + reportTemplateEntry?.Name, ex);
				return false;
			}
			finally
			{
				RaiseReportsChanged();
			}
		}

		public bool Rename(IReportDescription description, string newName, string newCategory)
		{
			// The entry is looked up by the description's name and category as they are, without
			// trimming. If it is not found, false is returned and no ReportsChanged event is
			// raised.
			ReportTemplateEntry reportTemplateEntry = Reports.FirstOrDefault(r => r.Name == description.Name && r.Category == description.Category);
			if (reportTemplateEntry == null)
			{
				Logger.Error("Failed to rename report template " + (description?.Name));
				return false;
			}
			return Rename(reportTemplateEntry, newName, newCategory);
		}

		public bool Rename(ReportTemplateEntry reportTemplateEntry, string newName, string newCategory)
		{
			try
			{
				// A null newName or newCategory throws here, which is logged and reported as
				// false.
				newName = newName.Trim();
				newCategory = newCategory.Trim();
				_settingsProvider.Rename(reportTemplateEntry, newName, newCategory);
				return true;
			}
			catch (Exception ex)
			{
				Logger.Error("Failed to rename report template " + reportTemplateEntry?.Name, ex);
				return false;
			}
			finally
			{
				RaiseReportsChanged();
			}
		}

		public string GetValidReportName(string wantedName, string category)
		{
			// The suffix is always added to wantedName, counting up from 1. If "Report" and
			// "Report (1)" exist, the result is "Report (2)".
			int suffix = 1;
			string result = wantedName;
			while (ReportExists(result, category))
			{
				result = wantedName + " (" + suffix + ")";
				suffix++;
			}
			return result;
		}

		public bool ReportExists(string name, string category)
		{
			return Reports.Any(r => r.HasIdentification(name, category));
		}

		private static string RemoveAASMLabel(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return name;
			}

			// The text is cut one character before the first "[", dropping the space in front of
			// it: "Sleep AASM [v2]" has "[" at index 11, giving "Sleep AASM". Names without "[" or
			// without "aasm" are returned unchanged.
			var index = name.IndexOf("[");

			if (index > -1 && name.Trim().ToLower().Contains("aasm"))
			{
				return name.Substring(0, Math.Max(0, index - 1)); // must remove a white space too
			}
			return name;
		}

		private void RaiseReportsChanged()
		{
			ReportsChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
