/*
 * Draws a histogram of one marker group's scoring markers over time, on a private time axis that
 * follows the time axis of a signal sheet and outlines that sheet's visible window as a selection
 * rectangle. SetSignalSheet subscribes to workspace, scoring, analysis and axis events, and most
 * of these handlers call TriggerInvalidate. TriggerInvalidate restarts a 200 ms timer, and the
 * timer's tick starts a background worker that queries the active scoring, stores the result under
 * _syncRoot and then invalidates the control. The first paint after the workspace has loaded
 * creates the time axis; InitializeAxisTime then picks its range according to TimeAxisType.
 * RenderTo layers the grid, ticks, optional day/night bands, histogram, selection and y-axis.
 * Settings round-trip as property bag XML under one application settings key.
 */
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using BraneRix.UI.Core;
using System.Linq;
using System.Drawing;
using System.Text;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms.Controls
{
	[DesignTimeVisible(false)]
	public class HypnogramControl : UserControl, IOverviewControl
	{
		/// <summary>
		/// Taken from the sheet in SetSignalSheet, so Initialize(sheet, ...) must receive a
		/// non-null sheet before it reads settings through this field.
		/// </summary>
		private IWorkspace _workspace = null;
		/// <summary>
		/// Time axis of the signal sheet: its Low–High window becomes the selection rectangle, its
		/// time changes move this control's axis, and a left click recenters it.
		/// </summary>
		private ITimeAxis _refTimeAxis = null;

		/// <summary>
		/// Created once by the parameterless Initialize on the first paint with a loaded workspace;
		/// until then several handlers return early or do nothing.
		/// </summary>
		private TimeAxis _timeAxis = null;

		private TimeAxisType _timeAxisType = TimeAxisType.ShowWholeRecording;

		/// <summary>
		/// Rectangle drawn last time, kept so TimeAxisChanged can invalidate the old selection area
		/// as well as the new one.
		/// </summary>
		private System.Drawing.Rectangle _selectionBounds;

		private System.Windows.Forms.HScrollBar _hScrollbar = null;
		/// <summary>
		/// Being readonly and true, TimeAxisChanged takes its recentering branch whenever the
		/// one-pixel test passes.
		/// </summary>
		private readonly bool _linkToScreenTime = true;
		/// <summary>
		/// Created disabled in the parameterless Initialize; its tick disables it, refits the
		/// scoring range in ShowScoring mode and repaints.
		/// </summary>
		private System.Windows.Forms.Timer _updateTimer = null;
		private bool _loaded = false;

		/// <summary>
		/// Start of the fixed window set by SetPeriod; DateTime.MinValue means unset, and the fixed
		/// window is then placed around the reference axis instead.
		/// </summary>
		private DateTime _fromTime = DateTime.MinValue;
		/// <summary>
		/// Window length for ShowFixedTime, persisted as ticks under "FixedTime".
		/// </summary>
		private TimeSpan _fixedTime = TimeSpan.FromMinutes(30);

		/// <summary>
		/// Group whose marker types are queried, histogrammed and listed on the y-axis.
		/// </summary>
		private IEventGroup _markerGroup = null;

		/// <summary>
		/// Base width of the y-axis strip; YAxisWidth adds 15 when day/night bands are shown.
		/// </summary>
		private int _yAxisWidth = 25;

		private int _padding = 4;

		/// <summary>
		/// Cap on the visible window in whole-recording and scoring modes; SetPeriod overwrites it
		/// with the period length.
		/// </summary>
		private TimeSpan _maxTimeSpan = TimeSpan.FromHours(12);
		private bool _restrictMaxTimeSpan = true;

		private bool _initialized = false;
		private bool _drawSelection = true;

		/// <summary>
		/// Guards the swap of _markerResults between the background worker and RenderTo.
		/// </summary>
		private readonly object _syncRoot = new object();
		/// <summary>
		/// Night bounds handed to the day/night drawing; cleared to null whenever application
		/// settings change.
		/// </summary>
		private DateTime? _nightTimeStart = null;
		private DateTime? _nightTimeStop = null;

		private bool _drawDayNightIndicator = false;
		private ISignalSheet _sheet = null;
		private bool _isPartOfOverview = false;
		private bool _showTimeAxis = true;

		private IOverviewParent _overviewParent = null;

		/// <summary>
		/// Latest query result, written by the worker and read while painting; it keeps the
		/// previous value when the worker skips a query.
		/// </summary>
		private IFindResult _markerResults = null;

		/// <summary>
		/// Detected type of the active scoring; SelectDefaultGroup uses it to pick a default group.
		/// </summary>
		private PSGType _psgType;

		public HypnogramControl()
		{
			InitializeComponent();
			this.DoubleBuffered = true;
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			// Item names are the keys matched by _ribbon_ItemClicked and _ribbon_ItemHoover; the
			// info item's text is left empty because its tooltip is generated on hover.
			_ribbon.Items.Add(new RibbonItem("properties", Strings.ChangeHypnogramProperties, false, Images.Properties, null));
			_ribbon.Items.Add(new RibbonItem("info", string.Empty, false, Images.Info_Round_Blue_24, null));
			_ribbon.Items.Add(new RibbonItem("daynight", Strings.DrawDayNightCycles, true, Images.LightbulbOff_10, Images.LightbulbOn_10, _drawDayNightIndicator));

			this.Disposed += HypnogramControl_Disposed;
			// Goes through the property rather than the field so TriggerInvalidate runs as well.
			DrawNightIndicator = _drawDayNightIndicator;
		}

		/// <summary>
		/// Detaches the settings handler on disposal, so the long-lived settings object no longer
		/// calls into this control.
		/// </summary>
		private void HypnogramControl_Disposed(object sender, EventArgs e)
		{
			if (_sheet != null)
			{
				_sheet.Workspace.Application.Settings.SettingsChanged -= OnApplicationSettingsChanged;
			}
		}

		/// <summary>
		/// Wires the sheet first, because reading the saved settings below needs _workspace, which
		/// SetSignalSheet assigns.
		/// </summary>
		public void Initialize(ISignalSheet sheet, bool usedSavedInfo, bool ribbonVisible = true)
		{
			_ribbon.Visible = ribbonVisible;
			SetSignalSheet(sheet);

			if (usedSavedInfo)
			{
				// Same key that ShowProperties writes, built from nameof so both sides match.
				string properties = _workspace.Application.Settings.GetStringValue($"{nameof(BraneRix)}.Hypnogram", string.Empty);

				if (!string.IsNullOrEmpty(properties))
				{
					var propertyBag = new PropertyBag();
					propertyBag.ReadXml(properties);

					Properties = propertyBag;
				}
			}

			// If the recording is still loading, the PSG type is read later in
			// OnWorkspaceLoadingFinished; otherwise it is read now.
			if (!_workspace.IsLoaded)
			{
				_workspace.LoadingFinished += OnWorkspaceLoadingFinished;
			}
			else
			{
				_psgType = _workspace.Recording.Scorings.Active.FindPSGType();
			}
		}

		/// <summary>
		/// Refreshes the PSG type only when the active scoring has a named group, then reselects
		/// the default group, which replaces any group the user had chosen.
		/// </summary>
		private void QuerySourceChanged(object sender, MarkerQuerySourceChangeEventArgs e)
		{
			if (_workspace.Recording.Scorings?.Active?.Group?.Name != null)
			{
				_psgType = _workspace.Recording.Scorings.Active.FindPSGType();
			}

			SetMarkerGroup(SelectDefaultGroup());
			TriggerInvalidate();
		}

		/// <summary>
		/// Set the signalsheet which provides the timeaxis of this control.
		/// </summary>
		/// <param name="sheet">A valid ISignalSheet</param>
		public void SetSignalSheet(ISignalSheet sheet)
		{
			// Setting the same sheet again is a no-op; otherwise every handler is first detached
			// through the old _workspace and _refTimeAxis, which is why the detach happens before
			// those fields are reassigned.
			if (sheet != _sheet)
			{
				if (_sheet != null)
				{
					_workspace.Periods.ActivePeriodChanged -= OnActivePeriodChanged;
					_workspace.Application.Settings.SettingsChanged -= OnApplicationSettingsChanged;
					_sheet.SheetClosing -= OnSheetClosing;
					_refTimeAxis.DelayedAxisTimeChanged -= TimeAxisChanged;
					_refTimeAxis.DelayedAxisMinMaxChanged -= TimeAxisMinMaxChanged;
					_workspace.Recording.Scorings.Active.QuerySourceChanged -= QuerySourceChanged;

					_workspace.Recording.Scorings.Active.Cleared -= ActiveCleared;
					_workspace.Recording.Scorings.Active.MarkerAdded -= Active_MarkerAdded;
					_workspace.Recording.Scorings.Active.MarkerModified -= Active_MarkerModified;
					_workspace.Recording.Scorings.Active.MarkerDeleted -= Active_MarkerDeleted;
					_workspace.Analysis.AnalysisEnded -= Analysis_AnalysisEnded;
				}

				_sheet = sheet;

				if (_sheet != null)
				{
					// Overview sheets show the whole recording, so the selection rectangle is
					// turned off for them.
					if (_sheet.IsOverviewSheet)
					{
						DrawSelection = false;
					}

					_refTimeAxis = _sheet.TimeAxis;
					_workspace = _sheet.Workspace;
					_workspace.Periods.ActivePeriodChanged += OnActivePeriodChanged;
					_workspace.Application.Settings.SettingsChanged += OnApplicationSettingsChanged;
					_sheet.SheetClosing += OnSheetClosing;
					_refTimeAxis.DelayedAxisTimeChanged += TimeAxisChanged;
					_refTimeAxis.DelayedAxisMinMaxChanged += TimeAxisMinMaxChanged;
					_workspace.Recording.Scorings.Active.QuerySourceChanged += QuerySourceChanged;

					_workspace.Recording.Scorings.Active.Cleared += ActiveCleared;
					_workspace.Recording.Scorings.Active.MarkerAdded += Active_MarkerAdded;
					_workspace.Recording.Scorings.Active.MarkerModified += Active_MarkerModified;
					_workspace.Recording.Scorings.Active.MarkerDeleted += Active_MarkerDeleted;
					// AnalysisEnded is attached here and detached when the sheet changes.
					_workspace.Analysis.AnalysisEnded += Analysis_AnalysisEnded;
				}
			}
		}

		private void Analysis_AnalysisEnded(object sender, AnalysisEventArgs e)
		{
			TriggerInvalidate();
		}

		private void Active_MarkerDeleted(object sender, MarkerEventArgs e)
		{
			TriggerInvalidate();
		}

		private void Active_MarkerModified(object sender, MarkerModifiedEventArgs e)
		{
			TriggerInvalidate();
		}

		/// <summary>
		/// Additions are ignored while an analysis runs; Analysis_AnalysisEnded triggers a single
		/// refresh once it finishes instead.
		/// </summary>
		private void Active_MarkerAdded(object sender, MarkerEventArgs e)
		{
			if (!_workspace.AnalysisRunning)
			{
				TriggerInvalidate();
			}
		}

		private void ActiveCleared(object sender, EventArgs e)
		{
			TriggerInvalidate();
		}

		/// <summary>
		/// Indicates an application setting was modified
		/// </summary>
		private void OnApplicationSettingsChanged(object sender, EventArgs e)
		{
			// Clearing the cached night bounds makes the next draw use the current
			// NightTimeFrom/NightTimeTo settings; a control that is already disposed only
			// unsubscribes itself.
			if (!IsDisposed)
			{
				_nightTimeStart = null;
				_nightTimeStop = null;
				TriggerInvalidate();
			}
			else
			{
				_sheet.Workspace.Application.Settings.SettingsChanged -= OnApplicationSettingsChanged;
			}
		}

		/// <summary>
		/// Stops any pending query, drops every subscription and clears the group, but leaves
		/// _sheet set; a later SetSignalSheet detaches again, and removing a handler that is not
		/// attached has no effect in C#.
		/// </summary>
		private void OnSheetClosing(object sender, EventArgs e)
		{
			_invalidateTriggerTimer.Stop();
			_sheet.SheetClosing -= OnSheetClosing;
			_sheet.Workspace.Application.Settings.SettingsChanged -= OnApplicationSettingsChanged;
			_workspace.Periods.ActivePeriodChanged -= OnActivePeriodChanged;
			_refTimeAxis.DelayedAxisTimeChanged -= TimeAxisChanged;
			_refTimeAxis.DelayedAxisMinMaxChanged -= TimeAxisMinMaxChanged;
			_workspace.Recording.Scorings.Active.QuerySourceChanged -= QuerySourceChanged;
			_workspace.Recording.Scorings.Active.Cleared -= ActiveCleared;
			_workspace.Recording.Scorings.Active.MarkerAdded -= Active_MarkerAdded;
			_workspace.Recording.Scorings.Active.MarkerModified -= Active_MarkerModified;
			_workspace.Recording.Scorings.Active.MarkerDeleted -= Active_MarkerDeleted;
			_workspace.Analysis.AnalysisEnded -= Analysis_AnalysisEnded;
			SetMarkerGroup(null);
		}

		/// <summary>
		/// One-shot handler: it unsubscribes itself, then reads the PSG type that Initialize could
		/// not read while loading.
		/// </summary>
		private void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
		{
			_workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
			_psgType = _workspace.Recording.Scorings.Active.FindPSGType();
			TriggerInvalidate();
		}

		/// <summary>
		/// Runs its body only once; OnPaint calls it on every paint after the workspace has loaded.
		/// </summary>
		private void Initialize()
		{
			if (!_initialized)
			{
				_initialized = true;
				_timeAxis = new TimeAxis();
				_timeAxis.AxisSpanChanged += OnTimeAxisSpanChanged;

				// A group stored by the Properties setter while the control had no parent is kept
				// here; otherwise a default group is chosen.
				if (_markerGroup == null)
				{
					SetMarkerGroup(SelectDefaultGroup());
				}
				else
				{
					SetMarkerGroup(_markerGroup);
				}

				InitializeAxisTime();

				UpdateHScrollbar();
				UpdateText();

				_updateTimer = new System.Windows.Forms.Timer() { Enabled = false, Interval = 300 };
				_updateTimer.Tick += OnUpdateTimerTick;

				TriggerInvalidate();
			}
		}

		private void OnUpdateTimerTick(object sender, EventArgs e)
		{
			_updateTimer.Enabled = false;

			if (_timeAxisType == TimeAxisType.ShowScoring)
				UpdateScoringAxisTime(false);

			Refresh();
		}

		/// <summary>
		/// A new active period changes the recording range, so the axis range and scrollbar are
		/// rebuilt before an immediate repaint.
		/// </summary>
		private void OnActivePeriodChanged(object sender, EventArgs e)
		{
			InitializeAxisTime();
			UpdateHScrollbar();
			Refresh();
		}

		private void OnTimeAxisSpanChanged(object sender, AxisSpanArgs e)
		{
			UpdateHScrollbar();
			UpdateText();
		}

		public string Label
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Maps the reference window onto this axis, relative to the visible part. Example: view X
		/// 25, own Low at pixel 100, reference Low at 160 and High at 220 gives xLeft 85, xRight
		/// 145 and width 60. The width is at least 1 so a very short window still shows, and the
		/// rectangle starts one pixel above the view and is 4 pixels shorter than it.
		/// </summary>
		public System.Drawing.Rectangle SelectionBounds
		{
			get
			{
				if (_refTimeAxis == null)
				{
					return System.Drawing.Rectangle.Empty;
				}

				System.Drawing.Rectangle viewBounds = this.ViewBounds;
				float xLeft = _timeAxis.DateToPixel(_refTimeAxis.Low) + viewBounds.X - _timeAxis.DateToPixel(_timeAxis.Low);
				float xRight = _timeAxis.DateToPixel(_refTimeAxis.High) + viewBounds.X - _timeAxis.DateToPixel(_timeAxis.Low);
				RectangleF bounds = new RectangleF(xLeft, viewBounds.Y - 1, xRight - xLeft, viewBounds.Height - 4);
				bounds.Width = Math.Max(1, bounds.Width);

				return System.Drawing.Rectangle.Truncate(bounds);
			}
		}

		private void TimeAxisMinMaxChanged(object sender, AxisMinMaxTimeArgs e)
		{
			InitializeAxisTime();
			TriggerInvalidate();
		}

		private void TimeAxisChanged(object sender, AxisTimeArgs e)
		{
			// Before the first paint there is no axis to follow or selection to redraw.
			if (_timeAxis == null)
			{
				return;
			}

			if (_linkToScreenTime)
			{
				TimeSpan pixelSpan = _timeAxis.PixelToTimeSpan(1);

				// Recenters only when the new time differs from this axis's Low by more than one
				// pixel's worth of time, which avoids a full refresh for sub-pixel moves.
				if (Math.Abs((_timeAxis.Low - e.NewTime).Ticks) > pixelSpan.Ticks)
				{
					_timeAxis.Center = e.NewTime;
					UpdateHScrollbar();
					Refresh();
				}
			}

			// Invalidates the old and new selection, each inflated by one pixel to cover the
			// dashed border; Update then paints them synchronously.
			var invalidateRect = _selectionBounds;
			invalidateRect.Inflate(1, 1);
			Invalidate(invalidateRect);

			invalidateRect = SelectionBounds;
			invalidateRect.Inflate(1, 1);
			Invalidate(invalidateRect);

			Update();
		}

		/// <summary>
		/// Shows a scrollbar only while the window is shorter than the axis span. Example: span 8 h
		/// and window 2 h give LargeChange ceil(0.25 × 1073742000) = 268435500 and SmallChange
		/// 2684355; with Low one hour past Min, the value is 1/8 × 1073741952 = 134217744.
		/// </summary>
		private void UpdateHScrollbar()
		{
			if (_timeAxis != null && _timeAxis.WindowSpan < _timeAxis.Span)
			{
				// Created lazily as a 12-pixel strip along the bottom, with range 0 to
				// int.MaxValue / 2.
				if (_hScrollbar == null)
				{
					var horiBounds = ViewBounds;
					horiBounds.Y = this.Height - 12;
					horiBounds.Height = 12;
					_hScrollbar = new System.Windows.Forms.HScrollBar();
					_hScrollbar.Bounds = horiBounds;
					_hScrollbar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
					_hScrollbar.Parent = this;
					_hScrollbar.Minimum = 0;
					_hScrollbar.Maximum = int.MaxValue / 2;
					_hScrollbar.ValueChanged += OnHScrollbarValueChanged;
				}

				_hScrollbar.LargeChange = (int)Math.Ceiling((_timeAxis.WindowSpan.TotalSeconds / _timeAxis.Span.TotalSeconds) * 1073742000);
				_hScrollbar.SmallChange = _hScrollbar.LargeChange / 100;

				TimeSpan dateDiff = _timeAxis.Low - _timeAxis.Min;
				double scrollValue = dateDiff.TotalSeconds / _timeAxis.Span.TotalSeconds * 1073741952;

				// Values above Maximum leave Value unchanged, and negative values are clamped to
				// 0.
				if (scrollValue <= _hScrollbar.Maximum)
				{
					_hScrollbar.Value = scrollValue < 0 ? 0 : (int)scrollValue;
				}
			}
			else if (_hScrollbar != null)
			{
				_hScrollbar.Dispose();
				_hScrollbar = null;
				Refresh();
			}
		}

		/// <summary>
		/// Inverse of the mapping in UpdateHScrollbar: a value of 134217744 on an 8 h span sets Low
		/// to Min + 1 h, moving the visible window.
		/// </summary>
		private void OnHScrollbarValueChanged(object sender, EventArgs e)
		{
			double scrollValue = _hScrollbar.Value;
			DateTime date = _timeAxis.Min + TimeSpan.FromSeconds((scrollValue / 1073741952) * _timeAxis.Span.TotalSeconds);

			_timeAxis.Low = date;

			Invalidate();
		}

		/// <summary>
		/// Get or set how the timeaxis is initialized.
		/// </summary>
		public TimeAxisType TimeAxisType
		{
			get
			{
				return _timeAxisType;
			}
			// Only repaints; the axis range is recomputed later by InitializeAxisTime.
			set
			{
				_timeAxisType = value;
				Refresh();
			}
		}

		/// <summary>
		/// Clearing the group sits in its own try/catch so that an exception there still lets
		/// SetSignalSheet(null) detach all handlers before base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();
				_timeAxis?.Dispose();
				_updateTimer?.Dispose();

				try
				{
					SetMarkerGroup(null);
				}
				catch { }

				SetSignalSheet(null);
			}
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Plot area inside the axes. Example: client 400×120, no scrollbar, time axis shown,
		/// day/night off, padding 4, y-axis 25, ribbon visible at 24 wide gives X 25, Y 4, height
		/// 95 and width 347.
		/// </summary>
		public System.Drawing.Rectangle ViewBounds
		{
			get
			{
				System.Drawing.Rectangle bounds = this.ClientRectangle;

				if (_hScrollbar != null)
				{
					// The plot overlaps the scrollbar by 2 pixels, so it gives up its height minus
					// 2.
					bounds.Height -= (_hScrollbar.Height - 2);
				}

				System.Drawing.Rectangle viewBounds = bounds;
				viewBounds.Y = _padding;
				viewBounds.X = YAxisWidth;

				if (_showTimeAxis)
				{
					viewBounds.Height -= 25;
				}

				viewBounds.Width -= (YAxisWidth + _padding);

				if (_drawDayNightIndicator)
				{
					viewBounds.Height -= 6;
				}

				if (_ribbon.Visible)
				{
					viewBounds.Width -= _ribbon.Width;
				}

				return viewBounds;
			}
		}

		/// <summary>
		/// Paints in layers: it syncs the axis width to the plot, then draws background, day/night
		/// bands, grid and ticks, histogram and selection inside a clip, then the y-axis and border
		/// outside it.
		/// </summary>
		public void RenderTo(Graphics canvas)
		{
			if (_timeAxis != null)
			{

				System.Drawing.Rectangle viewBounds = ViewBounds;

				_timeAxis.SetAxisWidth(viewBounds.Width, false);

				canvas.FillRectangle(Brushes.White, viewBounds);

				if (_drawDayNightIndicator)
				{
					HistogramHelper.DrawDayNightIndicators(canvas, viewBounds, _timeAxis, _nightTimeStart, _nightTimeStop, _sheet.Workspace.Application.Settings.GetStringValue("NightTimeFrom", BraneRix.ComponentModel.Constants.Settings.DefaultNightTimeFrom),
						_sheet.Workspace.Application.Settings.GetStringValue("NightTimeTo", BraneRix.ComponentModel.Constants.Settings.DefaultNightTimeTo));
				}

				_timeAxis.DrawGrid(canvas, viewBounds, System.Drawing.Color.WhiteSmoke);

				using (System.Drawing.Font font = new System.Drawing.Font("Tahoma", 7.5f))
				{
					// The height changes around DrawTicks are undone afterwards, so the clip and
					// plot rectangle below still match ViewBounds.
					if (_drawDayNightIndicator)
					{
						viewBounds.Height += 6;
					}

					if (_showTimeAxis)
					{
						// Need to adjust for the actual plot window
						viewBounds.Height -= 5;

						_timeAxis.DrawTicks(canvas, viewBounds, font, BackColor, false, true);

						viewBounds.Height += 5;
					}

					if (_drawDayNightIndicator)
					{
						viewBounds.Height -= 6;
					}
				}

				canvas.IntersectClip(viewBounds);

				var actualPlotRectangle = viewBounds;
				actualPlotRectangle.Height -= 5;

				// Looks up one application event type per marker type in the group, in the group's
				// order, to pass to the histogram drawing.
				var markerTypes = MarkerGroup.Types.Select(t => t.Type).ToArray();
				var availableEventTypes = _workspace.Application.Events.Types;
				var selectedEventTypes = markerTypes.Select(markerType => availableEventTypes[markerType]).ToArray();

				lock (_syncRoot)
				{
					// Copies the reference under the lock so the worker cannot replace it halfway
					// through drawing.
					var markerResults = _markerResults;
					if (markerResults != null)
					{
						HistogramHelper.DrawHistogram(canvas, actualPlotRectangle, _timeAxis, selectedEventTypes, markerResults);
					}
				}

				// Draw Selection
				if (_drawSelection)
				{
					Rectangle selectionBounds = SelectionBounds;
					// Stored so the next TimeAxisChanged can erase this rectangle.
					_selectionBounds = selectionBounds;

					using (Brush brush = new SolidBrush(System.Drawing.Color.FromArgb(13, System.Drawing.SystemColors.Highlight)))
					{
						canvas.FillRectangle(brush, selectionBounds);

						using (Pen pen = new Pen(System.Drawing.Color.FromArgb(70, System.Drawing.SystemColors.Highlight)))
						{
							pen.DashStyle = DashStyle.Dash;
							canvas.DrawRectangle(pen, selectionBounds);
						}
					}
				}

				canvas.ResetClip();

				// The y-axis fills the strip left of the plot, from x 0 to the plot's X.
				var axisBounds = new Rectangle(0, viewBounds.Top, viewBounds.X, viewBounds.Height - 5);
				DrawAxis(canvas, axisBounds);

				// The border is drawn padding + 1 pixels shorter than the plot area.
				viewBounds.Height -= _padding + 1;
				canvas.DrawRectangle(System.Drawing.Pens.LightGray, viewBounds);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				// Creates the axis lazily on the first paint after loading; any exception thrown
				// while painting is caught here and the paint is dropped.
				if (_workspace.IsLoaded)
				{
					Initialize();
				}

				if (!_loaded)
				{
					_loaded = true;
				}

				e.Graphics.SetClip(e.ClipRectangle);
				if (DesignMode)
				{
					e.Graphics.DrawRectangle(System.Drawing.Pens.LightGray, ViewBounds);
					ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, System.Drawing.Color.LightGray, ButtonBorderStyle.Dotted);
				}
				else
				{
					RenderTo(e.Graphics);
				}
			}
			catch { }
		}

		/// <summary>
		/// Left click converts x into a time on this axis, offset by how far Low is past Min, and
		/// recenters the reference axis there.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (_timeAxis == null)
			{
				return;
			}

			if (e.Button == MouseButtons.Left)
			{
				DateTime date = _timeAxis.PixelToDate(e.X - ViewBounds.X);
				date += (_timeAxis.Low - _timeAxis.Min);

				if (_refTimeAxis != null)
				{
					_refTimeAxis.Center = date;
				}
			}

			base.OnMouseDown(e);
		}

		/// <summary>
		/// Title is the base text, the group name if there is one, and the visible span; reads
		/// _timeAxis, so it needs the axis to exist. The overview parent is told so it can refresh
		/// its caption.
		/// </summary>
		private void UpdateText()
		{
			if (MarkerGroup == null)
			{
				Text = Strings.Hypnogram;
			}
			else
			{
				Text = $"{Strings.Hypnogram} - {MarkerGroup.Name}";
			}

			Text = $"{Text} ({TimeSpanUtils.TimeSpanToText(_timeAxis.WindowSpan)})";

			if (_overviewParent != null)
			{
				_overviewParent.NotifyTitleChanged();
			}
		}

		/// <summary>
		/// Rebuilds the info tooltip on every hover so it reflects the current group.
		/// </summary>
		private void _ribbon_ItemHoover(object sender, RibbonItemEventArgs e)
		{
			var item = e.Item;

			if (item.Name == "info")
			{
				item.TooltipText = GenerateInfoText(true);
			}
		}

		private void _ribbon_ItemClicked(object sender, RibbonItemEventArgs e)
		{
			var name = e.Item.Name;

			switch (name)
			{
				case ("properties"):
					ShowProperties();
					break;

				case ("info"):
					ShowInformation(false);
					break;

				// The ribbon item's new checked state becomes the day/night flag.
				case ("daynight"):
					DrawNightIndicator = e.Item.Checked;
					TriggerInvalidate();
					break;
			}
		}

		/// <summary>
		/// Turning the bands on widens the y-axis by 15 and shortens the plot by 6 through
		/// ViewBounds.
		/// </summary>
		public bool DrawNightIndicator
		{
			get
			{
				return _drawDayNightIndicator;
			}
			set
			{
				_drawDayNightIndicator = value;
				TriggerInvalidate();
			}
		}

		private void ShowInformation(bool tooltip)
		{
			using (var dialog = new InfoDialog(GenerateInfoText(tooltip)))
			{
				dialog.Location = Cursor.Position;
				dialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// The tooltip form drops the headline; each marker type adds one line with its label and
		/// type, and Trim removes the trailing newline.
		/// </summary>
		private string GenerateInfoText(bool tooltip)
		{
			var sb = new StringBuilder();

			if (!tooltip)
			{
				sb.AppendLine(string.Format(Strings.HypnogramInfo, MarkerGroup != null ? MarkerGroup.Label : Strings.NA));
				sb.AppendLine();
			}

			if (MarkerGroup != null)
			{
				sb.AppendLine($"{Strings.MarkerGroup}: {MarkerGroup.Label}");

				foreach (var type in MarkerGroup.Types)
				{
					var eventType = _workspace.Application.Events.Types[type.Type];
					sb.AppendLine($"{eventType.Properties.Label} ({eventType.Type.ToString()})");
				}
			}

			return sb.ToString().Trim();
		}

		/// <summary>
		/// On OK, the group is replaced only if the dialog returns one; the new settings are saved
		/// under the shared key, then the range, scrollbar and paint are rebuilt. The title is
		/// refreshed even on cancel.
		/// </summary>
		private void ShowProperties()
		{
			using (var dialog = new TimeBasedChartSettings(_markerGroup, _workspace.Application.Events, _timeAxisType, _fixedTime))
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					if (dialog.MarkerGroup != null)
					{
						SetMarkerGroup(dialog.MarkerGroup);
					}

					_timeAxisType = dialog.TimeAxisType;
					_fixedTime = dialog.FixedTime;

					_sheet.Workspace.Application.Settings.SetStringValue($"{nameof(BraneRix)}.Hypnogram", Properties.ToXml());
					_sheet.Workspace.Application.Settings.SaveSettings();

					InitializeAxisTime();
					UpdateHScrollbar();
					Refresh();
				}
			}

			UpdateText();
		}

		private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowProperties();
		}

		private void informationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowInformation(false);
		}

		/// <summary>
		/// Getter writes Type, TimeAxisType (enum name), FixedTime (ticks), DrawDayNight and, when
		/// a group is set, MarkerGroup (its name).
		/// </summary>
		public PropertyBag Properties
		{
			get
			{
				PropertyBag properties = new PropertyBag();

				properties["Type"] = "Hypnogram";
				properties["TimeAxisType"] = _timeAxisType.ToString();
				properties["FixedTime"] = _fixedTime.Ticks;
				properties["DrawDayNight"] = _drawDayNightIndicator;

				if (MarkerGroup != null)
				{
					properties["MarkerGroup"] = MarkerGroup.Name;
				}

				return properties;
			}
			// Each key is applied only if present with the expected type, so older bags with
			// missing keys keep the current values.
			set
			{
				if ((value != null))
				{
					if (value.ValueExists("DrawDayNight", typeof(bool)))
					{
						_drawDayNightIndicator = (bool)value["DrawDayNight"];
						_ribbon.SetCheck("daynight", _drawDayNightIndicator);
					}

					if (value.ValueExists(nameof(TimeAxisType), typeof(string)))
					{
						_timeAxisType = (TimeAxisType)Enum.Parse(typeof(TimeAxisType), value["TimeAxisType"].ToString());
					}

					if (value.ValueExists("FixedTime", typeof(long)))
					{
						_fixedTime = new TimeSpan((long)value["FixedTime"]);
					}

					if (value.ValueExists(nameof(MarkerGroup), typeof(string)))
					{
						// Without a parent, the group is only stored; the parameterless Initialize
						// later passes it through SetMarkerGroup.
						if (Parent == null)
							_markerGroup = _workspace.Application.Events.Groups[(string)value["MarkerGroup"]];
						else
							SetMarkerGroup(_workspace.Application.Events.Groups[(string)value["MarkerGroup"]]);
					}
					if (_workspace != null)
					{
						InitializeAxisTime();
					}
				}
			}
		}

		/// <summary>
		/// Assigns when either side is null or the names differ; passing a group with the current
		/// name keeps the existing instance.
		/// </summary>
		public void SetMarkerGroup(IEventGroup group)
		{
			if ((_markerGroup == null) || (group == null) || (_markerGroup.Name.CompareTo(group.Name) != 0))
			{
				_markerGroup = group;
			}
		}

		/// <summary>
		/// ORs all marker types of the group into one expression, then narrows the period to the
		/// first marker at or after its start and the last at or before its end, falling back to
		/// the period bounds when none is found. The window is capped at _maxTimeSpan.
		/// </summary>
		private void UpdateScoringAxisTime(bool setLow)
		{
			var period = _workspace.Periods.Active;

			DateTime minValue = period.From;
			DateTime maxValue = period.To;

			Expression expr = null;
			foreach (MarkerType type in _markerGroup.Types.Select(mt => mt.Type))
			{
				if (expr == null)
					expr = type;
				else
					expr |= type;
			}

			var iter = _workspace.Recording.Scorings.Active.NextIteratorAt(expr, period.From);
			if ((iter != null) && (iter.Value != null))
			{
				minValue = iter.Value.Period.From;
			}

			iter = _workspace.Recording.Scorings.Active.PreviousIteratorAt(expr, period.To);
			if ((iter != null) && (iter.Value != null))
			{
				maxValue = iter.Value.Period.To;
			}

			_timeAxis.SetMinMax(minValue, maxValue);
			_timeAxis.Low = minValue;
			_timeAxis.High = maxValue;

			if (setLow)
				_timeAxis.Low = minValue;

			TimeSpan span = maxValue - minValue;

			if (_restrictMaxTimeSpan && span > _maxTimeSpan)
			{
				span = _maxTimeSpan;
			}

			_timeAxis.WindowSpan = span;
		}

		/// <summary>
		/// Does nothing before the axis exists; ShowAnalysis is handled exactly like ShowScoring.
		/// </summary>
		private void InitializeAxisTime()
		{
			if (_timeAxis != null)
			{
				switch (_timeAxisType)
				{
					case (TimeAxisType.ShowScoring):
					case (TimeAxisType.ShowAnalysis):
						UpdateScoringAxisTime(true);
						break;

					case (TimeAxisType.ShowWholeRecording):
						{
							var period = _workspace.Periods.Active;
							_timeAxis.SetMinMax(period.From, period.To);
							_timeAxis.Low = period.From;

							TimeSpan duration = period.Duration;

							// Example: a 20 h period with the default 12 h cap shows 12 h starting
							// at the period start, and UpdateHScrollbar then adds a scrollbar.
							if (_restrictMaxTimeSpan && duration > _maxTimeSpan)
							{
								duration = _maxTimeSpan;
							}

							_timeAxis.WindowSpan = duration;
						}
						break;

					case (TimeAxisType.ShowFixedTime):
						// With a SetPeriod start the axis range is exactly that window; otherwise
						// the whole period is the range and Low sits half the fixed window before
						// the reference Low, e.g. 23:00 with 30 min gives 22:45.
						if (_fromTime != DateTime.MinValue)
						{
							_timeAxis.SetMinMax(_fromTime, _fromTime + _fixedTime);
							_timeAxis.Low = _fromTime;
						}
						else
						{
							var period = _workspace.Periods.Active;
							_timeAxis.SetMinMax(period.From, period.To);

							TimeSpan span = TimeSpan.FromSeconds(_fixedTime.TotalSeconds / 2);
							_timeAxis.Low = _refTimeAxis.Low - span;
						}

						_timeAxis.WindowSpan = _fixedTime;
						break;
				}
			}
		}

		/// <summary>
		/// Picks the first group containing every type of the PSG type's set, or otherwise the
		/// first group with scoring events; the result may be null.
		/// </summary>
		private IEventGroup SelectDefaultGroup()
		{
			switch (_psgType)
			{
				case PSGType.SleepAwake:
					return _workspace.Application.Events.Groups.FirstOrDefault(g => FullTypes.Sleep.SleepAwake.All(g.Contains));

				case PSGType.BodySleep:
					return _workspace.Application.Events.Groups.FirstOrDefault(g => FullTypes.Sleep.BodySleepGroup.All(g.Contains));

				case PSGType.None:
				default:
					return _workspace.Application.Events.Groups.FirstOrDefault(g =>
					{
						return g.HasScoringEvents;
					});
			}
		}

		private IEventGroup MarkerGroup
		{
			get
			{
				return _markerGroup;
			}
		}

		private void DrawAxis(Graphics canvas, Rectangle axisBounds)
		{
			HistogramHelper.DrawYAxis(canvas, axisBounds, _markerGroup?.Types, 9);

			using (var font = new Font("Tahoma", 7.0f, FontStyle.Regular))
			{
				// "Nights" is right-aligned 2 pixels left of the plot, near its bottom edge,
				// beside the day/night bands.
				if (_drawDayNightIndicator)
				{
					const string text = "Nights";
					var textSize = canvas.MeasureString(text, font);
					canvas.DrawString(text, font, Brushes.Black, new PointF(ViewBounds.Left - textSize.Width - 2, ViewBounds.Bottom - 2));
				}
			}
		}

		/// <summary>
		/// Switches to fixed-time mode with window and cap both equal to the period length, e.g.
		/// 01:00–03:00 gives 2 h; it does not repaint.
		/// </summary>
		public void SetPeriod(DateTime from, DateTime to)
		{
			_fromTime = from;
			_fixedTime = to - from;
			_maxTimeSpan = to - from;
			_timeAxisType = TimeAxisType.ShowFixedTime;
			InitializeAxisTime();
		}

		public bool DrawSelection
		{
			get
			{
				return _drawSelection;
			}
			set
			{
				_drawSelection = value;
			}
		}

		/// <summary>
		/// Renders into a control-sized bitmap with a white background and no selection, copies it
		/// to the clipboard, then restores the colour and sets _drawSelection back to true.
		/// </summary>
		private void OnCopyGraphClick(object sender, System.EventArgs e)
		{
			_drawSelection = false;
			var oldBack = this.BackColor;
			this.BackColor = Color.White;

			Bitmap bitmap = new Bitmap(this.Width, this.Height);
			Graphics canvas = Graphics.FromImage(bitmap);
			canvas.Clear(Color.White);

			RenderTo(canvas);

			Clipboard.SetImage(bitmap);
			canvas.Dispose();
			bitmap.Dispose();

			this.BackColor = oldBack;
			_drawSelection = true;
		}

		/// <summary>
		/// Has no effect if the axis has not been created yet.
		/// </summary>
		private void HypnogramControl_Load(object sender, EventArgs e)
		{
			InitializeAxisTime();
		}

		private void HypnogramControl_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				ShowHelp();
			}
		}

		private void ShowHelp()
		{
			AppUtilities.ShowHelp(this);
		}

		private void helpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}

		public bool IsPartOfOverview
		{
			get
			{
				return _isPartOfOverview;
			}
			set
			{
				_isPartOfOverview = value;
			}
		}

		/// <summary>
		/// Reserves 25 pixels under the plot for tick labels through ViewBounds; the setter does
		/// not repaint.
		/// </summary>
		public bool ShowTimeAxis
		{
			get
			{
				return _showTimeAxis;
			}
			set
			{
				_showTimeAxis = value;
			}
		}

		/// <summary>
		/// Example: base 25 becomes 40 while day/night bands are shown.
		/// </summary>
		public int YAxisWidth
		{
			get
			{
				if (_drawDayNightIndicator)
				{
					return _yAxisWidth + 15;
				}
				return _yAxisWidth;
			}
			set
			{
				_yAxisWidth = value;
			}
		}

		/// <summary>
		/// Used as the plot's top offset and right margin, and to shorten the border.
		/// </summary>
		public int Padding
		{
			get
			{
				return _padding;
			}
			set
			{
				_padding = value;
			}
		}

		/// <summary>
		/// Notified by UpdateText whenever the title changes.
		/// </summary>
		public IOverviewParent OverviewParent
		{
			get
			{
				return _overviewParent;
			}
			set
			{
				_overviewParent = value;
			}
		}

		public string DataType
		{
			get
			{
				return _markerGroup.ToString();
			}
		}

		/// <summary>
		/// Marshals to the UI thread, then restarts the timer so a burst of events within 200 ms
		/// ends in a single query. ShowScoring mode also refits the range at once.
		/// </summary>
		private void TriggerInvalidate()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action(TriggerInvalidate));
				return;
			}

			_invalidateTriggerTimer.Stop();
			_invalidateTriggerTimer.Start();

			if (_timeAxisType == TimeAxisType.ShowScoring)
				InitializeAxisTime();
		}

		private void _invalidateTriggerTimer_Tick(object sender, EventArgs e)
		{
			// While a query is still running, the timer keeps ticking and retries on its next
			// tick.
			if (_queryBackgroundWorker.IsBusy)
			{
				return;
			}

			_invalidateTriggerTimer.Stop();

			_queryBackgroundWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Runs off the UI thread; it skips the query without a group, axis or scorings, leaving
		/// the old result in place.
		/// </summary>
		private void _queryBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			if (MarkerGroup == null || _timeAxis == null || _workspace?.Recording?.Scorings == null)
			{
				return;
			}

			var result = Find();
			lock (_syncRoot)
			{
				_markerResults = result;
			}
		}

		/// <summary>
		/// Queries the whole recording, not just the visible window, for markers lying within it
		/// that match the group's expression; the axis only decides which part is drawn.
		/// </summary>
		private IFindResult Find()
		{
			return _workspace.Recording.Scorings.Active.Find(
				new Period(_workspace.Recording.StartTime, _workspace.Recording.StopTime), Period.Relation.LiesWithin, MarkerGroup.ToExpression());
		}

		/// <summary>
		/// Repaints the whole control so RenderTo picks up the new result.
		/// </summary>
		private void _queryBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			Invalidate();
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HypnogramControl));
			this._ribbon = new BraneRix.UI.Forms.RibbonControl();
			this._hypnogramContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.informationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._invalidateTriggerTimer = new System.Windows.Forms.Timer(this.components);
			this._queryBackgroundWorker = new System.ComponentModel.BackgroundWorker();
			this._hypnogramContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// _ribbon
			// 
			this._ribbon.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this._ribbon, "_ribbon");
			this._ribbon.Name = "_ribbon";
			this._ribbon.ItemClicked += new System.EventHandler<BraneRix.UI.Forms.RibbonItemEventArgs>(this._ribbon_ItemClicked);
			this._ribbon.ItemHoover += new System.EventHandler<BraneRix.UI.Forms.RibbonItemEventArgs>(this._ribbon_ItemHoover);
			// 
			// _hypnogramContextMenu
			// 
			this._hypnogramContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertiesToolStripMenuItem,
            this.informationToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.toolStripMenuItem1,
            this.helpToolStripMenuItem});
			this._hypnogramContextMenu.Name = "_hypnogramContextMenu";
			resources.ApplyResources(this._hypnogramContextMenu, "_hypnogramContextMenu");
			// 
			// propertiesToolStripMenuItem
			// 
			this.propertiesToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Properties;
			this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
			resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
			this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
			// 
			// informationToolStripMenuItem
			// 
			this.informationToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.InfoButton;
			this.informationToolStripMenuItem.Name = "informationToolStripMenuItem";
			resources.ApplyResources(this.informationToolStripMenuItem, "informationToolStripMenuItem");
			this.informationToolStripMenuItem.Click += new System.EventHandler(this.informationToolStripMenuItem_Click);
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Copy;
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.OnCopyGraphClick);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.Image = global::Lorvitor.CommonImages.Images.Help_Blue;
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
			this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
			// 
			// _invalidateTriggerTimer
			// 
			this._invalidateTriggerTimer.Interval = 200;
			this._invalidateTriggerTimer.Tick += new System.EventHandler(this._invalidateTriggerTimer_Tick);
			// 
			// _queryBackgroundWorker
			// 
			this._queryBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._queryBackgroundWorker_DoWork);
			this._queryBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._queryBackgroundWorker_RunWorkerCompleted);
			// 
			// HypnogramControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ContextMenuStrip = this._hypnogramContextMenu;
			this.Controls.Add(this._ribbon);
			this.Name = "HypnogramControl";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.HypnogramControl_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.HypnogramControl_KeyUp);
			this._hypnogramContextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private RibbonControl _ribbon;
		private ContextMenuStrip _hypnogramContextMenu;
		private ToolStripMenuItem propertiesToolStripMenuItem;
		private ToolStripMenuItem informationToolStripMenuItem;
		private ToolStripMenuItem copyToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem helpToolStripMenuItem;
		/// <summary>
		/// Debounce timer (200 ms) restarted by TriggerInvalidate.
		/// </summary>
		private System.Windows.Forms.Timer _invalidateTriggerTimer;
		/// <summary>
		/// Runs Find in the background; only one query runs at a time because the timer tick checks
		/// IsBusy.
		/// </summary>
		private System.ComponentModel.BackgroundWorker _queryBackgroundWorker;
	}
}
