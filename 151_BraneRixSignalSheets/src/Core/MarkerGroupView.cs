/*
 * Draws an event group as one row per event type, with each marker period shown as a thin outlined
 * bar over the sheet's visible time range, and writes the type labels on the axis. Draw starts a
 * load when _populationNeeded is set and no load is in progress. PopulateMarkers builds a
 * MarkersWorkItem from the active scorings, through FireAndForget or inline, and WorkDone then
 * puts the collected dictionary into _markers and redraws. Marker add and remove events edit
 * _markers in place. Analysis start suspends loading and analysis end reloads, while a group
 * change, a Refresh or a query change clears _markers and flags a new load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Extensions;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.SystemUtilities.Extensions;
using ScoringEngine.Helpers;
using BraneRix.UI.Core;

namespace BraneRix.SignalSheets.Core
{
	public class MarkerGroupView : SheetView, IWorkDone
	{
		/// <summary>
		/// Carries the periods collected by one load, keyed by marker type, to WorkDone; a type
		/// with no markers gets no key.
		/// </summary>
		public class MarkersWorkItem
		{
			public Dictionary<MarkerType, List<Period>> Markers;

			public MarkersWorkItem()
			{
				Markers = new Dictionary<MarkerType, List<Period>>();
			}
		}

		private delegate void PopulateScoringAsynchDelegate(INotifyAsynchWorkDone notify);

		/// <summary>
		/// Holds the periods currently drawn. WorkDone replaces it whole, and the marker add and
		/// remove handlers edit it in place.
		/// </summary>
		private Dictionary<MarkerType, List<Period>> _markers;
		private IEventGroup _markerGroup;
		/// <summary>
		/// True from the start of a load until WorkDone receives its item or the load throws; it
		/// keeps Draw from starting a second load.
		/// </summary>
		private bool _populating;
		/// <summary>
		/// Starts true so that the first Draw triggers a load.
		/// </summary>
		private bool _populationNeeded = true;
		/// <summary>
		/// Set while an analysis runs; loading and marker edits are skipped then, and the end of
		/// the analysis reloads.
		/// </summary>
		private volatile bool _inAnalysis;

		public MarkerGroupView()
		{
			_markers = new Dictionary<MarkerType, List<Period>>();
		}

		public override void Draw(Graphics canvas, RectangleF bounds)
		{
			// Until a load finishes, the current _markers are drawn; a background load shows its
			// result through the Redraw in WorkDone.
			if (_populationNeeded && !_populating)
			{
				PopulateMarkers();
			}
			if (_markerGroup != null)
			{
				DrawMarkersAsBar(canvas, bounds);
			}
		}

		public override int DrawAxis(Graphics canvas, Rectangle axisBounds, bool uiRendering)
		{
			int width = 0;
			if (_markerGroup != null)
			{
				int count = _markerGroup.Types.Length;
				// Each type gets an equal slice of the axis height. For example, 80 pixels over 4
				// types gives 20-pixel rows, while 80 over 12 gives about 6.7, which is under 8,
				// so no labels are drawn and 0 is returned.
				float height = (float)axisBounds.Height / (float)count;
				if (height >= 8f)
				{
					height = Math.Max(8f, height);

					using (Font font = new Font("Tahoma", 7f, FontStyle.Regular))
					using (StringFormat format = new StringFormat())
					{
						format.Alignment = StringAlignment.Far;
						format.LineAlignment = StringAlignment.Near;
						IEventType[] types = _markerGroup.Types;
						for (int i = 0; i < count; i++)
						{
							IEventType markerType = types[i];
							RectangleF rect = axisBounds;
							rect.X = axisBounds.X;
							rect.Width = axisBounds.Width;
							rect.Y = axisBounds.Y + height * (float)i;
							rect.Height = height;
							string label = markerType.ShortDisplayLabel();
							if (string.IsNullOrEmpty(label))
							{
								label = markerType.Type.ToString();
							}
							// The returned width is that of the widest label.
							width = Math.Max(width, (int)canvas.MeasureString(label, font).Width);

							// The text ends 5 pixels short of the right edge, leaving room for the
							// 4-pixel tick at the row's middle; the width is restored so that the
							// tick ends at the edge.
							rect.Width -= 5f;
							TextFormatFlags flags = TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.PreserveGraphicsTranslateTransform;
							TextRenderer.DrawText(canvas, label, font, Rectangle.Truncate(rect), Color.Black, Color.Empty, flags);
							rect.Width += 5f;
							canvas.DrawLine(Pens.LightGray, new PointF(rect.Right - 4f, rect.Y + rect.Height / 2f), new PointF(rect.Right, rect.Y + rect.Height / 2f));
						}
					}
				}
			}

			return width;
		}

		public override void MouseMove(Point location, MouseButtons whichButton)
		{
			base.SignalCanvas.Cursor = Cursors.Hand;
		}

		public override string ToolTip => _markerGroup?.ToString();

		/// <summary>
		/// Collects each group type's periods from the active scorings. With a notify service the
		/// item is passed through it, and otherwise WorkDone is called directly. An exception
		/// clears _populating and sets the load flag again, so the next Draw retries.
		/// </summary>
		private void PopulateMarkersASynch(INotifyAsynchWorkDone notify)
		{
			try
			{
				if (_markerGroup != null)
				{
					MarkersWorkItem item = new MarkersWorkItem();
					if (base.SignalSheet.Workspace.Recording.Scorings != null)
					{
						IEventType[] types = _markerGroup.Types;
						foreach (IEventType markerType in types)
						{
							foreach (Marker marker in base.SignalSheet.Workspace.Recording.Scorings.Active.Find(markerType.Type).ToMarkers())
							{
								// A type's list is created when its first marker arrives.
								if (!item.Markers.TryGetValue(markerType.Type, out var value))
								{
									value = new List<Period>();
									item.Markers[markerType.Type] = value;
								}
								value.Add(marker.Period);
							}
						}
					}
					if (notify != null)
					{
						notify.NotifyWorkDone(this, item);
					}
					else
					{
						WorkDone(item);
					}
				}
			}
			catch (Exception)
			{
				_populating = false;
				_populationNeeded = true;
			}
		}

		/// <summary>
		/// Returning early during an analysis leaves _populationNeeded set, so loading resumes
		/// later. The flags are set before dispatch so that a Draw during the load does not start
		/// another one.
		/// </summary>
		private void PopulateMarkers()
		{
			if (_inAnalysis || _markerGroup == null)
			{
				return;
			}
			_populating = true;
			_populationNeeded = false;
			PopulateScoringAsynchDelegate method = PopulateMarkersASynch;
			INotifyAsynchWorkDone workDone = (INotifyAsynchWorkDone)base.SignalSheet.Workspace.GetService(typeof(INotifyAsynchWorkDone));
			if (base.SignalSheet.CanCalculateInBackground)
			{
				method.FireAndForget(workDone);
			}
			else
			{
				// Passing null makes PopulateMarkersASynch call WorkDone itself.
				PopulateMarkersASynch(null);
			}
		}

		public override void SaveProperties(PropertyBag bag)
		{
			if (_markerGroup != null)
			{
				bag["Group"] = _markerGroup.Name;
			}
		}

		/// <summary>
		/// The group is looked up by the name SaveProperties stored; without a saved name the view
		/// is left unchanged.
		/// </summary>
		public override void RestoreProperties(PropertyBag bag)
		{
			if (!bag.ValueExists("Group"))
			{
				return;
			}
			string groupName = (string)bag["Group"];
			IEventGroup group = base.SignalSheet.Workspace.Application.Events.Groups[groupName];
			SetMarkerGroup(group);
		}

		/// <summary>
		/// Dispose removes exactly these subscriptions, so the two lists must be kept matching.
		/// </summary>
		public override void ParentSet()
		{
			var service = base.SignalSheet.Workspace.GetService(typeof(IMarkerChangedService)) as IMarkerChangedService;
			if (service != null)
			{
				service.MarkerAdded += OnMarkerAdded;
				service.MarkerRemoved += OnMarkerDeleted;
				service.ActiveQueryChanged += OnPerspectiveChanged;
			}
			base.SignalSheet.Workspace.Analysis.AnalysisStarted += Analysis_AnalysisStarted;
			base.SignalSheet.Workspace.Analysis.AnalysisEnded += Analysis_AnalysisEnded;
			_populationNeeded = true;
		}

		private void Analysis_AnalysisEnded(object sender, AnalysisEventArgs e)
		{
			_inAnalysis = false;
			// The reload runs at once instead of waiting for the next Draw.
			PopulateMarkers();
		}

		private void Analysis_AnalysisStarted(object sender, AnalysisEventArgs e)
		{
			_inAnalysis = true;
		}

		public override void Dispose()
		{
			var service = base.SignalSheet.Workspace.GetService(typeof(IMarkerChangedService)) as IMarkerChangedService;
			if (service != null)
			{
				service.MarkerAdded -= OnMarkerAdded;
				service.MarkerRemoved -= OnMarkerDeleted;
				service.ActiveQueryChanged -= OnPerspectiveChanged;
			}
			base.SignalSheet.Workspace.Analysis.AnalysisStarted -= Analysis_AnalysisStarted;
			base.SignalSheet.Workspace.Analysis.AnalysisEnded -= Analysis_AnalysisEnded;
		}

		/// <summary>
		/// Adds the period under each group type that matches the marker's type. It passes a null
		/// work item, and WorkDone treats a null item as a redraw only.
		/// </summary>
		private void OnMarkerAdded(object sender, MarkerEventArgs e)
		{
			// The added marker is tracked here even with nothing loaded yet. A later full load
			// reads it from the active scorings.
			if (_inAnalysis || _markerGroup == null)
			{
				return;
			}
			Marker marker = e.Marker;
			IEventType[] types = _markerGroup.Types;
			foreach (IEventType markerType in types)
			{
				if (!marker.Key.Type.IsTheSameTypeAs(markerType.Type))
				{
					continue;
				}
				if (!_markers.ContainsKey(markerType.Type))
				{
					_markers[markerType.Type] = new List<Period>();
				}
				_markers[markerType.Type].Add(marker.Period);
				var service = base.SignalSheet.Workspace.GetService(typeof(INotifyAsynchWorkDone)) as INotifyAsynchWorkDone;
				if (service != null)
				{
					service.NotifyWorkDone(this, null);
				}
			}
		}

		private void OnMarkerDeleted(object sender, MarkerEventArgs e)
		{
			// With nothing loaded there is nothing to remove.
			if (_inAnalysis || _markerGroup == null || _markers.None())
			{
				return;
			}
			Marker marker = e.Marker;
			foreach (IEventType item in _markerGroup.Types)
			{
				if (!marker.Key.Type.IsTheSameTypeAs(item.Type) || !_markers.ContainsKey(item.Type))
				{
					continue;
				}
				// Periods are matched by CompareTo returning zero, and only the first equal one is
				// removed.
				Period period = _markers[item.Type].FirstOrDefault((Period x) => x.CompareTo(marker.Period) == 0);
				if (period != null)
				{
					_markers[item.Type].Remove(period);
					var service = base.SignalSheet.Workspace.GetService(typeof(INotifyAsynchWorkDone)) as INotifyAsynchWorkDone;
					if (service != null)
					{
						service.NotifyWorkDone(this, null);
					}
					// One deleted marker removes one period, even when several group types match.
					break;
				}
			}
		}

		private void OnPerspectiveChanged(object sender, MarkerQuerySourceChangeEventArgs e)
		{
			// Clearing and then flagging makes the Redraw's Draw call reload from the new query.
			_markers.Clear();
			_populationNeeded = true;
			Redraw();
		}

		/// <summary>
		/// Null when any link in the chain is missing; drawing then applies no hiding filter.
		/// </summary>
		private IMarkers Query => base.SignalSheet.Workspace?.Recording?.Scorings?.Active;

		private void DrawMarkersAsBar(Graphics canvas, RectangleF bounds)
		{
			if (_markerGroup == null)
				return;
			ITimeAxis timeAxis = base.SignalSheet.TimeAxis;
			// Rows are at least 8 pixels high. For example, 40 pixels over 10 types gives 8 rather
			// than 4, and rows past the bottom are cut off by the check below.
			float rowHeight = Math.Max(8f, bounds.Height / (float)_markerGroup.Types.Length);
			// The offset starts at half a row, so it marks the middle of each row.
			float offset = rowHeight / 2f;
			// Subtracting the pixel of the axis start places x relative to the left edge of the
			// view.
			long originPixel = timeAxis.DateToPixel(timeAxis.Low);
			foreach (IEventType eventType in _markerGroup.Types)
			{
				using (Pen pen = new Pen(eventType.Properties.CaptionColor))
				{
					// A type without periods still uses up its row, which keeps the order of the
					// axis labels.
					if (!_markers.TryGetValue(eventType.Type, out var periods))
					{
						offset += rowHeight;
						continue;
					}
					if (offset > bounds.Height)
						break;
					foreach (Period period in periods)
					{
						// Skips periods lying wholly outside Low..High and those that the
						// visibility helper hides at the period's start.
						if (!(period.To < timeAxis.Low) && !(period.From > timeAxis.High) && (Query == null || !EventVisibilityHelper.ShouldBeHidden(Query, eventType.Type, period.From)))
						{
							float x = timeAxis.DateToPixel(period.From);
							float right = timeAxis.DateToPixel(period.To);
							// Bars are at least 1 pixel wide; for example, From and To both at
							// pixel 100 draw from 100 to 101.
							if (right - x < 1f)
							{
								right = x + 1f;
							}
							// The bar is 5 pixels tall, starting 2 pixels above the middle of the
							// row.
							RectangleF barBounds = new RectangleF(x - (float)originPixel, bounds.Top + offset - 2f, right - x, 5f);
							Rectangle rect = Rectangle.Truncate(barBounds);
							canvas.DrawRectangle(pen, rect);
						}
					}
					offset += rowHeight;
				}
			}
		}

		public override void PopulateContextMenu(ContextMenuStrip menu, Point location)
		{
			// A separator is added only after existing items.
			if (menu.Items.Count > 0)
			{
				menu.Items.Add(new ToolStripSeparator());
			}
			ToolStripMenuItem item = new ToolStripMenuItem(Strings.Refresh, null, OnRefreshMarkers);
			menu.Items.Add(item);
		}

		private void OnRefreshMarkers(object sender, EventArgs args)
		{
			_markers.Clear();
			_populationNeeded = true;
			Redraw();
		}

		public override IEventGroup MarkerGroup => _markerGroup;

		public void SetMarkerGroup(IEventGroup group)
		{
			_markerGroup = group;
			_populationNeeded = true;
			_markers.Clear();
			Redraw();
		}

		public override string Label
		{
			get
			{
				if (_markerGroup != null)
				{
					return _markerGroup.Label;
				}
				return string.Empty;
			}
			// The label always follows the group, so assigned values are ignored.
			set
			{
			}
		}

		/// <summary>
		/// Only a MarkersWorkItem replaces the dictionary and ends the load; any other item, null
		/// included, just redraws.
		/// </summary>
		public void WorkDone(object workItem)
		{
			if (workItem is MarkersWorkItem markersWorkItem)
			{
				_populating = false;
				_markers = markersWorkItem.Markers;
			}
			Redraw();
		}
	}
}
