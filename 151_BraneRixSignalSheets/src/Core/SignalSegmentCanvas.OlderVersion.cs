/*
 * Lays out a sheet of signal and hypnogram tracks for a segment sheet, where each track gets a
 * time axis spanning one recording period and cannot be scrolled horizontally. New views are
 * stacked into SignalSegmentViewGroup groups through AddViewToGroup. Within a group only the last
 * view draws the time axis. UpdateWrapper and Reset add or remove a 20-pixel bottom padding that
 * makes room for that axis, and every add or remove path rebalances this padding across the group.
 * DrawTraceGroup paints the per-track value axes and labels, plus a dashed selection frame around
 * the focused track.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using BraneRix.SignalProcessing;

using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Drawing;
using BraneRix.ComponentModel;

using BraneRix.UI.Plugin;
using BraneRix.UI.Core;
using BraneRix.UI.Style;

using BraneRix.SignalSheets;

namespace BraneRix.SignalSheets.Core
{
    public class SignalSegmentCanvas : SignalCanvas
    {
        #region SignalCanvas members

        public SignalSegmentCanvas()
        {
        }

        /// <summary>
        /// Hides the event-marker and overview panes after base initialization, so this canvas
        /// shows only the stacked tracks.
        /// </summary>
        public override void Initialize(ISignalSheet signalSheet)
        {
            base.Initialize(signalSheet);
            AxisPane.EventMarkersPane.Visible = false;
            AxisPane.OverviewPane.Visible = false;
            this.DrawAxisPaneBorders = false;
        }

        /// <summary>
        /// Left empty, so this canvas never loads event markers for the visible range.
        /// </summary>
        protected override void LoadVisibleMarkers(DrawEventArgs args)
        {
        }

        public override bool HScrollEnabled => false;

        protected override void AddLayers()
        {
            base.AddLayers();

            // Sets a 30-pixel right margin and orders the layer's views by time.
            this.SignalLayer.RightMargin = 30;
            this.SignalLayer.SortByTime = true;
        }

        protected override void DrawTraceGroup(Graphics canvas, Pen dividerPen, List<TimeView> traceGroup, Rectangle groupBounds, bool selectedGroup, bool uiRendering, TraceTrackingState trackingState, TimeView mouseOverView)
        {
            int labelLeftMargin = 3;
            int labelWidth = 25;

            // Each trace gets an equal share of the group height, e.g. 150 px over 3 traces gives
            // 50 px each. traceGroup must be non-empty, or this divides by zero.
            int indivHeight = groupBounds.Height / traceGroup.Count;

            Rectangle traceNameRect = groupBounds;
            traceNameRect.Width -= labelWidth;
            traceNameRect.X = groupBounds.X + 8;

            Rectangle selectedTraceGroupRect = Rectangle.Empty;
            Rectangle selectedTraceRect = Rectangle.Empty;
            Font font = new Font(UIConstants.Symbols, 7, FontStyle.Regular);
            var sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            for (int i = 0; i < traceGroup.Count; i++)
            {
                var ts = traceGroup[i];

                Color color = Color.Black;
                bool isFocus = FocusView == ts;

                if (isFocus)
                {
                    color = Color.Blue;
                }

                string label = ts.DisplayLabel;

                traceNameRect.Height = indivHeight;

                Rectangle trackRect = groupBounds;
                // Converts the view's sheet position into viewport coordinates by subtracting the
                // vertical scroll offset.
                trackRect.Y = ts.Bounds.Y - this.YLocation;

                trackRect.Height = ts.Height;
                if (isFocus)
                {
                    // The full track, padding included, is kept for the dashed selection frame.
                    selectedTraceRect = trackRect;
                }

                trackRect.Y += ts.ContentPadding.Top;
                trackRect.Height -= (ts.ContentPadding.Top + ts.ContentPadding.Bottom);
                if (isFocus)
                {
                    // The padded-in content area of the focused track anchors the collapsed-view
                    // indicator image.
                    selectedTraceGroupRect = trackRect;
                }

                // DrawValueAxis returns the pixel width it used. The label takes the rest of the
                // track, inset 8 px: with a 400 px track and a 40 px axis, the label starts at X+8
                // and is 352 px wide.
                int labelWidthU = ts.DrawValueAxis(canvas, trackRect, 1d, Color.Transparent, uiRendering);
                Rectangle trackLabelRect = Rectangle.Truncate(trackRect);
                trackLabelRect.Width -= labelWidthU;
                trackLabelRect.X += 8;
                trackLabelRect.Width -= 8;

                TextFormatFlags flags = TextFormatFlags.NoClipping | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis;
                TextRenderer.DrawText(canvas, label, font, trackLabelRect, color, Color.Transparent, flags);

                traceNameRect.Y += indivHeight;
            }

            sf.Dispose();
            font.Dispose();

            // The selection frame and indicator are drawn only for the selected group and only
            // when rendering to the UI. If no view in the group has focus, both rectangles stay
            // Empty.
            if (selectedGroup)
            {
                if (uiRendering)
                {
                    Rectangle backRect = Rectangle.Truncate(selectedTraceRect);
                    backRect.X = labelLeftMargin;
                    backRect.Width = groupBounds.Width;

                    // The frame starts at the 3 px left margin, spans the group width, and is
                    // grown by 2 px horizontally and 3 px vertically around the track. It is drawn
                    // as a translucent (alpha 90) 4-on-4 dashed line.
                    backRect.Inflate(2, 3);
                    var backPen = new Pen(Color.FromArgb(90, Color.CornflowerBlue));
                    try
                    {
                        backPen.DashStyle = DashStyle.Dash;
                        backPen.DashPattern = new float[] { 4, 4 };
                        canvas.DrawRectangle(backPen, backRect);
                    }
                    finally
                    {
                        ((IDisposable)backPen).Dispose();
                    }
                    canvas.DrawImage(Resources.collapsedViewIndicator, new PointF(selectedTraceGroupRect.X, selectedTraceGroupRect.Y + (selectedTraceGroupRect.Height / 2) - 2));
                }
            }
        }

        protected override void AddMarkerGroupView(IMarkerGroup group)
        {
            // Every path through the loop body ends in break, so only the first period of the
            // sheet gets a view.
            foreach (RecordingPeriod period in this.SegmentSheet.Periods)
            {
                // Create the time axis and data model for this scoring group using the recording times and epoch duration
                var timeAxis = new TimeAxis();
                // The axis minimum is the period start as adjusted by ConstraintToEpochSize, and
                // the maximum is the period end. Low and WindowSpan then show the whole period in
                // one window.
                timeAxis.SetMinMax(Document.Workspace.ConstraintToEpochSize(period.From), period.To);
                timeAxis.Low = period.From;
                timeAxis.WindowSpan = period.Duration;

                // Create a Signal View from the event marker group
                var view = new HypnogramView();
                view.SignalSheet = this.Sheet;
                view.TimeAxis = timeAxis;
                view.DrawTimeAxis = true;

                var wrapper = new SheetViewWrapper(timeAxis, view);

                wrapper.Height = 50;
                view.ViewContainer = wrapper;

                this.SignalLayer.Views.Add(wrapper);

                // This gives the new wrapper the 20 px axis padding, so its 50 px height becomes
                // 70 px before any grouping decision.
                UpdateWrapper(wrapper);

                view.SetScoringGroup(group);

                if (Document.IsLoaded)
                {
                    var isMerged = AddViewToGroup(wrapper);

                    if (!isMerged)
                    {
                        // PlaceNewView receives true only when the view joined no existing group.
                        PlaceNewView(wrapper, true);
                    }
                    else
                    {
                        PlaceNewView(wrapper, false);
                    }
                }
                timeAxis.SetAxisWidth((int)view.Bounds.Width, false);
                view.DrawTimeAxis = true;
                view.DrawBorder = true;
                view.DrawAxisGrid = true;
                // An ungrouped view keeps its own axis and padding. UpdateWrapper does nothing
                // here if the padding is already set.
                if (wrapper.SignalGroup == null)
                {
                    UpdateWrapper(wrapper);
                    view.DrawTimeAxis = true;
                    break;
                }
                //do make group
                foreach (var sv in wrapper.SignalGroup.GroupedViews)
                {
                    Reset(sv);
                    sv.DrawTimeAxis = false;
                }
                var endSV = wrapper.SignalGroup.GroupedViews[wrapper.SignalGroup.GroupedViews.Length - 1];

                UpdateWrapper(endSV);
                endSV.DrawTimeAxis = true;
                break;
            }
            ((SignalSheet)this.Sheet).ChangeRecordingTime();
            ((SignalSheet)this.Sheet).RaiseSignalCollectionChanged();
        }

        protected override void AddSignalView(ISignal signal)
        {
            // Stays null when the sheet has no periods, and FocusView then becomes null.
            TimeView signalView = null;

            foreach (RecordingPeriod period in this.SegmentSheet.Periods)
            {
                // Create the time axis and data model for this scoring group using the recording times and epoch duration
                var timeAxis = new TimeAxis();
                // The time axis is set up the same way as in AddMarkerGroupView, covering the
                // whole first period.
                timeAxis.SetMinMax(Document.Workspace.ConstraintToEpochSize(period.From), period.To);
                timeAxis.Low = period.From;
                timeAxis.WindowSpan = period.Duration;
                signalView = base.InternalAddSignal(signal, timeAxis);
                signalView.Height = 50;
                if (Document.IsLoaded)
                {
                    var isMerged = AddViewToGroup(signalView);

                    if (!isMerged)
                    {
                        PlaceNewView(signalView, true);
                    }
                    else
                    {
                        PlaceNewView(signalView, false);
                    }
                }
                timeAxis.SetAxisWidth(signalView.Width, false);
                signalView.DrawBorder = true;
                signalView.DrawAxisGrid = true;
                // The same padding and axis rebalancing as in AddMarkerGroupView: the view stands
                // alone, or the last member of its group carries the axis.
                if (signalView.SignalGroup == null)
                {
                    UpdateWrapper(signalView);
                    signalView.DrawTimeAxis = true;
                    break;
                }
                else
                {
                    //do make group
                    foreach (var sv in signalView.SignalGroup.GroupedViews)
                    {
                        Reset(sv);
                        sv.DrawTimeAxis = false;
                    }
                    var endSV = signalView.SignalGroup.GroupedViews[signalView.SignalGroup.GroupedViews.Length - 1];

                    UpdateWrapper(endSV);
                    endSV.DrawTimeAxis = true;
                    break;
                }
            }
            // Focus moves to the view just created for the signal.
            FocusView = signalView;
        }

        protected override void RemoveSignalView(ISignal signal)
        {
            // The views are copied to an array because RemoveView changes SignalLayer.Views during
            // the loop.
            var views = this.SignalLayer.Views.ToArray();

            foreach (View view in views)
            {
                var signalView = view as TimeView;

                if (signalView != null)
                {
                    // A zero result from SignalUtility.Compare counts as the same signal, so every
                    // matching view is removed.
                    if (SignalUtility.Compare(signalView.Signal, signal) == 0)
                    {
                        RemoveView(signalView);
                    }
                }
            }
        }

        protected override void RemoveMarkerGroupFromView(IMarkerGroup group)
        {
            var views = this.SignalLayer.Views.ToArray();

            foreach (View view in views)
            {
                var signalView = view as TimeView;

                if (signalView != null)
                {
                    if (signalView.MarkerGroup != null)
                    {
                        // Views are matched by group name, so every view whose marker group shares
                        // that name is removed.
                        if (signalView.MarkerGroup.Name == group.Name)
                        {
                            RemoveView(signalView);
                        }
                    }
                }
            }
        }

        protected override void RemoveMarkerKeyFromView(MarkerKey key)
        {
            var views = ((ISignalCanvas)this).Views;

            foreach (var sheetView in views)
            {
                if (sheetView.MarkerKey != null && key.CompareTo(sheetView.MarkerKey) == 0)
                {
                    RemoveView(sheetView as TimeView);
                }
            }
        }

        protected override void RemoveView(TimeView view)
        {
            // The group is read before the base removal, so its remaining members can be re-laid
            // out afterwards.
            var group = view.SignalGroup;
            base.RemoveView(view);
            if (group != null)
            {
                foreach (var timeView in group.GroupedViews)
                {
                    timeView.DrawTimeAxis = false;
                    Reset(timeView);
                }
                // If members remain, the new last member takes over the time axis and its 20 px
                // padding.
                if (group.GroupedViews.Length > 0)
                {
                    group.GroupedViews[group.GroupedViews.Length - 1].DrawTimeAxis = true;
                    UpdateWrapper(group.GroupedViews[group.GroupedViews.Length - 1]);
                }
            }
        }

        #endregion

        #region HypnSheetCanvas members

        public override long XLocation
        {
            get
            {
                return base.XLocation;
            }
            // Assignments are ignored, which keeps the horizontal position fixed at the base
            // value, matching HScrollEnabled being false.
            set
            {
            }
        }

        public SignalSegmentSheet SegmentSheet
        {
            // The cast throws if Sheet is not a SignalSegmentSheet.
            get { return (SignalSegmentSheet)this.Sheet; }
        }

        protected override bool AddViewToGroup(TimeView inView)
        {
            ISheetView view = inView;

            if (view == null)
            {
                return false;
            }

            // Each other view is tried as a merge target. A view without a group first gets a new
            // SignalSegmentViewGroup containing just itself, so IsPartOfGroup can be asked.
            foreach (TimeView otherView in SignalLayer.Views)
            {
                if (otherView != view && otherView != null)
                {
                    if (otherView.SignalGroup == null)
                    {
                        otherView.SignalGroup = new SignalSegmentViewGroup();
                        otherView.SignalGroup.AddToGroup(otherView);
                    }
                    // On a match, the new view joins that group and shares it. It also loses its
                    // axis padding and time axis, the group is rearranged, and the search stops.
                    if ((otherView.SignalGroup != null) && otherView.SignalGroup.IsPartOfGroup(view))
                    {
                        otherView.SignalGroup.AddToGroup(view);
                        view.SignalGroup = otherView.SignalGroup;
                        Reset(view);
                        view.DrawTimeAxis = false;
                        view.SignalGroup.ArrangeGroup();
                        return true;
                    }
                    // A group holding only its own owner is dropped again, so views that merged
                    // with nothing are left without a group.
                    if ((otherView.SignalGroup != null) && otherView.SignalGroup.GroupedViews.Length <= 1)
                    {
                        otherView.SignalGroup = null;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Undoes UpdateWrapper. If a bottom padding is present, all padding is cleared and the
        /// height shrinks by 20, e.g. 70 px back to 50 px.
        /// </summary>
        private void Reset(ISheetView b)
        {
            if (b.ContentPadding.Bottom != 0)
            {
                b.ContentPadding = Padding.Empty;
                b.SetPositionHeight(b.YPosition, (b.Height - 20));
            }
        }

        private void UpdateWrapper(ISheetView b)
        {
            // The zero-bottom check makes repeated calls harmless: the padding and the 20 px
            // height increase are applied only once until Reset removes them.
            if (b.ContentPadding.Bottom == 0)
            {
                b.ContentPadding = new Padding(0, 0, 0, 20);
                b.SetPositionHeight(b.YPosition, (b.Height + 20));
            }
        }

        #endregion
    }
}
