/*
 * Registers a sheet kind whose every CreateSheet overload builds a TXNotesEditorSheet with the
 * final flag set to true. It allows several instances and files the sheet under the
 * reporting-document category and the Document group.
 */
using System;
using System.Drawing;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.TXReportingSheets
{
	public sealed class TXDocumentsShetPlugin : SheetsPlugin
	{
		#region IPlugin members

		public override string ID => "BraneRix.TXDocumentsSheet";

		public override string Name => ID;

        public override Version Version => new Version(1, 0, 0);

        #endregion

        #region ISheetsPlugin members

        public override ISheet CreateSheet(IWorkspace workspace)
		{
			return new TXNotesEditorSheet(workspace, string.Empty, true);
		}

		public override ISheet CreateSheet(IWorkspace workspace, string name)
		{
			return new TXNotesEditorSheet(workspace, name, true);
		}

		public override ISheet CreateSheet(IWorkspace workspace, string name, object data)
		{
			// A data object that is not an IReportDescription throws InvalidCastException here; a
			// null data value passes the cast unchanged.
			return new TXNotesEditorSheet(workspace, name, (IReportDescription)data, true);
		}

		public override Type SheetType => typeof(TXNotesEditorSheet);

		public override InstanceCount InstanceCount => InstanceCount.Multiple;
        public override SheetCategory Category => SheetCategory.ReportingDocument;
        public override Image Thumbnail => null;
        #endregion


        /// <summary>
        /// The enum value is cast to int because the base class exposes the group category as an
        /// integer.
        /// </summary>
        public override int GroupCategory => (int)SheetGroupCategory.Document;
    }
}
