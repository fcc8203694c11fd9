/*
 * Extends IPrintableSheet with a report that runs to a byte array and can be regenerated. It
 * carries a name, category, description, path, edit action and a write-only recording period.
 */
using System;

namespace Lorvitor.ApplicationModel {
	using Lorvitor.ComponentModel;

	public interface IReportSheet : IPrintableSheet {
		event EventHandler RunCompleted;

		event EventHandler RegenerateReport;

		RecordingPeriod RecordingPeriod { set; }

		string Name { get; set; }
		string Category { get; set; }

		byte[] Run();
		void Regenerate();

		IReportDescription ReportDescription { get; set; }
		string ReportPath { get; set; }

		EditAction Action { get; set; }
	}
}
