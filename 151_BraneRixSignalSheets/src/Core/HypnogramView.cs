/*
 * Draws one event group as a hypnogram: each entry of a HypnogramMarkers object becomes a
 * horizontal line in its type's row, joined to the previous entry by a vertical line.
 * SetScoringGroup chooses the group and rebuilds that data. ParentSet binds the view to the
 * workspace's active scoring and subscribes to analysis start and end, and Dispose reverses both.
 * While an analysis runs, no hypnogram data is built, and the end of the analysis rebuilds it.
 * When the data stops, the view is passed to the workspace's INotifyAsynchWorkDone service, and
 * WorkDone only redraws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Extensions;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonStrings;

using BraneRix.UI.Core;

namespace BraneRix.SignalSheets.Core {

	/// <summary>
	/// Draws a hypnogram, colored (or not) based on the setting
	/// </summary>
	public class HypnogramView : SheetView, IWorkDone {

		#region Member fields

		/// <summary>
		/// Name of the selected group, saved under "Type"; it is empty when no group is set.
		/// </summary>
		private string _scoringGroupID;
		private IEventGroup _markerGroup;
		private HypnogramMarkers _hypnoMarkers;
		private IMarkers _markers;
		/// <summary>
		/// True between AnalysisStarted and AnalysisEnded; while it is set, CreateHypnoMarkers
		/// returns without building anything.
		/// </summary>
		private volatile bool _inAnalysis;

		#endregion

		#region Constructor and interface implementations

		/// <summary>
		/// Creates a new instance of a hypnogram marker view
		/// </summary>
		public HypnogramView() {
			_scoringGroupID = string.Empty;
			Label = Strings.Hypnogram;
		}

		/// <summary>
		/// Only the top and bottom padding are applied. The hypnogram is drawn before the ticks and
		/// border so those stay on top of it.
		/// </summary>
		public override void Draw(Graphics canvas, RectangleF bounds) {
			Padding pad = ContentPadding;
			bounds.Y += pad.Top;
			bounds.Height -= pad.Top + pad.Bottom;
			if (DrawAxisGrid) {
				TimeAxis.DrawGrid(canvas, Rectangle.Truncate(bounds), SignalSheet.Colors.MajorGridColor);
			}
			DrawHypnoMarkers(canvas, bounds);
			canvas.SmoothingMode = SmoothingMode.AntiAlias;
			if (DrawTimeAxis) {
				using (var font = new Font("Tahoma", 7.5F)) {
					TimeAxis.DrawTicks(canvas, Rectangle.Truncate(bounds), font, Color.White, false, false);
				}
			}
			if (DrawBorder) {
				using (Pen pen = new Pen(SignalSheet.Colors.ViewBorderColor)) {
					canvas.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
				}
			}
			canvas.SmoothingMode = SmoothingMode.Default;
		}

		public override void SaveProperties(PropertyBag bag) {
			// Only the group name is persisted; RestoreProperties resolves it back to a group.
			bag["Type"] = _scoringGroupID;
		}

		public override void RestoreProperties(PropertyBag bag) {
			// When "Type" is absent the current group stays unchanged. An unknown name falls back
			// to the DefaultMarkerGroup setting, and if that also fails, SetScoringGroup(null)
			// clears the view.
			if (bag.ValueExists("Type")) {
				string groupName = (string)bag["Type"];
				IEventGroup group = ((ISheet)SignalSheet).Workspace.Application.Events.Groups[groupName];
				if (group == null) {
					groupName =
						((ISheet)SignalSheet).Workspace.Application.Settings.GetStringValue("DefaultMarkerGroup",
							Lorvitor.ComponentModel.Constants.Settings.DefaultMarkerGroup);
					group = ((ISheet)SignalSheet).Workspace.Application.Events.Groups[groupName];
				}
				SetScoringGroup(group);
			}
		}

		/// <summary>
		/// Returns the row of a type within the group's Types. If nothing matches, it returns the
		/// type count. For example, with types [W, R, N1], R gives 1 and an unlisted type gives 3,
		/// one row below the last.
		/// </summary>
		private int GetMarkerTypeIndex(MarkerType type) {
			int index = 0;
			foreach (IEventType markerType in _markerGroup.Types) {
				if (markerType.Type.IsTheSameTypeAs(type))
					break;
				index++;
			}
			return index;
		}

		public override void MouseMove(Point location, MouseButtons whichButton) {
			SignalCanvas.Cursor = System.Windows.Forms.Cursors.Hand;
		}

		public override void Dispose() {
			// The hypnogram data is released before the analysis events are detached.
			ResetMarkers();
			((ISheet)SignalSheet).Workspace.Analysis.AnalysisStarted -= Analysis_AnalysisStarted;
			((ISheet)SignalSheet).Workspace.Analysis.AnalysisEnded -= Analysis_AnalysisEnded;
		}

		public override void ParentSet() {
			// Binds to whatever scoring is active when the view gets its parent.
			SetMarkers(((ISheet)SignalSheet).Workspace.Recording.Scorings.Active);
			((ISheet)SignalSheet).Workspace.Analysis.AnalysisStarted += Analysis_AnalysisStarted;
			((ISheet)SignalSheet).Workspace.Analysis.AnalysisEnded += Analysis_AnalysisEnded;
		}

		private void Analysis_AnalysisEnded(object sender, AnalysisEventArgs e) {
			_inAnalysis = false;
			// Rebuilds from the scoring that is active now, which need not be the one bound before
			// the analysis.
			SetMarkers(((ISheet)SignalSheet).Workspace.Recording.Scorings.Active);
		}

		private void Analysis_AnalysisStarted(object sender, AnalysisEventArgs e) {
			_inAnalysis = true;
		}

		private void SetMarkers(IMarkers markers) {
			_markers = markers;
			// The old data must be released first so its Stopped handler is detached before new
			// data is created.
			ResetMarkers();
			CreateHypnoMarkers();
			Redraw();
		}


		private void OnMarkersStopped(object sender, EventArgs e) {
			((INotifyAsynchWorkDone)((IServiceProvider)((ISheet)SignalSheet).Workspace).GetService(typeof(INotifyAsynchWorkDone))).NotifyWorkDone(this, null);
		}

		public override int DrawAxis(Graphics canvas, Rectangle axisBounds, bool uiRendering) {
			int axisWidth = 0;
			if (_markerGroup != null) {
				// The group that represents this hypnogram --
				// get all the types defined for the group and
				// draw them.
				int numTypes = _markerGroup.Types.Length;
				// Each type gets an equal share of the axis height. For example, 120 px with 5
				// types gives 24 px rows; labels are skipped entirely when a row would be under 8
				// px.
				float origHeight = (float)axisBounds.Height / numTypes;
				if (origHeight >= 8F) {
					float hei = Math.Max(8F, origHeight);
					using (var font = new Font("Tahoma", 7.0F, FontStyle.Regular)) {
						var stringFormat = new StringFormat();
						stringFormat.Alignment = StringAlignment.Far;
						stringFormat.LineAlignment = StringAlignment.Near;
						var markerTypes = _markerGroup.Types;
						for (int i = 0; i < numTypes; i++) {
							IEventType type = markerTypes[i];
							RectangleF bounds = axisBounds;    // Because we only want the width and the top (Y) dimension to be adjusted.
							bounds.X = axisBounds.X;
							bounds.Width = axisBounds.Width;
							// Row i starts at Y + i * row height, matching the rows
							// DrawHypnoMarkers uses when bars are at least 8 px.
							bounds.Y = axisBounds.Y + (hei * i);
							bounds.Height = hei;
							string text = EventsExtensions.ShortDisplayLabel(type);
							if (string.IsNullOrEmpty(text)) {
								// Falls back to the type's string form when it has no short label.
								text = type.Type.ToString();
							}
							// The return value is the widest label measured, or 0 when no group is
							// set or rows are too small.
							axisWidth = Math.Max(axisWidth, (int)(canvas.MeasureString(text, font).Width));
							// The text stops 5 px short of the right edge, leaving room for the 4
							// px tick at the row's vertical middle.
							bounds.Width -= 5;
							var flags = TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.PreserveGraphicsTranslateTransform;
							TextRenderer.DrawText(canvas, text, font, Rectangle.Truncate(bounds), Color.Black, Color.Empty, flags);
							bounds.Width += 5;
							canvas.DrawLine(Pens.LightGray,
								new PointF(bounds.Right - 4, bounds.Y + bounds.Height / 2),
								new PointF(bounds.Right, bounds.Y + bounds.Height / 2));
						}
						stringFormat.Dispose();
					}
				}
			}
			return axisWidth;
		}

		#endregion

		#region IMarkerView Members

		public override IEventGroup MarkerGroup {
			get { return _markerGroup; }
		}

		#endregion

		#region Private help members


		private void ResetMarkers() {
			// In background mode the data goes back to HypnoMarkersCache instead of being
			// disposed. The field is nulled either way, so drawing falls back to the empty-state
			// path.
			if (_hypnoMarkers != null) {
				if (!SignalSheet.CanCalculateInBackground)
					_hypnoMarkers.Dispose();
				else
					HypnoMarkersCache.Release(_hypnoMarkers);
				_hypnoMarkers.Stopped -= OnMarkersStopped;
				_hypnoMarkers = null;
			}
		}

		private void CreateHypnoMarkers() {
			if (_inAnalysis) {
				return;
			}
			if (_markerGroup != null) {
				// Background data is started before Stopped is subscribed. Synchronous data is
				// computed immediately and redrawn here.
				if (SignalSheet.CanCalculateInBackground) {
					_hypnoMarkers = HypnoMarkersCache.Create(_markers, _markerGroup);
					_hypnoMarkers.Start();
					_hypnoMarkers.Stopped += OnMarkersStopped;
				}
				else {
					_hypnoMarkers = new HypnogramMarkers(_markerGroup, _markers, false);
					_hypnoMarkers.CalculateHypnogram();
					_hypnoMarkers.Stopped += OnMarkersStopped;
					Redraw();
				}
			}
		}

		public void SetScoringGroup(IEventGroup group) {
			if (group == null) {
				_scoringGroupID = string.Empty;
				_markerGroup = null;
				Label = string.Empty;

				ResetMarkers();
			}
			else {
				_scoringGroupID = group.Name;
				_markerGroup = group;
				Label = group.Label;
				// A group with an empty label is shown by its name.
				if (Label == string.Empty) {
					Label = group.Name;
				}

				ResetMarkers();
				CreateHypnoMarkers();
			}

			Redraw();
		}

		public void WorkDone(object workItem) {
			Redraw();
		}

		private void DrawHypnoMarkers(Graphics canvas, RectangleF bounds) {
			Rectangle rect = Rectangle.Truncate(bounds);

			// Need to clip here since the view could dip into the axis space
			// if markers are being viewed and the epochs are shortened.
			Region origClip = canvas.Clip;
			// The clip is restored from origClip at the end, so this intersect affects only this
			// method.
			canvas.SetClip(bounds, CombineMode.Intersect);

			float y = 0;
			float lastx = -1;

			// The placeholder appears only when there is no data and nothing is being computed,
			// and then only on overview sheets.
			if ((_hypnoMarkers == null || _hypnoMarkers.IsEmpty) && (_hypnoMarkers == null || !_hypnoMarkers.IsWorking)) {
				if (SignalSheet.IsOverviewSheet) {
					var format = new StringFormat(StringFormat.GenericTypographic);
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;

					using (var font = new Font("Tahoma", 10.0f, FontStyle.Bold)) {
						if (_markerGroup != null) {
							canvas.DrawString(string.Format(Strings.NoMarkerOfTypeAvailable, _markerGroup.Label), font, Brushes.LightGray, bounds, format);
						}
						else {
							canvas.DrawString(Strings.Events, font, Brushes.Gray, bounds, format);
						}
					}

					format.Dispose();
				}
			}
			else {
				Pen selectedPen = new Pen(Color.Black, 0);

				ITimeAxis axis = TimeAxis;

				// Create the bar heights based on the markers
				// count. Always start at 8 pixels high.
				float barHeight = Math.Max(8, bounds.Height / MarkerGroup.Types.Length);

				// Subtracting the pixel of axis.Low and adding rect.X places the axis start at the
				// left edge of the view.
				float start = axis.DateToPixel(axis.Low);
				int i = 0;

				// Gather EventType information from Application in order to fetch
				// not only the color, but the display label for these event types.
				//
				// Keeping a cache of this dictionary allows all the lookups for these
				// properties to only be done once per marker type, vs. N-markers

				var typeCache = new Dictionary<string, Pair<int, IEventType>>();

				// The loop breaks at the first entry starting past the right edge, so any later
				// entries are never drawn; this relies on entries being in ascending start order.
				while (i < _hypnoMarkers.ItemCount) {
					HypnoEntry info = _hypnoMarkers.GetEntry(i);
					DateTime fromDate = info.From;
					DateTime toDate = fromDate + info.Duration;
					MarkerType type = info.Type;
					i++;

					// Convert to pixels
					float p1 = axis.DateToPixel(fromDate) + rect.X - start;
					float p2 = axis.DateToPixel(toDate) + rect.X - start;

					if (p2 < rect.X)
						// Skip markers that are before the visible range
						continue;
					if (p1 > rect.Right)
						// If we are after the visible area then we are done.
						break;


					int which;
					IEventType markerType;
					Pair<int, IEventType> cachedType;
					// Row and type info are cached by classification string, so each
					// classification is looked up only once per draw.
					if (typeCache.TryGetValue((string)type.Classification, out cachedType)) {
						which = cachedType.First;
						markerType = cachedType.Second;
					}
					else {
						which = GetMarkerTypeIndex(type);
						markerType = ((ISheet)SignalSheet).Workspace.Application.Events.Types[type];
						cachedType = new Pair<int, IEventType>(which, markerType);
						try {
							typeCache.Add((string)type.Classification, cachedType);
						}
						catch (Exception) {
							// This is just to cache the result for faster lookups for types
							// that show up many times.  This is a performance optimization only
							// and the drawing should still draw even if this doesn't work.
						}
					}

					if (p2 >= 0 && p1 <= rect.Right) {
						// Draw only if it's within the visible area
						y = rect.Y + ((float)which + 0.5F) * barHeight;
						// Despite its name, lastx holds the previous entry's y, and -1 marks that
						// nothing has been drawn yet. The vertical connector runs at p1 from the
						// previous level to this one.
						if (lastx != -1)
							canvas.DrawLine(selectedPen, p1, y, p1, lastx);
						lastx = y;
						// Accented types are drawn 2 px wide in their accented color with
						// antialiasing; smoothing is reset after each line.
						if (markerType.Properties.DrawAccented) {
							using (var accentedPen = new Pen(markerType.Properties.AccentedColor, 2.0f)) {
								canvas.SmoothingMode = SmoothingMode.AntiAlias;
								canvas.DrawLine(accentedPen, p1, y, p2, y);
								canvas.SmoothingMode = SmoothingMode.Default;
							}
						}
						else {
							canvas.DrawLine(selectedPen, p1, y, p2, y);
						}
					}
				}
				selectedPen.Dispose();
			}

			// The caller's clip is put back, and the copy obtained from Clip is disposed.
			canvas.Clip = origClip;
			origClip.Dispose();
		}

		#endregion
	}
}
