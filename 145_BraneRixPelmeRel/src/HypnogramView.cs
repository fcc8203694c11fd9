/*
 * Draws a hypnogram as a histogram of stage markers across the visible time axis. On each draw it
 * takes the PSG type of the active scoring and gets the marker types for that type. It resolves
 * each marker type to an application event type and queries the active scoring for matching events
 * within the axis range.
 */
using System.Drawing;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ScoringEngine.Core.Settings;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Result view containing the information displayed in the "basics" section of the results.
    /// </summary>
    internal class HypnogramView:SleepResultView
    {

        public HypnogramView(SleepPlotInfo info, int height) : base(info, height)
        {
            AxisLabel = Resources.Strings.SleepHypnogram;
            AxisImage = Images.SleepStages_24;
        }

        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            var psgType = Info.Workspace.Recording.Scorings.Active.FindPSGType();
            // The bounds are captured before base.Draw, so the histogram uses the layout area as
            // it stood on entry.
            var rect = LayoutBounds;
            base.Draw(canvas, isPrinting);
            // Shrinks the rectangle by 4 at the top and 4 at the bottom, so a height of 48 leaves
            // 40 for the histogram.
            rect.Inflate(0, -4);
            var markerTypes = ScoringUtilities.GetMarkerTypesForPSGType(psgType, true);
            var availableEventTypes = Info.Workspace.Application.Events.Types;
            var types = markerTypes.Select(markerType => availableEventTypes[markerType]).ToArray();
            var result = ((IFinder)Info.Workspace.Recording.Scorings.Active).Find(new Period(Info.TimeAxis.Low, Info.TimeAxis.High),
                Period.Relation.OverlappingPartly, markerTypes.ToExpression()); 
            HistogramHelper.DrawHistogram(canvas, rect, Info.TimeAxis, types, result);
        }
    }
}
