/*
 * Shows the RIP phase signal in a single 32-pixel signal row whose value axis is fixed from 0 to
 * 360.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel
{
	class RipPhaseResultView : GroupView
	{
		public RipPhaseResultView(SleepPlotInfo info)
			: base(info)
		{
            AxisLabel       = Properties.Resources.RIPPhase;
            AxisImage       = Images.RipPhase_24;
            Visibility      = GroupViewVisibility.ActiveAndAnySignalViewVisible;

			SignalView signalView = new SignalView(Info, 32);
			// Unlike the pressure rows, this range is set once and never taken from the signal's
			// own values.
			signalView.ValueAxis.SetLowHigh(0, 360);
			AddChild(signalView);
			signalView.Initialize(GetPhaseSignal);
		}

		private ISignal GetPhaseSignal()
		{
			// The signal comes straight from the workspace with no rescaling.
			return SignalUtility.GetRIPPhaseSignal(Info.Workspace);
		}
	}
}
