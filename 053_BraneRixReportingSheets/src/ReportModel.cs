using System;

using System.IO;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.ReportEngine;

namespace BraneRix.ReportingSheets {
    /// <summary>
    /// Stores a report viewer sheet in the workspace as the saved report document bytes rather than
    /// the template.
    /// </summary>
    [Serializable()]
    public class ReportModel : SheetModel
    {
        /// <summary>
        /// Identifiers of report plugins whose saved sheets are reopened as plain viewer sheets
        /// when no plugin resolves.
        /// </summary>
        private static class Schema
        {
            public const string PluginID1 = "BraneRix.MarkerReport";
            public const string PluginID2 = "BraneRix.RodentSleepReport";
            public const string PluginID3 = "BraneRix.RodentSleepStatisticsReport";
            public const string PluginID4 = "BraneRix.RodentSleepEpisodes";
        }

        /// <summary>
        /// Saved report document; null when the sheet had no report yet, and then restoring does
        /// nothing.
        /// </summary>
        private readonly byte[] _reportData;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sheet"></param>
        public ReportModel(ReportViewerSheet sheet)
            : base(sheet)
        {
            if (sheet.Report != null)
            {
                // Serialize the report object
                MemoryStream memory1 = new MemoryStream();
                sheet.Report.Document.Save(memory1);
                _reportData = memory1.ToArray();
                memory1.Close();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="fuzzyMatching"></param>
        /// <param name="applyOnlyLayout"></param>
        /// <param name="restoreSheetName"></param>
        public override void RestoreSheet(ISheet sheet, bool fuzzyMatching, bool applyOnlyLayout, bool restoreSheetName)
        {
            // Load errors are swallowed, so a damaged saved report leaves an empty sheet instead
            // of stopping the workspace from loading.
            try
            {
                ReportViewerSheet reportSheet = sheet as ReportViewerSheet;
                if (reportSheet != null && _reportData != null)
                {
                    MemoryStream memory1 = new MemoryStream(_reportData);
                    reportSheet.Load(memory1);
                    memory1.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="workspace"></param>
        /// <returns></returns>
        protected override ISheet CreateSheetInternal(IWorkspace workspace)
        {
            ISheetPlugin plugin = (ISheetPlugin)workspace.Application.SheetPlugins.FindSheet(PluginID);
            ISheet theSheet = null;

            if (plugin != null)
                theSheet = plugin.CreateSheet(workspace, Name, null);

            // Fallback for when the plugin is missing or returns no sheet; only the four known IDs
            // get a viewer sheet, anything else stays null.
            if (theSheet == null)
            {
                switch (PluginID)
                {
                    // Handle a problem with being able to open a previously saved report. Manually check for all of the possible report plugins here.
                    case Schema.PluginID1:
                    case Schema.PluginID2:
                    case Schema.PluginID3:
                    case Schema.PluginID4:
                        return new ReportViewerSheet(workspace, Name);
                    // If a report plugin with those names is found, return a new ReportViewerSheet for that sheet.
                }
            }

            return theSheet;
        }
    }
}
