using System.Windows.Forms;

namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// Identifies which shared dialog IDialogs.Show opens.
	/// </summary>
	public enum DialogID
	{
		Aliasing,
		MarkerTypes,
		DerivedSignal,
		RereferencedSignal,
		SelectInputSignal,
		RecordingProperties,
		Properties,
		Periods,
		MarkerNotes,
		RecordingExport,
        Powerbands,
        UploadRecording,
        SignalDownload,
		ColumnProperties, // name 142's MarkerGridSheetControl uses (a grid column's formatting dialog)
	    SignalProperties, SheetProperties, SignalSheetPropertiesDialog, ReferencedSignal, ManageSignals, AddDerivedSignal, OnlineSubjectInfo // names 151's signal sheet uses
	    , Events = MarkerTypes, AddScoringEditor = MarkerTypes, NewFilter = DerivedSignal, NewReference = RereferencedSignal, SubjectInfo = OnlineSubjectInfo // names 151's event list, technician notes (an event type's editor) and signal selection (a new filter or re-reference) use; 144's subject page names the subject's dialog SubjectInfo
	}

	public interface IDialogs
	{
		DialogResult Show(DialogID id);
		/// <summary>
		/// The meaning of data depends on the dialog.
		/// </summary>
		DialogResult Show(DialogID id, object data);
	}
}
