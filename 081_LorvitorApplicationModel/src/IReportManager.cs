/*
 * Manages report templates kept in local and global lists, along with a combined Reports list, and
 * raises ReportsChanged. Templates are found by name and loaded as IReportDescription. They can be
 * saved from raw content or from a description, renamed or removed. Callers can check whether a
 * name and category pair exists or get a valid name for one.
 */
using System;
using System.Collections.Generic;

namespace Lorvitor.ApplicationModel {
	using Lorvitor.ComponentModel;

	public interface IReportManager {
		event EventHandler ReportsChanged;

		List<ReportTemplateEntry> Reports { get; }
		List<ReportTemplateEntry> LocalReports { get; }
		List<ReportTemplateEntry> GlobalReports { get; }

		List<ReportTemplateEntry> FindReportEntries(string name);
		IReportDescription GetReportTemplate(ReportTemplateEntry reportTemplateEntry);

		IReportDescription Save(string name, string category, byte[] content);
		bool Save(IReportDescription description);
		bool Remove(ReportTemplateEntry description);
		bool Rename(IReportDescription description, string newName, string newCategory);
		bool Rename(ReportTemplateEntry description, string newName, string newCategory);
		string GetValidReportName(string wantedName, string category);
		bool ReportExists(string name, string category);
	}
}
