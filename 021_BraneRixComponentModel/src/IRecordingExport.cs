/*
 * Writes signals, markers and recording info for one period to a path, blocking or asynchronously,
 * with start, progress and finish events and cancellation.
 */
namespace BraneRix.ComponentModel
{
	#region Namespaces

	using System;


	#endregion

    public interface IRecordingExport
	{
		event EventHandler<ExportEventArgs> ExportStarted;
		event EventHandler<ExportEventArgs> ProgressUpdate;
		event EventHandler<ExportEventArgs> ExportFinished;
		
		void Export( string path, IRecordingInfo info, ISignal[] signals, IFindResult markers, Period period );
	    void ExportAsync( string path, IRecordingInfo info, ISignal[] signals, IFindResult markers, Period period );
        void Cancel();
	    bool IsExporting { get; }
	}
}
