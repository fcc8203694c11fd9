/*
 * Lets the user measure between two points on a signal by dragging. The first tracking call
 * creates a MeasureXYView, adds it to the canvas foreground layer and fixes its Start at the
 * pressed pixel's time. Every later mouse move sets Stop to the time under the pointer, and the
 * view redraws the measurement from those two times. The constructor clears tool tasks and
 * selections before any tracking starts.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Core;
using BraneRix.SignalSheets.Studies;
using BraneRix.SignalSheets.Drawing;

namespace BraneRix.SignalSheets.Core
{
    public class MeasureXYMouseTask : MouseTask
    {
        private MeasureXYView _view;

        #region Constructor
        public MeasureXYMouseTask( Canvas canvas )
            : base( canvas )
        {
            // Clear tasks and selections imposed by the click
            StudyCanvas.ClearToolTasks();
            StudyCanvas.ClearSelections();
        }
        #endregion
        #region Public Methods
        protected override bool BeginTracking( )
        {
            // The view is created only once per task, so a repeated BeginTracking keeps the first
            // start point.
            if(_view == null)
            {
                _view = new MeasureXYView( StudyCanvas.TimeAxis );
                StudyCanvas.ForegroundLayer.Views.Add( _view );

                // The time is the axis Low plus the span that the pointer's X pixel covers from
                // the axis origin.
                _view.Start = StudyCanvas.TimeAxis.Low + StudyCanvas.TimeAxis.PixelToTimeSpan( CurrentPosition.X );
            }

            return true;
        }

        protected override void KeepTracking()
        {
            _view.Stop = StudyCanvas.TimeAxis.Low + StudyCanvas.TimeAxis.PixelToTimeSpan( (int)CurrentPosition.X );
        }

        protected override void EndTracking()
        {
        }

        protected override void CancelTracking()
        {
        }
        #endregion
        #region Private Members
        SignalCanvas StudyCanvas
        {
            get { return Canvas as SignalCanvas; }
        }
        #endregion
    }
}
