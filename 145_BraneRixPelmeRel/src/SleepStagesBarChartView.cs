/*
 * Draws scored sleep-stage blocks for the visible time range, with the marker types and axis label
 * chosen by the active scoring's PSG type, so NAP recordings get the sleep-types label. Each draw
 * queries the active scoring for entries touching the axis range. It then passes those entries,
 * together with the matching event types, to SleepStagesBarChartHelper.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonImages;
using BraneRix.UI.Core;
using System.Drawing;
using System.Linq;
using Lorvitor.CommonStrings;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.PelmeRel
{
    internal class SleepStagesBarChartView : SleepResultView
    {
        public SleepStagesBarChartView(SleepPlotInfo info, int height) : base(info, height)
        {
            AxisLabel = _psgType == PSGType.NAP ? Strings.SleepTypes : Strings.SleepStages;
            AxisImage = Images.SleepStages_24;
        }

        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            // The label is set again on every draw because the PSG type is read from the active
            // scoring each time.
            AxisLabel = _psgType == PSGType.NAP ? Strings.SleepTypes : Strings.SleepStages;
            var area = LayoutBounds;
            base.Draw(canvas, isPrinting);
            // Shrinks the block area by 4 pixels at the top and bottom; for example, a
            // 48-pixel-tall area leaves 40.
            area.Inflate(0, -4);

            IFindResult findResult = Find();
            // With no marker types or no found entries, only the base drawing remains.
            if (!GetMarkerTypes().None() && findResult.Count > 0)
            {
                var eventTypes = GetMarkerTypes()
                    .Select(markerType =>
                        Info.Workspace!.Application.Events.Types[markerType]).ToArray();
                
                SleepStagesBarChartHelper.DrawBlocks(canvas, area, Info.TimeAxis, eventTypes, findResult);
            }
        }

        private IFindResult Find()
        {
            return Info.Workspace!.Recording.Scorings.Active.Find(
                new Period(Info.TimeAxis.Low, Info.TimeAxis.High),
                Period.Relation.ContainsOrIntersectsOrEquals,
                GetMarkerTypes().ToExpression());
        }

        private MarkerType[] GetMarkerTypes()
        {
            return _psgType.GetMarkerTypesForPSGType(true);
        }
    }
}
