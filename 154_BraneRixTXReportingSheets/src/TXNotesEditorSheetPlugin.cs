/*
 * A plugin that creates TXNotesEditorSheet instances and describes them to the host. The sheet is
 * single-instance, sits in the QC tab category, cannot be closed and has no thumbnail. Every
 * CreateSheet overload passes true for showNotes, so each sheet it creates tries to open on the
 * notes page.
 */
using System;
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.TXReportingSheets
{
    public sealed class TXNotesEditorSheetPlugin : SheetsPlugin
    {
        public override string ID
        {
            get
            {
                // This identifier also serves as the plugin's Name.
                return "BraneRix.TXNotesEditorSheet";
            }
        }

        public override string Name
        {
            get
            {
                return ID;
            }
        }

        public override Version Version
        {
            get
            {
                return new Version(1, 0, 0);
            }
        }

        public override ISheet CreateSheet(IWorkspace workspace)
        {
            // Passing string.Empty makes the sheet use its localized default name.
            return new TXNotesEditorSheet(workspace, string.Empty, true);
        }

        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new TXNotesEditorSheet(workspace, name, true);
        }

        /// <summary>
        /// The data object is cast to IReportDescription. A non-null object of another type throws
        /// InvalidCastException, while null keeps the given or default name.
        /// </summary>
        public override ISheet CreateSheet(IWorkspace workspace, string name, object data)
        {
            return new TXNotesEditorSheet(workspace, name, (IReportDescription) data, true);
        }

        public override Type SheetType
        {
            get
            {
                return typeof(TXNotesEditorSheet);
            }
        }

        public override InstanceCount InstanceCount
        {
            get
            {
                // The host is told to allow only one such sheet at a time.
                return InstanceCount.Single;
            }
        }

        public override SheetCategory Category
        {
            get
            {
                return SheetCategory.QCTab;
            }
        }

        public override Boolean AllowClose
        {
            get
            {
                return false;
            }
        }

        public override Image Thumbnail
        {
            get
            {
                return null;
            }
        }

        public override int GroupCategory
        {
            get { return 100; }
        }
    }
}
