/*
 * A UserControl that passes each burn notification on to the XPBurnCD it wraps by calling the
 * matching On... handler. BurnEventRelay calls these methods through BeginInvoke, so they run on
 * the thread that owns this control.
 */
using System;
using System.Windows.Forms;

using BraneRix.XPBurn;

sealed class BurnEventForwarder : UserControl
{
	public BurnEventForwarder(BraneRix.XPBurn.XPBurnCD burner)
	{
		// Forcing the window handle here lets the relay's BeginInvoke calls succeed before the
		// control is ever shown.
		if (!IsHandleCreated)
		{
			CreateHandle();
		}
		this.burner = burner;
	}

    public Boolean IsRecording()
    {
        // The recording state is the burner's aph flag, read at the moment of the call.
        return burner.aph;
    }

	internal void RecorderChange()
	{
		burner.OnRecorderChange();
	}

	internal void AddProgress(Int32 completed, Int32 total)
	{
		burner.OnAddProgres( completed, total);
	}

	internal void BlockProgress(Int32 completed, Int32 total)
	{
        burner.OnBlockProgress( completed, total);
	}

	internal void TrackProgress(Int32 completed, Int32 total)
	{
        burner.OnTrackProgress( completed, total);
	}

	internal void PreparingBurn(Int32 seconds)
	{
        burner.OnPreparingBurn( seconds);
	}

	internal void ClosingDisc(Int32 seconds)
	{
        burner.OnClosingDisc( seconds);
	}

	internal void BurnComplete(UInt32 status)
	{
        burner.OnBurnComplete( status);
	}

	internal void EraseComplete(UInt32 status)
	{
		burner.OnEraseComplete( status);
	}

	internal void BurnFailed(UInt32 status)
	{
        burner.OnBurnFailed(status);
	}
	BraneRix.XPBurn.XPBurnCD burner;
}
