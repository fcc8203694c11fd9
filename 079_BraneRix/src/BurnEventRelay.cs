/// <summary>
/// Implements IFlagController by relaying each callback to a BurnEventForwarder. The
/// recording-state query is answered at once on the caller's thread. Recorder changes, progress,
/// time estimates and burn completion are instead queued with BeginInvoke, so the XPBurnCD handlers
/// run on the forwarder's thread and the caller does not wait for them.
/// </summary>
sealed class BurnEventRelay : IFlagController
{
	BurnEventForwarder forwarder;

	public BurnEventRelay(BurnEventForwarder forwarder)
	{
		this.forwarder = forwarder;
	}

	public void GetRecordingState(out bool recording)
	{
		recording = forwarder.IsRecording();
	}

	public void NotifyRecorderChange()
	{
		// BeginInvoke depends on the handle the forwarder created in its constructor. The
		// arguments are boxed into the object array in the delegate's parameter order.
		forwarder.BeginInvoke(new BraneRix.XPBurn.NotifyPnPActivity(forwarder.RecorderChange));
	}

	public void ReportAddProgress(int completed, int total)
	{
		forwarder.BeginInvoke(new BraneRix.XPBurn.NotifyCDProgress(forwarder.AddProgress), new object[]{completed, total});
	}

	public void ReportBlockProgress(int completed, int total)
	{
		forwarder.BeginInvoke(new BraneRix.XPBurn.NotifyCDProgress(forwarder.BlockProgress), new object[]{completed, total});
	}

	public void SetRange(int completed, int total)
	{
		// SetRange is routed to the forwarder's TrackProgress with the same two counts.
		forwarder.BeginInvoke(new BraneRix.XPBurn.NotifyCDProgress(forwarder.TrackProgress), new object[]{completed, total});
	}

	public void ReportEstimatedTime(int seconds)
	{
		forwarder.BeginInvoke(new BraneRix.XPBurn.NotifyEstimatedTime(forwarder.PreparingBurn), new object[]{seconds});
	}

	public void ReportClosingDisc(int seconds)
	{
		forwarder.BeginInvoke(new BraneRix.XPBurn.NotifyEstimatedTime(forwarder.ClosingDisc), new object[]{seconds});
	}

	public void ReportBurnComplete(uint status)
	{
		forwarder.BeginInvoke(new BraneRix.XPBurn.NotifyCompletionStatus(forwarder.BurnComplete), new object[]{status});
	}

	public void ReportEraseComplete(uint status)
	{
	}
}
