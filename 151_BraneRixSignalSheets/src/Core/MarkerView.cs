using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonStrings;
using Lorvitor.CommonImages;
using Lorvitor.ScoringEngine.Core;
using ScoringEngine.Helpers;
using BraneRix.UI.Core;

namespace BraneRix.SignalSheets.Core {
	public class MarkerView : SheetView, IWorkDone {
		public class MarkersWorkItem {
			/// <summary>
			/// Flat list of pairs: element 2k is a From time and element 2k+1 is the matching To
			/// time. Every add and remove keeps this pairing.
			/// </summary>
			public List<DateTime> Markers;
			public TimeSpan MaxDuration;
			public MarkersWorkItem() {
				Markers = new List<DateTime>();
				// MinValue, so the first matching marker's duration always replaces it.
				MaxDuration = TimeSpan.MinValue;
			}
		}

		private delegate void PopulateScoringAsynchDelegate(INotifyAsynchWorkDone notify);

		private List<DateTime> _markers;
		private MarkerKey _markerKey;
		private IEventType _markerTypeInfo;
		private TimeSpan _maxDuration;

		private MarkerViewType _viewType;
		private ValueAxis _valueAxis;
		private bool _populating;
		private bool _populationNeeded = true;

		public MarkerView() {
			_valueAxis = new ValueAxis();
			_valueAxis.AxisChanged += OnValueAxisChanged;
			_markers = new List<DateTime>();
		}

		private void OnValueAxisChanged(object sender, EventArgs e) {
			((SignalCanvas)SignalSheet.SignalCanvas).NotifyValueAxisChanged();
		}

		public override void Draw(Graphics canvas, RectangleF bounds) {
			// Population runs lazily on the first draw after a change; the _populating flag stops
			// repeated draws from starting it again while a background run is still in progress.
			if (_populationNeeded && !_populating)
				PopulateMarkers();
			if (_markerKey != null) {
				if (_viewType == MarkerViewType.Ribbon) {
					DrawMarkersAsRibbonBar(canvas, bounds);
					canvas.DrawLine(Pens.Gainsboro, bounds.X, bounds.Bottom, bounds.Right, bounds.Bottom);
				}
				else
					DrawMarkersAsBar(canvas, bounds);
			}
		}

		public override int DrawAxis(Graphics canvas, Rectangle axisBounds, bool uiRendering) {
			if (_viewType == MarkerViewType.Ribbon) {
				_valueAxis.Height = axisBounds.Height;
				return _valueAxis.DrawAxis(canvas, axisBounds, 1, uiRendering, "");
			}
			return 0;
		}

		public override void MouseMove(Point location, MouseButtons whichButton) {
			SignalCanvas.Cursor = System.Windows.Forms.Cursors.Hand;
		}

		#region Tooltip presentation

		/// <summary>
		/// Indicates the tool tip (hover tooltip -- not balloon tip) for this view.
		/// </summary>
		public override string ToolTip {
			get {
				// Throws if no marker key has been set.
				return _markerKey.ToString();
			}
		}

		#endregion
		#region Marker handling

		/// <summary>
		/// Populates the markers in a synchronous fashion and fire a WorkDone event
		/// so the INotifyAsynchWorkDone service can process this asynch and also
		/// if it was completely a synchronous action (such as AutoScore or this
		/// was run synchronously for some other reason), just call the Workdone
		/// and set everything up then finish the population.
		/// </summary>
		private void PopulateMarkersASynch(INotifyAsynchWorkDone notify) {
			try {
				if (_markerKey != null) {
					MarkersWorkItem workItem = new MarkersWorkItem();
					// Get all the markers of the given type.
					// Gather them into a strongly type date list.
					if (((ISheet)SignalSheet).Workspace.Recording.Scorings != null) {
						// Each matching marker contributes two entries, From followed by To, plus
						// the longest duration, which sets the ribbon's value-axis range.
						foreach (var marker in ((ISheet)SignalSheet).Workspace.Recording.Scorings.Active.FindAny(_markerKey.Type).ToMarkers()) {
							if (marker.Key.IsMatch(_markerKey)) {
								workItem.Markers.Add(marker.Period.From);
								workItem.Markers.Add(marker.Period.To);
								if (marker.Period.Duration > workItem.MaxDuration) {
									workItem.MaxDuration = marker.Period.Duration;
								}
							}
						}
					}
					if (notify != null) 
						notify.NotifyWorkDone(this, workItem);
					else
						WorkDone(workItem);
				}
			}
			catch (Exception) {
				_populating = false;
			}
		}

		/// <summary>
		/// Populates the collection with markers. 
		/// </summary>
		private void PopulateMarkers() {
			_populating = true;
			_populationNeeded = false;
			PopulateScoringAsynchDelegate del = PopulateMarkersASynch;
			INotifyAsynchWorkDone notify = (INotifyAsynchWorkDone)((IServiceProvider)((ISheet)SignalSheet).Workspace).GetService(typeof(INotifyAsynchWorkDone));
			if (SignalSheet.CanCalculateInBackground)
				AsyncHelper.FireAndForget(del, notify);
			else {
				PopulateMarkersASynch(null);
			}
		}

		#endregion

		#region Marker serialization support

		public override void SaveProperties(PropertyBag bag) {
			bag["DrawType"] = _viewType;
			bag["Type"] = _markerKey.Type.ToString();
			bag["Location"] = _markerKey.Location.FullType;
		}

		public override void RestoreProperties(PropertyBag bag) {
			if (bag.ValueExists("DrawType"))
				_viewType = (MarkerViewType)bag["DrawType"];
			if (bag.ValueExists("Type")) {
				string type = (string)bag["Type"];
				string location = (string)bag["Location"];
				SetMarkerKey(new MarkerKey(MarkerType.Parse(type), (SignalType)(SignalType.Parse(location))));
			}
		}

		public override void ParentSet() {
			IMarkerChangedService service = ((IServiceProvider)((ISheet)SignalSheet).Workspace).GetService(typeof(IMarkerChangedService)) as IMarkerChangedService;
			if (service != null) {
				service.MarkerAdded += OnMarkerAdded;
				service.MarkerRemoved += OnMarkerDeleted;
				service.ActiveQueryChanged += OnPerspectiveChanged;
			}

			_populationNeeded = true;
		}

		public override void Dispose() {
			IMarkerChangedService service = ((IServiceProvider)((ISheet)SignalSheet).Workspace).GetService(typeof(IMarkerChangedService)) as IMarkerChangedService;
			if (service != null) {
				service.MarkerAdded -= OnMarkerAdded;
				service.MarkerRemoved -= OnMarkerDeleted;
				service.ActiveQueryChanged -= OnPerspectiveChanged;
			}
		}

		/// <summary>
		/// Listen to the marker changed event and update internal data if the changed marker is in the view
		/// </summary>
		/// <param name="e">The marker event</param>
		private void OnMarkerAdded(object sender, MarkerEventArgs e) {
			// no need to re-populate or redraw 
			Marker marker = e.Marker;
			if (marker.Key.IsMatch(_markerKey)) {
				if (_maxDuration < marker.Period.Duration) {
					_maxDuration = marker.Period.Duration;
				}
				// Adds both ends together to keep the From/To pairing, and widens the maximum
				// duration without a full repopulation.
				_markers.AddRange(new [] { marker.Period.From, marker.Period.To });
				INotifyAsynchWorkDone notify = (INotifyAsynchWorkDone)((IServiceProvider)((ISheet)SignalSheet).Workspace).GetService(typeof(INotifyAsynchWorkDone));
				if (notify != null) {
					notify.NotifyWorkDone(this, null);
				}
			}
		}

		private void OnMarkerDeleted(object sender, MarkerEventArgs e) {
			// This is not an efficient method, but if you do it once in a while not that horrible.  Used to be
			// we'd toss the array and trigger a full repopulation, but removed that since that reloaded stuff
			// like going to another sheet would be more efficient, but barely.  
			if (e.Marker.Key.IsMatch(_markerKey)) {
				// Finds the first pair matching both ends and removes the two adjacent entries.
				// RemoveAt(index) is called twice because the To entry shifts down into the same
				// index.
				for (int index = 0; index + 1 < _markers.Count; index += 2) {
					if (_markers[index] == e.Marker.Period.From && _markers[index + 1] == e.Marker.Period.To) {
						_markers.RemoveAt(index);
						_markers.RemoveAt(index);
						INotifyAsynchWorkDone notify = (INotifyAsynchWorkDone)((IServiceProvider)((ISheet)SignalSheet).Workspace).GetService(typeof(INotifyAsynchWorkDone));
						if (notify == null) break;
						notify.NotifyWorkDone(this, null);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Listen to the perspective changed event and update internal data if the changed marker is in the view
		/// </summary>
		/// <param name="e">The perspective event</param>
		private void OnPerspectiveChanged(object sender, MarkerQuerySourceChangeEventArgs e) {
			_markers.Clear();
			_populationNeeded = true;
			Redraw();
		}

		#endregion

		#region Private helper methods
		private void DrawMarkersAsBar(Graphics canvas, RectangleF bounds) {
			// Get start FROM and TO positions
			ITimeAxis axis = SignalSheet.TimeAxis;
			int i = 0;

			using (Pen pen = new Pen(_markerTypeInfo.Properties.CaptionColor)) {
				while (i < _markers.Count) {
					DateTime from = _markers[i], to = _markers[i + 1];
					i += 2;

					// Hidden-group visibility is checked against the To time here, but against the
					// From time in the ribbon view.
					if (ShouldNotDraw(to))
						continue;

					float p1 = axis.DateToPixel(from);
					float p2 = axis.DateToPixel(to);
					// Keeps very short events at least one pixel wide.
					if (p2 - p1 < 1) {
						p2 = p1 + 1;
					}
					{
						RectangleF rc = new RectangleF(p1, bounds.Bottom - 5F - (bounds.Height / 2),
							p2 - p1,
							5);
						canvas.DrawRectangle(pen, Rectangle.Truncate(rc));
					}
				}
			}
		}

		private void DrawMarkersAsRibbonBar(Graphics canvas, RectangleF bounds) {
			ITimeAxis axis = SignalSheet.TimeAxis;
			// Scales durations so the longest marker fills the full height. For example, with a
			// height of 50 and a maximum of 100 seconds, a 20-second event is 10 pixels tall.
			double heightFactor = bounds.Height / _maxDuration.TotalSeconds;
			int i = 0;

			using (Pen pen = new Pen(_markerTypeInfo.Properties.CaptionColor)) {
				while (i < _markers.Count) {
					DateTime from = _markers[i], to = _markers[i + 1];
					i += 2;

					if (ShouldNotDraw(from))
						continue;

					float p1 = axis.DateToPixel(from);
					float ht = (float)((heightFactor * (to - from).TotalSeconds));
					// Events keep a height of at least one pixel.
					ht = Math.Max(1, ht);
					p1 += bounds.Left;
					canvas.DrawLine(pen, p1, bounds.Bottom, p1, bounds.Bottom - ht);
				}
			}
		}

		/// <summary>
		/// Called when the context menu should be populated with actions from the view
		/// </summary>
		/// <param name="menu">The context menu</param>
		/// <param name="location">The coordinate of the mouse relative to this view</param>
		public override void PopulateContextMenu(ContextMenuStrip menu, Point location) {
			if (menu.Items.Count > 0) {
				menu.Items.Add(new ToolStripSeparator());
			}

			ToolStripMenuItem refresh = new ToolStripMenuItem(Strings.Refresh, null, OnRefreshMarkers);
			ToolStripMenuItem ribbon = new ToolStripMenuItem(Strings.DrawAsRibbon, null, OnDrawAsRibbon);
			ToolStripMenuItem bar = new ToolStripMenuItem(Strings.DrawAsMarkers, null, OnDrawAsBar);

			if (_viewType == MarkerViewType.Bar)
				bar.Checked = true;
			else
				ribbon.Checked = true;

			menu.Items.Add(refresh);
			menu.Items.Add(ribbon);
			menu.Items.Add(bar);
		}

		private void OnDrawAsRibbon(object sender, EventArgs args) {
			ViewType = MarkerViewType.Ribbon;
			Redraw();
		}

		private void OnDrawAsBar(object sender, EventArgs args) {
			ViewType = MarkerViewType.Bar;
		}

		private void OnRefreshMarkers(object sender, EventArgs args) {
			_markers.Clear();
			_populationNeeded = true;
			Redraw();
		}

		#endregion

		#region Public properties

		public override MarkerKey MarkerKey {
			get { return _markerKey; }
		}

		/// <summary>
		/// Sets a new marker key information on this view.
		/// </summary>
		public void SetMarkerKey(MarkerKey key) {
			_markerKey = key;
			_markerTypeInfo = ((ISheet)SignalSheet).Workspace.Application.Events.Types[key.Type];
			_populationNeeded = true;
			_markers.Clear();
			Redraw();
		}

		public MarkerViewType ViewType {
			get { return _viewType; }
			set {
				if (_viewType != value) {
					_viewType = value;
					Redraw();
				}
			}
		}

		#endregion

		#region IMarkerView Members

		public override string Label {
			get { return _markerTypeInfo != null ? _markerTypeInfo.Properties.Label : string.Empty; }
			set { }
		}

		public void WorkDone(object workItem) {
			MarkersWorkItem markerItem = workItem as MarkersWorkItem;
			if (workItem != null) {
				_populating = false;
				// Replaces the list rather than merging it, so markers added during a background
				// run are dropped unless they appear in the new query.
				_markers = markerItem.Markers;
				_maxDuration = markerItem.MaxDuration;
				_valueAxis.SetLowHigh(0, _maxDuration.TotalSeconds);
			}
			Redraw();
		}

		IMarkers Query => ((ISheet)SignalSheet).Workspace?.Recording?.Scorings?.Active;

		/// <summary>
		/// Hide this marker from being shown on the view if it is in a hidden group. Previously it was showing events
		/// hidden in groups.
		/// </summary>
		private bool ShouldNotDraw(DateTime from) {
			// The hidden-group check is skipped when there is no active scoring query.
			return Query != null && EventVisibilityHelper.ShouldBeHidden(Query, _markerTypeInfo.Type, from);
		}
		#endregion
	}

}
