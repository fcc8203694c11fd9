/*
 * Holds a serializable snapshot of a signal sheet's layout and display state and applies it back
 * to a live sheet. The copy constructor captures views, colors, grid flags, tool view placement,
 * the time window and the sheet link. LoadFromModel replays that state while painting, layout and
 * action recording are suspended, and resumes them in a finally block. RestoreSheet is the
 * override entry point that calls LoadFromModel. MatchesRatio scores the snapshot's signal types
 * against a given set. The _groups map is shared between LoadFromModel, which rebuilds it, and
 * RestoreModel, which adds to it.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.SheetModels;
using Lorvitor.ApplicationModel.SheetModels.SignalViews;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.SystemUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using BraneRix.UI.Forms;

namespace BraneRix.SignalSheets.Model {

	/// <summary>
	/// The readonly fields are set only by the copy constructor, so an instance made with the
	/// parameterless constructor keeps their default values.
	/// </summary>
	[Serializable]
	public class SignalSheet: SignalSheetModelBase {
		private string _template;
		private readonly bool _smoothTraceDrawing;
		private readonly bool _drawMajorGrid;
		private readonly bool _drawMinorGrid;
		private readonly bool _lockLayout;
		private bool _showScoringWatermark;
		private bool _showEpochWatermark;
		private readonly Color _majorGridColor;
		private readonly Color _minorGridColor;
		private readonly bool _isBordered;
		private readonly int _splitSize;
		private string _sheetName;
		public override string Name {
			get { return _name; }
			set { _name = value; }
		}

		public void SetSheetName(string sheetName) {
			_sheetName = sheetName;
		}

		/// <summary>
		/// Initializers cover the parameterless constructor; during deserialization the same
		/// defaults are reset by the OnDeserializing handler.
		/// </summary>
		private Color _backColor = Color.White;
		private Color _axisLineColor = Color.Red;

		/// <summary>
		/// Maps a group GUID to the views restored into that group, so that sheet groups can be
		/// created after every view exists.
		/// </summary>
		private Dictionary<Guid, List<ISheetView>> _groups = new Dictionary<Guid, List<ISheetView>>();

		
		public SignalSheet() {
			_views = new List<SheetViewModel>();
			_sheetPluginID = "BraneRix.SignalSheet";
		}

		public SignalSheet(ISignalSheet source): base(source) {
			_sheetName = source.Name;
			_views = new List<SheetViewModel>();
			// A sheet without a signal canvas stores a split size of 0.
			_splitSize = source.SignalCanvas != null ? source.SignalCanvas.SplitSize : 0;

			//Window
			Window = TimeSpanUtils.TimeSpanToText(source.TimeAxis.WindowSpan);
			// A visible sheet records the low end of its time axis; a hidden one records the
			// workspace sync time.
			WindowStart = source.IsVisible ? source.TimeAxis.Low : source.Workspace.SyncTime;

			//Marker
			TimeMarkerSpan = TimeSpanUtils.TimeSpanToText(source.TimeAxis.TimeMarker);

			//Signals
			if (source.ActiveSignal != null)
				ActiveSignal = source.ActiveSignal.Info.Type.FullType;

			// Without a canvas, views, colors, grid flags and tool views are not captured and keep
			// their defaults.
			if (source.SignalCanvas != null) {
				//views
				foreach (var v in source.SignalCanvas.Views) {
					var viewModel = v.GetModel();
					_views.Add((SheetViewModel)viewModel);
				}

				//template
				if (source.BasedOnSheet != Guid.Empty)
					_template = source.BasedOnSheet.ToString();
				
				//Misc
				_autoArrangeSignals = source.AutoArrangeSignals;
				_showScoringWatermark = source.ShowScoringWatermark;
				_showEpochWatermark = source.ShowEpochWatermark;
				_smoothTraceDrawing = source.SmoothTraceDrawing;

				_navigationBarVisible = source.NavigationBarCollapsed;

				// Alpha is forced to 255 here and again on restore, so the stored background is
				// always opaque.
				_backColor = Color.FromArgb(255, source.Colors.BackgroundColor);
				_minorGridColor = source.Colors.MinorGridColor;
				_majorGridColor = source.Colors.MajorGridColor;
				_drawMajorGrid = source.DrawMajorGrid;
				_drawMinorGrid = source.DrawMinorGrid;
				_lockLayout = source.LockLayout;
				_timeSynchSheet = source.IsTimeSynched;
				_axisLineColor = source.Colors.AxisLineColor;
				_isBordered = source.IsBordered;

				IndicatorLineColor = source.IndicatorLineMetadata.Color;
				IndicatorLineWidth = source.IndicatorLineMetadata.Width;
				IndicatorLineAlwaysVisible = source.IndicatorLineMetadata.AlwaysVisible;

				//Tool Views
				var toolViews = new List<ToolViewModel>();

				foreach (var toolView in source.Workspace.ToolViews.GetViews(source)) {
					// Tool views whose control has no parent are skipped.
					if (toolView.Control == null || toolView.Control.Parent == null)
						continue;

					var m = new ToolViewModel(toolView);
					// Maximized views store ParentBounds; the others store the bounds of their
					// control's parent.
					if (m.IsMaximized)
						m.Bounds = toolView.ParentBounds;
					else
						m.Bounds = toolView.Control.Parent.Bounds;

					toolViews.Add(m);
				}

				toolViews.Sort();
				_toolViews = toolViews.ToArray();
			}
			
			if (source.SheetLink != null) {
				_linkedSheetId = source.SheetLink.SheetId;
				_islinkedSheetToRight = source.SheetLink.Right;
				_linkedSheetPercentSize = source.SheetLink.SplitSizeInPercents;
			}
		}

		/// <summary>
		/// Runs before serialized field values are assigned, so a stream that lacks these fields
		/// leaves them at these values: red axis line, white background, scoring watermark shown
		/// and epoch watermark hidden.
		/// </summary>
		[OnDeserializing]
		void OnSerializing(StreamingContext context) {
			_axisLineColor = Color.Red;
			_backColor = Color.White;
			//previously, these were hardcoded to be shown
			_showScoringWatermark = true;
			_showEpochWatermark = false;
		}
		
			
		public virtual void LoadFromModel(ISignalSheet sheet, bool fuzzyMatching, bool loadOnlySignalLayout, bool restoreSheetName) {
			try {
				((Core.SignalSheet) sheet).SheetModel = this;
				// Restore steps are made while the action manager is not recording, and recording
				// resumes in the finally block.
				sheet.Workspace.ActionManager.SuspendRecording();

				if (!string.IsNullOrEmpty(_sheetName) && restoreSheetName)
					sheet.Name = _sheetName;
				if (sheet.Control != null)
					sheet.Control.SuspendControlPainting();

				//get rid of any stragglers, we will be re-adding unlocked and locked below...
				if (!loadOnlySignalLayout)
					sheet.Workspace.ToolViews.RemoveViews(sheet);

				// Existing views are cleared so the saved views are not added next to the old
				// ones.
				sheet.RemoveAll();

				sheet.BeginLoad();
				sheet.SignalCanvas?.SuspendLayout();

				if (!loadOnlySignalLayout) {
					if (sheet.SignalCanvas != null)
						sheet.SignalCanvas.SplitSize = _splitSize;
					sheet.SmoothTraceDrawing = _smoothTraceDrawing;
					sheet.AutoArrangeSignals = _autoArrangeSignals;
					sheet.NavigationBarCollapsed = _navigationBarVisible;

					//Settings
					sheet.Colors.BackgroundColor = Color.FromArgb(255, _backColor);
					sheet.DrawMajorGrid = _drawMajorGrid;
					sheet.DrawMinorGrid = _drawMinorGrid;
					sheet.Colors.MajorGridColor = _majorGridColor;
					sheet.Colors.MinorGridColor = _minorGridColor;
					sheet.Colors.AxisLineColor = _axisLineColor;
					sheet.LockLayout = _lockLayout;
					sheet.IsTimeSynched = _timeSynchSheet;
					sheet.ShowScoringWatermark = _showScoringWatermark;
					sheet.ShowEpochWatermark = _showEpochWatermark;
					sheet.IsBordered = _isBordered;
					//Indicator Line
					if (IndicatorLineColor != Color.Empty) {
						sheet.IndicatorLineMetadata.Color = IndicatorLineColor;
						sheet.IndicatorLineMetadata.Width = IndicatorLineWidth;
						sheet.IndicatorLineMetadata.AlwaysVisible = IndicatorLineAlwaysVisible;
					}

				}

				var recording = sheet.Workspace.Recording;

				//Views        
				_groups = new Dictionary<Guid, List<ISheetView>>();

				// fuzzyMatching is inverted into the strict-typing flag that the view Restore
				// method expects.
				bool useStrictTyping = !fuzzyMatching;

				foreach (var v in _views) {
					// Each view is restored on its own; one that throws is skipped and the
					// remaining views are still loaded.
					try {
						var view = v.Restore(sheet, useStrictTyping);
						if (v.GroupID != Guid.Empty) {
							if (!_groups.ContainsKey(v.GroupID))
								_groups.Add(v.GroupID, new List<ISheetView>());

							_groups[v.GroupID].Add(view);
						}

					} catch {
					}


				}

				//restore groups
				foreach (var groupName in _groups.Keys) {
					// Groups are built only after every view is restored, so each group receives
					// all of its members at once.
					var group = sheet.CreateDefaultSheetGroup(_groups[groupName].ToArray());
					foreach (var v in group.GroupedViews) {
						if (v != null)
							v.SignalGroup = group;
					}
				}


				// Arranging runs after all views are added so that it includes every signal.
				if (sheet.AutoArrangeSignals && sheet.SignalCanvas != null)
					sheet.SignalCanvas.ArrangeSignals();

				if (!string.IsNullOrEmpty(_template)) {
					// The template is stored as text; text that is not a valid GUID throws
					// FormatException.
					var template = new Guid(_template);
					sheet.BasedOnSheet = template;
				}

				// dont restore window
				if (!loadOnlySignalLayout) {

					var ta = sheet.TimeAxis;
					//Start End
					DateTime start = recording.StartTime;

					//Window span
					TimeSpan window = TimeSpan.FromSeconds(30);

					// The saved start is used only when it is neither MinValue nor MaxValue; a
					// window text containing ':' keeps the 30 second default, and other text is
					// parsed and used only when positive.
					if (WindowStart != DateTime.MinValue && WindowStart != DateTime.MaxValue
					    && WindowStart != DateTime.MinValue) {
						start = WindowStart;
						if (!Window.Contains(":")) {
							//old window
							TimeSpan w = TimeSpanUtils.TextToTimeSpan(Window);
							if (w > TimeSpan.FromSeconds(0))
								window = w;
						}

					}

					// && binds tighter than ||, so this is true either when the sheet is hidden,
					// not an overview and has a real sync time, or whenever the workspace is
					// loaded.
					if (!sheet.IsOverviewSheet && sheet.Workspace.SyncTime != DateTime.MinValue &&
					    sheet.Workspace.SyncTime != DateTime.MaxValue && !sheet.IsVisible ||
					    sheet.Workspace.IsLoaded) {
						//Since we do no load values the entire time this sheet was open, set the window to the window start, if it is set.
						start = sheet.TimeAxis.Low;
					}

					Period per = sheet.Workspace.Periods.Active;
					// The active period is copied so that SetTime may stretch the duration of the
					// copy.
					per = new Period(new Period (per.From, per.To));
					SetTime(sheet, ta, per, start, window);
				}

				if (!loadOnlySignalLayout) {

					//tool views
					if (_toolViews != null && sheet.Workspace.ToolViews.GetViews(sheet).Length == 0) {
						var app = sheet.Workspace.Application;

						foreach (var toolView in _toolViews) {
							IToolViewPlugin tv = null;
							// Matches a saved tool view to an application plugin by ID and clones
							// that plugin; a single-instance plugin already in the workspace is
							// not added again.
							foreach (var tvPlugin in app.ToolViews) {
								if (toolView.ID == tvPlugin.ID) {
									tv = (IToolViewPlugin) tvPlugin.Clone();
									tv.Properties = toolView.Properties;
									break;
								}
							}

							if (tv != null && (!tv.SingleInstance || sheet.Workspace.ToolViews.Find(tv.ID) == null))
								sheet.Workspace.ToolViews.AddView(sheet, tv, toolView.DockLocation, toolView.Bounds,
									toolView.IsMaximized, toolView.IsPinned, false, true);

						}
					}

					// The active signal is found by full type name; without a match the first
					// signal is used, or null if the sheet has none.
					foreach (var s in sheet.Signals) {
						if (s.Info.Type.FullType == ActiveSignal) {
							sheet.ActiveSignal = s;
							break;
						}
					}

					if (sheet.ActiveSignal == null)
						sheet.ActiveSignal = sheet.Signals.FirstOrDefault();

					if (!string.IsNullOrEmpty(_linkedSheetId)) {
						var sl = new SheetLink {SheetId = _linkedSheetId, SplitSizeInPercents = _linkedSheetPercentSize, Right = _islinkedSheetToRight};
						sheet.SheetLink = sl;
					}
				}
				
			} finally {
				
				if (sheet.Control != null)
					sheet.Control.ResumeControlPainting();
				sheet.EndLoad();
				// Layout is resumed only for a visible sheet.
				if (sheet.SignalCanvas != null && sheet.IsVisible)
					sheet.SignalCanvas.ResumeLayout();
				sheet.Workspace.ActionManager.ResumeRecording();
			}
		}

		/// <summary>
		/// Example: a 10 second period with a 30 second window has its duration raised to 30
		/// seconds; a MinValue start becomes the sync time when the workspace is loaded and is then
		/// clamped into the period's From to To range.
		/// </summary>
		protected virtual void SetTime(ISignalSheet sheet, ITimeAxis timeAxis, Period period, DateTime windowStart, TimeSpan windowSpan) {
			//fix for previous bug that could have saved the window span with an invalid value.
			if (period.Duration < windowSpan)
				period.Duration = windowSpan;

			if (windowStart == DateTime.MinValue) {
				if (sheet.Workspace.IsLoaded)
					windowStart = sheet.Workspace.SyncTime;

				if (windowStart < period.From)
					windowStart = period.From;
				if (windowStart > period.To)
					windowStart = period.To;
			}

			timeAxis.Initialize(period.From, period.To, windowStart, windowSpan);
		}

		#region Overridden Methods

		public override void RestoreSheet(ISheet sourceSheet, bool fuzzyMatching, bool applyOnlyLayout, bool restoreSheetName) {
			// The base restore runs first, and the signal-specific steps follow only when the
			// sheet is an ISignalSheet.
			base.RestoreSheet(sourceSheet, fuzzyMatching, applyOnlyLayout, restoreSheetName);

			var sheet = sourceSheet as ISignalSheet;

			if (sheet == null)
				return;

			// Any exception from loading is discarded, so a failed load can leave the sheet only
			// partly restored.
			try {
				LoadFromModel(sheet, fuzzyMatching, applyOnlyLayout, restoreSheetName);
				
				if (sheet.Control != null)
					sheet.Control.Refresh();
				
			} catch {
			}
		}


		public override void SetBaseTemplateID(Guid guid) {
			_template = guid.ToString();
		}

		#endregion


		/// <summary>
		/// Example: 4 used types of which 3 have a match in compareTypes gives 0.75; each used type
		/// counts at most once, and when no view has a signal type the result is 0/0, which is NaN.
		/// </summary>
		public override double MatchesRatio(IEnumerable<SignalType> compareTypes) {

			List<SignalType> usedTypes = GetUsedTypes();

			int matches = 0;

			foreach (SignalType usedType in usedTypes) {
				foreach (SignalType compareType in compareTypes) {
					if (compareType.IsMatch(usedType)) {
						matches++;
						break;
					}
				}
			}

			return (double) matches/usedTypes.Count;
		}


		/// <summary>
		/// Views whose signal type is null are left out, so they do not affect the ratio.
		/// </summary>
		private List<SignalType> GetUsedTypes() {
			var usedTypes = new List<SignalType>();

			foreach (SheetViewModel view in _views) {
				if (view.GetSignalType() != null)
					usedTypes.Add(view.GetSignalType());
			}

			return usedTypes;
		}


		/// <summary>
		/// Returns false when the view cannot be restored; otherwise it records the view's group
		/// and then creates a default group for every entry in _groups, including groups restored
		/// earlier.
		/// </summary>
		public bool RestoreModel(SheetViewModel viewModel, ISignalSheet sheet, bool useStrictTyping) {
			var newView = viewModel.Restore(sheet, useStrictTyping);
			if (newView == null)
				return false;
			if (viewModel.GroupID != Guid.Empty) {
				if (_groups.ContainsKey(viewModel.GroupID)) {
					_groups[viewModel.GroupID].Add(newView);
				}
				else {
					_groups.Add(viewModel.GroupID, new List<ISheetView>());
					_groups[viewModel.GroupID].Add(newView);
				}
			}

			//restore groups
			foreach (var groupName in _groups.Keys) {
				var group = sheet.CreateDefaultSheetGroup(_groups[groupName].ToArray());
				foreach (var v in group.GroupedViews) {
					if (v != null)
						v.SignalGroup = group;
				}
			}

			return true;
		}
	}
}
