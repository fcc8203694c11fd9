using System;

namespace Lorvitor.ApplicationModel {
	/// <summary>
	/// A sheet that can be printed, exported and set up for pages.
	/// </summary>
	public interface IPrintableSheet {
		event EventHandler SheetPrinted;
		event EventHandler<SheetExportArgs> SheetExported;

		void Print();
		/// <summary>
		/// Prints report content that has already been generated, instead of the sheet itself.
		/// </summary>
		void Print(byte[] reportContent);
		void PageSetup();
		void ShowExportDialog();
		void Export(string path);

		/// <summary>
		/// Outputs a report in PDF format to the specified path.
		/// </summary>
		void GenerateAndExportSilent(string path);

		/// <summary>
		/// CanExport and CanPrint tell callers whether the export and print methods may be used.
		/// </summary>
		bool CanExport { get; }
		bool CanPrint { get; }
	}
}
