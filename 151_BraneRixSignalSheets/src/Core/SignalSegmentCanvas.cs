using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Core;
using BraneRix.SignalSheets.Model;
using BraneRix.SignalSheets.Actions;
using BraneRix.SignalSheets.UI.Docks;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms;
using BraneRix.SignalSheets.Drawing.Graphs;
using BraneRix.SignalSheets.Properties;
using Strings = BraneRix.CommonStrings.Strings;
using View = BraneRix.SignalSheets.Drawing.View;
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Core;


namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// SignalCanvas is the the Signal Sheet user interface for scrolling TimeView and
    /// overview views, displaying the vertical time grid lines and the signale sheet background, and
    /// for managing the ISheetView hittesting for left and right edge dragging.
    /// 
    /// Main layers in SignalView control:
    /// SignalSheet - in SosDocument
    ///   -->BackgroundLayer - background graph view, overview grid and timeaxis
    ///   -->SignalLayer - TimeView and signal overview views
    ///   -->TimeLayer - Time grid lines layer, gets TimeView from BackgroundLayer
    ///   -->SystemLayer - hosts the ToolTip object
    /// </summary>
    public class SignalSegmentCanvas : SignalCanvas
    {
        /// <summary>
        /// Segment sheets show no shared time axis or scoring strip; each period view draws its own
        /// axis.
        /// </summary>
        public override void Initialize(ISignalSheet signalSheet)
        {
            base.Initialize(signalSheet);

            BackgroundLayer.TimeAxisView.Visible = false;
            BackgroundLayer.ScoringView.Visible = false;
            DrawAxisPaneBorders = false;
        }

        /// <summary>
        /// Loads the CreatorInfo structures for visible markers for this frame.
        /// </summary>
        /// <param name="args"></param>
        protected override void LoadVisibleMarkers(DrawEventArgs args)
        {
        }

        /// <summary>
        /// Gets a value indicating whether the horizontal scroll is enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if horizontal scroll is enabled; otherwise, <c>false</c>.
        /// </value>
        public override bool HScrollEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the layers for background graphs, time axis, signals, and widgets.
        /// </summary>
        protected override void AddLayers()
        {
            base.AddLayers();
            // 30 pixels on the right leave room for the value axis and the focus arrow.
            SignalLayer.RightMargin = 30;
            SignalLayer.SortByTime = true;
        }

        /// <summary>
        /// Draws the trace labels, the value axis of each trace and, when the group is selected in
        /// the UI, a dashed box around the focus trace.
        /// </summary>
        protected override void DrawTraceGroup(Graphics canvas, Pen dividerPen, List<TimeView> traceGroup, Rectangle groupBounds, bool selectedGroup, bool isSheetSelected, bool uiRendering, TraceTrackingState trackingState, TimeView mouseOverView)
        {
            int bkgdShift = 3;
            int numSignals = traceGroup.Count;
            // The view height is an even share of the group height. An empty traceGroup would
            // divide by zero here.
            int viewHeight = groupBounds.Height / numSignals;
            Rectangle viewBounds = groupBounds;
            viewBounds.Width -= 25;
            viewBounds.X = groupBounds.X + 8;
            Rectangle focusViewTrackingRect = Rectangle.Empty; //for current signalview
            Rectangle selectedGroupHighlightRect = Rectangle.Empty;  //for background highlight bar

            Font stringFont = new Font("Tahoma", 7);
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Near;
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;

            int offset = 0;
            for (int x = 0; x < traceGroup.Count; x++)
            {
                TimeView traceView = traceGroup[x];
                Color fontColor = Color.Black;
                bool showFocus = FocusView == traceView;
                if (showFocus)
                    fontColor = Color.Blue;
                string strTrace = traceView.DisplayLabel;
                
                viewBounds.Height = viewHeight;

                Rectangle containerBounds = groupBounds;
                // Bounds are in sheet coordinates; subtracting YLocation gives the scrolled
                // on-screen position.
                containerBounds.Y = traceView.Bounds.Y - YLocation;
                containerBounds.Height = traceView.Height;
                // The highlight spans the full trace height with its padding; the tracking
                // rectangle below excludes padding, so the arrow centres on the trace content.
                if (showFocus)
                    selectedGroupHighlightRect = containerBounds;

                containerBounds.Y += traceView.ContentPadding.Top;
                containerBounds.Height -= traceView.ContentPadding.Top + traceView.ContentPadding.Bottom;

                if (showFocus) 
                    focusViewTrackingRect = containerBounds;

                int vaWidth = traceView.DrawValueAxis(canvas, containerBounds, 1, Color.Transparent, uiRendering);

                Rectangle stringDisplayBounds = Rectangle.Truncate(containerBounds);
                stringDisplayBounds.Width -= vaWidth;
                // The label is indented 8 pixels and narrowed by the value axis width, so the text
                // never overlaps the axis.
                stringDisplayBounds.X += 8;
                stringDisplayBounds.Width -= 8;
                TextFormatFlags TruncateWithEllipsis = TextFormatFlags.NoClipping | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis;
                TextRenderer.DrawText(canvas, strTrace, stringFont, stringDisplayBounds, fontColor, Color.Transparent, TruncateWithEllipsis);
                viewBounds.Y += viewHeight;
            }
            stringFormat.Dispose();
            stringFont.Dispose();

            if (selectedGroup 
                && uiRendering
                )
            {
                Rectangle groupSelectionRect = Rectangle.Truncate(selectedGroupHighlightRect);
                groupSelectionRect.X = bkgdShift;
                groupSelectionRect.Width = groupBounds.Width;
                // Enlarges the box by 2 pixels each side and 3 pixels top and bottom, so the dash
                // does not touch the trace.
                groupSelectionRect.Inflate(2, 3);
                using (Pen focuslinePen = new Pen(Color.FromArgb(90, Color.CornflowerBlue)))
                {
                    focuslinePen.DashStyle = DashStyle.Dash;
                    focuslinePen.DashPattern = new float[] { 4.0F, 4.0F };
                    canvas.DrawRectangle(focuslinePen, groupSelectionRect);
                }
                canvas.DrawImage(Resources.leftArrow1, new PointF(focusViewTrackingRect.X, focusViewTrackingRect.Y + (focusViewTrackingRect.Height / 2) - 2));

            }


        }
        
        /// <summary>
        /// Adds the marker group view.
        /// </summary>
        /// <param name="group">The group.</param>
        protected override void AddMarkerGroupView(IEventGroup group)
        {
            // Only the first period is used; every path through the body ends in break.
            foreach(RecordingPeriod period in SegmentSheet.Periods)
            {
                TimeAxis axis = new TimeAxis();
                // The axis minimum is snapped with ConstraintToEpochSize while the visible window
                // starts exactly at the period start.
                axis.SetMinMax(Document.Workspace.ConstraintToEpochSize(period.From), period.To);

                axis.Low = period.From;
                axis.WindowSpan = period.Duration;

                HypnogramView view = new HypnogramView();
                view.SignalSheet = this.Sheet;
                view.TimeAxis = axis;
                view.DrawTimeAxis = true;
                SheetViewWrapper viewWrapper = new SheetViewWrapper(axis, view);
                viewWrapper.Height = 50;
                view.ViewContainer = viewWrapper;
                SignalLayer.Views.Add(viewWrapper);
                AddPadding(viewWrapper);

                // Sets group and configures layout flow into views layers
                view.SetScoringGroup(group);
                // Grouping and placement only happen once the document has loaded; views added
                // while loading are laid out afterwards.
                if (Document.IsLoaded)
                {
                    if (!AddViewToGroup(viewWrapper))
                        PlaceNewView(viewWrapper);
                    else
                        PlaceNewView(viewWrapper, false); //don't propogate y change to group given its already been set by the group 
                }
                // The axis width must follow the view width, which is only known after placement.
                axis.SetAxisWidth((int)view.Bounds.Width, false);

                view.DrawTimeAxis = true;
                view.DrawBorder = true;
                view.DrawAxisGrid = true;

                // An ungrouped view keeps its own axis and the 20-pixel padding underneath it.
                if (viewWrapper.SignalGroup == null)
                {
                    AddPadding(viewWrapper);
                    view.DrawTimeAxis = true;
                    break;
                }

                // Inside a group only the lowest view draws the time axis and carries the padding;
                // the rest are packed without it.
                foreach (ISheetView grouped in viewWrapper.SignalGroup.GroupedViews)
                {
                    RemovePadding(grouped);
                    grouped.DrawTimeAxis = false;
                }
                ISheetView last = viewWrapper.SignalGroup.GroupedViews[viewWrapper.SignalGroup.GroupedViews.Length - 1];
                AddPadding(last);
                last.DrawTimeAxis = true;
                break;
            }
            ((SignalSheet)Sheet).RaiseEmptyStateChanged();
            ((SignalSheet)Sheet).RaiseSignalCollectionChanged();

        }

        /// <summary>
        /// Adds the signal view.
        /// </summary>
        /// <param name="signal">The signal.</param>
        protected override void AddSignalView (ISignal signal)
        {
            TimeView view = null;

            foreach (RecordingPeriod period in SegmentSheet.Periods)
            {
                TimeAxis axis = new TimeAxis();
                axis.SetMinMax(Document.Workspace.ConstraintToEpochSize(period.From), period.To);

                axis.Low = period.From;
                axis.WindowSpan = period.Duration;

                view = InternalAddSignal(signal, axis);
                view.Height = 50;

                // Sets group and configures layout flow into views layers
                if (Document.IsLoaded)
                {
                    if (!AddViewToGroup(view))
                        PlaceNewView(view);
                    else
                        PlaceNewView(view, false); //don't propogate y change to group given its already been set by the group 
                }
                // need to set this axis width to view width after addview or initialization here
                axis.SetAxisWidth(view.Width, false);

                view.DrawBorder = true;
                view.DrawAxisGrid = true;
                if (view.SignalGroup == null)
                {
                    AddPadding(view);
                    view.DrawTimeAxis = true;
                    break;
                }

                foreach (ISheetView grouped in view.SignalGroup.GroupedViews)
                {
                    RemovePadding(grouped);
                    grouped.DrawTimeAxis = false;
                }
                ISheetView last = view.SignalGroup.GroupedViews[view.SignalGroup.GroupedViews.Length - 1];
                AddPadding(last);
                last.DrawTimeAxis = true;
                break;
            }

            // Only the view for the first period is created, so that view becomes the focus.
            FocusView = view;
        }

        /// <summary>
        /// Removes the signal view.
        /// </summary>
        /// <param name="signal">The signal.</param>
        protected override void RemoveSignalView (ISignal signal)
        {
            View[] views = this.SignalLayer.Views.ToArray();
            foreach (View v in views)
            {
                // Direct cast: a non-TimeView in the layer throws here instead of being skipped.
                TimeView view = (TimeView)v;
                if (view != null && view.Signal.IsMatch(signal))
                    RemoveView(view);
            }
        }

        /// <summary>
        /// Removes the group from the signal sheet.
        /// </summary>
        /// <param name="group">The group.</param>
        protected override void RemoveMarkerGroupFromView(IEventGroup group)
        {
            View[] views = this.SignalLayer.Views.ToArray();
            foreach (View v in views)
            {
                TimeView view = (TimeView)v;
                if (view != null && view.MarkerGroup != null && view.MarkerGroup.Name == group.Name)
                    RemoveView(view);
            }
        }

        /// <summary>
        /// Removes group from the signal sheet.
        /// </summary>
        /// <param name="key">The group.</param>
        protected override void RemoveMarkerKeyFromView(MarkerKey key)
        {
            ISheetView[] views = ((ISignalCanvas)this).Views;
            foreach (ISheetView v in views)
            {
                if (v.MarkerKey != null && key.IsMatch(v.MarkerKey))
                    RemoveView(v as TimeView);
            }
        }

        /// <summary>
        /// Removes the specified view or related group and view from the canvas.
        /// </summary>
        /// <param name="view">The view.</param>
        protected override void RemoveView(TimeView view)
        {
            // The group is read before base removal, which may clear the view's group link.
            ISheetViewGroup grp = view.SignalGroup;
            base.RemoveView(view);
            // reassign the this overview to the last in the group
            if (grp != null)
            {
                // The time axis and padding move to whichever view is now lowest in the group.
                foreach (ISheetView v in grp.GroupedViews)
                {
                    v.DrawTimeAxis = false;
                    RemovePadding(v);
                }
                if (grp.GroupedViews.Length > 0)
                {
                    grp.GroupedViews[grp.GroupedViews.Length - 1].DrawTimeAxis = true;
                    AddPadding(grp.GroupedViews[grp.GroupedViews.Length - 1]);
                }
            }
        }
        
        /// <summary>
        /// Override to always update view state variables and remove this margin constraint.
        /// </summary>
        public override long XLocation
        {
            get
            {
                return base.XLocation;
            }
            // Writes are ignored so the sheet always stays at its left start position.
            set
            {
               // fake so we always have min width at startview
            }
        }

        public SignalSegmentSheet SegmentSheet
        {
            get
            {
                return ((SignalSegmentSheet)Sheet);
            }
        }

        /// <summary>
        /// This method assigns the newly added view to a group or creates a new 
        /// group and adds to it, checked against the CanGroup property as well
        /// </summary>
        /// <param name="inView">The in view.</param>
        protected override bool AddViewToGroup(TimeView inView)
        {
            if (inView == null)
                return false;

            // The first existing view whose group accepts inView takes it. A temporary one-view
            // group made only for the test is dropped again.
            foreach (TimeView tv in SignalLayer.Views)
            {
                if (tv == inView || tv == null) continue;

                ISheetView view = inView;
                ISheetView tsv = tv;

                if (tsv.SignalGroup == null)
                {
                    tsv.SignalGroup = new SignalSegmentViewGroup();
                    tsv.SignalGroup.AddToGroup(tsv);
                }
                if (tsv.SignalGroup != null && tsv.SignalGroup.IsPartOfGroup(view))
                {
                    tsv.SignalGroup.AddToGroup(view);
                    view.SignalGroup = tsv.SignalGroup;
                    RemovePadding(view);
                    view.DrawTimeAxis = false;
                    // Rearranges the group with its new member; callers then place the view
                    // without passing the Y change on.
                    view.SignalGroup.ArrangeGroup();
                    return true;
                }

                if (tsv.SignalGroup != null && tsv.SignalGroup.GroupedViews.Length <= 1)
                {
                    tsv.SignalGroup = null;
                }
            }
            return false;
        }

        /// <summary>
        /// Padding is exactly 20 pixels at the bottom, holding the time axis. The Bottom check
        /// makes add and remove idempotent, so heights are never changed twice.
        /// </summary>
        private void RemovePadding(ISheetView view)
        {
            if (view.ContentPadding.Bottom!=0)
            {
                view.ContentPadding = Padding.Empty;
                view.SetPositionHeight(view.YPosition, view.Height - 20);
            }
        }

        private void AddPadding(ISheetView view)
        {
            if (view.ContentPadding.Bottom == 0)
            {
                view.ContentPadding = new Padding(0,0,0,20);
                view.SetPositionHeight(view.YPosition, view.Height + 20);
            }
        }
    }
}
