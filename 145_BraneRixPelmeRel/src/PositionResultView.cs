/*
 * Wraps a single 32-pixel position row in a group view, with the axis icon and label set on that
 * row.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel
{
    internal class PositionResultView : GroupView
    {
        public PositionResultView(SleepPlotInfo info) : base(info)
        {
            // Visibility is set to AlwaysWhenActive, unlike the signal-based groups here.
            Visibility = GroupViewVisibility.AlwaysWhenActive;

            var PositionPanel = new PositionView(info, 32)
            {
                AxisImage = Images.Position_24,
                AxisLabel = Strings.Position
            };

            AddChild(PositionPanel);
        }
    }
}
