/*
 * Draws a signal sheet as stacked time-aligned views and turns keyboard and mouse input into
 * scoring, marker, selection, zoom and focus changes. Initialize binds the canvas to one sheet and
 * keeps its views in step with the sheet's signal, marker-group and marker-key events. Three
 * layers are shared state: static layers (time axis, scoring strip, focus frame), the signal layer
 * holding one view per signal or group, and a foreground layer for selections and the marker type
 * strip. Marker edits go through ScoreActionWrapper, mostly inside ActionManager transactions, so
 * one user command is recorded as one undoable step. The axis pane and export paths (DrawTo,
 * GetThumbnail) reuse Draw on a caller-supplied Graphics.
 */
using System.ComponentModel;
using System;
using System.Windows.Forms;
using System.Drawing;
using BraneRix.SignalSheets.Drawing;

using System.IO;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using System.Collections.Generic;
using BraneRix.UI.Core.Actions;
using Res = BraneRix.SignalSheets.Core.Properties.Resources;
using BraneRix.UI.Forms.Controls;
using BraneRix.SignalSheets.Actions;
using BraneRix.UI.Core.Properties;
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Core.Core.Canvas;
using BraneRix.SignalSheets.Core.Properties;
using WinDraw = System.Drawing.Drawing2D;
using View = BraneRix.SignalSheets.Drawing.View;

namespace BraneRix.SignalSheets.Core {
	public partial class SignalCanvas : Canvas, ISignalCanvas, ISelectedAreas {
		/// <summary>
		/// Raised after selection views are added or cleared on the foreground layer, but not by
		/// RemoveSelection.
		/// </summary>
		public event EventHandler SelectionsChanged;
		/// <summary>
		/// Raised when a TimeView's bounds change, when NotifyValueAxisChanged runs, and on every
		/// ScaleAllInProgress assignment.
		/// </summary>
		public event EventHandler TraceBoundsChanged;
		public event EventHandler ScoringCaretChanged;
		public event EventHandler CompareScoringsViewChanged;
		public event EventHandler SignalBusyStateChanged;
		public event EventHandler ToolDockStatusChanged;

		/// <summary>
		/// AddLayers runs here, after field initializers have already created timeAxisView, the
		/// fetchers and the collections, so CanvasStaticLayers receives a non-null time axis view.
		/// </summary>
		public SignalCanvas() {
			AddLayers();
		}

		/// <summary>
		/// The cursors are loaded once per type from embedded resources and shared by all canvases
		/// and subclasses.
		/// </summary>
		static SignalCanvas() {
			EventSelectionCursor = LoadCursor("EventSelection");
			SignalMoveCursor = LoadCursor("SignalMove");
			ArrowAxisLocked = LoadCursor("ArrowAxisLocked");
		}

		/// <summary>
		/// Rebinding to the same sheet skips all subscription work, so repeated calls never attach
		/// duplicate handlers. When the sheet changes, the old sheet's handlers are removed before
		/// the new ones are added, so the canvas listens to at most one sheet. The whole-recording
		/// styling at the end runs on every call, including calls with an unchanged sheet.
		/// </summary>
		public virtual void Initialize(ISignalSheet signalSheet) {
			if (this.signalSheet != signalSheet) {
				if (this.signalSheet != null) {
					this.signalSheet.SignalsAdded -= document_SignalsAdded;
					this.signalSheet.SignalsRemoved -= document_SignalsRemoved;
					this.signalSheet.ActiveSignalChanged -= Document_ActiveSignalChanged;
					this.signalSheet.SelectedMarkerChanged -= Document_SelectedMarkerChanged;
					this.signalSheet.TimeAxis.AxisSpanChanged -= Document_TimeAxisSpanChanged;
					// Detaching the axis view from the old sheet's time axis stops it from drawing
					// that sheet's window until the new axis is assigned below.
					timeAxisView.TimeAxis = null;
				}
				this.signalSheet = signalSheet;
				// The signal layer is given the new sheet even when it is null, so it never keeps
				// a reference to the previous one.
				signalLayer.Document = signalSheet;
				if (this.signalSheet != null) {
					scoringView.Visible = signalSheet.CanShowSleepScoring;
					// A sheet locked to the whole recording shows all of it at once, so the axis
					// view is told not to render its fill.
					timeAxisView.RenderFill = !signalSheet.LockToWholeRecording;
					this.signalSheet.SignalsAdded += document_SignalsAdded;
					this.signalSheet.SignalsRemoved += document_SignalsRemoved;
					this.signalSheet.ActiveSignalChanged += Document_ActiveSignalChanged;
					this.signalSheet.SelectedMarkerChanged += Document_SelectedMarkerChanged;
					this.signalSheet.TimeAxis.AxisSpanChanged += Document_TimeAxisSpanChanged;
					timeAxisView.TimeAxis = this.signalSheet.TimeAxis;
					timeAxisView.LockToWholeRecording = signalSheet.LockToWholeRecording;
					// The sub-marker expression is stored here and later negated in
					// CreateSearchExpression to filter the markers that Tab navigation can reach.
					signalMarkerFilter = AppUtilities.GetSubMarkerExpression(this.signalSheet.Workspace);
				}
			}
			if (this.signalSheet != null && this.signalSheet.LockToWholeRecording) {
				timeAxisView.TextStyle.TextColor = Color.DarkBlue;
				timeAxisView.TextStyle.Bold = true;
			}
		}

		/// <summary>
		/// The marker type strip belongs to the focus marker, so it is removed whenever the sheet's
		/// selected marker no longer matches it, for example when the selection was changed
		/// somewhere other than this canvas.
		/// </summary>
		private void Document_SelectedMarkerChanged(Object sender, MarkerSelectionArgs e) {
			if (focusMarker == null || focusMarker.CompareTo(signalSheet.SelectedMarker) != 0) {
				RemoveMarkerTypeView();
			}
		}

		/// <summary>
		/// Only views that implement ISignalView are told about the span change; sheet-view
		/// wrappers in the same layer are skipped.
		/// </summary>
		public void OnAxisSpanChanged() {
			foreach (TimeView view in signalLayer.Views) {
				if (view is ISignalView) {
					((ISignalView)view).OnTimeAxisSpanChanged();
				}
			}
		}

		/// <summary>
		/// Chooses the view class from the signal type: heartrate gets a PositionSignalView,
		/// accelerometer or eeg types qualified with "motion" get a FlatteningSignalView, and every
		/// other type gets a plain SignalView. All of them share the canvas's polygon fetcher.
		/// </summary>
		private SignalView InternalAddSignalView(ISignal signal, ITimeAxis timeAxis) {
			SignalView view;
			if (signal.Type.CompareTo(SignalType.Parse("heartrate")) == 0) {
				view = new PositionSignalView(signal, timeAxis, polygonFetcher);
			} else if (signal.Type.CompareTo(SignalType.Parse("accelerometer", "motion")) == 0) {
				view = new FlatteningSignalView(signal, timeAxis, polygonFetcher);
			} else if (signal.Type.CompareTo(SignalType.Parse("eeg", "motion")) == 0) {
				view = new FlatteningSignalView(signal, timeAxis, polygonFetcher);
			} else {
				view = new SignalView(signal, timeAxis, polygonFetcher);
			}
			return view;
		}

		/// <summary>
		/// OBX-sourced signals are shown as a Signal3DView fed by the bitmap fetcher and skip all
		/// colour and axis setup. For other signals the colour comes from the palette indexed by
		/// the current view count, so the third view added gets entry 2. The view is sized to the
		/// layer width minus its right margin and appended, but it is not placed; callers such as
		/// AddSignalView position it afterwards.
		/// </summary>
		protected virtual TimeView InternalAddSignal(ISignal signal, ITimeAxis timeAxis) {
			TimeView newView = null;
			if (signal.SourceType == SourceType.OBX) {
				newView = new Signal3DView(signal, timeAxis, imageFetcher);
			} else {
				SignalView signalView = InternalAddSignalView(signal, timeAxis);
				if (Document.Workspace != null) {
					signalView.SignalColor = ((Workspace)Document.Workspace).ColorPalettes.GetColor(ColorPalette.Signals, signalLayer.Views.Count);
					// In whole-recording mode the trace is clipped, may be computed in the
					// background when the sheet allows it, and its axis min/max is set with false
					// instead of true.
					if (signalSheet.LockToWholeRecording) {
						signalView.ClipTrace = true;
						signalView.CalculateInBackground = signalSheet.CanCalculateInBackground;
						signalView.SetAxisMinMax(false, Document.Workspace);
					} else
						signalView.SetAxisMinMax(true, Document.Workspace);
				}
				newView = signalView;
			}

			newView.Width = signalLayer.Width - signalLayer.RightMargin;
			signalLayer.Views.Add(newView);
			return newView;
		}

		public ISignalSheet Sheet {
			get { return this.signalSheet; }
		}

		/// <summary>
		/// The setter only acts when the new caret's period differs from the current one, so
		/// assigning an equal caret neither invalidates the scoring strip nor raises
		/// ScoringCaretChanged.
		/// </summary>
		public ScoringCaret ScoringCaret {
			get { return scoringView.Caret; }
			set {
				if (value.Period.CompareTo(scoringView.Caret.Period) != 0) {
					scoringView.Caret = value;
					Display.InvalidateArea(scoringView.PixelBounds);
					if (ScoringCaretChanged != null)
						ScoringCaretChanged(this, EventArgs.Empty);
				}

			}
		}

		/// <summary>
		/// Converts an epoch index to its start time through the workspace and scores exactly one
		/// epoch length from there.
		/// </summary>
		public void SleepStageEpoch(int epochIdx, MarkerType type) {
			DateTime from = signalSheet.Workspace.EpochToDate(epochIdx);
			SleepStageArea(from, from + signalSheet.Workspace.EpochSize, type);
		}

		public void SleepStageArea(DateTime from, DateTime to, MarkerType type) {
			SleepStageArea(from, to, type, false);
		}

		/// <summary>
		/// Scoring replaces rather than stacks: the first active marker that starts at the same
		/// time and has the same duration is removed before the new one is added, whatever its
		/// type. With forceUpdate the screen is refreshed, the caret steps one period forward and
		/// markers in the next period are loaded. Any exception is caught and discarded, so callers
		/// get no signal that a step failed.
		/// </summary>
		private void SleepStageArea(DateTime from, DateTime to, MarkerType type, bool forceUpdate) {
			try {
				Marker m = new Marker(new Period(from, to), type);
				foreach (Marker mark in signalSheet.Workspace.Recording.Scorings.Active.Find(m.Period)) {
					if (mark.Period.From == m.Period.From && mark.Period.Duration == m.Period.Duration) {
						ScoreActionWrapper.Remove(signalSheet.Workspace, mark);
						break;
					}
				}
				ScoreActionWrapper.Add(signalSheet.Workspace, m);
				if (forceUpdate) {
					ForceScreenUpdate();
					// The period is cloned before shifting so the marker that was just added keeps
					// its own period. For a 30 s marker at 10:00:00 the caret moves to 10:00:30
					// with a 30 s length.
					Period nextPeriod = m.Period.Clone();
					nextPeriod.ShiftBy(nextPeriod.Duration);
					ScoringCaret = new ScoringCaret(nextPeriod.From, nextPeriod.Duration);
					signalLayer.LoadEventsInPeriod(nextPeriod);
				}
				scoringView.Redraw();
			} catch {
			}
		}

		/// <summary>
		/// Every path runs inside one transaction that the finally block closes, so all removals
		/// and additions made here undo together. Scoring types are applied to the caret's epochs;
		/// other types need a focused signal and either turn every selection into a marker or place
		/// a single marker of the type's default duration.
		/// </summary>
		public void ScoreType(IMarkerTypeInfo type) {
			try {
				Document.Workspace.ActionManager.BeginTransaction(Res.ScoreMenuText_Selection);
				// Centers a marker of the default duration in the visible window: with a 60 s
				// window and a 10 s default, epochSpan is 30 - 5 = 25 s, so the marker starts 25 s
				// after the window's low edge and ends 35 s after it.
				Double epochSpan = (TimeAxis.WindowSpan.TotalSeconds / 2) - (type.Properties.DefaultDuration.TotalSeconds / 2);
				DateTime from = TimeAxis.Low + TimeSpan.FromSeconds(epochSpan);

				// Stays empty when no signal has focus, and an empty trace type makes the
				// non-scoring branch below do nothing.
				SignalType traceType = SignalType.Empty;
				if (this.FocusView != null && FocusView.Signal != null)
					traceType = FocusView.Signal.Type;
				TimeSpan epoch = signalSheet.Workspace.EpochSize;
				if (type.Class.IsScoring) {
					// Apply the sleep marker type on the epochs under the scoring caret, then step the caret
					ScoringCaret scoringCaret = signalSheet.SignalCanvas.ScoringCaret;
					if (!scoringCaret.IsEmpty) {
						// The range is half-open, so a caret spanning two 30 s epochs scores
						// epochs fromEpoch and fromEpoch + 1 and not the epoch that begins at the
						// caret's end.
						Int32 fromEpoch = signalSheet.Workspace.DateToEpoch(ScoringCaret.From);
						Int32 toEpoch = signalSheet.Workspace.DateToEpoch(ScoringCaret.To);
						for (Int32 an = fromEpoch; an < toEpoch; an++)
							SleepStageEpoch(an, type.Type);

						ForceScreenUpdate();
						// make a scoring caret step
						ScoringCaret = new ScoringCaret(ScoringCaret.To, epoch);
						signalLayer.LoadEventsInPeriod(ScoringCaret.Period);
						// clear possible selection
						ClearSelections();
					}
				} else {
					// Records whether a marker was selected, so that the new marker can take over
					// the selection at the end.
					Boolean selectedSignalExists = false;
					if (traceType.IsEmpty == false) {
						if (Selections.Length > 0) {
							CreateMarkersFromSelections(type, traceType);
						} else {
							Marker eventMark = new Marker(new Period(from, type.Properties.DefaultDuration),
																type.Type, traceType);
							// With a selected marker of a different type, the new marker takes
							// that marker's period and the old one is removed, which turns the key
							// press into a type change. Pressing the key of the type the selected
							// marker already has cancels the transaction; the finally block still
							// calls EndTransaction after the cancel.
							if (signalSheet.SelectedMarker != null) {
								selectedSignalExists = true;
								if (signalSheet.SelectedMarker.Key.Type.CompareTo(type.Type) != 0) {
									eventMark.Period = signalSheet.SelectedMarker.Period;
									ScoreActionWrapper.Remove(signalSheet.Workspace, signalSheet.SelectedMarker);
								} else {
									Document.Workspace.ActionManager.CancelTranscation();
									return;
								}
							}

							// Pushes the new marker past existing markers of the same type on the
							// same trace. For example, a new 10 s marker at 10:00:00 that overlaps
							// a same-type marker ending at 10:00:05 moves to 10:00:05–10:00:15,
							// and the search repeats until nothing of that type and trace ends
							// after its start.
							Boolean nextToExistingMarker = true;
							IMarkerResults foundMarkers;
							while (nextToExistingMarker) {
								foundMarkers = signalSheet.Workspace.Recording.Scorings.Active.Find(eventMark.Period);
								// Stops as soon as the active scorings hold nothing in the
								// marker's period, whatever type or trace it belongs to.
								if (foundMarkers.Count == 0)
									break;

								nextToExistingMarker = false;

								foreach (Marker mark in foundMarkers) {
									if (traceType.Equals(mark.Key.Location) == true) {
										if (mark.Key.Type.CompareTo(type.Type) == 0) {
											if (mark.Period.To > eventMark.Period.From) {
												eventMark.Period = new Period(mark.Period.To, eventMark.Period.Duration);
												nextToExistingMarker = true;
												break;
											}
										}
									}
								}
							}
							// A marker pushed to or past the end of the recording is silently
							// dropped.
							if (eventMark.Period.From < signalSheet.Workspace.Recording.StopTime) {
								if (type.Properties.DisplayType == MarkerDisplayType.Text) {
									// Show marker properties dialog to let user enter a comment for the marker.
									// if user press the cancel button in the dialog then the marker won't be applied
									Document.Workspace.Dialogs.Show(DialogID.MarkerProps, eventMark);
								} else
									ScoreActionWrapper.Add(signalSheet.Workspace, eventMark);

								// When the marker reaches outside the visible window it is not
								// among the loaded events, so it is refreshed, its period loaded,
								// and refreshed again. The single | evaluates both comparisons.
								if (eventMark.Period.To > TimeAxis.High | eventMark.Period.From < TimeAxis.Low) {
									signalLayer.RefreshMarker(eventMark);
									signalLayer.LoadEventsInPeriod(eventMark.Period);
									signalLayer.RefreshMarker(eventMark);
								}
								if (selectedSignalExists == true)
									Document.SelectedMarker = eventMark;
							}
						}
					}
				}
			} finally {
				Document.Workspace.ActionManager.EndTransaction();
			}
		}

		/// <summary>
		/// Keys are compared with KeyData, so the modifier state must match the shortcut exactly.
		/// Every marker type bound to the same key is scored in turn, each in its own ScoreType
		/// transaction.
		/// </summary>
		public void ScoreKey(Keys keys) {
			IMarkerTypeInfo[] items = signalSheet.Workspace.Application.MarkerTypes.Types;
			foreach (IMarkerTypeInfo it in items) {
				if (it.Properties.ShortcutKey == keys) {
					ScoreType(it);
				}
			}
		}

		/// <summary>
		/// The marker type strip and then the focus view get the key first and can consume it. Keys
		/// not consumed and not ended by a return fall through to shortcut scoring, unless the
		/// marker type strip takes the key on a second check or the sheet is an overview sheet.
		/// Exceptions are caught and discarded.
		/// </summary>
		protected override void KeyDownInDisplay(object sender, KeyEventArgs args) {
			try {
				if (markerTypeView != null && markerTypeView.KeyDown(args))
					return;
				if (FocusView != null && FocusView.KeyDown(args))
					return;
				switch (args.KeyCode) {
					case Keys.Return:
						// Return only clears the selected marker; the key then still goes on to
						// shortcut scoring.
						signalSheet.SelectedMarker = null;
						break;
					case Keys.Delete: {
							// Tool views are removed first so no open tool strip refers to markers
							// that are about to be deleted.
							ClearToolTasks();
							if (Selections.Length > 0) {
								DeleteSelectedMarkers();
							} else {
								Marker selectedMarker = signalSheet.SelectedMarker;
								if (selectedMarker != null) {
									ScoreActionWrapper.Remove(signalSheet.Workspace, selectedMarker);
									signalSheet.SelectedMarker = null;
								}
							}
							break;
						}
					// Escape undoes one layer of state per press: a running mouse task is
					// cancelled first; otherwise the view zooms out, playback stops, tool views
					// go, and selections are cleared. If there was no selection, a visible caret
					// is removed, and with no caret the active signal is cleared.
					case Keys.Escape:
						if (Display.CurrentMouseTask != null) {
							Display.CancelMouseTracking();
						} else {
							ZoomOut();
							Document.Workspace.PlayBackMode = PlayBackMode.None;
							ClearToolTasks();
							if (ClearSelections() == false) {
								if (ScoringCaret.IsEmpty)
									signalSheet.ActiveSignal = null;
								else
									ScoringCaret = ScoringCaret.Empty;
							}
						}
						break;
					// With an active search that has a found item, Tab steps through search
					// results; otherwise, when a signal has focus, it steps to the next or (with
					// Shift) previous marker on that signal.
					case Keys.Tab: {
							ISearchable searchable = Document as ISearchable;
							if (searchable != null && searchable.SearchController != null && searchable.SearchModel.FoundItem != null) {
								if (args.Shift) {
									if (searchable.SearchModel.PreviousEnabled)
										searchable.SearchController.Previous();
								} else if (searchable.SearchModel.NextEnabled) {
									searchable.SearchController.Next();
								}
							} else if (FocusView != null) {
								if (args.Shift)
									SelectPreviousMarker();
								else
									SelectNextMarker();
							}
							break;
						}
					case Keys.Down: {
							// Down reads the modifiers from the event, so Control or Shift still
							// count when other modifiers are held too.
							if (args.Control) {
								ISignalView view = signalSheet.SignalCanvas.GetView(signalSheet.ActiveSignal);
								if (view != null)
									view.ShiftSignalDown();
							} else if (args.Shift) {
								ISignalView view = signalSheet.SignalCanvas.GetView(signalSheet.ActiveSignal);
								if (view != null)
									view.DecreasePenDeflation();
							} else {
								GotoNextSignal();
							}
							break;
						}
					case Keys.Up: {
							// Up reads the live modifier state and requires exactly Control or
							// exactly Shift; any other combination moves focus to the previous
							// signal.
							if (Control.ModifierKeys == Keys.Control) {
								ISignalView view = signalSheet.SignalCanvas.GetView(signalSheet.ActiveSignal);
								if (view != null)
									view.ShiftSignalUp();
							} else if (Control.ModifierKeys == Keys.Shift) {
								ISignalView view = signalSheet.SignalCanvas.GetView(signalSheet.ActiveSignal);
								if (view != null)
									view.IncresePenDeflation();
							} else {
								GotoPreviousSignal();
							}
							break;
						}
					case Keys.Add:
						Zoom();
						break;
					case Keys.Subtract:
						UnZoom();
						break;
					case Keys.F4:
						// After Ctrl+F4 closes the sheet the method returns at once, so nothing
						// else touches the closed sheet.
						if (args.Control) {
							Document.Workspace.Sheets.Close(signalSheet);
							return;
						}
						break;
				}
				if (markerTypeView != null && markerTypeView.KeyDown(args))
					return;
				if (signalSheet.IsOverviewSheet)
					return;
				ScoreKey(args.KeyData);
			} catch {
			}
		}

		/// <summary>
		/// Requires a selected marker. The replacement keeps its period but takes the new type and
		/// location; removal and addition share one transaction, and FocusMarker then selects the
		/// new marker and shows its type strip.
		/// </summary>
		public void ReplaceSelectedMarkerWith(IMarkerTypeInfo type, SignalType signalType) {
			Document.Workspace.ActionManager.BeginTransaction(Res.ScoreMenuText_Selection);
			Marker selectedMarker = signalSheet.SelectedMarker;
			Marker newMarker = new Marker(new Period(selectedMarker.Period.From, selectedMarker.Period.Duration), type.Type, signalType);
			ScoreActionWrapper.Remove(Document.Workspace, selectedMarker);
			ScoreActionWrapper.Add(signalSheet.Workspace, newMarker);
			FocusMarker = newMarker;
			Document.Workspace.ActionManager.EndTransaction();
		}

		/// <summary>
		/// Scoring types are handed to ScoreType, which opens its own transaction inside this one.
		/// For other types each selection becomes a marker on the given signal type unless an equal
		/// marker of that type already exists; text-display types go through the properties dialog
		/// instead of being added directly. Selections are cleared only when there were some.
		/// </summary>
		public void CreateMarkersFromSelections(IMarkerTypeInfo type, SignalType signalType) {
			Document.Workspace.ActionManager.BeginTransaction(Res.ScoreMenuText_Selection);
			if (type != null) {
				if (type.Class.IsScoring) {
					ScoreType(type);
				} else {
					SelectionView[] selections = Selections;
					if (selections.Length > 0) {
						foreach (SelectionView selection in selections) {
							Period period = new Period(selection.From, selection.To);
							Marker marker = new Marker(period, type.Type, signalType);
							if (!signalSheet.Workspace.Recording.Scorings.Active.Find(marker.Period, (Expression)marker.Key.Type).Contains(marker)) {
								if (type.Properties.DisplayType == MarkerDisplayType.Text) {
									Document.Workspace.Dialogs.Show(DialogID.MarkerProps, marker);
								} else {
									ScoreActionWrapper.Add(signalSheet.Workspace, marker);
								}
							}
						}
						ClearSelections();
					}
				}
			}
			Document.Workspace.ActionManager.EndTransaction();
		}

		public MarkerTypeView MarkerTypeView {
			get { return markerTypeView; }
		}

		public PolygonFetcher PolygonFetcher {
			get { return polygonFetcher; }
		}

		public BitmapFetcher BitmapFetcher {
			get { return imageFetcher; }
		}

		/// <summary>
		/// The view is looked up by marker key and removed through the interface method, which also
		/// notifies listeners of the collection change.
		/// </summary>
		protected virtual void RemoveMarkerKeyFromView(MarkerKey key) {
			ISheetView view = FindSheetView(key);
			if (view != null) {
				((ISignalCanvas)this).RemoveView((ISheetView)view);
			}
		}

		/// <summary>
		/// The static layers receive a fresh array snapshot of the list each time, so later list
		/// changes reach them only through these three methods, each of which also raises
		/// CompareScoringsViewChanged and redraws.
		/// </summary>
		public void AddScoringCompareGroup(IScoringGroup group) {
			CompareScoringView view = new CompareScoringView(this, group);
			compareViews.Add(view);
			this.staticLayers.SetCompareScoringsView(compareViews.ToArray());

			if (this.CompareScoringsViewChanged != null)
				this.CompareScoringsViewChanged(this, EventArgs.Empty);

			Redraw();
		}

		/// <summary>
		/// Only the first group with a matching name is removed; the loop stops right after Remove,
		/// so the list is not enumerated again after it has changed.
		/// </summary>
		public void RemoveCompareScoringGroup(String name) {
			foreach (CompareScoringView view in compareViews) {
				if (view.ScoringGroup.Name == name) {
					compareViews.Remove(view);
					break;
				}
			}
			this.staticLayers.SetCompareScoringsView(compareViews.ToArray());

			if (this.CompareScoringsViewChanged != null)
				this.CompareScoringsViewChanged(this, EventArgs.Empty);

			Redraw();
		}

		public void ClearCompareScoringGroups() {
			compareViews.Clear();
			this.staticLayers.SetCompareScoringsView(compareViews.ToArray());

			if (this.CompareScoringsViewChanged != null)
				this.CompareScoringsViewChanged(this, EventArgs.Empty);

			Redraw();
		}

		internal virtual CanvasStaticLayers GetStaticLayers() {
			return staticLayers;
		}

		/// <summary>
		/// Builds a new array on each read, in the order the groups were added.
		/// </summary>
		public IScoringGroup[] CompareScoringGroups {
			get {
				List<IScoringGroup> groups = new List<IScoringGroup>();
				foreach (CompareScoringView view in compareViews)
					groups.Add(view.ScoringGroup);
				return groups.ToArray();
			}
		}

		#region Events
		/// <summary>
		/// Span changes are recorded as undoable TimeSpanAction entries only while the sheet is
		/// visible; changes to a hidden sheet neither redraw nor enter the undo history.
		/// </summary>
		private void Document_TimeAxisSpanChanged(Object sender, AxisSpanArgs e) {
			if (signalSheet != null)
				if (signalSheet.IsVisible) {
					Redraw();
					TimeSpanAction action = new TimeSpanAction(e.OldSpan, e.NewSpan, signalSheet.TimeAxis.Center);
					signalSheet.Workspace.ActionManager.Add(action);
				}
		}

		/// <summary>
		/// The equality check stops a loop: the FocusView setter writes the sheet's ActiveSignal,
		/// which raises this handler, and by then FocusView already shows the new signal.
		/// </summary>
		private void Document_ActiveSignalChanged(Object sender, SignalSelectionArgs e) {
			if (FocusView == null ||
					FocusView.Signal != e.NewSignal) {
				FocusView = signalLayer.FindTraceViewFromSignal(e.NewSignal);
			}
		}

		/// <summary>
		/// The layer's bounds are recomputed before listeners hear about it, and only TimeView
		/// changes raise TraceBoundsChanged.
		/// </summary>
		public override void ChildBoundsChanged(View view, Rectangle viewArea, Rectangle eraseBounds) {
			signalLayer.UpdateBounds();
			if (view is TimeView)
				if (TraceBoundsChanged != null)
					TraceBoundsChanged(this, EventArgs.Empty);
			base.ChildBoundsChanged(view, viewArea, eraseBounds);
		}
		#endregion

		#region Methods

		/// <summary>
		/// The SheetView is wrapped so it can sit in the signal layer as a TimeView; the wrapper is
		/// linked back through ViewContainer. Both overloads cast the sheet to SignalSheet to raise
		/// its collection events, so they need that concrete type.
		/// </summary>
		public void AddView(SheetView view, Int32 height) {
			view.SignalSheet = signalSheet;
			view.TimeAxis = this.TimeAxis;
			SheetViewWrapper newViewWrapper = new SheetViewWrapper(TimeAxis, view, height);
			view.ViewContainer = newViewWrapper;
			signalLayer.Views.Add(newViewWrapper);
			PlaceNewView(newViewWrapper, true);
			((SignalSheet)this.signalSheet).FireCollectionChanged();
			((SignalSheet)this.signalSheet).RaiseSignalCollectionChanged();
		}

		public void AddView(SheetView view) {
			view.SignalSheet = signalSheet;
			view.TimeAxis = this.TimeAxis;

			SheetViewWrapper newViewWrapper = new SheetViewWrapper(TimeAxis, view);
			view.ViewContainer = newViewWrapper;
			signalLayer.Views.Add(newViewWrapper);
			PlaceNewView(newViewWrapper, true);
			((SignalSheet)this.signalSheet).FireCollectionChanged();
			((SignalSheet)this.signalSheet).RaiseSignalCollectionChanged();
		}

		/// <summary>
		/// AddLayers
		/// </summary>
		protected virtual void AddLayers() {
			this.scoringView = new ScoringView(this);
			this.signalLayer = new SignalLayer();
			this.staticLayers = new CanvasStaticLayers(this.timeAxisView, this.scoringView);
			this.foregroundLayer = new ForegroundViewLayer();
			this.Layers.AddLayer(this.staticLayers);
			this.Layers.AddLayer(this.signalLayer);
			this.Layers.AddLayer(this.foregroundLayer);
		}

		/// <summary>
		/// Hit testing goes from front to back: foreground, then static layers, then signal views;
		/// the first layer that returns a view wins.
		/// </summary>
		public override View FindEnclosingView(Point location) {
			View view = foregroundLayer.FindEnclosingView(location);
			if (view == null)
				view = this.staticLayers.FindEnclosingView(location);
			if (view == null)
				view = signalLayer.FindEnclosingView(location);
			return view;
		}

		/// <summary>
		/// Stops the automatic update of traces. 
		/// </summary>
		public void SuspendLayout() {
			if (Display != null) {
				Display.StopUpdateTimer();
			}
			signalLayer.SuspendNotifycation = true;

		}

		/// <summary>
		/// Resumes  the automatic updating of traces.
		/// </summary>
		public void ResumeLayout() {
			if (Display != null) {
				Display.StartUpdateTimer();
			}
			signalLayer.SuspendNotifycation = false;

		}

		/// <summary>
		/// Signals, marker groups and marker keys are removed in that order, each through its own
		/// virtual hook.
		/// </summary>
		private void document_SignalsRemoved(object sender, SignalItemsArgs e) {
			foreach (ISignal signal in e.Signals) {
				RemoveSignalView(signal);
			}

			foreach (IMarkerGroup group in e.MarkerGroups) {
				RemoveMarkerGroupFromView(group);
			}

			foreach (MarkerKey key in e.MarkerKeys) {
				RemoveMarkerKeyFromView(key);
			}
		}

		/// <summary>
		/// Removes only the first matching view and breaks out at once, since RemoveView changes
		/// the collection being enumerated.
		/// </summary>
		protected virtual void RemoveSignalView(ISignal signal) {
			foreach (TimeView view in this.SignalLayer.Views) {
				if (view != null && SignalUtility.Compare(view.Signal, signal) == 0) {
					RemoveView(view);
					break;
				}
			}
		}

		protected virtual void RemoveMarkerGroupFromView(IMarkerGroup group) {
			foreach (TimeView view in this.SignalLayer.Views) {
				if (view != null && view.MarkerGroup != null && view.MarkerGroup.Name == group.Name) {
					RemoveView(view);
					break;
				}
			}
		}

		/// <summary>
		/// AddViewToGroup
		/// </summary>
		/// <param name="inView"></param>
		protected virtual Boolean AddViewToGroup(TimeView inView) {
			if (inView != null) {
				foreach (TimeView view in signalLayer.Views) {
					if (view != inView) {
						if (view.SignalGroup != null) {
							if (view.SignalGroup.IsPartOfGroup(inView)) {
								view.SignalGroup.AddToGroup(inView);
								inView.SignalGroup.ArrangeGroup();
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		private void document_SignalsAdded(object sender, SignalItemsArgs e) {
			foreach (ISignal signal in e.Signals) {
				AddSignalView(signal);
			}

			foreach (IMarkerGroup group in e.MarkerGroups) {
				AddMarkerGroupView(group);
			}

			foreach (MarkerKey key in e.MarkerKeys) {
				AddMarkerKeyView(key);
			}
		}

		/// <summary>
		/// Duplicate signals are ignored. Views are created even before the document has loaded,
		/// but only placed and focused once it is loaded; a view that joined a group is placed
		/// without setting its location, because the group arrangement has already done that.
		/// </summary>
		protected virtual void AddSignalView(ISignal signal) {
			if (FindTraceViewFromSignal(signal) == false) {
				TimeView newView = InternalAddSignal(signal, this.TimeAxis);
				if (Document.IsLoaded) {
					if (AddViewToGroup(newView) == false) {
						PlaceNewView(newView, true);
					} else {
						PlaceNewView(newView, false);
					}
					FocusView = newView;
				}
			}
		}

		/// <summary>
		/// Hypnogram height is 12 px per group member with a 40 px minimum: 2 members give 40, 5
		/// give 60. The group is assigned after AddView, so the wrapper already exists.
		/// </summary>
		protected virtual void AddMarkerGroupView(IMarkerGroup group) {
			if (FindScoringTraceView(group) == false) {
				HypnogramView hypnogram = new HypnogramView();
				AddView(hypnogram, Math.Max(group.Count * 12, 40));
				hypnogram.SetScoringGroup(group);
			}
		}

		protected virtual void AddMarkerKeyView(MarkerKey key) {
			if (FindMarkerKeyView(key) == false) {
				MarkerView markerView = new MarkerView();
				AddView(markerView);
				markerView.SetMarkerKey(key);
			}
		}
		#endregion

		#region Overridden members

		/// <summary>
		/// UpdatePixelBounds
		/// </summary>
		public override void UpdatePixelBounds() {
			if (fixedScale) {
				signalLayer.FixScale();
				fixedScale = false;
			}
		}

		/// <summary>
		/// Returns the background color for SignalView. 
		/// </summary>
		public override Color BackColor {
			// Reads the sheet's colours, so it needs Initialize to have been called with a sheet.
			get {
				return signalSheet.Colors.BackgroundColor;
			}

		}

		#endregion

		#region Instance, interface and private members

		#region Instance members
		protected virtual void PlaceNewView(TimeView view, Boolean setLocation) {
			signalLayer.PlaceNewView(view, setLocation);
		}

		/// <summary>
		/// Height of the area above the signal views: the full static header when the scoring strip
		/// shows, only the time axis height when just the axis shows, otherwise zero.
		/// </summary>
		public float ExcludeHeight {
			get {
				if (scoringView.Visible) return this.LayersStartPos;
				if (timeAxisView.Visible) return this.timeAxisView.Height;
				return 0;
			}
		}

		public ScoringView ScoringView {
			get {
				return staticLayers.GetScoringView();
			}
		}

		public SignalSelection TraceSelectionView {
			get { return activeView; }
		}

		/// <summary>
		/// Moves focus one step down in the sorted order; at the last view the index is not
		/// advanced, so focus stays put. Does nothing without a focused view.
		/// </summary>
		public void GotoNextSignal() {
			if (activeView != null) {
				List<TimeView> sorted = signalLayer.GetSortedViews();
				int idx = sorted.IndexOf(activeView.SelectedView);
				if (idx < signalLayer.Views.Count - 1)
					++idx;
				TimeView fwviews = sorted[idx];
				FocusView = fwviews;
			}
		}

		/// <summary>
		/// Without a focused view the index starts at 0, so focus goes to the first sorted view.
		/// </summary>
		public void GotoPreviousSignal() {
			List<TimeView> sorted = signalLayer.GetSortedViews();
			int idx = 0;
			if (activeView != null)
				idx = sorted.IndexOf(activeView.SelectedView);
			if (idx > 0) --idx;
			TimeView preSignal = sorted[idx];
			FocusView = preSignal;
		}

		public Boolean ShowSleepScoring {
			get {
				return staticLayers.GetScoringView().Visible;
			}
			set {
				staticLayers.GetScoringView().Visible = value;
			}
		}
		#endregion

		#region interface members
		#region ISignalCanvas Members
		/// <summary>
		/// Draw
		/// </summary>
		/// <param name="args"></param>
		public override void Draw(DrawEventArgs args) {
			args.IsBordered = Document.IsBordered;
			if (signalSheet.IsVisible || args.Printing) {
				LoadVisibleMarkers(args);
				foreach (Layer layer in Layers) {
					layer.Draw(args);
				}
			}
		}

		/// <summary>
		/// LoadVisibleMarkers
		/// </summary>
		/// <param name="args"></param>
		protected virtual void LoadVisibleMarkers(DrawEventArgs args) {
			// In whole-recording mode marker loading by dirty region is skipped.
			if (signalSheet.LockToWholeRecording == false) {
				signalLayer.LoadVisbleEvents(args.DirtyBounds);
			}
		}

		ISheetView ISignalCanvas.FocusView {
			get {
				return FocusView;
			}
		}

		/// <summary>
		/// Focus lives in the SignalSelection frame in the static layers; the focused view is
		/// whatever that frame wraps.
		/// </summary>
		public TimeView FocusView {
			get {
				if (activeView != null) return activeView.SelectedView as TimeView;
				return null;
			}
			set {
				// Changing focus disposes the old frame after redrawing its area, inserts a new
				// frame at the front of the static layer views, scrolls the view into sight and
				// writes the sheet's ActiveSignal, which raises the sheet's event and brings
				// control back to Document_ActiveSignalChanged.
				if (FocusView != value) {
					if (activeView != null) {
						SignalSelection tempActiveView = activeView;
						activeView = null;
						tempActiveView.SelectedView.Redraw();
						tempActiveView.Redraw();
						tempActiveView.Dispose();
					}
					Boolean areSame = false;
					if (activeView != null && activeView.SelectedView == value) {
						areSame = true;
					}
					if (areSame == false && value != null) {
						SignalSelection nw = new SignalSelection(value);
						staticLayers.Views.Insert(0, nw);
						activeView = nw;
						bring_into_view(activeView.SelectedView);
						activeView.SelectedView.Redraw();
						activeView.Redraw();
					}
					if (activeView != null)
						signalSheet.ActiveSignal = activeView.SelectedView.Signal;
					else {
						signalSheet.ActiveSignal = null;
					}
				}
			}
		}

		/// <summary>
		/// Scrolls vertically so the view is visible. Example: with padding 5, axis height 40,
		/// YLocation 320 and a view whose top is 300, the top is hidden (300 &lt; 325) so YLocation
		/// becomes 300 - 5 - 40 - 20 = 235. A view whose bottom is past the visible height is
		/// brought up so its bottom sits 20 px above the canvas bottom.
		/// </summary>
		private void bring_into_view(TimeView toView) {
			Rectangle trace;
			Int32 y;

			trace = toView.Bounds;
			if (trace.Top < YLocation + staticLayers.TimeAxisViewPadding) {
				trace = toView.Bounds;
				y = trace.Y - staticLayers.TimeAxisViewPadding - staticLayers.TimeAxisViewHeight - 20;
				if (y != YLocation) {
					YLocation = y;
				}
			} else {
				trace = toView.Bounds;
				if (trace.Bottom > Bounds.Height + YLocation) {
					trace = toView.Bounds;
					y = trace.Bottom - Bounds.Bottom + 20;
					if (y != YLocation) {
						YLocation = y;
					}
				}
			}
		}

		/// <summary>
		/// After the view is gone, the value-axis notification is raised unless layout is
		/// suspended, and the sheet's collection events always fire.
		/// </summary>
		void ISignalCanvas.RemoveView(ISheetView view) {
			RemoveView((TimeView)view);
			if (signalLayer.SuspendNotifycation == false)
				NotifyValueAxisChanged();
			((SignalSheet)this.signalSheet).FireCollectionChanged();
			((SignalSheet)this.signalSheet).RaiseSignalCollectionChanged();
		}

		public void NotifyValueAxisChanged() {
			if (TraceBoundsChanged != null)
				TraceBoundsChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// The sheet is emptied first, then views are removed from an array copy, because
		/// RemoveView changes the layer's collection. Unlike the single-view remove, this raises no
		/// collection-changed events.
		/// </summary>
		void ISignalCanvas.RemoveViews() {
			signalSheet.RemoveAll();
			View[] views = SignalLayer.Views.ToArray();
			foreach (View view in views) {
				RemoveView((TimeView)view);
			}
			if (signalLayer.SuspendNotifycation == false)
				NotifyValueAxisChanged();
		}

		/// <summary>
		/// Removes the specified view from canvas.
		/// </summary>
		/// <param name="view">Specifies which view to remove.</param>
		/// <remarks>Default notifications are disabled before the view is removed. You need to call NotifyValueAxis()
		/// method after using this method to restore notification.
		/// </remarks>
		protected virtual void RemoveView(TimeView view) {
			if (activeView != null) {
				GotoNextSignal();
				if (FocusView == view) GotoPreviousSignal();
			}
			if (FocusView == view) FocusView = null;
			if (view.SignalGroup != null) {
				view.SignalGroup.RemoveFromGroup(view);
				if (view.SignalGroup.GroupedViews.Length == 1) {
					view.SignalGroup.GroupedViews[0].SignalGroup = null;
					view.SignalGroup = null;
				}
				view.SignalGroup = null;
			}

			// Views below close the gap before disposal, and the layout is rearranged only for
			// auto-arranged or bordered sheets.
			RemoveViewFromLayout(view);

			view.Dispose();

			if (signalSheet.AutoArrangeSignals || signalSheet.IsBordered) {
				signalLayer.ArrangeTraces();
			}

		}

		/// <summary>
		/// RemoveViewFromLayout
		/// </summary>
		/// <param name="view"></param>
		public void RemoveViewFromLayout(TimeView view) {
			if (view.Location.Y != invisibleTraceYLocation) {
				List<TimeView> sorted = signalLayer.GetSortedViews();
				Int32 offset = 0;
				TimeView last = null;

				foreach (TimeView lay in sorted) {
					if (lay == view && last != null) {
						offset = view.Bounds.Bottom - last.Bounds.Bottom;
					} else {
						if (offset != 0) {
							lay.Location = new Point(lay.Location.X, lay.Location.Y - offset);
						}
						last = lay;
					}
				}
				view.Location = new Point(view.Location.X, invisibleTraceYLocation);
			}
		}

		public ISignalSheet Document {
			get { return signalSheet; }
		}

		public override long XLocation {
			get {
				return base.XLocation;
			}
			// Horizontal scrolling marks the scale for fixing on the next UpdatePixelBounds.
			set {
				fixedScale = true;
				base.XLocation = value;
			}
		}


		public Layer ForegroundLayer {
			get { return foregroundLayer; }
		}

		public SignalLayer SignalLayer {
			get { return signalLayer; }
		}

		/// <summary>
		/// Selected areas on the canvas.
		/// </summary>
		public SelectionView[] Selections {
			// Builds a new array of the foreground views that are selections, in foreground order,
			// where new selections are inserted at the front.
			get {
				List<SelectionView> selections = new List<SelectionView>();
				foreach (View view in foregroundLayer.Views) {
					if (view is SelectionView)
						selections.Add((SelectionView)view);
				}
				return selections.ToArray();
			}
		}

		/// <summary>
		/// Removes every foreground view except selections. The index only advances past kept
		/// views, because each removal shifts the rest of the list down. The marker type view
		/// reference is cleared when that view goes.
		/// </summary>
		public void ClearToolTasks() {
			Int32 i = 0;
			while (i < foregroundLayer.Views.Count) {
				View view = foregroundLayer.Views[i];
				if (!(view is SelectionView)) {
					if (view == markerTypeView) {
						markerTypeView = null;
					}
					view.Parent.RemoveView(view);
				} else {
					i++;
				}
			}
		}

		/// <summary>
		/// Deletes markers in selected.
		/// </summary>
		public void DeleteSelectedMarkers() {
			Document.Workspace.ActionManager.BeginTransaction(Res.DeleteCommandName, String.Empty);
			try {
				SelectionView[] areas = Selections;
				List<IMarkerResults> foundScoringsToDelete = new List<IMarkerResults>();
				List<IMarkerResults> foundMarkersToDelete = new List<IMarkerResults>();
				if (areas.Length > 0) {
					foreach (SelectionView area in areas) {
						IMarkerResults foundScorings = Document.Workspace.Recording.Scorings.Active.Find(ScoreAction.None, new Period(ScoringCaret.From, ScoringCaret.To), Period.Relation.Overlaps, Types.Sleep);
						if (foundScorings.Count > 0) {
							foundScoringsToDelete.Add(foundScorings);
						}
						IMarkerResults foundMarkers = Document.Workspace.Recording.Scorings.Active.Find(new Period(area.From, area.To), !(Expression)Types.Sleep);
						if (foundMarkers.Count > 0) {
							foundMarkersToDelete.Add(foundMarkers);
						}
					}
				}
				if (foundMarkersToDelete.Count > 0 || foundScoringsToDelete.Count > 0) {
					// The dialog is offered only when something was found; its answer picks which
					// of the two collected sets are removed.
					DeleteAllOrSelected selection = DeleteMarkersDialog(foundScoringsToDelete.Count > 0 ? true : false, foundMarkersToDelete.Count > 0 ? true : false);

					switch (selection) {
						case DeleteAllOrSelected.Selection:
							foreach (IMarkerResults result in foundMarkersToDelete) {
								foreach (Marker markerToRemove in result) {
									ScoreActionWrapper.Remove(Document.Workspace, markerToRemove);
								}
							}
							foreach (IMarkerResults result in foundScoringsToDelete) {
								foreach (Marker markerToRemove in result) {
									ScoreActionWrapper.Remove(Document.Workspace, markerToRemove);
								}
							}

							break;
						case DeleteAllOrSelected.Scoring:
							foreach (IMarkerResults foundMarkersAtTraceInSelection in foundScoringsToDelete) {
								foreach (Marker markerToRemove in foundMarkersAtTraceInSelection) {
									ScoreActionWrapper.Remove(Document.Workspace, markerToRemove);
								}
							}
							break;
						case DeleteAllOrSelected.Measurements:
							foreach (IMarkerResults foundMarkerInSelection in foundMarkersToDelete) {
								foreach (Marker markerToRemove in foundMarkerInSelection) {
									ScoreActionWrapper.Remove(Document.Workspace, markerToRemove);
								}
							}
							break;
						// Removes only non-sleep markers whose location equals the active signal's
						// type, and nothing when no signal is active.
						case DeleteAllOrSelected.OnlyOnSelectedTrace:
							if (signalSheet.ActiveSignal != null) {
								foreach (IMarkerResults result in foundMarkersToDelete) {
									foreach (Marker markerToRemove in result) {
										if (signalSheet.ActiveSignal.Type.CompareTo(markerToRemove.Key.Location) == 0) {
											ScoreActionWrapper.Remove(Document.Workspace, markerToRemove);
										}
									}
								}
							}
							break;
						default:
							break;
					}
					signalSheet.SelectedMarker = null;
				}
			} finally {
				ClearSelections();
				Document.Workspace.ActionManager.EndTransaction();
			}
		}

		/// <summary>
		/// Returns None without showing anything when both flags are false. Without scorings, the
		/// scoring and measurement buttons go; without markers, the all, measurement and
		/// selected-signal buttons go, so the measurement button shows only when both exist. The
		/// selected-signal button also needs an active signal.
		/// </summary>
		private DeleteAllOrSelected DeleteMarkersDialog(Boolean hasScorings, Boolean hasMarkers) {
			if (!hasScorings && !hasMarkers)
				return DeleteAllOrSelected.None;
			TaskButton allButton = new TaskButton(Res.DeleteMarkersImage, Res.DeleteAllMarkersText, Res.DeleteAllMarkersDescription);
			TaskButton scoringButton = new TaskButton(Res.DeleteMarkersImage, Res.DeleteScoringText, Res.DeleteScoringDescription);
			TaskButton measurementsButton = new TaskButton(Res.DeleteMarkersImage, Res.DeleteMeasurementsText, Res.DeleteMeasurementsDescription);
			TaskButton selectedTraceButton = new TaskButton(Res.DeleteMarkersImage, Res.DeleteOnSelectedSignalText, Res.DeleteOnSelectedSignalDescription);
			TaskButton cancelButton = TaskButton.Cancel;
			List<TaskButton> buttons = new List<TaskButton>();
			buttons.Add(selectedTraceButton);
			buttons.Add(allButton);
			buttons.Add(scoringButton);
			buttons.Add(measurementsButton);
			buttons.Add(cancelButton);
			if (!hasScorings) {
				buttons.Remove(scoringButton);
				buttons.Remove(measurementsButton);
			}
			if (!hasMarkers) {
				buttons.Remove(allButton);
				buttons.Remove(measurementsButton);
				buttons.Remove(selectedTraceButton);
			}
			if (signalSheet.ActiveSignal == null) {
				buttons.Remove(selectedTraceButton);
			}
			// Cancel, closing the dialog, or any button not mapped below yields None.
			TaskButton pressed = TaskDialog.Show(null, null, Res.DeleteMarkersCaption, null, Res.DeleteMarkersInstruction, buttons.ToArray(), selectedTraceButton, cancelButton);
			if (pressed == selectedTraceButton)
				return DeleteAllOrSelected.OnlyOnSelectedTrace;
			if (pressed == allButton)
				return DeleteAllOrSelected.Selection;
			if (pressed == scoringButton)
				return DeleteAllOrSelected.Scoring;
			if (pressed == measurementsButton)
				return DeleteAllOrSelected.Measurements;
			return DeleteAllOrSelected.None;
		}

		/// <summary>
		/// Returns true only when there were selections to clear. The caret is first reset to one
		/// epoch at its current start, then the selections, the marker type strip and any selection
		/// drag in progress are removed.
		/// </summary>
		public Boolean ClearSelections() {
			SelectionView[] selections = Selections;
			if (selections.Length > 0) {
				ScoringCaret = new ScoringCaret(ScoringCaret.From, Document.Workspace.EpochSize);
				foreach (SelectionView area in selections) {
					if (area.Parent != null)
						area.Parent.RemoveView(area);
				}
				RemoveMarkerTypeView();
				if (Display.CurrentMouseTask != null && Display.CurrentMouseTask.GetType() == typeof(SelectionMouseTask))
					Display.CancelMouseTracking();
				if (SelectionsChanged != null)
					SelectionsChanged(this, EventArgs.Empty);
				return true;
			}
			return false;
		}


		/// <summary>
		/// Adds a selection to the canvas.
		/// </summary>
		/// <param name="selection">Specifies which selection to add.</param>
		public void AddSelection(SelectionView selection) {
			foregroundLayer.Views.Insert(0, selection);
			if (markerTypeView == null) {
				ISignalView activeView = (this as ISignalCanvas).GetView(signalSheet.ActiveSignal);
				if (activeView != null) {
					ShowMarkerTypeView(activeView.DefaultMarkerType, true);
				}
			}
			if (SelectionsChanged != null) {
				SelectionsChanged(this, EventArgs.Empty);
			}
		}
		#region ISelectedAreas Members

		/// <summary>
		/// Removes a selection from the canvas.
		/// </summary>
		/// <param name="selection">Specifies which selection to remove.</param>
		public void RemoveSelection(SelectionView selection) {
			foregroundLayer.Views.Remove(selection);
			RemoveMarkerTypeView();
		}

		void ISelectedAreas.Clear() {
			ClearSelections();
		}

		/// <summary>
		/// Builds the selection on the canvas's own time axis so its pixel position follows the
		/// current window.
		/// </summary>
		void ISelectedAreas.Add(DateTime from, DateTime to) {
			SelectionView selection = new SelectionView(timeAxisView.TimeAxis);
			selection.From = from;
			selection.To = to;
			AddSelection(selection);
		}

		ISelectedArea[] ISelectedAreas.Items {
			get { return Selections; }
		}
		#endregion

		public ITimeAxis TimeAxis {
			get { return timeAxisView.TimeAxis; }
		}

		public override Rectangle Bounds {
			// Only a height change triggers a full redraw; pure moves or width changes go to the
			// base class only.
			set {
				Boolean scoringAreaChanged = this.Bounds.Height != value.Height;
				base.Bounds = value;
				if (scoringAreaChanged)
					Redraw();
			}
		}

		/// <summary>
		/// The update timer is stopped before the fetchers and layers are disposed, so no timer
		/// tick draws with disposed resources.
		/// </summary>
		public void Closing() {
			Display.StopUpdateTimer();
			polygonFetcher.Dispose();
			imageFetcher.Dispose();
			foreach (Layer layer in this.Layers) {
				layer.Dispose();
			}
		}

		/// <summary>
		/// ButtonDownInDisplay
		/// </summary>
		/// <param name="location"></param>
		/// <param name="whichButton"></param>
		/// <param name="clickCount"></param>
		private void ProcessButtonDownInDisplay(Point location, MouseButtons whichButton, Int32 clickCount) {
			View view = this.FindEnclosingView(location);
			if (view != null) {
				view.ButtonDown(location, whichButton, clickCount);
				MouseTask task = null;
				if (clickCount == 1)
					task = view.CreateMouseTask(location, whichButton);
				if (task != null) {
					Display.CurrentMouseTask = task;
					task.OnPrepareTracking(location);
				}
			} else {
				if (clickCount == 2) {
					if (whichButton == MouseButtons.Left) {
						this.ShowProperties();
						return;
					}
				}
				MouseTask task = CreateMouseTask(location);
				if (task != null) {
					Display.CurrentMouseTask = task;
					task.OnPrepareTracking(location);
				}
			}
		}

		/// <summary>
		/// Only single and double clicks are processed; higher click counts fall through to the
		/// cleanup. Tool views are cleared whenever the press left no mouse task running.
		/// </summary>
		protected override void ButtonDownInDisplay(Point location, MouseButtons whichButton, Int32 clickCount) {
			if (clickCount == 1)
				ProcessButtonDownInDisplay(location, whichButton, clickCount);
			if (clickCount == 2)
				ProcessButtonDownInDisplay(location, whichButton, clickCount);
			if (Display.CurrentMouseTask == null) {
				ClearToolTasks();
			}
		}

		protected override void ButtonUpInDisplay(Point location, MouseButtons whichButton, Int32 clickCount) {
			this.SignalLayer.ClearOrphanMarkers();
			base.ButtonUpInDisplay(location, whichButton, clickCount);
		}

		/// <summary>
		/// The snapshot is captured before the dialog opens and recording is suspended while it is
		/// open, so changes made in the dialog are not recorded one by one. The snapshot enters the
		/// history only when the dialog returns OK.
		/// </summary>
		protected override void ShowProperties() {
			HistoryAction action = new SheetSnapshotAction(Res.PropertiesCommandName, Document);
			Document.Workspace.ActionManager.SuspendRecording();
			if (Document.Workspace.Dialogs.Show(DialogID.Properties, this.signalSheet) == DialogResult.OK) {
				Document.Workspace.ActionManager.ResumeRecording();
				Document.Workspace.ActionManager.Add(action);
			} else {
				Document.Workspace.ActionManager.ResumeRecording();
			}
		}

		protected override void ShowCanvasContextMenu(Point location) {
			ContextMenuStrip menu = new ContextMenuStrip();
			signalSheet.AddContextMenuItems(menu);
			menu.Items.Add(new RemoveMarkerMenuItem(Res.RemoveAllMarkers));
			if (menu.Items.Count > 0) {
				menu.Show(Container, location);
			}
		}

		/// <summary>
		/// Over a marker with a location, the cursor is chosen by hit position: edges give a resize
		/// cursor only for movable, non-text types, the body gives the event cursor, and
		/// non-movable types always get the arrow. Elsewhere, the hover marker is cleared and, when
		/// no view is under the pointer, the focus frame's drag mark follows the time under it.
		/// </summary>
		protected override void MouseMoveInDisplay(Point location, MouseButtons whichButton) {
			Marker foundMarker = null;
			if (signalSheet.LockToWholeRecording == false) {
				foundMarker = signalLayer.FindEnclosingEvent(location);
			}
			if (foundMarker != null && foundMarker.Key.Location.IsEmpty == false) {
				EventHitPos hit = signalLayer.HitTestEvent(foundMarker, location);
				IMarkerTypeInfo typeInfo = Document.Workspace.Application.MarkerTypes.FindType(foundMarker.Key.Type);
				if (typeInfo.Properties.Visible) {
					if (hit == EventHitPos.ResizeLeft ||
							hit == EventHitPos.ResizeRight) {
						if (typeInfo.Properties.CanMove && typeInfo.Properties.DisplayType != MarkerDisplayType.Text)
							Cursor = Cursors.SizeWE;
					}
					if (hit == EventHitPos.Content) {
						Cursor = EventSelectionCursor;
					}
					if (typeInfo.Properties.CanMove == false)
						Cursor = Cursors.Arrow;
					this.signalSheet.HoverMarker = foundMarker;
					this.Container.Cursor = this.Cursor;

				}
				this.MouseOverView = null;
			} else {
				this.signalSheet.HoverMarker = null;
				base.MouseMoveInDisplay(location, whichButton);
				if (MouseOverView == null) {
					if (TraceSelectionView != null)
						TraceSelectionView.DragMark = TimeAxis.Low + TimeAxis.PixelToTimeSpan(location.X);
				} else if (MouseOverView != null) {
					if (TraceSelectionView != null) {
						if (MouseOverView != TraceSelectionView) {
							TraceSelectionView.DragMark = null;
						}
					}
				}
			}
		}

		public override void MouseLeave() {
			base.MouseLeave();
			if (TraceSelectionView != null)
				TraceSelectionView.DragMark = null;
			if (FocusView != null)
				FocusView.MouseLeave();
		}

		#region Canvas == Overides

		/// <summary>
		/// Modifiers must match exactly: Shift alone measures, Alt alone reads absolute values, and
		/// otherwise non-overview sheets start a selection. Overview sheets get no task.
		/// </summary>
		public override MouseTask CreateMouseTask(Point location) {
			if (Control.ModifierKeys == Keys.Shift) {
				return new MeasureXYMouseTask(this);
			} else if (Control.ModifierKeys == Keys.Alt) {
				return new AbsouluteValueMouseTask(this);
			} else if (signalSheet.IsOverviewSheet == false) {
				return new SelectionMouseTask(this);
			}
			return null;
		}
		#endregion

		/// <summary>
		/// The stream is closed as soon as the Cursor has been built from it.
		/// </summary>
		private static Cursor LoadCursor(String resName) {
			String path = ComponentConstants.StandardComponentImagesFolder + resName + ComponentConstants.MouseCursorExtension;
			Stream cs = null;
			Cursor ret = null;
			try {
				cs = typeof(SignalCanvas).Assembly.GetManifestResourceStream(path);
				ret = new Cursor(cs);
			} finally {
				if (cs != null)
					cs.Close();
			}
			return ret;
		}

		public Int32 TimeAxisHeight {
			get {
				return this.staticLayers.TimeAxisViewHeight;
			}
		}

		public IEnumerable<Marker> MarkersInWindow {
			get {
				return this.signalLayer.IntervalEvents;
			}
		}

		ISheetView[] ISignalCanvas.Views {
			get {
				List<ISheetView> views = new List<ISheetView>();
				foreach (View view in this.SignalLayer.Views) {
					views.Add((ISheetView)view);
				}
				return views.ToArray();
			}
		}

		/// <summary>
		/// Signal views start below the time axis view plus its padding.
		/// </summary>
		public override Int32 LayersStartPos {
			get {
				return this.staticLayers.TimeAxisViewHeight + this.staticLayers.TimeAxisViewPadding;
			}
		}

		public override Int32 LayersViewPadding {
			get {
				return this.signalLayer.ViewPadding;
			}
		}

		/// <summary>
		/// Bordered sheets start their views at LayersStartPos; others use the base class value.
		/// </summary>
		public override int ViewStartPosY {
			get {
				if (signalLayer.Document.IsBordered) {
					return this.LayersStartPos;
				}
				return base.ViewStartPosY;
			}
		}

		void ISignalCanvas.FitAllSignals() {
			this.signalLayer.FitAllSignals();
		}

		void ISignalCanvas.ArrangeSignals() {
			this.signalLayer.ArrangeTraces();
		}

		void ISignalCanvas.ArrangeOverlappingSignals() {
			this.signalLayer.ArrangeOverlappingSignals();
		}

		/// <summary>
		/// Centering is wrapped in a transaction so all per-signal changes undo as one step.
		/// </summary>
		void ISignalCanvas.CenterSignals() {
			Document.Workspace.ActionManager.BeginTransaction(Res.CenterSignalsCommand);
			this.signalLayer.CenterSignals();
			Document.Workspace.ActionManager.EndTransaction();
		}

		void ISignalCanvas.ScaleSignals() {
			this.signalLayer.ScaleSignals();
		}

		/// <param name="signal">ISignal to lookup on</param>
		/// <returns>If found, ISignalView of the specified ISignal object, otherwise null</returns>
		ISignalView ISignalCanvas.GetView(ISignal signal) {
			foreach (View view in this.signalLayer.Views) {
				ISignalView signalView = view as ISignalView;
				if (signalView != null && CompareSignalType(signalView.Signal, signal)) {
					return signalView;
				}
			}
			return null;
		}

		/// <param name="markerGroup">The marker group to lookup on</param>
		/// <returns>If found, ISheetView of the specified MarkerGroup object, otherwise null</returns>
		ISheetView ISignalCanvas.GetView(IMarkerGroup markerGroup) {
			foreach (View view in this.signalLayer.Views) {
				ISheetView sheetView = view as ISheetView;
				if (sheetView != null && sheetView.MarkerGroup != null) {
					if (sheetView.MarkerGroup.Name == markerGroup.Name) {
						return sheetView;
					}
				}
			}
			return null;
		}

		/// <param name="markerKey">The marker key to lookup on</param>
		/// <returns>If found, ISheetView of the specified MarkerKey object, otherwise null</returns>
		ISheetView ISignalCanvas.GetView(MarkerKey markerKey) {
			foreach (View view in this.signalLayer.Views) {
				ISheetView sheetView = view as ISheetView;
				if (sheetView != null && sheetView.MarkerKey != null) {
					if (sheetView.MarkerKey.CompareTo(markerKey) == 0) {
						return sheetView;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// CompareSignalType
		/// </summary>
		private static Boolean CompareSignalType(ISignal viewSignal, ISignal signal) {
			if (viewSignal != null && signal != null) {
				return SignalUtility.Compare(viewSignal, signal) == 0;
			}
			return false;
		}

		/// <summary>
		/// FindTraceViewFromSignal
		/// </summary>
		private Boolean FindTraceViewFromSignal(ISignal signal) {
			foreach (View view in this.signalLayer.Views) {
				ISignalView signalView = view as ISignalView;
				if (signalView != null) {
					if (CompareSignalType(signalView.Signal, signal)) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// FindScoringTraceView
		/// </summary>
		private Boolean FindScoringTraceView(IMarkerGroup group) {
			foreach (View view in this.signalLayer.Views) {
				ISheetView sheetView = view as ISheetView;
				if (sheetView != null) {
					if (sheetView.SignalGroup != null && sheetView.MarkerGroup != null) {
						if (sheetView.MarkerGroup.Name == group.Name) {
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// FindMarkerKeyView
		/// </summary>
		private Boolean FindMarkerKeyView(MarkerKey key) {
			foreach (View view in this.signalLayer.Views) {
				ISheetView sheetView = view as ISheetView;
				if (sheetView != null && sheetView.MarkerKey != null) {
					if (sheetView.MarkerKey.CompareTo(key) == 0) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Renders the axis pane and the signal views into a white bitmap as wide as the canvas
		/// plus the axis and as tall as the larger of the container and the layers, then scales it
		/// to the requested size and sharpens it. The caller owns the returned image.
		/// </summary>
		public Image GetThumbnail(Size thumbnailSize, int axisWidth) {
			Graphics canvas;
			Image bitmap;
			Rectangle bounds;
			Region drawingRegion;
			Size canvasSize;
			Size bitmapSize;

			canvasSize = this.Size;
			bitmapSize = new Size(canvasSize.Width + axisWidth, Math.Max(Container.Size.Height, LayersHeight));

			bounds = new Rectangle(Point.Empty, bitmapSize);
			bitmap = new Bitmap(bitmapSize.Width, bitmapSize.Height);
			canvas = Graphics.FromImage(bitmap);
			canvas.InterpolationMode = WinDraw.InterpolationMode.HighQualityBicubic;
			canvas.CompositingQuality = WinDraw.CompositingQuality.GammaCorrected;
			canvas.Clear(Color.White);

			DrawAxisPane(canvas, new Rectangle(0, 0, axisWidth, bounds.Height), false, TraceTrackingState.None, null);
			canvas.TranslateTransform(axisWidth, 0);
			canvas.FillRectangle(Brushes.White, bounds);
			drawingRegion = new Region(bounds);
			DrawEventArgs args = new DrawEventArgs(canvas, 0, drawingRegion, bounds, false, Document.IsBordered);
			args.DrawOnlySignals = true;
			Draw(args);
			drawingRegion.Dispose();
			canvas.TranslateTransform(axisWidth, 0);
			Image smallBitmap = bitmap.GetThumbnailImage(thumbnailSize.Width, thumbnailSize.Height, null, IntPtr.Zero);

			BitmapFilter.Sharpen((Bitmap)smallBitmap,11);
			canvas.Dispose();
			bitmap.Dispose();
			return smallBitmap;
		}

		/// <summary>
		/// Draws onto a caller-owned Graphics: the axis pane on the left, then the canvas clipped
		/// and shifted right by axisWidth. Printing skips the white clear and the axis pane's
		/// background and border.
		/// </summary>
		public void DrawTo(Graphics canvas, Int32 axisWidth, Boolean printing, Boolean drawOnlySignals) {
			canvas.InterpolationMode = WinDraw.InterpolationMode.HighQualityBicubic;
			canvas.CompositingQuality = WinDraw.CompositingQuality.GammaCorrected;

			Rectangle drawingBounds = new Rectangle(Point.Empty, new Size(this.Size.Width, Math.Max(this.Size.Height, this.LayersHeight)));
			Region drawingRegion = new Region(drawingBounds);
			DrawEventArgs args = new DrawEventArgs(canvas, 0, drawingRegion, drawingBounds, printing, Document.IsBordered);
			args.DrawOnlySignals = drawOnlySignals;

			if (printing == false)
				canvas.Clear(Color.White);

			this.DrawAxisPane(canvas, new Rectangle(0, 0, axisWidth, drawingBounds.Height), !printing, TraceTrackingState.None, null);
			canvas.SetClip(new Rectangle(axisWidth,0,drawingBounds.Width,drawingBounds.Height));
			canvas.TranslateTransform(axisWidth, 0);
			this.Draw(args);
			drawingRegion.Dispose();

			canvas.ResetClip();

			// DrawRectangle covers one pixel more than its width and height, so both are reduced
			// by one to keep the outline inside the drawn area.
			drawingBounds.Height -= 1;
			drawingBounds.Width -= 1;
			using (Pen outline = new Pen(Color.LightGray, 0)) {
				canvas.DrawRectangle(outline, drawingBounds);
			}
			
			canvas.TranslateTransform(-axisWidth, 0);
			if (printing == false) {
				using (Pen outline = new Pen(Color.LightGray, 0)) {
					canvas.DrawRectangle(outline, new Rectangle(0,0,axisWidth,drawingBounds.Height));
				}
			}
		}
		#endregion
		#endregion

		#region Private members

		protected static Cursor EventSelectionCursor;

		protected static Cursor SignalMoveCursor;

		protected static Cursor ArrowAxisLocked;

		/// <summary>
		/// Y position used to park views that are removed from the layout; RemoveViewFromLayout
		/// skips views already there.
		/// </summary>
		private const Int32 invisibleTraceYLocation = -1000;
		private ISignalSheet signalSheet;
		private TimeAxisView timeAxisView = new TimeAxisView();
		private ScoringView scoringView;
		private CanvasStaticLayers staticLayers;
		private ForegroundViewLayer foregroundLayer;
		private SignalLayer signalLayer;
		private SignalSelection activeView;
		private MarkerTypeView markerTypeView;
		private Boolean fixedScale = false;
		private PolygonFetcher polygonFetcher = new PolygonFetcher();
		private BitmapFetcher imageFetcher = new BitmapFetcher();
		/// <summary>
		/// Each ZoomToArea pushes the window it replaces; UnZoom pops one entry and ZoomOut reads
		/// the oldest.
		/// </summary>
		private Stack<Period> lastZoom = new Stack<Period>();
		private List<CompareScoringView> compareViews = new List<CompareScoringView>();
		private Boolean drawAxisPaneBorder = true;
		private IMarkerIterator markerIterator;
		/// <summary>
		/// The marker last focused through FocusMarker; compared with the sheet's selected marker
		/// to decide when the marker type strip is stale.
		/// </summary>
		private Marker focusMarker;
		private Boolean topDockOpen;
		private Boolean bottomDockOpen;
		private Boolean scaleAllInProgress;
		/// <summary>
		/// Expression excluded from Tab marker navigation; set in Initialize from the workspace.
		/// </summary>
		private Expression signalMarkerFilter;

		public void SignalViewBusyStateChanged(ISignalView view) {
			if (SignalBusyStateChanged != null)
				SignalBusyStateChanged(this, EventArgs.Empty);
		}

		public ISheetView FindSheetView(Guid id) {
			foreach (ISheetView waveView in signalLayer.Views) {
				if (waveView.ID == id) return waveView;
			}
			return null;
		}		

		/// <returns>SheetView is found SheetView, otherwise null</returns>
		private ISheetView FindSheetView(IComparable<MarkerKey> key) {
			ISheetView[] views = ((ISignalCanvas)this).Views;
			foreach (ISheetView view in views) {
				if (view.MarkerKey != null && key.CompareTo(view.MarkerKey) == 0) {
					return view;
				}
			}
			return null;
		}

		public Marker FocusMarker {
			// Assigning null while nothing is focused does nothing. A different marker becomes the
			// sheet's selected marker and replaces the marker type strip. Assigning the same
			// marker again only restores the sheet's selection if it has drifted.
			set {
				if (this.focusMarker == null && value == null)
					return;
				if (this.focusMarker == null || this.focusMarker.CompareTo(value) != 0) {
					this.focusMarker = value;
					signalSheet.SelectedMarker = value;
					this.RemoveMarkerTypeView();
					if(signalSheet.SelectedMarker != null) {
						this.ShowMarkerTypeView(value.Key.Type, false);
					} else {
						this.RemoveMarkerTypeView();
					}
				} else {
					if (this.focusMarker != null && this.focusMarker.CompareTo(signalSheet.SelectedMarker) != 0) {
						signalSheet.SelectedMarker = this.focusMarker;
					}
				}
			}
		}

		public Boolean DrawAxisPaneBorders {
			get { return drawAxisPaneBorder; }
			set { drawAxisPaneBorder = value; }
		}

		/// <summary>
		/// CreateSearchExpression
		/// </summary>
		private Expression CreateSearchExpression() {
			Expression locationExp = this.FocusView.Signal.Type;
			if (this.signalMarkerFilter != null) {
				locationExp &= !this.signalMarkerFilter;
			}
			return locationExp;
		}

		/// <summary>
		/// When the iterator's current marker is already the selected one, the method calls itself
		/// to step once more, so Tab never reselects the same marker. Each call resets the
		/// iterator's search period to the active period.
		/// </summary>
		private void SelectNextMarker() {
			Boolean foundMarker = FindMarker(TimeAxis.Low, GetNextMarker);
			if (markerIterator != null) {
				markerIterator.SearchPeriod = new Period(Document.Workspace.ActivePeriod.From, Document.Workspace.ActivePeriod.To);
			}
			if (foundMarker == false && markerIterator != null) {
				foundMarker = markerIterator.MoveNext();
			}
			if (foundMarker == true) {
				Marker temp = this.markerIterator == null ? null : this.markerIterator.Value;
				if (temp != null) {
					if (temp.CompareTo(this.signalSheet.SelectedMarker) == 0) {
						SelectNextMarker();
						return;
					} else {
						signalSheet.Selections.Clear();
						this.FocusMarker = temp;
					}
				}
			}
		}

		private void SelectPreviousMarker() {
			Boolean foundMarker = FindMarker(TimeAxis.High, GetPreviousMarker);
			if (markerIterator != null) {
				markerIterator.SearchPeriod = new Period(Document.Workspace.ActivePeriod.From, Document.Workspace.ActivePeriod.To);
			}
			if (foundMarker == false && markerIterator != null) {
				foundMarker = markerIterator.MovePrevious();
			}
			if (foundMarker == true) {
				Marker temp = this.markerIterator == null ? null : this.markerIterator.Value;
				if (temp != null) {
					if (temp.CompareTo(this.signalSheet.SelectedMarker) == 0) {
						SelectPreviousMarker();
						return;
					} else {
						signalSheet.Selections.Clear();
						this.FocusMarker = temp;
					}
				}
			}
		}
		/// <summary>
		/// Returns true only when a fresh iterator was created and its current marker overlaps the
		/// active period. With no selection, or a selection outside the window, the iterator starts
		/// at the given date; otherwise it starts at the selected marker's start, unless the stored
		/// iterator already sits on the selected marker, in which case false tells the caller to
		/// step the existing iterator.
		/// </summary>
		private Boolean FindMarker(DateTime date, GetMarkerIterator handler) {
			Boolean ret = true;
			if (this.signalSheet.SelectedMarker == null || TimeAxis.AxisPeriod.Overlaps(this.signalSheet.SelectedMarker.Period) == false) {
				IMarkerIterator iterator = handler(date);
				if (iterator != null) {
					if (iterator.Value.Period.Overlaps(Document.Workspace.ActivePeriod.ToPeriod())) {
						this.markerIterator = iterator;
					} else {
						ret = false;
					}
				} else {
					ret = false;
				}
			} else {
				if (this.markerIterator == null ||
						this.markerIterator.Value == null ||
						this.signalSheet.SelectedMarker.CompareTo(this.markerIterator.Value) != 0) {
					IMarkerIterator iterator = handler(this.signalSheet.SelectedMarker.Period.From);
					if (iterator != null) {
						if (iterator.Value.Period.Overlaps(Document.Workspace.ActivePeriod.ToPeriod())) {
							this.markerIterator = iterator;
						} else {
							ret = false;
						}
					} else {
						ret = false;
					}
				} else {
					ret = false;
				}
			}
			return ret;
		}

		private void RemoveMarkerTypeView() {
			if (this.markerTypeView != null) {
				this.markerTypeView.Parent.RemoveView(this.markerTypeView);
				this.markerTypeView = null;
			}
		}

		/// <summary>
		/// Only one strip exists at a time. It is a 20 px band at the bottom of the visible area,
		/// shifted by YLocation because bounds are in scrolled canvas coordinates, and inserted at
		/// the front of the foreground layer.
		/// </summary>
		private void ShowMarkerTypeView(MarkerType type, Boolean compareScoring) {
			if (this.markerTypeView == null) {
				this.markerTypeView = new MarkerTypeView(signalSheet, true, true, compareScoring,type);
				this.markerTypeView.Bounds = new Rectangle(
					10,
					Bounds.Bottom - 20 + YLocation,
					Bounds.Width,
					20);

				this.foregroundLayer.Views.Insert(0, this.markerTypeView);
				this.markerTypeView.Redraw();
			}
		}


		/// <summary>
		/// ToolDockStatusChanged fires only on a real change of either dock flag.
		/// </summary>
		public Boolean TopDockOpen {
			get {
				return topDockOpen;
			}
			set {
				if (this.topDockOpen != value) {
					this.topDockOpen = value;
					if (ToolDockStatusChanged != null)
						ToolDockStatusChanged(this, EventArgs.Empty);
				}
			}
		}

		public Boolean BottomDockOpen {
			get {
				return bottomDockOpen;
			}
			set {
				if (this.bottomDockOpen != value) {
					this.bottomDockOpen = value;
					if (ToolDockStatusChanged != null)
						ToolDockStatusChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Unlike the dock flags, every assignment raises TraceBoundsChanged, even when the value
		/// is unchanged.
		/// </summary>
		public Boolean ScaleAllInProgress {
			get { return scaleAllInProgress; }
			set {
				scaleAllInProgress = value;
				if (TraceBoundsChanged != null)
					TraceBoundsChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// GetNextMarker
		/// </summary>
		private IMarkerIterator GetNextMarker(DateTime startDate) {
			return Document.Workspace.Recording.Scorings.Active.NextIteratorAt(ScoreAction.None, CreateSearchExpression(), startDate);
		}

		/// <summary>
		/// GetPreviousMarker
		/// </summary>
		private IMarkerIterator GetPreviousMarker(DateTime startDate) {
			return Document.Workspace.Recording.Scorings.Active.PreviousIteratorAt(ScoreAction.None, CreateSearchExpression(), startDate);
		}
		#endregion

		#endregion

		/// <summary>
		/// Views are checked in layer order and later matches overwrite earlier ones; within a
		/// view, being inside its bounds overrides an edge hit. Edges count within 3 px, and top
		/// edges only on unbordered sheets. In a signal group, the top view cannot resize south,
		/// the last cannot resize north, and middle views cannot resize at all, so those hits
		/// become Bounds.
		/// </summary>
		public TimeView FindView(Point location, out HitLocation hitPos) {
			hitPos = HitLocation.None;
			TimeView foundView = null;
			foreach (View view in this.SignalLayer.Views) {
				Rectangle viewBounds = view.Bounds;
				viewBounds.Y -= YLocation;
				if (location.Y > viewBounds.Y - 3 && location.Y < viewBounds.Y + 3 && !Document.IsBordered) {
					hitPos = HitLocation.SizeN;
					foundView = (TimeView)view;
				}
				if (location.Y > viewBounds.Bottom - 3 && location.Y < viewBounds.Bottom + 3) {
					hitPos = HitLocation.SizeS;
					foundView = (TimeView)view;
				}
				if (viewBounds.Contains(location)) {
					hitPos = HitLocation.Bounds;
					foundView = (TimeView)view;
				}
			}
			if (foundView != null) {
				ISheetViewGroup group = foundView.SignalGroup;
				if (group != null) {
					Int32 groupIdx = group.GetGroupIdx(foundView);
					if (groupIdx == 0) {
						if (hitPos == HitLocation.SizeS)
							hitPos = HitLocation.Bounds;
					} else if (groupIdx == group.GroupedViews.Length - 1) {
						if (hitPos == HitLocation.SizeN)
							hitPos = HitLocation.Bounds;
					} else if (hitPos == HitLocation.SizeN || hitPos == HitLocation.SizeS) {
						hitPos = HitLocation.Bounds;
					}
				}
			}
			return foundView;
		}

		public virtual Boolean HScrollEnabled {
			get {
				return true;
			}
		}


		/// <summary>
		/// Paints the left pane: one block per stack of overlapping views with labels and value
		/// axes, bevel lines under each block on bordered sheets, the scoring strip header with
		/// compare-group rows, and a mini bar showing the active period's place in the recording.
		/// </summary>
		public virtual void DrawAxisPane(Graphics canvas, Rectangle bounds, Boolean uiRendering, TraceTrackingState trackingState, TimeView mouseOverView) {
			Color paneColor = this.Document.Colors.AxisBackColor;
			Font smallFont = new Font(Res.DefaultFontName, 8, FontStyle.Regular);
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			if (uiRendering) {
				using (Brush brush = new SolidBrush(paneColor)) {
					canvas.FillRectangle(brush, bounds);
				}
			}

			Int32 height = TimeAxisHeight;

			Boolean foundFocusView = false;
			TimeView fw = this.FocusView;
			List<TimeView> sorted = this.SignalLayer.GetSortedViews();
			Rectangle lastTraceGroupBounds = Rectangle.Empty;
			List<TimeView> currentTraceGroupView = new List<TimeView>();
			if (uiRendering && drawAxisPaneBorder) {
				using (Pen edgePen = new Pen(Color.FromArgb(40, Color.White))) {
					canvas.DrawLine(edgePen, bounds.Right - 2, 0, bounds.Right - 2, bounds.Bottom);
				}
			}
			List<Rectangle> groupLocations = new List<Rectangle>();
			using (Pen dividerPen = new Pen(Color.FromArgb(90, Color.SteelBlue))) {


				foundFocusView = false;
				// Views are grouped while their bounds, inflated by 1 px, overlap the running
				// union. Views at 0–100 and 90–200 form one block from 0 to 200; a view starting
				// at 210 closes that block and starts a new one.
				foreach (TimeView view in sorted) {
					Rectangle traceGroupBounds = view.Bounds;

					traceGroupBounds.Inflate(0, 1);
					traceGroupBounds.Y -= YLocation;
					traceGroupBounds.X = 0;
					traceGroupBounds.Width = bounds.Width;
					if (lastTraceGroupBounds == Rectangle.Empty) {
						lastTraceGroupBounds = traceGroupBounds;
						if (foundFocusView == false && view == fw)
							foundFocusView = true;
						currentTraceGroupView.Add(view);
					} else {
						if (traceGroupBounds.Top < lastTraceGroupBounds.Bottom) {
							lastTraceGroupBounds = Rectangle.Union(traceGroupBounds, lastTraceGroupBounds);
							if (view == fw)
								foundFocusView = true;
							currentTraceGroupView.Add(view);
						} else {
							if (currentTraceGroupView.Count > 0) {
								groupLocations.Add(lastTraceGroupBounds);
								DrawTraceGroup(canvas, dividerPen, currentTraceGroupView, lastTraceGroupBounds, foundFocusView, uiRendering, trackingState, mouseOverView);
							}
							foundFocusView = false;
							currentTraceGroupView.Clear();
							if (view == fw)
								foundFocusView = true;
							currentTraceGroupView.Add(view);
							lastTraceGroupBounds = traceGroupBounds;
						}
					}
				}


				// The last open block is drawn after the loop, since only a following
				// non-overlapping view closes a block inside it.
				if (currentTraceGroupView.Count > 0) {
					groupLocations.Add(lastTraceGroupBounds);
					DrawTraceGroup(canvas, dividerPen, currentTraceGroupView, lastTraceGroupBounds, foundFocusView, uiRendering, trackingState, mouseOverView);
				}
			}
			SignalSheetColors colors = Document.Colors;
			if (Document.IsBordered) {
				using (Pen darkPen = new Pen(colors.ViewBorderColor1)) {
					using (Pen greyPen = new Pen(colors.ViewBorderColor2)) {
						using (Pen whitePen = new Pen(colors.ViewBorderColor3)) {
							foreach (Rectangle bound in groupLocations) {
								canvas.SmoothingMode = WinDraw.SmoothingMode.Default;
								canvas.DrawLine(whitePen, bound.X, bound.Bottom, bound.Right, bound.Bottom);
								canvas.DrawLine(greyPen, bound.X, bound.Bottom + 1, bound.Right, bound.Bottom + 1);
								canvas.DrawLine(darkPen, bound.X, bound.Bottom + 2, bound.Right, bound.Bottom + 2);
								canvas.SmoothingMode = WinDraw.SmoothingMode.Default;
							}
						}
					}
				}
			}
			Rectangle scoringArea = bounds;
			scoringArea.Y = 0;
			scoringArea.Height = height;
			Rectangle bounds2 = scoringArea;
			bounds2.Y = bounds2.Bottom;
			if (Document.CanShowSleepScoring) {
				if (uiRendering) {
					LinearGradientFill fill = new LinearGradientFill(Color.Red, paneColor, 180, false);
					fill.GradientType = GradientType.TwoColorBell;
					fill.Angle = 90;
					fill.FocusScale = .5f;
					if (scoringArea.Height > 0) {
						using (Brush scoringBrush = fill.ToBrush((RectangleF)scoringArea, 1f)) {
							if (uiRendering) {
								canvas.FillRectangle(scoringBrush, scoringArea);
							}
							canvas.DrawLine(Pens.LightGray, scoringArea.Right - 1, 0, scoringArea.Right - 1, scoringArea.Bottom);
						}
					}
					bounds2.Width -= 2;
					bounds2.Height -= 1;
					canvas.FillRectangle(Brushes.White, bounds2);
					bounds2.X += 2;
					canvas.DrawString(Res.SleepStageStr, smallFont, Brushes.Gray, bounds2, sf);
					bounds2.X -= 2;
					canvas.DrawLine(Pens.LightGray, 0, bounds2.Bottom, bounds2.Right, bounds2.Bottom);
					if (uiRendering) {
						Image img = Properties.Resources.MenuSleeping;
						canvas.DrawImageUnscaled(img, new Rectangle(bounds2.X + 2, bounds2.Y + bounds2.Height / 2 - img.Height / 2, img.Width, img.Height));
					}
					// Each compare group's row sits one view height below the previous one, with
					// its icon and name.
					foreach (CompareScoringView view in this.compareViews) {
						bounds2.Y += view.Height;
						canvas.FillRectangle(Brushes.White, bounds2);
						Image img = Properties.Resources.GroupIcon;
						Rectangle location = new Rectangle(bounds2.X + 2, bounds2.Y + bounds2.Height / 2 - img.Height / 2, img.Width, img.Height);
						canvas.DrawImage(img, location);
						canvas.DrawString(view.ScoringGroup.Name, smallFont, Brushes.Gray, bounds2, sf);
						canvas.DrawLine(Pens.LightGray, 0, bounds2.Bottom - 1, bounds2.Right, bounds2.Bottom - 1);
					}

				}
			}
			if (uiRendering) {
				if (Document.CanShowSleepScoring) {
					LinearGradientFill fill = new LinearGradientFill(Color.White, Color.LightGray, 90, false);
					fill.GradientType = GradientType.TwoColorBell;
					fill.Angle = 90;
					fill.FocusScale = .7f;
					if (scoringArea.Width > 0 && scoringArea.Height > 0) {
						using (Brush scoringBrush = fill.ToBrush((RectangleF)scoringArea, 1f)) {
							canvas.FillRectangle(scoringBrush, scoringArea);
						}
					}
				}
			}
			RecordingPeriod period = this.Document.Workspace.ActivePeriod;
			// Positions the active period within the recording. For an 8 h recording, a 1 h period
			// starting 2 h in and an 80 px bar, the marker is 10 px wide at 20 px from the bar's
			// left; a width that rounds to 0 is widened to 1 so a short period stays visible.
			if (!period.IsWholeRecording) {
				DateTime start = Document.Workspace.Recording.StartTime;
				DateTime stop = this.Document.Workspace.Recording.StopTime;
				Rectangle par = scoringArea;
				par.Inflate(-12, -6);
				par.Y -= 1;
				par.X -= 2;
				Rectangle r = par;
				TimeSpan recordingTimeSpan = stop - start;
				r.Width = (Int32)Math.Round(par.Width * (period.Duration.TotalSeconds / recordingTimeSpan.TotalSeconds));
				r.X = (Int32)Math.Round(par.X + (par.Width * ((period.From - start).TotalSeconds / recordingTimeSpan.TotalSeconds)));
				if (r.Width == 0)
					r.Width = 1;
				using (Brush currentFocus = new WinDraw.LinearGradientBrush(r, Color.YellowGreen, Color.LightGray, 90)) {
					canvas.FillRectangle(currentFocus, r);
				}
				using (WinDraw.LinearGradientBrush brush = new WinDraw.LinearGradientBrush(par, Color.FromArgb(140, Color.White), Color.Transparent, 90)) {
					brush.SetSigmaBellShape(.4f, .2f);
					Rectangle temp = par;
					float tempHeight = temp.Height * .4f;
					temp.Height = (Int32)tempHeight;
					canvas.FillRectangle(brush, temp);
				}
				canvas.DrawRectangle(Pens.Gray, Rectangle.Truncate(par));
			}
			if (uiRendering) {
				canvas.DrawLine(Pens.Gray, 0, height - 1, bounds.Right, height - 1);
			}
			sf.Dispose();

			if (uiRendering && drawAxisPaneBorder) {
				using (Pen edgePen = new Pen(Color.FromArgb(60, Color.SteelBlue))) {
					canvas.DrawLine(edgePen, bounds.Right - 1, 0, bounds.Right - 1, bounds.Bottom);
				}
			}
			smallFont.Dispose();
		}


		/// <summary>
		/// Draws one stack of views in the axis pane. The focused view's value axis, or in an
		/// unselected stack the last view's, is drawn at full strength and the rest at 0.15. Labels
		/// sit to the left of the value axis. During drags or stretches of a view in this stack, a
		/// tinted band marks the drag handle region.
		/// </summary>
		protected virtual void DrawTraceGroup(Graphics canvas,Pen dividerPen, List<TimeView> traceGroup, Rectangle groupBounds, Boolean selectedGroup, Boolean uiRendering, TraceTrackingState trackingState, TimeView mouseOverView) {
			Int32 stackDockWidth = 2;
			Rectangle bars = Rectangle.Truncate(groupBounds);
			bars.X += stackDockWidth;
			bars.Width = bars.Width - stackDockWidth - 1;
			bars.Y += 1;
			bars.Height -= 2;
			if (uiRendering && drawAxisPaneBorder) {
				if (selectedGroup) {
					canvas.FillRectangle(Brushes.White, bars);
				} else {
					Color barColor = Color.FromArgb(238, 240, 244);
					barColor = ColorHelper.ModifyBrightness(barColor, 1.2);
					Color barColor2 = ColorHelper.ModifyBrightness(barColor, .95);
					using (Brush barBrush = new WinDraw.LinearGradientBrush(bars, barColor, barColor2, 90)) {
						canvas.FillRectangle(barBrush, bars);
					}

				}
			}
			// Integer division: a 100 px stack of 3 views gives 33 px per row.
			Int32 eachHeight = (Int32)groupBounds.Height / traceGroup.Count;
			Rectangle stackBox = groupBounds;
			stackBox.Width -= 25;
			stackBox.X = groupBounds.X + 8;
			Font smallFont = new Font(Res.DefaultFontName, 7f);
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Near;
			sf.LineAlignment = StringAlignment.Center;
			sf.Trimming = StringTrimming.EllipsisCharacter;

			Rectangle visibleGroupBounds = groupBounds;
			visibleGroupBounds.Inflate(stackDockWidth, stackDockWidth);

			// Drawing is clipped to the stack plus 2 px on each side so labels and axes do not
			// spill into neighbouring stacks.
			canvas.SetClip(visibleGroupBounds);
			for (Int32 i = 0; i < traceGroup.Count; i++) {
				TimeView view = traceGroup[i];

				Color textColor = Color.Black;
				Boolean isFocusView = this.FocusView == view;
				if (isFocusView) {
					textColor = Color.Blue;
				}
				String text = view.DisplayLabel;
				stackBox.Height = eachHeight;
				if (drawAxisPaneBorder) {
					if (uiRendering) {
						if (!selectedGroup) {
							if (Document.IsBordered == false) {
								canvas.DrawLine(dividerPen, stackDockWidth, groupBounds.Top, stackDockWidth, groupBounds.Bottom + 1);
								canvas.DrawLine(dividerPen, stackDockWidth, groupBounds.Top, groupBounds.Right, groupBounds.Top);
								canvas.DrawLine(dividerPen, stackDockWidth, groupBounds.Bottom, groupBounds.Right, groupBounds.Bottom);
								canvas.DrawLine(dividerPen, groupBounds.Right - 1, groupBounds.Top, groupBounds.Right - 1, groupBounds.Bottom);
							}
						}

						canvas.DrawLine(Pens.White, stackDockWidth - 1, groupBounds.Top - 1, stackDockWidth - 1, groupBounds.Bottom + 1);
						using (Pen whitePen = new Pen(Color.FromArgb(150, Color.White))) {
							canvas.DrawLine(whitePen, stackDockWidth, groupBounds.Top - 1, groupBounds.Right - 2, groupBounds.Top - 1);
							canvas.DrawLine(whitePen, stackDockWidth, groupBounds.Bottom + 1, groupBounds.Right - 2, groupBounds.Bottom + 1);
						}
					}
				}
				Rectangle location = groupBounds;
				location.Y = view.Bounds.Y - YLocation;
				location.Height = view.Height;
				location.Y = location.Y + view.ContentPadding.Top;
				location.Height = location.Height - (view.ContentPadding.Top + view.ContentPadding.Bottom);

				Int32 axisWidth = 0;
				// The index test selects the last view in the stack when the stack is not the
				// selected one.
				if (isFocusView || (selectedGroup == false && i == traceGroup.Count - 1)) {
					axisWidth = view.DrawValueAxis(canvas, location, 1, Color.Transparent, uiRendering);
				} else {
					axisWidth = view.DrawValueAxis(canvas, location, .15, Color.Transparent, uiRendering);
				}

				Rectangle textRectangle = Rectangle.Truncate(location);
				textRectangle.Width -= axisWidth;
				textRectangle.X += 8;
				textRectangle.Width -= 8;

				if (uiRendering) {
					TextFormatFlags flags = TextFormatFlags.NoClipping | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis | TextFormatFlags.PreserveGraphicsTranslateTransform;
					TextRenderer.DrawText(canvas, text, smallFont, Rectangle.Truncate(textRectangle), textColor, Color.Transparent, flags);
				} else {
					StringFormat format = new StringFormat(StringFormat.GenericTypographic);
					format.LineAlignment = StringAlignment.Center;
					using (Brush brush = new SolidBrush(textColor)) {
						canvas.DrawString(text, smallFont, brush, textRectangle, format);
					}
					format.Dispose();
				}
				stackBox.Y += eachHeight;
			}
			sf.Dispose();
			smallFont.Dispose();
			canvas.ResetClip();
			if (selectedGroup) {
				if (uiRendering) {
					Rectangle rect = Rectangle.Truncate(groupBounds);
					rect.X = stackDockWidth;
					rect.Width = groupBounds.Width;
					if (Document.IsBordered == false) {
						using (Pen p = new Pen(Color.FromArgb(90, Color.CornflowerBlue))) {
							p.DashStyle = WinDraw.DashStyle.Dash;
							p.DashPattern = new float[] { 4f, 4f };
							canvas.DrawRectangle(p, rect);
						}
						if (drawAxisPaneBorder) {
							using (Pen p = new Pen(Color.FromArgb(45, Color.Navy), 3)) {
								canvas.SmoothingMode = WinDraw.SmoothingMode.AntiAlias;
								rect.Width -= 5;
								canvas.DrawRectangle(p, rect);
								canvas.SmoothingMode = WinDraw.SmoothingMode.Default;
							}
						}
					}
					canvas.DrawImage(global::BraneRix.SignalSheets.Core.Properties.Resources.DocMiniMove, new Point(rect.X, rect.Y + rect.Height / 2 - 2));
				}
			}
			if (uiRendering && (trackingState == TraceTrackingState.Drag || trackingState == TraceTrackingState.DragGroup || trackingState == TraceTrackingState.StretchGroupNorth || trackingState == TraceTrackingState.StretchNorth || trackingState == TraceTrackingState.StretchSouth)) {
				if (traceGroup.Contains(mouseOverView)) {
					Rectangle coloredBarRect = bars;
					coloredBarRect.Width = bars.Width - 40;
					Color startColor = Color.Empty;
					Color endColor = Color.Empty;
					// Stretch states shift the band right by its own width, so it starts 40 px
					// before the bar's right edge with the opposite gradient direction; drags keep
					// it on the left.
					if (!(trackingState == TraceTrackingState.Drag || trackingState == TraceTrackingState.DragGroup)) {
						coloredBarRect.X += coloredBarRect.Width;
						startColor = Color.FromArgb(21, Color.CornflowerBlue);
						endColor = Color.FromArgb(9, Color.CornflowerBlue);
					} else {
						startColor = Color.FromArgb(9, Color.CornflowerBlue);
						endColor = Color.FromArgb(21, Color.CornflowerBlue);
					}
					using (Brush brush = new WinDraw.LinearGradientBrush(coloredBarRect, startColor, endColor, 180)) {
						canvas.FillRectangle(brush, coloredBarRect);
					}
					using (Pen borderPen = new Pen(Color.FromArgb(40, Color.CornflowerBlue))) {
						borderPen.DashStyle = WinDraw.DashStyle.Dash;
						canvas.DrawLine(borderPen, coloredBarRect.Left, coloredBarRect.Top, coloredBarRect.Left, coloredBarRect.Bottom);
					}
				}
			}
		}
		/// <summary>
		/// Zoom targets the first selection, then the scoring caret, then the selected marker; with
		/// none of them it does nothing.
		/// </summary>
		private void Zoom() {
			if (Selections.Length > 0) {
				// Zoom to Selection
				ZoomToArea(Selections[0].From, Selections[0].To);
			} else {
				ScoringCaret caret = this.Document.SignalCanvas.ScoringCaret;
				if (caret.IsEmpty == false) {
					// Zoom to Caret
					ZoomToArea(this.Document.SignalCanvas.ScoringCaret.From, this.Document.SignalCanvas.ScoringCaret.To);
				} else if (this.Document.SelectedMarker != null)
					// Zoom to SelectedMarker
					ZoomToArea(this.Document.SelectedMarker.Period.From, this.Document.SelectedMarker.Period.To);
			}
		}

		/// <summary>
		/// After this method is called, the timeaxis window span is the same 
		/// as the given from / to values..
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		public void ZoomToArea(DateTime from, DateTime to) {
			Document.Workspace.ActionManager.BeginTransaction(Res.ZoomCommandName);
			lastZoom.Push(new Period(this.timeAxisView.TimeAxis.Low, this.timeAxisView.TimeAxis.High));
			this.timeAxisView.TimeAxis.WindowSpan = to - from;
			this.timeAxisView.TimeAxis.Low = from;
			ClearSelections();
			Document.Workspace.ActionManager.EndTransaction();
		}

		/// <summary>
		/// Zooms the last zoom
		/// </summary>
		private void UnZoom() {
			Document.Workspace.ActionManager.BeginTransaction(Res.UnZoomCommandName);
			ClearSelections();
			if (lastZoom.Count > 0) {
				Period p = lastZoom.Pop();
				this.timeAxisView.TimeAxis.Low = p.From;
				this.timeAxisView.TimeAxis.WindowSpan = p.Duration;
			}
			Document.Workspace.ActionManager.EndTransaction();
		}

		/// <summary>
		/// Stack.ToArray lists items in pop order, so index Count - 1 is the earliest pushed
		/// window, the one from before the first zoom. The stack is left unchanged, so repeated
		/// presses return to the same window.
		/// </summary>
		public void ZoomOut() {
			this.Document.Workspace.ActionManager.BeginTransaction(Res.ZoomOutCommandName);
			if (lastZoom.Count > 0) {
				ClearSelections();
				Period p = this.lastZoom.ToArray()[lastZoom.Count - 1];
				this.timeAxisView.TimeAxis.Low = p.From;
				this.timeAxisView.TimeAxis.WindowSpan = p.Duration;
			}
			this.Document.Workspace.ActionManager.EndTransaction();
		}
	}
}
