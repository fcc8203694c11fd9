/*
 * Stores a report editor sheet as the bytes it saves, and restores or recreates such a sheet from
 * them. The constructor takes the snapshot, and RestoreSheet loads it back into a
 * TXReportEditorSheet. CreateSheetInternal builds the sheet through its plugin or, for four listed
 * plugin IDs, directly.
 */
using System.IO;
using Lorvitor.ApplicationModel;
using BraneRix.TXReportingSheets;

// ReSharper disable once CheckNamespace
namespace BraneRix.TXReportingSheets
{
	[System.Serializable()]
	public class TXReportModel : SheetModel
	{
		private static class Schema
		{
			internal const string PluginID1 = "BraneRix.MarkerReport";
            internal const string PluginID2 = "BraneRix.RodentSleepReport";
            internal const string PluginID3 = "BraneRix.RodentSleepStatisticsReport";
            internal const string PluginID4 = "BraneRix.RodentSleepEpisodes";
		}

		/// <summary>
		/// The snapshot is taken once in the constructor; later edits to the sheet are not in it.
		/// </summary>
		private readonly byte[] _reportData;

		public TXReportModel(TXReportEditorSheet sheet)
			: base(sheet)
		{
			MemoryStream ms = new MemoryStream();
			sheet.Save(ms);
			_reportData = ms.ToArray();
			ms.Close();
		}

		/// <summary>
		/// Sheets of any other type are left alone, and any exception from Load is swallowed.
		/// </summary>
		public override void RestoreSheet(ISheet sheet, bool fuzzyMatching, bool applyOnlyLayout, bool restoreSheetName)
		{
			try
			{
				TXReportEditorSheet editorSheet = sheet as TXReportEditorSheet;
				if (editorSheet != null && _reportData != null)
				{
					using (MemoryStream ms = new MemoryStream(_reportData))
					{
						editorSheet.Load(ms);
					}
				}
			}
			catch
			{
			}
		}

		protected override ISheet CreateSheetInternal(IWorkspace workspace)
		{
			// A sheet from the plugin is marked Loading. If no sheet comes back, only the four
			// listed IDs fall back to a new TXReportEditorSheet, and any other ID returns null.
			ISheetPlugin plugin = workspace.Application.SheetPlugins.FindSheet(this.PluginID);
			ISheet sheet = null;
			if (plugin != null)
			{
				sheet = plugin.CreateSheet(workspace, this.Name, null);

				TXReportEditorSheet reportSheet = sheet as TXReportEditorSheet;
				if (reportSheet != null)
				{
					reportSheet.Loading = true;
				}
			}
			if (sheet == null)
			{
				// fall back to the report editor for legacy report plugin ids
				switch (this.PluginID)
				{
					case Schema.PluginID1:
                    case Schema.PluginID2:
                    case Schema.PluginID3:
                    case Schema.PluginID4:
						return new TXReportEditorSheet(workspace, this.Name);
				}
			}

			return sheet;
		}

	}
}
