/*
 * Describes the log-viewer sheet to the host: a fixed ID, a localized name, version 2.0.0, the
 * Logs category and no thumbnail. Both CreateSheet overloads build a LogViewerSheet.
 */
using System;
using System.Drawing;

using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms;

namespace BraneRix.LogViewer
{
    public sealed class LogViewerSheetPlugin : SheetsPlugin
    {
        public LogViewerSheetPlugin()
            : base()
        {
        }

        public override string ID
        {
            get { return "BraneRix.LogViewerSheetPlugin"; }
        }

        public override string Name
        {
            get { return BraneRix.ComponentModel.Resources.Resource.Log_Viewer; }
        }

        public override Version Version
        {
            get
            {
                return new Version(2, 0, 0);
            }
        }

        /// <summary>
        /// Passes String.Empty so that the sheet falls back to the localized Log_Viewer name.
        /// </summary>
        public override ISheet CreateSheet(IWorkspace workspace)
        {
            return new LogViewerSheet(workspace, String.Empty);
        }

        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new LogViewerSheet(workspace, name);
        }

        public override Type SheetType
        {
            get { return typeof(LogViewerSheet); }
        }

        public override SheetCategory Category
        {
            get { return SheetCategory.Logs; }
        }

        /// <summary>
        /// No thumbnail image is supplied.
        /// </summary>
        public override System.Drawing.Image Thumbnail
        {
            get { return null; }
        }
    }

}
