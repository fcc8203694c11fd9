/*
 * Registers a second sheet kind that builds the same TXNotesEditorSheet type with the final flag
 * set to false. It differs from the documents plugin in three ways: sheets it creates cannot be
 * closed, they sit in the RecordingInfo group, and they have their own ID. Each CreateSheet
 * overload passes false, so every sheet created through this plugin gets that setting.
 */
using System;
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.TXReportingSheets
{
    public sealed class TXRecordingInfoheetPlugin : SheetsPlugin
    {
        #region IPlugin members

        public override string ID => "BraneRix.TXRecordingInfoheetSheet";

        public override string Name => ID;

        public override Version Version => new Version(1, 0, 0);

        #endregion

        #region ISheetsPlugin members

        public override ISheet CreateSheet(IWorkspace workspace)
        {
            return new TXNotesEditorSheet(workspace, string.Empty, false);
        }

        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new TXNotesEditorSheet(workspace, name, false);
        }

        public override ISheet CreateSheet(IWorkspace workspace, string name, object data)
        {
            // Data that is not an IReportDescription makes this cast throw; null data is passed
            // through unchanged.
            return new TXNotesEditorSheet(workspace, name, (IReportDescription)data, false);
        }
        /// <summary>
        /// Sheets of this kind report that they cannot be closed.
        /// </summary>
        public override bool AllowClose => false;
        public override Type SheetType => typeof(TXNotesEditorSheet);

        public override InstanceCount InstanceCount => InstanceCount.Multiple;
        public override SheetCategory Category => SheetCategory.ReportingDocument;

        public override Image Thumbnail => null;
        #endregion


        public override int GroupCategory => (int)SheetGroupCategory.RecordingInfo;

    }
}
