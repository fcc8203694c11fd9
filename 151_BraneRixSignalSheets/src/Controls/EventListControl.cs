/*
 * A WinForms control that lists the markers of a workspace's active scoring and lets the user
 * filter, navigate, retype, relocate and delete them. Workspace, sheet and marker events all lead
 * to PopulateMarkers. It runs FindMarkers on a background task, which copies the markers into
 * _markersInList under a lock. Its continuation calls PopulateMarkerList, which moves to the UI
 * thread and rebuilds every row through MarkerToListViewItem. Added and deleted markers are also
 * queued for a timer that patches rows in place. SetWorkspace must run before anything is shown,
 * and SetWorkspace(null) detaches every subscription on dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using Timer = System.Windows.Forms.Timer;

namespace BraneRix.SignalSheets.Controls
{
	[DesignTimeVisible(false)]
	public partial class EventListControl : UserControl
	{
		private const int ScoringChangedDelay = 100;
		/// <summary>
		/// Delay passed to both debounce dispatchers, for find-box typing and for the scroll that
		/// follows the time axis.
		/// </summary>
		private const int QueryChangedDelay = 1000;
		/// <summary>
		/// The next three caches are keyed by the marker type's string form. MarkerToListViewItem
		/// fills them together the first time it sees a type, so they hold the same keys.
		/// </summary>
		private readonly Dictionary<string, string> _type2Label = new Dictionary<string, string>();
		private readonly Dictionary<string, Color> _type2Color = new Dictionary<string, Color>();
		/// <summary>
		/// Maps a location string to its signal label; a location with no matching signal is never
		/// cached and is shown as its raw string.
		/// </summary>
		private readonly Dictionary<string, string> _signalType2Label = new Dictionary<string, string>();
		private readonly Dictionary<string, bool> _typeToVisibility = new Dictionary<string, bool>();
		/// <summary>
		/// Snapshot written by FindMarkers on a background thread and read by PopulateMarkerList on
		/// the UI thread, so every access locks the list itself.
		/// </summary>
		private readonly List<Marker> _markersInList = new List<Marker>();
		private Task _findMarkersTask = Task.CompletedTask;
		private IMarkers _markers;
		private IWorkspace _workspace;
		/// <summary>
		/// The next two queues are filled by the marker events and drained by the timer tick; each
		/// is locked on itself.
		/// </summary>
		private readonly List<Marker> _markersToAdd = new List<Marker>();
		private readonly List<Marker> _markersToRemove = new List<Marker>();
		private bool _showActiveSignal;
		private bool _showScoring;
		/// <summary>
		/// The next three flags are volatile because the UI thread and the background search task
		/// both read and write them.
		/// </summary>
		private volatile bool _isInAnalysis;
		private volatile bool _isFindingMarkers;
		private volatile bool _needToFindMarkersAgain;
		private ISignalSheet _activeSheet;
		/// <summary>
		/// Separate dispatcher instances keep the time-axis scroll and the find-box search as
		/// independent debounced actions.
		/// </summary>
		private readonly DebounceDispatcher _selectedMarkerDebounceDispatcher = new DebounceDispatcher();
		private readonly DebounceDispatcher _markerSearchDebounceDispatcher = new DebounceDispatcher();
		private EventListViewColumnSorter _listViewColumnSorter;
		/// <summary>
		/// Remembered so the time-axis scroll does not move the list away from a marker the user
		/// just navigated to.
		/// </summary>
		private Marker _lastDoubleClickedMarker;

		public EventListControl()
		{
			InitializeComponent();

			// Designer texts are replaced with localized strings here, so edit captions in Strings
			// rather than in the designer.
			_findLabel.Text = Strings.EventList_Find;
			_colorHeader.Text = string.Empty;
			_markerColumn.Text = Strings.Event;
			_timeHeader.Text = Strings.Time;
			_durationHeader.Text = Strings.Duration;
			_locationHeader.Text = Strings.Location;
			_markersInfoPanel.Title = Strings.Events;

			_propertiesToolStripMenuItem.Text = Strings.Properties;
			_deleteMarkerToolStripMenuItem.Text = Strings.Delete;
			_changeLocationToToolStripMenuItem.Text = Strings.EventList_ChangeLocationTo;
			_changeMarkerToToolStripMenuItem.Text = Strings.EventList_ChangeMarkerTo;

			_showActiveSignalButton.ToolTipText = Strings.EventList_ShowOnlyMarkersOnSignal;
			_showScoringButton.ToolTipText = Strings.EventList_ShowScoringMarkers;

			// Indices 2 and 3 are the Time and Duration columns in the designer's column order;
			// they go to the sorter in separate lists.
			_listViewColumnSorter = new EventListViewColumnSorter(new List<int>() { 2 }, new List<int>() { 3 });
			_markerList.ListViewItemSorter = _listViewColumnSorter;
			// Lets the control take focus, which the list's Delete and Ctrl+A keys rely on.
			SetStyle(ControlStyles.Selectable, true);
		}

		public EventListControl(IWorkspace workspace)
			: this()
		{
			SetWorkspace(workspace);
		}

		/// <summary>
		/// Each time the control is attached to a parent, it follows that parent's visibility and
		/// fills the list.
		/// </summary>
		protected override void OnParentChanged( EventArgs e )
		{
			base.OnParentChanged(e);

			if (Parent != null)
			{
				Parent.VisibleChanged += Parent_VisibleChanged;

				PopulateMarkers();
			}
		}

		/// <summary>
		/// The add/remove timer runs only while the parent is visible. Both context menus are
		/// rebuilt on show so they reflect the current event classes and signals.
		/// </summary>
		private void Parent_VisibleChanged( object sender, EventArgs e )
		{
			if (_addMarkersTimer == null || Parent == null)
			{
				return;
			}

			if (Parent.Visible)
			{
				PopulateMarkers();
			}

			if (Parent.Visible)
			{
				PopulateMarkerContextMenus();
				PopulateSignalContextMenus();
			}

			_addMarkersTimer.Enabled = Parent.Visible;
		}

		/// <summary>
		/// Moves every subscription from the previous workspace to the new one; null only detaches.
		/// Marker events are hooked at once if the recording is loaded, otherwise on
		/// LoadingFinished.
		/// </summary>
		private void SetWorkspace(IWorkspace workspace)
		{
			if (_workspace != null)
			{
				_workspace.Analysis.AnalysisStarted -= Analysis_AnalysisStarted;
				_workspace.Analysis.AnalysisEnded   -= Analysis_AnalysisEnded;
				_workspace.ActiveSheetChanged       -= _workspace_ActiveSheetChanged;
				_workspace.Periods.ActivePeriodChanged -= _workspace_ActivePeriodChanged;
				_workspace.LoadingFinished -= LoadingFinished;

				if (_activeSheet != null)
				{
					_activeSheet.ActiveSignalChanged -= ActiveSignalSheet_ActiveSignalChanged;
					_activeSheet.TimeAxis.DelayedAxisTimeChanged -= TimeAxis_DelayedAxisTimeChanged;
					_activeSheet = null;
				}

				if (_markers != null)
				{
					_markers.QuerySourceChanged -= MarkerQuerySourceChanged;
					_markers.MarkerAdded   -= MarkerAdded;
					_markers.MarkerDeleted -= MarkerDeleted;
				}

				_markers = null;
			}

			_workspace = workspace;

			if (_workspace != null)
			{
				_workspace.Analysis.AnalysisStarted   += Analysis_AnalysisStarted;
				_workspace.Analysis.AnalysisEnded     += Analysis_AnalysisEnded;
				_workspace.ActiveSheetChanged         += _workspace_ActiveSheetChanged;
				_workspace.Periods.ActivePeriodChanged += _workspace_ActivePeriodChanged;

				if (_workspace.IsLoaded)
				{
					_markers = _workspace.Recording.Scorings.Active;

					_markers.QuerySourceChanged += MarkerQuerySourceChanged;
					_markers.MarkerAdded   += MarkerAdded;
					_markers.MarkerDeleted += MarkerDeleted;
				}
				else
				{
					_workspace.LoadingFinished += LoadingFinished;
				}

				WireActiveSheet();
			}
		}

		/// <summary>
		/// One-shot handler: it removes itself before hooking the now-available active scoring's
		/// marker events.
		/// </summary>
		private void LoadingFinished( object sender, RecordingArgs e )
		{
			_workspace.LoadingFinished -= LoadingFinished;

			_markers = _workspace.Recording.Scorings.Active;

			_markers.QuerySourceChanged += MarkerQuerySourceChanged;
			_markers.MarkerAdded   += MarkerAdded;
			_markers.MarkerDeleted += MarkerDeleted;
		}

		/// <summary>
		/// Each item's Tag holds the signal's type, which ChangeLocation reads as the new location.
		/// Items are appended; the drop-down opening handler clears them first.
		/// </summary>
		private void PopulateSignalContextMenus()
		{
			if (_workspace == null || !_workspace.IsLoaded)
			{
				return;
			}

			foreach (ISignal signal in _workspace.Recording.Signals)
			{
				var item = new ToolStripMenuItem(signal.Info.Label);
				item.Tag = signal.Info.Type;
				item.Click += ChangeLocation;

				_changeLocationToToolStripMenuItem.DropDownItems.Add(item);
			}
		}

		/// <summary>
		/// Builds a two-level menu, event class over its event types, with each leaf's Tag holding
		/// the IEventType that OnMenuItemClicked applies.
		/// </summary>
		private void PopulateMarkerContextMenus()
		{
			if (_workspace == null)
			{
				return;
			}

			_changeMarkerToToolStripMenuItem.DropDownItems.Clear();

			foreach (IEventClass eventClass in _workspace.Application.Events.Classes)
			{
				var item = _changeMarkerToToolStripMenuItem.DropDownItems.Add(eventClass.Name) as ToolStripMenuItem;

				if (item != null)
				{
					foreach (IEventType eventType in _workspace.Application.Events.Types.Find(eventClass))
					{
						var subItem = item.DropDownItems.Add(eventType.Properties.Label) as ToolStripMenuItem;
						if (subItem != null)
						{
							subItem.Tag = eventType;
							subItem.Click += OnMenuItemClicked;
						}
					}
				}
			}
		}

		/// <summary>
		/// After a confirmation, each selected marker is paired with a copy that keeps its ID,
		/// period, location and properties but takes the clicked type. The whole batch is modified
		/// between one BeginTransaction and EndTransaction labelled as a type change.
		/// </summary>
		private void OnMenuItemClicked(object sender, EventArgs e)
		{
			if (_markerList.SelectedItems.Count <= 0)
			{
				return;
			}

			var eventTypeItem = sender as ToolStripMenuItem;
			if (eventTypeItem == null)
			{
				return;
			}

			var result = MessageBoxEx.Show(this, Strings.EventList_ChangeTypeOfSelectedMarkers, Strings.EventList_ChangeTypeQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.No)
			{
				return;
			}

			var tuples = new List<(Marker, Marker)>();
			foreach (var item in _markerList.SelectedItems.Cast<ListViewItem>())
			{
				var colorMarker = (ColorMarker)item.Tag;
				var eventType = eventTypeItem.Tag as IEventType;
				if (eventType != null)
				{
					var newMarker = new Marker(colorMarker.Marker.ID, colorMarker.Marker.Period, eventType.Type, colorMarker.Marker.Key.Location, colorMarker.Marker.Properties);
					tuples.Add((colorMarker.Marker, newMarker));
				}
			}

			_workspace.ActionManager.BeginTransaction(Strings.ChangeMarkerType);
			ScoreActionWrapper.Modify(_workspace, tuples);
			_workspace.ActionManager.EndTransaction();

			PopulateMarkers();
		}

		private void _workspace_ActiveSheetChanged(object sender, SheetChangedArgs e)
		{
			WireActiveSheet();
		}

		/// <summary>
		/// Moves the signal and time-axis handlers from the previously active sheet to the current
		/// one. It reads _workspace, so it needs a workspace set.
		/// </summary>
		private void WireActiveSheet()
		{
			if (_activeSheet != null)
			{
				_activeSheet.ActiveSignalChanged -= ActiveSignalSheet_ActiveSignalChanged;
				_activeSheet.TimeAxis.DelayedAxisTimeChanged -= TimeAxis_DelayedAxisTimeChanged;
			}

			_activeSheet = _workspace.ActiveSignalSheet;

			if (_activeSheet != null)
			{
				_activeSheet.ActiveSignalChanged += ActiveSignalSheet_ActiveSignalChanged;
				_activeSheet.TimeAxis.DelayedAxisTimeChanged += TimeAxis_DelayedAxisTimeChanged;
			}
		}

		/// <summary>
		/// After the debounce delay, scrolls the list to the row whose marker starts nearest the
		/// start of the visible time range. With the range starting at 10:00:30 and markers at
		/// 10:00:20 and 10:01:00, the 10-second distance wins. Ties keep list order, and index 0 is
		/// used when no row carries a marker.
		/// </summary>
		private void TimeAxis_DelayedAxisTimeChanged(object sender, AxisTimeArgs e)
		{
			_selectedMarkerDebounceDispatcher.Debounce(QueryChangedDelay, (action) => {
				if (_markerList.Items.Count == 0 || _activeSheet == null)
				{
					return;
				}

				var selectedTimeSpan = new Period(_activeSheet.TimeAxis.Low, _activeSheet.TimeAxis.High);

				// If the last double-clicked marker is still on screen, the list is left where the
				// user put it.
				if (_lastDoubleClickedMarker != null && _lastDoubleClickedMarker.Period.Overlaps(selectedTimeSpan))
				{
					return;
				}

				int index = 0;

				var itemTuple = (from lvi in _markerList.Items.Cast<ListViewItem>()
						  select Tuple.Create(lvi.Index, (lvi.Tag as ColorMarker)?.Marker) into idmTuple
						  where idmTuple.Item2 != null
						  orderby Math.Abs((idmTuple.Item2.Period.From - selectedTimeSpan.From).TotalSeconds)
						  select idmTuple).FirstOrDefault();
				if( itemTuple != null )
				{
					index = itemTuple.Item1;
				}

				_markerList.EnsureVisible(index);
			}, null);
		}

		/// <summary>
		/// The active signal only affects the rows when the active-signal filter is on.
		/// </summary>
		private void ActiveSignalSheet_ActiveSignalChanged(object sender, SignalSelectionArgs e)
		{
			if (_showActiveSignal)
			{
				PopulateMarkers();
			}
		}

		private void _workspace_ActivePeriodChanged(object sender, EventArgs e)
		{
			PopulateMarkers();
		}

		/// <summary>
		/// While this flag is set, marker events and PopulateMarkers are ignored; the end of the
		/// analysis triggers one full refresh.
		/// </summary>
		private void Analysis_AnalysisStarted(object sender, AnalysisEventArgs e)
		{
			_isInAnalysis = true;
		}

		private void Analysis_AnalysisEnded(object sender, AnalysisEventArgs e)
		{
			if (IsDisposed)
			{
				return;
			}

			// Cleared before marshalling so the flag is already off when the posted call reaches
			// PopulateMarkers.
			_isInAnalysis = false;

			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<AnalysisEventArgs>(Analysis_AnalysisEnded), new object[] { sender, e });
				return;
			}

			PopulateMarkers();
		}

		/// <summary>
		/// The marker is queued for the timer's in-place removal, then a full background refresh is
		/// also requested.
		/// </summary>
		private void MarkerDeleted( object sender, MarkerEventArgs e )
		{
			if (_isInAnalysis)
			{
				return;
			}

			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<MarkerEventArgs>(MarkerDeleted), new object[] { sender, e });
				return;
			}

			lock (_markersToRemove)
			{
				_markersToRemove.Add(e.Marker);
			}

			PopulateMarkers();
		}

		/// <summary>
		/// Queued for the timer's sorted insert, then a full refresh is requested as well; that
		/// rebuild clears this queue.
		/// </summary>
		private void MarkerAdded( object sender, MarkerEventArgs e )
		{
			if (_isInAnalysis)
			{
				return;
			}

			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<MarkerEventArgs>(MarkerAdded), new object[] { sender, e });
				return;
			}

			lock (_markersToAdd)
			{
				_markersToAdd.Add(e.Marker);
			}

			PopulateMarkers();
		}

		private void MarkerQuerySourceChanged(object sender, MarkerQuerySourceChangeEventArgs e)
		{
			if (_isInAnalysis)
			{
				return;
			}

			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<MarkerQuerySourceChangeEventArgs>(MarkerQuerySourceChanged), new object[] { sender, e });
				return;
			}

			PopulateMarkers();
		}

		/// <summary>
		/// Rebuilds all rows from the _markersInList snapshot, applying the current find text,
		/// active-signal filter and scoring toggle.
		/// </summary>
		private void PopulateMarkerList()
		{
			// Mono: a control's InvokeRequired is false until its handle is made; Windows answers for its window's thread
			if ((TopLevelControl ?? this).InvokeRequired)
			{
				BeginInvoke(new Action(PopulateMarkerList));
				return;
			}

			_markerList.BeginUpdate();
			_markerList.Items.Clear();

			// Pending additions are dropped because the snapshot used for this rebuild already
			// holds them.
			lock (_markersToAdd)
			{
				_markersToAdd.Clear();
			}

			// Stays null when the active-signal filter is off or no signal is active.
			// MarkerToListViewItem then hides every row if the filter is on.
			SignalType filterSignalType = _showActiveSignal && _activeSheet?.ActiveSignal != null ? _activeSheet.ActiveSignal.Info.Type : null;
			var filter = _findTextBox.Text.ToLower();

			lock (_markersInList)
			{
				_markerList.Items.AddRange(_markersInList.Select(marker => {
					return MarkerToListViewItem(marker, filter, filterSignalType);
				}).Where(item => item != null).ToArray());

				_markerList.EndUpdate();
			}

			// Shows the number of rows left after filtering, not the number of markers found.
			_countLabel.Text = $"{_markerList.Items.Count} #";
		}

		/// <summary>
		/// Coalesces requests. A call made during a search only sets _needToFindMarkersAgain, and
		/// the running task then does one more FindMarkers pass. The continuation runs off the UI
		/// thread, which is why PopulateMarkerList marshals itself.
		/// </summary>
		private void PopulateMarkers()
		{
			if (Parent == null || _isInAnalysis)
			{
				return;
			}

			if (_isFindingMarkers)
			{
				_needToFindMarkersAgain = true;
				return;
			}

			_isFindingMarkers = true;

			_findMarkersTask = Task.Run(() => {
				FindMarkers();

				if (_needToFindMarkersAgain)
				{
					_needToFindMarkersAgain = false;
					FindMarkers();
				}

				_isFindingMarkers = false;
			}).ContinueWith( ct => {
				if (Parent.Visible)
				{
					PopulateMarkerList();
				}
			});
		}

		private void FindMarkers()
		{
			if (_workspace == null || !_workspace.IsLoaded)
			{
				return;
			}

			// Limited to the active period when one is set, otherwise every marker of the active
			// scoring.
			IFindResult result = _workspace.Periods.Active == null ? _workspace.Recording.Scorings.Active.Find() : _workspace.Recording.Scorings.Active.Find(_workspace.Periods.Active);
			lock (_markersInList)
			{
				_markersInList.Clear();
				_markersInList.AddRange(result.ToMarkers());
			}
		}

		/// <summary>
		/// Row payload pairing a marker with its caption color. GummiListView reads the color, and
		/// the menus and delete read IsEditable.
		/// </summary>
		internal class ColorMarker
		{
			public ColorMarker(Color color, Marker marker)
			{
				Color = color;
				Marker = marker;
			}

			internal Color Color { get; private set; }
			internal Marker Marker { get; private set; }
			/// <summary>
			/// Markers whose scoring key is of Device type count as not editable. Delete, Change
			/// Location and Change Marker skip or disable them.
			/// </summary>
			internal bool IsEditable => Marker.Properties?.ScoringKey == null ||
										Marker.Properties.ScoringKey.Type != ScoringType.Device;
		}

		/// <summary>
		/// Returns null for a marker that should be hidden, otherwise a row with an empty first
		/// cell (painted as a swatch), then label, start time, duration and location. Unknown types
		/// keep Color.Black and a null label.
		/// </summary>
		private ListViewItem MarkerToListViewItem(Marker marker, string filter, SignalType signalType)
		{
			var item = new ListViewItem("");
			var markerKeyType = marker.Key.Type;
			var color = Color.Black;

			if (!_type2Label.TryGetValue(markerKeyType.ToString(), out string eventName))
			{
				IEventType eventType = _workspace.Application.Events.Types[markerKeyType];
				if (eventType != null)
				{
					_type2Label.Add(markerKeyType.ToString(), eventType.Properties.Label);
					_type2Color.Add(markerKeyType.ToString(), eventType.Properties.CaptionColor);
					_typeToVisibility.Add(markerKeyType.ToString(), eventType.Properties.Visible);

					eventName = eventType.Properties.Label;
					color = eventType.Properties.CaptionColor;
				}
			}

			if (_type2Color.TryGetValue(markerKeyType.ToString(), out Color c))
			{
				color = c;
			}

			// Types never cached, such as types with no event definition, are visible by default.
			if( !_typeToVisibility.TryGetValue(markerKeyType.ToString(), out bool isVisible) )
			{
				isVisible = true;
			}

			// Case-insensitive substring match against the label or the type string, so "rous"
			// keeps a marker labelled "Arousal". A marker with no label is never filtered out by
			// text.
			if( !string.IsNullOrEmpty(filter) && eventName != null && !eventName.ToLower().Contains(filter) && !(markerKeyType.ToString().ToLower().Contains(filter)) )
			{
				isVisible = false;
			}

			if (_showActiveSignal )
			{
				// The active-signal filter needs a signal type that matches the marker's location;
				// with no active signal every marker is hidden.
				isVisible = signalType != null && isVisible && signalType.IsMatch(marker.Key.Location);
			}

			// With the scoring toggle off, types whose string starts with "sleep", in any case,
			// are hidden.
			if( !_showScoring && markerKeyType.ToString().StartsWith( "sleep", StringComparison.CurrentCultureIgnoreCase ) )
			{
				isVisible = false;
			}

			if( !isVisible)
			{
				return null;
			}

			item.SubItems.Add(eventName);
			item.SubItems.Add( marker.Period.From.ToLongTimeString() );
			item.SubItems.Add( TimeSpanUtils.TimespanToFormatText(marker.Period.Duration, true) );

			var location = (marker.Key.Location).ToString();
			// The signal label is looked up once per location; a miss is retried on later rows
			// because nothing is cached for it.
			if (!string.IsNullOrEmpty(location) && !_signalType2Label.ContainsKey(location))
			{
				ISignal signal = _workspace.Recording.Signals[location];

				if (signal != null)
				{
					_signalType2Label.Add(location, signal.Info.Label);
				}
			}

			if (_signalType2Label.ContainsKey(location))
			{
				item.SubItems.Add(_signalType2Label[location]);
			}
			else
			{
				item.SubItems.Add(location);
			}

			item.Tag = new ColorMarker(color, marker);
			return item;
		}

		/// <summary>
		/// Each keystroke restarts the debounce, so the search runs once typing pauses for
		/// QueryChangedDelay.
		/// </summary>
		private void _findTextBox_TextChanged(object sender, EventArgs e)
		{
			_markerSearchDebounceDispatcher.Debounce(QueryChangedDelay, p => PopulateMarkers(), null);
		}

		/// <summary>
		/// With one row selected, centers the active sheet's time axis on the marker's start,
		/// selects it there and remembers it for the scroll check.
		/// </summary>
		private void _markerList_MouseDoubleClick( object sender, MouseEventArgs e )
		{
			if (_markerList.SelectedItems.Count != 1 || _workspace.ActiveSignalSheet == null)
			{
				return;
			}

			var colorMarker = (ColorMarker)_markerList.SelectedItems[0].Tag;

			_workspace.ActiveSignalSheet.TimeAxis.Center = colorMarker.Marker.Period.From;
			_workspace.ActiveSignalSheet.SelectedMarker = colorMarker.Marker;

			_lastDoubleClickedMarker = colorMarker.Marker;
		}

		/// <summary>
		/// The timer stops itself on each tick, so it fires once each time it is re-enabled. It
		/// patches rows instead of rebuilding them.
		/// </summary>
		private void _addMarkersTimer_Tick(object sender, EventArgs e)
		{
			_addMarkersTimer.Stop();

			if (_isInAnalysis)
			{
				return;
			}

			lock (_markersToRemove)
			{
				if (_markersToRemove.Count > 0)
				{
					List<ListViewItem> existing = _markerList.Items.Cast<ListViewItem>().ToList();
					var toRemove = new List<ListViewItem>();

					_markerList.BeginUpdate();

					foreach (Marker toDelete in _markersToRemove)
					{
						foreach (ListViewItem ei in existing)
						{
							var colorMarker = (ColorMarker)ei.Tag;

							// Matched by CompareTo, not by reference, and only the first matching
							// row is removed for each deleted marker.
							if (toDelete.CompareTo(colorMarker.Marker) == 0)
							{
								toRemove.Add(ei);
								break;
							}
						}
					}

					foreach (ListViewItem lvi in toRemove)
					{
						lvi.Remove();
					}

					_markerList.EndUpdate();
					_markersToRemove.Clear();
				}
			}

			lock (_markersToAdd)
			{
				if (_markersToAdd.Count > 0)
				{
					SignalType filterSignalType = null;
					if (_showActiveSignal && _activeSheet != null && _activeSheet.ActiveSignal != null)
					{
						filterSignalType = _activeSheet.ActiveSignal.Info.Type;
					}

					_markerList.BeginUpdate();

					foreach (Marker marker in _markersToAdd)
					{
						// Added markers pass through the same filters as a full rebuild.
						ListViewItem item = MarkerToListViewItem(marker, _findTextBox.Text.ToLower(), filterSignalType);
						if (item != null)
						{
							InsertListViewItem(item, marker);
						}
					}

					_markerList.EndUpdate();
					_markersToAdd.Clear();
				}
			}
		}

		/// <summary>
		/// Linear scan that inserts before the first row starting strictly later. With rows at
		/// 10:00 and 10:05, a 10:03 marker goes to index 1; an equal start goes after the existing
		/// row.
		/// </summary>
		private void InsertListViewItem(ListViewItem newItem, Marker newMarker)
		{
			// Items need to be sorted based upon Marker.From.
			// Insert item before the item which From is after.
			foreach (ListViewItem item in _markerList.Items)
			{
				var cm = item.Tag as ColorMarker;

				if (cm != null && newMarker.Period.From < cm.Marker.Period.From)
				{
					int index = _markerList.Items.IndexOf(item);
					_markerList.Items.Insert(index, newItem);
					return;
				}
			}

			// Inserting not possible, add item to the end of items.
			_markerList.Items.Add(newItem);
		}

		private void _showActiveSignalButton_CheckedChanged(object sender, EventArgs e)
		{
			_showActiveSignal = _showActiveSignalButton.Checked;

			PopulateMarkers();
		}

		private void _showScoringButton_CheckedChanged( object sender, EventArgs e )
		{
			_showScoring = _showScoringButton.Checked;

			PopulateMarkers();
		}

		/// <summary>
		/// Opens the events dialog on the selected marker's type; it needs exactly one row
		/// selected.
		/// </summary>
		private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_markerList.SelectedItems.Count != 1)
			{
				return;
			}

			var colorMarker = (ColorMarker)_markerList.SelectedItems[0].Tag;

			_workspace.Dialogs.Show(DialogID.Events, colorMarker.Marker.Key.Type);
		}

		private void deleteMarkerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DeleteSelectedMarkers();
		}

		/// <summary>
		/// Asks for confirmation, then removes the selected markers, skipping device-scored ones.
		/// The refresh runs even when the user answers No.
		/// </summary>
		private void DeleteSelectedMarkers()
		{
			if (_markerList.SelectedItems.Count == 0)
			{
				return;
			}

			var result = MessageBoxEx.Show(this, Strings.EventList_DeleteSelectedMarkers, Strings.EventList_DeleteMarkersQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
			{
				var markers = new List<Marker>();
				foreach (ListViewItem item in _markerList.SelectedItems)
				{
					var colorMarker = (ColorMarker)item.Tag;
					if (colorMarker.Marker.Properties.ScoringKey == null || colorMarker.Marker.Properties.ScoringKey.Type != ScoringType.Device)
					{
						markers.Add(colorMarker.Marker);
					}
				}

				ScoreActionWrapper.Remove(_workspace, markers);
			}

			PopulateMarkers();
		}

		/// <summary>
		/// The context menu is cancelled when nothing is selected. The edit items are decided by
		/// IsEditable, so any single device marker in the selection disables them.
		/// </summary>
		private void _markerActionsContextMenu_Opening(object sender, CancelEventArgs e)
		{
			bool deviceEventsSelected = SelectedMarkersAreDeviceEvents();

			_deleteMarkerToolStripMenuItem.Enabled = !deviceEventsSelected;
			_changeLocationToToolStripMenuItem.Enabled = !deviceEventsSelected;
			_changeMarkerToToolStripMenuItem.Enabled = !deviceEventsSelected;

			// Properties needs exactly one selected row.
			_propertiesToolStripMenuItem.Enabled = _markerList.SelectedItems.Count == 1;
			_propertiesToolStripMenuItem.Visible = true;
			toolStripSeparator1.Visible          = true;

			bool anyNotEditable = false;
			foreach (ListViewItem item in _markerList.SelectedItems)
			{
				var colorMarker = (ColorMarker)item.Tag;
				if (!colorMarker.IsEditable)
				{
					// Set when any selected marker cannot be edited; it turns the edit items off.
					anyNotEditable = true;
					break;
				}
			}

			// These assignments override the ones made from SelectedMarkersAreDeviceEvents above.
			_deleteMarkerToolStripMenuItem.Enabled = !anyNotEditable;
			_changeLocationToToolStripMenuItem.Enabled = !anyNotEditable;
			_changeMarkerToToolStripMenuItem.Enabled = !anyNotEditable;

			e.Cancel = _markerList.SelectedItems.Count == 0;
		}

		/// <summary>
		/// True only when every selected marker has a Device scoring key, and also true for an
		/// empty selection.
		/// </summary>
		private bool SelectedMarkersAreDeviceEvents()
		{
			foreach (ListViewItem item in _markerList.SelectedItems)
			{
				var marker = item.Tag as ColorMarker;
				if (marker?.Marker.Properties.ScoringKey == null || marker.Marker.Properties.ScoringKey.Type != ScoringType.Device)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Handlers are detached and items cleared before rebuilding, so the signal list is current
		/// and clicks do not pile up across openings.
		/// </summary>
		private void changeLocationToToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			foreach (var item in _changeLocationToToolStripMenuItem.DropDownItems)
			{
				var signalItem = item as ToolStripMenuItem;
				if (signalItem != null)
				{
					signalItem.Click -= ChangeLocation;
				}
			}

			_changeLocationToToolStripMenuItem.DropDownItems.Clear();

			PopulateSignalContextMenus();
		}

		/// <summary>
		/// After a confirmation, each non-device selected marker is paired with a copy moved to the
		/// clicked signal's type. The batch is modified in one transaction labelled as a location
		/// change.
		/// </summary>
		private void ChangeLocation(object sender, EventArgs e)
		{
			if (_markerList.SelectedItems.Count <= 0)
			{
				return;
			}

			var signalTypeItem = sender as ToolStripMenuItem;
			if (signalTypeItem == null)
			{
				return;
			}

			var result = MessageBoxEx.Show(this, Strings.EventList_ChangeLocationOfSelectedMarkers, Strings.EventList_ChangeLocationTo, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.No)
			{
				return;
			}

			var tuples = new List<(Marker, Marker)>();
			foreach (var item in _markerList.SelectedItems.Cast<ListViewItem>())
			{
				var colorMarker = (ColorMarker)item.Tag;
				if (colorMarker.Marker.Properties.ScoringKey != null &&
				    colorMarker.Marker.Properties.ScoringKey.Type == ScoringType.Device)
				{
					continue;
				}

				{
					var signalTypeTag = signalTypeItem.Tag as SignalType;
					if (signalTypeTag != null)
					{
						var newMarker = new Marker(colorMarker.Marker.ID, colorMarker.Marker.Period, colorMarker.Marker.Key.Type, signalTypeTag,
							colorMarker.Marker.Properties);
						tuples.Add((colorMarker.Marker, newMarker));
					}
				}
			}

			_workspace.ActionManager.BeginTransaction(Strings.ChangeMarkerLocation);
			ScoreActionWrapper.Modify(_workspace, tuples);
			_workspace.ActionManager.EndTransaction();

			PopulateMarkers();
		}

	    /// <summary>
	    /// Delete goes through the same confirmation as the menu; Ctrl+A selects every row.
	    /// </summary>
	    private void _markerList_KeyUp(object sender, KeyEventArgs e)
	    {
	        if (e.KeyCode == Keys.Delete)
	        {
	            DeleteSelectedMarkers();
	        }
	        else if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
	        {
	            SelectAllMarkers();
	        }
	    }

		private void SelectAllMarkers()
		{
			foreach (ListViewItem item in _markerList.Items)
			{
				item.Selected = true;
			}
		}

		/// <summary>
		/// Clicking the sorted column flips its direction; clicking another column sorts it
		/// ascending.
		/// </summary>
		private void _markerList_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (e.Column == _listViewColumnSorter.SortColumn)
			{
				// Reverse the current sort direction for this column.
				if (_listViewColumnSorter.Order == SortOrder.Ascending)
				{
					_listViewColumnSorter.Order = SortOrder.Descending;
				}
				else
				{
					_listViewColumnSorter.Order = SortOrder.Ascending;
				}
			}
			else
			{
				// Set the column number that is to be sorted; default to ascending.
				_listViewColumnSorter.SortColumn = e.Column;
				_listViewColumnSorter.Order = SortOrder.Ascending;
			}

			// Perform the sort with these new sort options.
			_markerList.Sort();
		}

		/// <summary>
		/// Owner-drawn list that paints column 0 as a 10×10 color swatch centered in its cell. In a
		/// 20×17 cell at (0,0) the square sits at (5,3). Its fill uses alpha 50 with a solid
		/// outline in the same color.
		/// </summary>
		public class GummiListView : ListViewX
		{
			protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
			{
				if (e.ColumnIndex == 0)
				{
					var colorMarker = (ColorMarker)e.Item.Tag;

					var left = e.Bounds.Left + (e.Bounds.Width - 10) / 2;
					var top = e.Bounds.Top + (e.Bounds.Height - 10) / 2;
					var rect = new Rectangle(left, top, 10, 10);

					using (Brush background = new SolidBrush(Color.FromArgb(50, colorMarker.Color)))
					{
						e.Graphics.FillRectangle(background, rect);
					}
					using (Pen line = new Pen(colorMarker.Color))
					{
						e.Graphics.DrawRectangle(line, rect);
					}
				}
				else
				{
					// Every other column is drawn by the system.
					e.DrawDefault = true;
				}
			}

			/// <summary>
			/// Left empty; in Details view each cell is painted by OnDrawSubItem.
			/// </summary>
			protected override void OnDrawItem(DrawListViewItemEventArgs e)
			{
			}
		}
	}
}
