/*
 * Draws the "Periods" strip of the plot and handles the mouse over it. Draw places an image for
 * each period marker of the active analysis, except types whose text contains "-analysis". It also
 * shades the invalid-data regions and stores their rectangles for hit-testing. MouseMove finds
 * what lies under the cursor and sets the tooltip, and MouseDown keeps the current hover. MouseUp
 * then shows a context menu: a plain click offers delete or add-period entries, and a drag offers
 * sleep-stage or invalid-data scoring. Draw subscribes to the period manager's change events on
 * its first call, and Dispose unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.ParameterLibrary.Periods;
using Utilities = BraneRix.ComponentModel.Utilities;
using BraneRix.Statistics.Periods;
using BraneRix.UI.Core.Actions;
using BraneRix.UI.Core;
using BraneRix.Statistics;
using BraneRix.UI.Core.PriorityManagement;
using BraneRix.CommonStrings;
using BraneRix.SignalProcessing;

namespace BraneRix.PelmeRel
{
    internal class EventActionView : GroupView
    {
        /// <summary>
        /// Stays null until the first Draw fetches it from the workspace. While it is null,
        /// MouseMove skips all hit-testing, and Dispose has no handlers to remove.
        /// </summary>
        private PeriodsManager _periodManager;
        /// <summary>
        /// Written only through HoverPeriodMarker, from MouseMove, MouseLeave and the menu
        /// handlers. Draw reads its Time to decide which marker shows the hover image.
        /// </summary>
        private HoverPeriod _hoverPeriodMarker;
        private EventActionResultView _view;
        public bool _isPeriodTracking;
        /// <summary>
        /// A copy of the hover marker taken at mouse-down. OnDeletePeriod reads its Time and Type
        /// after the menu item is clicked, by which point the live hover value may have changed.
        /// </summary>
        private HoverPeriod _clickedPeriod;
        /// <summary>
        /// Set by MouseUp when the click falls inside an invalid-data region, and reset to null at
        /// the start of every MouseUp. When it is set, OnDeletePeriod deletes this marker instead
        /// of the clicked period.
        /// </summary>
        private Marker _clickedInvalidMarker;
        /// <summary>
        /// Pairs each invalid-data marker with the pixel rectangle it was drawn in. Draw rebuilds
        /// the list on every paint, and MouseUp hit-tests against it.
        /// </summary>
        private List<Pair<Rectangle, Marker>> _invalidPeriodBounds = new List<Pair<Rectangle, Marker>>();
        
        public EventActionView(SleepPlotInfo info)
            : base(info)
        {
            // The child result view is 12 pixels tall.
            _view = new EventActionResultView(info, 12);

            AddChild(_view);

            AxisLabel = Strings.Periods;
            Visible = true;
        }

        public override void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
        {
            base.DrawAxis(canvas, axisWidth, isPrinting);            
        }

        public override void Dispose()
        {
            base.Dispose();
            // The handlers exist only if Draw has run at least once, so there is nothing to remove
            // while the manager is still null.
            if (_periodManager != null)
            {
                _periodManager.AnalysisPeriodsChanged -= new EventHandler(OnAnalysisPeriodsChanged);
                _periodManager.ActivePeriodChanged -= new EventHandler(OnAnalysisPeriodsChanged);
            }
        }

        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            // The list is cleared first so that MouseUp only matches regions from the most recent
            // paint.
            _invalidPeriodBounds.Clear();

            // This subscription happens once. Both events go to the same handler, which asks for a
            // redraw so the marker images follow any change to the periods.
            if (_periodManager == null)
            {
                _periodManager = (PeriodsManager)Info.Workspace.Periods;
                _periodManager.AnalysisPeriodsChanged += new EventHandler(OnAnalysisPeriodsChanged);
                _periodManager.ActivePeriodChanged += new EventHandler(OnAnalysisPeriodsChanged);
            }

            if (_periodManager != null)
            {
                foreach (PeriodMarker marker in _periodManager.PeriodMarkersIn(_periodManager.Active))
                {
					// hide the start/stop markers
					if (!marker.MarkerType.ToString().Contains("-analysis"))
					{
						// The marker's time becomes a pixel via the time axis. The cast truncates
						// the result, so a position of 150.7 is drawn at x = 150.
						int xPosition = (int)Info.TimeAxis.DateToPixel(marker.Time);

						// Every marker gets the mapped image except the one whose Time equals the
						// hover marker's Time, which keeps HoverLocationMark.
						Image image = Properties.Resources.HoverLocationMark;
						if (_hoverPeriodMarker == null || _hoverPeriodMarker.Time != marker.Time)
						{
							image = MapMarkerTypeToImage(marker.MarkerType);
						}
						// The image is centred on the marker's x position, with its bottom 2
						// pixels above the bottom of the view.
						Point topLeft = new Point(xPosition - image.Width / 2, Bounds.Bottom - image.Height - 2);
						canvas.DrawImageUnscaled(image, topLeft.X, topLeft.Y);
					}
                }
            }

            Rectangle rectangle = Bounds;

            // invalid markers
            IMarkerStatistics invalidMarkers = Info.Workspace.Statistics.RecordingStats[Info.Enclosure].Markers[FullTypes.Signal.Invalid].OverlappingReference;
            foreach (Marker marker in invalidMarkers.Items.ToMarkers())
            {
                // Markers with an empty period get no drawing and no hit rectangle.
                if (!marker.Period.IsEmpty)
                {
                    int xPosition = (int)Info.TimeAxis.DateToPixel(marker.Period.From);
                    int xPositionEnd = (int)Info.TimeAxis.DateToPixel(marker.Period.To);
                    // Two close times can land on the same pixel. For example, From at 100.3 and
                    // To at 100.8 both truncate to 100, so the width is 0 and is raised to 1.
                    int width = xPositionEnd - xPosition;
                    if (width == 0) width = 1;
                    // The rectangle runs vertically from 0 to Height, not from Bounds.Top. MouseUp
                    // tests the mouse point against exactly these values.
                    Rectangle newRect = new Rectangle(xPosition, 0, width, Height - 0);

                    // The rectangle is stored before drawing, so a region only one pixel wide can
                    // still be clicked.
                    _invalidPeriodBounds.Add(new Pair<Rectangle, Marker>(newRect, marker));
                    // A region one pixel wide is drawn as an orange vertical line. Wider regions
                    // get a translucent red hatch.
                    if (newRect.Width == 1)
                    {
                        using (Pen pen = new Pen(Color.FromArgb(200, Color.Orange)))
                        {
                            canvas.DrawLine(pen, newRect.X, newRect.Bottom, newRect.X, newRect.Top);
                        }
                    }
                    else
                    {
                        using (Brush brush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, Color.FromArgb(20, Color.Red), Color.FromArgb(80, Color.Red)))
                        {
                            canvas.FillRectangle(brush, newRect);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles both the analysis-periods and active-period events. It only requests a redraw,
        /// and Draw reads the new markers itself.
        /// </summary>
        void OnAnalysisPeriodsChanged(object sender, EventArgs e)
        {
            Info.RaiseViewNeedsRedraw(this);
        }

        /// <summary>
        /// Setting a value that matches the current marker in Time and Type does nothing. Any
        /// accepted change triggers a redraw and updates the tooltip.
        /// </summary>
        public HoverPeriod HoverPeriodMarker
        {
            get
            {
                return _hoverPeriodMarker;
            }
            set
            {
                // Covers the same instance and the case where both are null.
                if (_hoverPeriodMarker == value) return;
                if (_hoverPeriodMarker != null && value != null)
                {
                    if (_hoverPeriodMarker.Time == value.Time &&
                        _hoverPeriodMarker.Type == value.Type)
                    { // this is the same, do not redraw, and do not create lots of strings
                        return;
                    }
                }

                // A change between two non-null markers is applied when time, type or label
                // differs.
                if (_hoverPeriodMarker == null || value == null ||
                    (_hoverPeriodMarker.Time != value.Time || _hoverPeriodMarker.Type != value.Type || _hoverPeriodMarker.Label != value.Label))
                {
                    // The stored value is replaced before the redraw request, so Draw already sees
                    // the new hover. The tooltip becomes label, " - ", then the time, or an empty
                    // string when the hover is cleared.
                    _hoverPeriodMarker = value;
                    Info.RaiseViewNeedsRedraw(this);
                    if (_hoverPeriodMarker != null)
                    {
                        Info.ToolTip = _hoverPeriodMarker.Label + " - " + _hoverPeriodMarker.Time;
                    }
                    else
                    {
                        Info.ToolTip = string.Empty;
                    }
                }
            }
        }

        #region HoverPeriod Class

        /// <summary>
        /// A plain data holder. The HoverPeriodMarker setter compares instances field by field, so
        /// a new instance with the same Time and Type counts as no change.
        /// </summary>
        public class HoverPeriod
        {
            public DateTime Time;
            public MarkerType Type;
            public string Label;
        }
        #endregion


        /// <summary>
        /// Analysis start and stop map to the black image, nap start and stop to the purple one,
        /// and every other type to the pink one.
        /// </summary>
        Image MapMarkerTypeToImage(MarkerType type)
        {
            if( type.CompareTo(FullTypes.Period.AnalysisStop) == 0 ||                
                type.CompareTo(FullTypes.Period.AnalysisStart) == 0)
            {
                return Properties.Resources.BlackLocationMark;
            }
            else if (type.CompareTo(FullTypes.Period.NapStart) == 0)
                return Properties.Resources.purpleLocationMark;
            else if (type.CompareTo(FullTypes.Period.NapStop) == 0)
                return Properties.Resources.purpleLocationMark;
            
            return Properties.Resources.pinkLocationMark;
            
        }

        bool IsPeriodTracking
        {
            get
            {
                // A private property that only stores and returns the flag.
                return _isPeriodTracking;
            }
            set
            {
                if (_isPeriodTracking != value)
                {
                    _isPeriodTracking = value;
                }
            }
        }

        public override bool MouseDown(Point pt, MouseButtons whichButton)
        {
            // The hover is saved before base handling so that the delete action acts on the marker
            // under the cursor at press time.
            _clickedPeriod = _hoverPeriodMarker;

            return base.MouseDown(pt, whichButton);
        }

        public override void MouseMove(Point pt)
        {
            // Hover tracking is skipped while the control holds mouse capture, and also before the
            // first Draw has set the period manager. In both cases only the base handler runs.
            if (!Info.Control.Capture && _periodManager != null)
            {
                // see if either marker is hit            
                DateTime searchFrom = Info.TimeAxis.PixelToDate(pt.X - 1);
                DateTime searchTo = Info.TimeAxis.PixelToDate(pt.X + 1);

                // Scorings of the invalid-data type are searched over a window from one pixel left
                // to one pixel right of the cursor.
                IFindResult markerResult = Info.Workspace.Recording.Scorings.Active.Find(new Period(searchFrom, searchTo), Period.Relation.None, FullTypes.Signal.Invalid);
                StringBuilder builder = new StringBuilder();
                Marker lastMarker = null;

                // The first found marker whose event type is registered sets the tooltip and
                // returns at once. In that case the period-marker hover is left unchanged and
                // base.MouseMove is not called.
                foreach (Marker marker in markerResult.ToMarkers())
                {
                    IEventType typeInfo = Info.Workspace.Application.Events.Types[marker.Key.Type];
                    if (typeInfo != null)
                    {
                        // lastMarker is still null here, so the "Type:" heading is always written.
                        CreateBasicInformationString(marker, lastMarker, ref builder, typeInfo);

                        lastMarker = marker;
                        // Trim removes the leading line break that CreateBasicInformationString
                        // writes before the heading.
                        Info.ToolTip = builder.ToString().Trim();
                        return;
                    }
                }


                // A period marker counts as hit when the cursor lies strictly within 8 pixels of
                // it. For a marker at x = 200, that means x from 193 to 207. The first match wins.
                bool foundHover = false;
                foreach (PeriodMarker marker in _periodManager.PeriodMarkersIn(_periodManager.Active))
                {
                    int xPosition = (int)Info.TimeAxis.DateToPixel(marker.Time);
                    if (pt.X > (xPosition - 8) && pt.X < (xPosition + 8))
                    {
                        HoverPeriodMarker = new HoverPeriod { Time = marker.Time, Type = marker.MarkerType, Label = marker.Label };
                        foundHover = true;
                        break;
                    }
                }
                if (!foundHover)
                {
                    // If no marker is close enough, the hover is cleared, and the setter also
                    // empties the tooltip.
                    HoverPeriodMarker = null;
                }
            }
            base.MouseMove(pt);
        }

        public override void MouseLeave()
        {
            // While the mouse is captured, leaving the view keeps the hover, so a drag that goes
            // outside does not lose it.
            if (Info.Control.Capture) return;
            HoverPeriodMarker = null;
        }

        /// <summary>
        /// Builds the tooltip text. When the type differs from lastMarker it first writes a line
        /// break and "Type: " plus the label, falling back to the type's Classification if the
        /// label is empty. It then writes a line break, the start time and duration, and a
        /// peak-to-peak value when the type asks for one.
        /// </summary>
        private void CreateBasicInformationString(Marker marker, Marker lastMarker, ref StringBuilder builder, IEventType typeInfo)
        {
            bool showPeakToPeak = typeInfo.Properties.ShowPeakToPeak;
            TimeSpan duration = marker.Period.Duration;

            // only if we have have something we want to visualize
            if (lastMarker == null || lastMarker.Key.Type != marker.Key.Type)
            {
                builder.AppendLine();
                builder.Append(String.Format("{0}: ", Strings.Type));
                string markerTypeString = typeInfo.Properties.Label;
                if (string.IsNullOrEmpty(markerTypeString))
                {
                    markerTypeString = marker.Key.Type.Classification;
                }

                builder.Append(markerTypeString);
            }
            builder.AppendLine();

            string durationString = Utilities.TimespanToFormatText(duration, true);
            
            builder.Append(string.Format(Strings.AtTimeForDuration, marker.Period.From.ToLongTimeString(), durationString));
                       
            if (showPeakToPeak)
            {
                ISignal peakToPeakSignal = Info.Workspace.Recording.Signals[marker.Key.Location];
                if (peakToPeakSignal != null)
                {
                    // The value is computed from the signal at the marker's location. A NaN result
                    // is left out of the text.
                    double value = SignalExtensions.GetPeakToPeakValue(peakToPeakSignal, marker, 1000);
                    if (double.IsNaN(value) == false)
                    {
                        builder.Append(", ");
                        builder.Append(String.Format(Strings.ValueB + " {0:G}{1}", value, peakToPeakSignal.Units));
                    }
                }
            }
        }


        public override void DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
        {
            // The method only returns early and draws no results, whether visible or not.
            if (!Visible)
            {
                return;
            }
        }

        public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters, StatsInPeriod reportPeriod)
        {            
         
            base.UpdateResultValues(interpreter, parameters, reportPeriod);
        }

        
        private static Point _savedLocation = new Point(-1, -1);

        /// <summary>
        /// Always returns an empty string with an empty rectangle, so this view shows no result
        /// tooltip.
        /// </summary>
        public override Pair<string, Rectangle> GetResultToolTip(Point location)
        {
            return new Pair<string, Rectangle>(string.Empty, Rectangle.Empty);
        }

        public override void MouseUp(MouseEventArgs e)
        {            
            _clickedInvalidMarker = null;
            // The horizontal click distance picks the menu. A distance of 0 is a click on a point,
            // more than 2 is a drag, and 1 or 2 opens no menu. For example, ClickFrom 100 and
            // ClickTo 103 give 3, which shows the scoring menu.
            if (System.Math.Abs(Info.Control.ClickTo - Info.Control.ClickFrom) == 0)
            {
                ContextMenuStrip menuStrip = new ContextMenuStrip();

                bool found = false;
                // The mouse point is tested against the rectangles stored by the last Draw. The
                // first one that contains it supplies the marker to delete.
                foreach (Pair<Rectangle, Marker> pair in _invalidPeriodBounds)
                {
                    Rectangle rect = pair.First;
                    if (rect.Contains(new Point(e.X, e.Y)))
                    {
                        found = true;
                        _clickedInvalidMarker = pair.Second;
                        break;
                    }
                }
                // Over a hovered period marker or an invalid region, the only entry is delete.
                // Anywhere else, the menu offers one add entry per period template.
                if (HoverPeriodMarker != null || found)
                {
                    ToolStripMenuItem item = (ToolStripMenuItem)menuStrip.Items.Add(Strings.DeletePeriod);
                    item.Click += OnDeletePeriod;
                }
                else
                {
                    ToolStripMenuItem addMarkerPeriodMenu = (ToolStripMenuItem)menuStrip.Items.Add(Strings.AddEventPeriod);
                    foreach (NamedPeriodTemplateGroup group in Info.Workspace.Periods.DynamicPeriods.Groups)
                    {
						// Templates whose start type contains "-analysis" are skipped. This is the
						// same filter Draw uses to hide markers.
						if (!group.FromInfo.MarkerType.ToString().Contains("-analysis"))
						{
							// Each group adds two items, one for its start and one for its end.
							// Each item's Tag holds the PeriodMarkerInfo that OnAddMarkerPeriod
							// reads back.
							ToolStripMenuItem addMarkerPeriodFromMenuItem = new ToolStripMenuItem(group.FromInfo.Label) { Tag = group.FromInfo };
							ToolStripMenuItem addMarkerPeriodToMenuItem = new ToolStripMenuItem(group.ToInfo.Label) { Tag = group.ToInfo };
							addMarkerPeriodFromMenuItem.Click += OnAddMarkerPeriod;
							addMarkerPeriodMenu.DropDownItems.Add(addMarkerPeriodFromMenuItem);

							addMarkerPeriodToMenuItem.Click += OnAddMarkerPeriod;
							addMarkerPeriodMenu.DropDownItems.Add(addMarkerPeriodToMenuItem);
						}					    
                    }
                }
                menuStrip.Closing += new ToolStripDropDownClosingEventHandler(stip_Closing);
                // The menu opens at the mouse position, given in the coordinates of the control's
                // parent.
                menuStrip.Show(Info.Control.Parent, new Point(e.X, e.Y));
            }
            else if (System.Math.Abs(Info.Control.ClickTo - Info.Control.ClickFrom) > 2)
            {
                // we are dragging                
                ContextMenuStrip menuStrip = new ContextMenuStrip();
                ToolStripMenuItem item = new ToolStripMenuItem(Strings.ScoreSleep);

                // Only event types marked as scoring become submenu entries. Each entry's Tag
                // holds the type that OnSleepStageArea will fill in.
                foreach (IEventType periodType in Info.Workspace.Application.Events.Types)
                {
                    if (periodType.IsScoring)
                    {
                        ToolStripMenuItem periodItem = new ToolStripMenuItem(periodType.Properties.Label);
                        periodItem.Tag = periodType;
                        periodItem.Click += OnSleepStageArea;
                        item.DropDownItems.Add(periodItem);
                    }
                }
                menuStrip.Items.Add(item);
                ToolStripItem scoreInvalidItem = menuStrip.Items.Add(Strings.ScoreInvalidData);
                scoreInvalidItem.Click += new EventHandler(OnScoreInvalidData);
                menuStrip.Closing += new ToolStripDropDownClosingEventHandler(stip_Closing);
                menuStrip.Show(Info.Control.Parent, new Point(e.X, e.Y));
            }
        }

        void OnDeletePeriod(object sender, EventArgs e)
        {
            if (_clickedInvalidMarker != null)
            {
                // An invalid-data marker hit in MouseUp takes precedence. Only that marker is
                // removed, and the method returns before the hover is cleared.
                Info.Workspace.Recording.Scorings.Active.Remove(_clickedInvalidMarker);
                return;
            }
            else
            {
                // Removes every scoring of the clicked period's type that overlaps the single
                // instant of that marker's time.
                DateTime periodTime = _clickedPeriod.Time;

                IFindResult remarkFindResult = Info.Workspace.Recording.Scorings.Active.Find(new Period(periodTime, periodTime), Period.Relation.Overlapping, _clickedPeriod.Type);
                foreach (Marker remarkMarker in remarkFindResult.ToMarkers())
                {
                    Info.Workspace.Recording.Scorings.Active.Remove(remarkMarker);
                }
            }
            HoverPeriodMarker = null;
            _clickedPeriod = null;
        }

        void OnAddMarkerPeriod(object sender, EventArgs e)
        {
            HoverPeriodMarker = null;
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            PeriodMarkerInfo info = item.Tag as PeriodMarkerInfo;
            // The new marker is placed at the time under the pixel where the click started.
            Info.Workspace.Periods.AddPeriodMarker(info.MarkerType, Info.TimeAxis.PixelToDate(Info.Control.ClickFrom));            
        }

        void stip_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
        }

        void OnScoreInvalidData(object sender, EventArgs e)
        {
            // Both ends pass through ConstraintToEpochSize. If the drag went right to left, they
            // are swapped so that from is the earlier time.
            DateTime from = Info.Workspace.ConstraintToEpochSize(Info.TimeAxis.PixelToDate(Info.Control.ClickFrom));
            DateTime to = Info.Workspace.ConstraintToEpochSize(Info.TimeAxis.PixelToDate(Info.Control.ClickTo));
            if (from > to)
            {
                DateTime temp = to;
                to = from;
                from = temp;
            }
            
            // The action is registered with the action manager before the marker goes into the
            // active scoring.
            Marker first = new Marker(new Period(from, to), FullTypes.Signal.Invalid, SignalTypes.VoltageCore, null);
            AddMarkerAction addAction = new AddMarkerAction(first);
            Info.Workspace.ActionManager.Add(addAction);
            Info.Workspace.Recording.Scorings.Active.Add(first);
        }

        void OnSleepStageArea(object sender, EventArgs e)
        {
            // Any exception ends a begun transaction and is reported to the user.
            bool transactionOpen = false;
            try
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
                IEventType periodType = menuItem.Tag as IEventType;
                if (periodType != null)
                {
                    // Both pixels are turned into epoch indices and then back into epoch start
                    // times, so the range lines up with epoch boundaries.
                    int from = Info.Workspace.DateToEpoch(Info.TimeAxis.PixelToDate(Info.Control.ClickFrom));
                    int to = Info.Workspace.DateToEpoch(Info.TimeAxis.PixelToDate(Info.Control.ClickTo));
                    DateTime start = Info.Workspace.EpochToDate(from);
                    DateTime end = Info.Workspace.EpochToDate(to);
                    if (start > end)
                    {
                        DateTime temp = end;
                        end = start;
                        start = temp;
                    }

                    // Every scoring-type marker already in the range is removed inside the
                    // transaction, so the removals and the new markers form one recorded step.
                    IFindResult findResult = Info.Workspace.Recording.Scorings.Active.Find(new Period(start, end), Period.Relation.None, FullTypes.Sleep.AllSleep);

                    Info.Workspace.ActionManager.BeginTransaction(Strings.SleepStage + ": "+ periodType.Properties.Label);
                    transactionOpen = true;
                    foreach (Marker marker in findResult.ToMarkers())
                    {
                        IEventType markerType = Info.Workspace.Application.Events.Types[marker.Key.Type];
                        if (markerType.IsScoring)
                        {
                            RemoveMarkerAction removeAction = new RemoveMarkerAction(marker);
                            Info.Workspace.ActionManager.Add(removeAction);
                            Info.Workspace.Recording.Scorings.Active.Remove(marker);                            
                        }
                    }
                    // Fills the range with markers one epoch long, advancing start to each
                    // marker's end. For example, with 30-second epochs, start 00:00 and end 01:30
                    // give three markers, at 00:00, 00:30 and 01:00.
                    while (start < end)
                    {
                        Marker first = new Marker(new Period(start, Info.Workspace.EpochSize), periodType.Type);
                        AddMarkerAction addAction = new AddMarkerAction(first);
                        Info.Workspace.ActionManager.Add(addAction);
                        Info.Workspace.Recording.Scorings.Active.Add(first);

                        start = first.Period.To;
                    }

                    // The flag is cleared before EndTransaction, so a failure inside
                    // EndTransaction does not make the catch block call it a second time.
                    transactionOpen = false;
                    Info.Workspace.ActionManager.EndTransaction();
                }
            }
            catch (Exception ex)
            {
                // Whatever failed, an open transaction is closed before the message is shown.
                if (transactionOpen)
                {
                    Info.Workspace.ActionManager.EndTransaction();
                }
                MessageBox.Show(ex.Message);
            }
        }
    }
}
