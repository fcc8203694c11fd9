/*
 * Builds the flow limitation lane of the sleep plot. It stacks two children: a strip of breath
 * limitation periods, and below it a view of the nasal cannula flattening signal scaled from 0.05
 * to 0.35. Fixed Normal, Mild and Severe labels go on the lane axis. Before the children paint,
 * two faint reference lines are drawn across the flattening view at 0.15 and 0.1.
 */
using System.Collections.Generic;
using System.Drawing;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.DataEngine;
using BraneRix.PelmeRel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;

namespace BraneRix.PelmeRel
{
    internal class FlowLimitationResultView : GroupView
    {
        private readonly SignalView _flatteningView;

        public FlowLimitationResultView(SleepPlotInfo info)
            : base(info)
        {
            AxisLabel = Strings.FlowLimitation;
            AxisImage = Images.FlowLimitation_24;
            Visibility = GroupViewVisibility.ActiveAndAnySignalViewVisible;

            var flView = new PeriodView(Info, 10, Color.FromArgb(120, Color.SaddleBrown), FullTypes.Breath.Limitation, true)
            {
                AutoArrange = false,
                YMargin = 19,
            };
            // Added before the flattening view so it is the first child of the group.
            AddChild(flView);

            _flatteningView = new SignalView(Info, 48);
            _flatteningView.ValueAxis.SetLowHigh(0.05, 0.35);
            AddChild(_flatteningView);
            // The view receives the lookup method itself rather than a signal, so GetSignal is
            // called to find the flattening signal in the current recording.
            _flatteningView.Initialize(GetSignal);

            // The tick positions are fixed fractions and do not follow the flattening view's value
            // axis.
            AxisTicks = new List<(string label, double y)>()
            {
                (Strings.Normal, 0.16666666666666663),
                (Strings.Mild, 0.6666666666666666),
                (Strings.Severe, 0.8333333333333333),
            };
        }

        private ISignal GetSignal()
        {
            return Info.Workspace.Recording.Signals[SignalType.Parse("Resp.Flattening", "Cannula.Nasal")];
        }

        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            // The guard lets Draw exit early if it runs before the constructor has assigned the
            // flattening view.
            if (_flatteningView == null)
            {
                return;
            }
            var bounds = _flatteningView.Bounds;

            foreach (var value in new[] { 0.15f, 0.1f })
            {
                // ValueToPixel gives an offset inside the view, so the view's top (bounds.Y) is
                // added to place the line on the group canvas.
                var y = _flatteningView.ValueAxis.ValueToPixel(value);

                using (var linePen = new Pen(Color.FromArgb(70, Color.CornflowerBlue)))
                {
                    canvas.DrawLine(linePen,
                    new PointF(0, bounds.Y + y - 1),
                    new PointF(bounds.Right, bounds.Y + y - 1));
                }
            }

            // The reference lines are drawn first so the children paint over them.
            base.Draw(canvas, isPrinting);
        }
    }
}
