/*
 * Identifiers for the application's standard dialogs, and an interface that shows one, optionally
 * with data, returning the WinForms dialog result.
 */
using System.Windows.Forms;

namespace Lorvitor.ApplicationModel
{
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
		ColumnProperties,
	    /// <summary>
	    /// The aliases that follow share values with earlier members, so Events and MarkerTypes are
	    /// the same dialog ID and Show cannot tell them apart.
	    /// </summary>
	    SignalProperties, SheetProperties, SignalSheetPropertiesDialog, ReferencedSignal, ManageSignals, AddDerivedSignal, OnlineSubjectInfo
	    , Events = MarkerTypes, AddScoringEditor = MarkerTypes, NewFilter = DerivedSignal, NewReference = RereferencedSignal, SubjectInfo = OnlineSubjectInfo
	}

	public interface IDialogs
	{
		DialogResult Show(DialogID id);
		DialogResult Show(DialogID id, object data);
	}
}
