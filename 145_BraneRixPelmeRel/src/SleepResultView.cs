/*
 * Base for sleep result tracks that shows or hides itself depending on whether the active scoring
 * has sleep events in the visible time range. When an analysis starts on a loaded workspace, it
 * subscribes to SleepEventAdded. The first added event recomputes Visible and unsubscribes, and
 * the flag keeps at most one subscription at a time. Completed work items request an axis redraw.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ScoringEngine.Core;
using BraneRix.UI.Forms.ResultView;
using System;

namespace BraneRix.PelmeRel
{
    internal class SleepResultView : ResultView, IWorkDone
    {
        protected bool ObservingSleepEventsFromAnalysis;

        public SleepResultView(SleepPlotInfo info, int height) : base(info, height)
        {
            Info.Workspace.Analysis.AnalysisStarted += OnAnalysisStarted;
        }

        public override void Dispose()
        {
            // Without a workspace nothing is unsubscribed; removing a handler that was never added
            // does nothing for standard .NET events.
            if (Info.Workspace == null)
            {
                return;
            }

            Info.Workspace.Periods.SleepEventAdded -= OnSleepEventAdded;
            Info.Workspace.Analysis.AnalysisStarted -= OnAnalysisStarted;
        }

        public override void Clear()
        {
        }

        public void WorkDone(object workItem)
        {
            Info.RaiseViewAxisNeedsRedrawing(this);
        }

        private void OnAnalysisStarted(object sender, AnalysisEventArgs e)
        {
            // The flag prevents a second subscription when another analysis starts before any
            // sleep event has arrived.
            if (Info.Workspace?.IsLoaded != true || ObservingSleepEventsFromAnalysis)
            {
                return;
            }

            Info.Workspace.Periods.SleepEventAdded += OnSleepEventAdded;
            ObservingSleepEventsFromAnalysis = true;
        }

        private void OnSleepEventAdded(object sender, EventArgs e)
        {
            Visible = IsScoringAvailable;
            Info.Workspace.Periods.SleepEventAdded -= OnSleepEventAdded;
            ObservingSleepEventsFromAnalysis = false;
        }

        internal PSGType _psgType => Info.Workspace!.Recording.Scorings.Active.FindPSGType();

        /// <summary>
        /// True when the active scoring holds at least one Sleep entry that touches the span from
        /// the time axis Low to High.
        /// </summary>
        internal bool IsScoringAvailable =>
            !Info.Workspace!.Recording.Scorings.Active.Find(
                    period:
                        new Period(Info.TimeAxis.Low, Info.TimeAxis.High),
                    relation:
                        Period.Relation.ContainsOrIntersectsOrEquals,
                    expression: Types.Sleep)
                .IsEmpty;
    }
}
