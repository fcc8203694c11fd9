/*
 * Draws the active analysis period's markers as brackets on the time axis, shows hover tooltips
 * for scored events and period markers, and builds a context menu for adding or deleting period
 * markers. The view attaches to the workspace's periods manager on its first successful Draw, and
 * from then on period or event changes request a redraw. MouseMove keeps the hovered marker
 * current. MouseDown copies it into _clickedPeriod, and DisplayMenuItems later reads that copy to
 * choose between the add menu and the delete item.
 */
namespace BraneRix.PelmeRel
{
	using System;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;

	using Lorvitor.ComponentModel;
	using Lorvitor.ComponentModel.Hypnogram;
	using Lorvitor.ComponentModel.UI;
	using Lorvitor.ParameterLibrary.Periods;
	using Lorvitor.SystemUtilities;

	using BraneRix.Statistics.Periods;

	using L = Lorvitor.CommonStrings.Strings;
	using I = Lorvitor.CommonImages.Images;

	internal class PeriodsView : GroupView
	{
		#region Members

		/// <summary>
		/// Stays null until Draw finds the workspace's Periods. Dispose unsubscribes from its
		/// events only when it was set.
		/// </summary>
		private PeriodsManager _periodManager;
		private HoverPeriod _hoverPeriodMarker;
		/// <summary>
		/// Holds the marker that was hovered at the last mouse down. It decides which context menu
		/// is built and is cleared after a delete.
		/// </summary>
		private HoverPeriod _clickedPeriod;

		#endregion

		public PeriodsView(SleepPlotInfo info) : base(info)
		{
			AxisLabel = L.Periods;
			AxisImage = I.Periods_24;
			Visibility = GroupViewVisibility.AlwaysWhenActive;

			var resultsView = new PeriodsResultView(info, 32);
			base.AddChild(resultsView);			
		}

		#region Overrides

		public override void Dispose()
		{
			base.Dispose();

			if (_periodManager != null)
			{
				_periodManager.AnalysisPeriodsChanged -= OnAnalysisPeriodsChanged;

				// ActivePeriodChanged shares the redraw handler with AnalysisPeriodsChanged, so
				// both must be unsubscribed here.
				_periodManager.ActivePeriodChanged -= OnAnalysisPeriodsChanged;
				_periodManager.SleepEventAdded -= OnSleepEventAdded;
			}
		}

		protected override void Draw(Graphics canvas, bool isPrinting)
		{
			// Only draw when we have the periods manager that has the period collection that we want to visualize.
			if (_periodManager == null)
			{
				// Nothing is drawn until the workspace has a periods manager. The subscription
				// below then happens only once.
				if (Info.Workspace.Periods == null) return;

				_periodManager = Info.Workspace.Periods;
				_periodManager.AnalysisPeriodsChanged += OnAnalysisPeriodsChanged;
				_periodManager.ActivePeriodChanged += OnAnalysisPeriodsChanged;
				_periodManager.SleepEventAdded += OnSleepEventAdded;
			}

			var through = _periodManager.Active;
			var markers = _periodManager.PeriodMarkersIn(through, false);
			foreach (PeriodMarker marker in markers)
			{
				// Markers whose type name contains "-analysis" are skipped. The add menu in
				// DisplayMenuItems uses the same filter.
				if (marker.MarkerType.ToString().Contains("-analysis")) continue;

				// The bracket's pixel position comes from the time axis, offset by this view's
				// top-left corner.
				var bracket = new PeriodBracket(marker, Info.TimeAxis, Bounds.Location);
				bracket.Draw(canvas);
			}
		}

		private void OnAnalysisPeriodsChanged(object sender, EventArgs e)
		{
			Info.RaiseViewNeedsRedraw(this);
		}

		private void OnSleepEventAdded(object sender, EventArgs e)
		{
			Info.RaiseViewNeedsRedraw(this);
		}

		private HoverPeriod HoverPeriodMarker
		{
			get { return _hoverPeriodMarker; }
			set
			{
				if (_hoverPeriodMarker == value) return;
				// For two non-null markers with equal time and type, the setter returns here even
				// when the labels differ.
				if (_hoverPeriodMarker != null && value != null && _hoverPeriodMarker.Time == value.Time && _hoverPeriodMarker.Type == value.Type) return;
				// Switching between two markers happens when time, type or label differ.
				if (_hoverPeriodMarker == null || value == null || (_hoverPeriodMarker.Time != value.Time || _hoverPeriodMarker.Type != value.Type || _hoverPeriodMarker.Label != value.Label))
				{
					// A real change stores the marker, requests a redraw and sets the tooltip to
					// "label - time", or clears it for null.
					_hoverPeriodMarker = value;
					Info.RaiseViewNeedsRedraw(this);

					if (_hoverPeriodMarker != null)
						Info.ToolTip = $"{_hoverPeriodMarker.Label} - {_hoverPeriodMarker.Time}";
					else
						Info.ToolTip = string.Empty;
				}
			}
		}

		public override bool MouseDown(Point pt, MouseButtons whichButton)
		{
			// Copies the hover state so the context menu opened by this press knows which marker,
			// if any, was under the cursor.
			_clickedPeriod = _hoverPeriodMarker;
			return base.MouseDown(pt, whichButton);
		}

		public override void MouseMove(Point pt)
		{
			// Hover state is left unchanged while the control has captured the mouse.
			if (!Info.Control.Capture)
				if (_periodManager != null)
				{
					// The hit window is one pixel either side of the cursor; with pt.X = 100 it
					// spans the times at pixels 99 and 101.
					var time = Info.TimeAxis.PixelToDate(pt.X - 1);
					var until = Info.TimeAxis.PixelToDate(pt.X + 1);

					// The first overlapping scored event whose type is registered sets the
					// tooltip. The method then returns, so the period marker check and
					// base.MouseMove are skipped.
					IFindResult r = Info.Workspace.Recording.Scorings.Active.Find(new Period(time, until), Period.Relation.Overlap, FullTypes.Signal.Invalid);
					var builder = new StringBuilder();

					foreach (var marker in r.ToMarkers())
					{
						IEventType sleepEventType = Info.Workspace.Application.Events.Types[marker.Key.Type];
						if (sleepEventType != null)
						{
							CreateBasicInformationString(marker, null, ref builder, sleepEventType);
							Info.ToolTip = builder.ToString().Trim();
							return;
						}
					}

					var any = false;
					foreach (var marker in _periodManager.PeriodMarkersIn(_periodManager.Active, false))
					{
						// A marker is hit when the cursor lies strictly within 8 pixels of it, so
						// a marker at x = 200 matches pt.X from 193 to 207. The first match wins.
						var x = (int)Info.TimeAxis.DateToPixel(marker.Time);
						if (pt.X > x - 8 && pt.X < x + 8)
						{
							HoverPeriodMarker = new HoverPeriod { Time = marker.Time, Type = marker.MarkerType, Label = marker.Label };
							any = true;
							break;
						}
					}

					if (!any)
					{
						HoverPeriodMarker = null;
					}
				}

			base.MouseMove(pt);
		}

		public override void MouseLeave()
		{
			// Clears the hover only when the mouse is not captured. The base handler is not called
			// here.
			if (!Info.Control.Capture)
			{
				HoverPeriodMarker = null;
			}
		}

		private void CreateBasicInformationString(Marker marker, Marker lastMarker, ref StringBuilder builder, IEventType typeInfo)
		{
			// Adds a type line only when lastMarker is null or its type differs; the call in
			// MouseMove passes null, so that line is always added. Each line starts with a
			// newline, which is why the caller trims the result.
			var showPeakToPeakValue = typeInfo.Properties.ShowPeakToPeak;

			var duration = marker.Period.Duration;
			if (lastMarker == null || lastMarker.Key.Type != marker.Key.Type)
			{
				builder.AppendLine();
				builder.Append($"{L.Type}: ");
				var label = typeInfo.Properties.Label;
				if (string.IsNullOrEmpty(label))
					label = marker.Key.Type.Classification;
				builder.Append(label);
			}

			builder.AppendLine();
			builder.Append(string.Format(L.AtTimeForDuration, marker.Period.From.ToLongTimeString(), TimeSpanUtils.TimespanToFormatText(duration, true)));

			// The peak-to-peak value is appended only when the event type enables it, a signal
			// exists at the marker's location, and the value is not NaN.
			if (showPeakToPeakValue)
			{
				var signal = Info.Workspace.Recording.Signals[marker.Key.Location];
				if (signal != null)
				{
					var peak = signal.GetPeakToPeakValue(marker);
					if (!double.IsNaN(peak))
					{
						builder.Append(", ");
						builder.Append(string.Format(L.ValueB + " {0:G}{1}", peak, signal.Info.Unit));
					}
				}
			}
		}

		public override void DrawResults(ParametersPanel resultsPanel)
		{
		}

		public override Pair<String, Rectangle> GetResultToolTip(Point location)
		{
			return new Pair<String, Rectangle>(String.Empty, Rectangle.Empty);
		}

		#endregion

		public void DisplayMenuItems(ContextMenuStrip strip)
		{
			// With no clicked marker, each non-analysis dynamic group adds its "from" and "to"
			// entries. Each entry's Tag carries the marker info that OnAddMarkerPeriod reads.
			if (_clickedPeriod == null)
			{
				var addPeriod = (ToolStripMenuItem)strip.Items.Add(L.AddEventPeriod);
				foreach (NamedPeriodTemplateGroup group in Info.Workspace.Periods.DynamicPeriods.Groups)
				{
					if (group.FromInfo.MarkerType.ToString().Contains("-analysis")) continue;

					var from = new ToolStripMenuItem(group.FromInfo.Label) { Tag = group.FromInfo };
					var to = new ToolStripMenuItem(group.ToInfo.Label) { Tag = group.ToInfo };
					from.Click += OnAddMarkerPeriod;
					addPeriod.DropDownItems.Add(from);
					to.Click += OnAddMarkerPeriod;
					addPeriod.DropDownItems.Add(to);
				}
			}
			else
			{
				var deletePeriod = (ToolStripMenuItem)strip.Items.Add(L.DeletePeriod);
				deletePeriod.Click += OnDeletePeriod;
			}
		}

		private void OnAddMarkerPeriod(object sender, EventArgs e)
		{
			HoverPeriodMarker = null; // Done adding marker
			var clickedInfo = ((ToolStripMenuItem)sender).Tag as PeriodMarkerInfo;
			if (clickedInfo != null)
				Info.Workspace.Periods.AddPeriodMarker(clickedInfo.MarkerType, Info.TimeAxis.PixelToDate(Info.Control.ClickFrom));
		}

		private void OnDeletePeriod(object sender, EventArgs e)
		{
			// _clickedPeriod is non-null here because the delete item is only added when it is
			// set. Every active scoring marker of the clicked type that starts at the clicked time
			// is removed.
			var time = _clickedPeriod.Time;
			var markers = Info.Workspace.Recording.Scorings.Active.Find(new Period(time, time), Period.Relation.From, _clickedPeriod.Type);
			foreach (var marker in markers.ToMarkers())
			{
				Info.Workspace.Recording.Scorings.Active.Remove(marker);
			}

			HoverPeriodMarker = null;
			_clickedPeriod = null;
		}

		#region Internal classes

		/// <summary>
		/// Compared field by field in HoverPeriodMarker rather than by reference equality.
		/// </summary>
		private class HoverPeriod
		{
			public DateTime Time;
			public MarkerType Type;
			public string Label;
		}

		#endregion
	}
}
