/*
 * Supplies the report viewer sheet to the sheets framework as a plugin with a fixed identity,
 * display name, version and Report category. Each CreateSheet overload builds a ReportViewerSheet.
 * The overload that takes data picks the constructor and settings from the type of that data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.DataEngine;
using BraneRix.ReportEngine;
using BraneRix.UI.Core;

using BraneRix.UI.Forms;

namespace BraneRix.ReportingSheets
{
    public partial class ReportViewerSheetPlugin : SheetsPlugin
    {
        
        #region ID

        public override string ID { get { return "BraneRix.ReportViewer"; } }

        #endregion
        #region Name

        public override string Name
        {
            get { return CommonStrings.Strings.ReportViewerName; }
        }

        #endregion
        #region Version

        public override Version Version { get { return new Version(1, 0, 0); } }

        #endregion
        #region CreateSheet

        public override ISheet CreateSheet(IWorkspace workspace)
        {
            // Delegates to the named overload with an empty name, so both paths construct sheets
            // the same way.
            return CreateSheet(workspace, string.Empty);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="workspace"></param>
        /// <returns></returns>
        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new ReportViewerSheet(workspace, name);
        }

        /// <summary>
        /// The report Workspace.DisplayReport hands on: a template, a template with its period, or a report's path.
        /// </summary>
        public override ISheet CreateSheet(IWorkspace workspace, string name, object data)
        {
            // Checks run in order: a report description, then a report paired with its period,
            // then a path. The name argument is ignored in the first two cases.
            if (data is IReportDescription report)
                return new ReportViewerSheet(workspace, report);
            if (data is KeyValuePair<IReportDescription, RecordingPeriod> reportInPeriod)
                return new ReportViewerSheet(workspace, reportInPeriod.Key) { RecordingPeriod = reportInPeriod.Value };
            // Anything else falls through here; "as" yields null for non-strings, so data of 5 or
            // null gives a sheet with a null ReportPath.
            var sheet = new ReportViewerSheet(workspace, name);
            sheet.ReportPath = data as string;
            return sheet;
        }

        #endregion
        #region Category

        public override SheetCategory Category
        {
            get { return SheetCategory.Report; }
        }

        #endregion
        #region Thumbnail

        /// <summary>
        /// Not currently used.
        /// </summary>
        public override System.Drawing.Image Thumbnail { get { return null; } }

        #endregion
        #region SheetType

        public override Type SheetType
        {
            // Matches the concrete type every CreateSheet overload returns.
            get { return typeof(ReportViewerSheet); }
        }
        
        #endregion

    }
}
