/*
 * A sheet that can print, optionally with given report content, set up pages and export to a path,
 * signalling both through events.
 */
#region Namespaces

using System;
using BraneRix.ComponentModel;


#endregion

namespace BraneRix.ComponentModel
{
	public interface IPrintableSheet
	{
        event EventHandler SheetPrinted;
        event EventHandler<SheetExportArgs> SheetExported;

        void Print();
		void Print(string reportContent);
        void PageSetup();
		void ShowExportDialog();
		void Export(string path);
        bool CanExport { get; }
        bool CanPrint { get; }
	}
}
