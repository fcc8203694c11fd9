// Written from its callers, from SignalCanvas's and the views' calls: the mouse tasks that drag out a time
// selection on a signal sheet (SelectionMouseTask) and the absolute-value ruler (AbsouluteValueMouseTask); modelled on
// the part's MeasureXYMouseTask.
using System;
using BraneRix.SignalSheets.Drawing;

namespace BraneRix.SignalSheets.Core
{
	/// <summary>
	/// Two mouse tasks for a SignalCanvas. SelectionMouseTask adds a SelectionView on press and
	/// stretches it from a fixed anchor while the mouse moves. It removes the view if the selection
	/// ends with no length or the drag is cancelled. AbsouluteValueMouseTask adds an
	/// AbsouluteValueView on its first press and then moves that view's Start with the cursor.
	/// </summary>
	public class SelectionMouseTask : MouseTask
	{
		private SelectionView _view;
		private DateTime _anchor;

		public SelectionMouseTask(Canvas canvas) : base(canvas)
		{
		}

		private SignalCanvas StudyCanvas => Canvas as SignalCanvas;

		/// <summary>
		/// The pixel offset is counted from TimeAxis.Low, and the cast drops any fraction of a
		/// pixel.
		/// </summary>
		private DateTime TimeAt(float x) => StudyCanvas.TimeAxis.Low + StudyCanvas.TimeAxis.PixelToTimeSpan((int)x);

		protected override bool BeginTracking()
		{
			_anchor = TimeAt(StartPosition.X);
			_view = new SelectionView(StudyCanvas.TimeAxis);
			_view.SetStartStopTimes(_anchor, _anchor);
			StudyCanvas.AddSelection(_view);
			return true;
		}

		protected override void KeepTracking()
		{
			DateTime at = TimeAt(CurrentPosition.X);
			// Ordering the two times keeps From at or before To, whichever way the mouse is
			// dragged. For example, an anchor at 10:00:05 dragged back to 10:00:02 gives 10:00:02
			// to 10:00:05.
			_view.SetStartStopTimes(at < _anchor ? at : _anchor, at < _anchor ? _anchor : at);
			_view.Redraw();
		}

		/// <summary>A selection of no length is dropped.</summary>
		protected override void EndTracking()
		{
			// A click without movement leaves From equal to To, so the selection is removed.
			if (_view.Duration <= TimeSpan.Zero)
				StudyCanvas.RemoveSelection(_view);
		}

		protected override void CancelTracking()
		{
			StudyCanvas.RemoveSelection(_view);
		}
	}

	public class AbsouluteValueMouseTask : MouseTask
	{
		private AbsouluteValueView _view;

		public AbsouluteValueMouseTask(Canvas canvas) : base(canvas)
		{
		}

		private SignalCanvas StudyCanvas => Canvas as SignalCanvas;

		protected override bool BeginTracking()
		{
			// The view is created and added to the foreground layer only on the first press. Later
			// drags reuse it.
			if (_view == null) {
				_view = new AbsouluteValueView(StudyCanvas.TimeAxis);
				StudyCanvas.ForegroundLayer.Views.Add(_view);
			}
			_view.Start = StudyCanvas.TimeAxis.Low + StudyCanvas.TimeAxis.PixelToTimeSpan(CurrentPosition.X);
			return true;
		}

		protected override void KeepTracking()
		{
			_view.Start = StudyCanvas.TimeAxis.Low + StudyCanvas.TimeAxis.PixelToTimeSpan(CurrentPosition.X);
			_view.Redraw();
		}

		protected override void EndTracking()
		{
		}

		protected override void CancelTracking()
		{
			StudyCanvas.ForegroundLayer.Views.Remove(_view);
		}
	}
}
