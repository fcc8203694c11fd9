/*
 * Tracks one signal on an attached signal sheet and reads the samples of the time range currently
 * in focus. SetSignalSheet subscribes to the sheet's selection, time-axis, active-signal and
 * scoring-caret events, and each handler funnels into RaiseRefreshEvent, which recomputes the
 * epoch duration and window title before raising RefreshView. Signal changes pass through
 * NewSignalSelected, which honours the lock flag and raises ActiveSignalChanged. ReadSamples picks
 * the range, enforces the sample-count limits and records the outcome in State; Dispose
 * unsubscribes from the current sheet.
 */
using System;
using System.Text;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.UI;
using NSize = Lorvitor.CommonStrings;


namespace BraneRix.SignalSheets.Controls
{
	/// <summary>
	/// Provides common functionality for the signal sheets.
	/// </summary>
	internal class SpectralController : IDisposable
	{
		/// <summary>
		/// Describes the outcome of the last sample read.
		/// </summary>
		public enum SampleState
		{
			/// <summary>
			///  Normal.
			/// </summary>
			Normal,
			/// <summary>
			/// No samples.
			/// </summary>
			NoSamples,
			/// <summary>
			///  Too many samples.
			/// </summary>
			TooManySamples,
			/// <summary>
			/// Invalid samples.
			/// </summary>
			InvalidSamples,
			/// <summary>
			/// Failure.
			/// </summary>
			Failure
		};

		/// <summary>
		/// Carries the signal now tracked and whether receivers should autoscale; autoscale is true
		/// only when the controller adopts the sheet's active signal, false for an in-place
		/// replacement or when the lock keeps the current signal.
		/// </summary>
		internal class ActiveSignalChangedEventArgs : EventArgs
		{
			private ISignal _activeSignal;
			private bool _autoScale;

			public ActiveSignalChangedEventArgs(ISignal activeSignal, bool autoScale)
			{
				_activeSignal = activeSignal;
				_autoScale = autoScale;
			}

			public ISignal Signal { get { return _activeSignal; } }
			public bool AutoScale { get { return _autoScale; } }
		}

		private ISignalSheet _sheet;
		private ISignal _activeSignal;
		private TimeSpan _epochDuration;

		private Lorvitor.ComponentModel.UI.ISelectedArea _selection;
		/// <summary>
		/// Inclusive bounds on the sample count ReadSamples accepts; both start at zero, so until
		/// they are set only a zero-length range passes.
		/// </summary>
		private int _minimumNumberOfSamples;
		private int _maximumNumberOfSamples;
		/// <summary>
		/// Caps the epoch duration in UpdateEpochDuration so a marker-centred epoch spans at most
		/// this many samples less two.
		/// </summary>
		private int _maximumTimeMarkerSamples;
		private string _viewName;
		private string _windowText;
		private string _activeSignalName;
		private bool _lockedToSignal;
		private SampleState _state;

		public event EventHandler RefreshView;
		public event EventHandler<ActiveSignalChangedEventArgs> ActiveSignalChanged;

		/// <summary>
		/// Gets or sets whether the controller stays locked to the active signal.
		/// </summary>
		public bool LockedToSignal { get { return _lockedToSignal; } set { _lockedToSignal = value; } }
		/// <summary>
		/// Gets or sets the active signal name.
		/// </summary>
		public string ActiveSignalName { get { return _activeSignalName; } set { _activeSignalName = value; } }

		/// <summary>
		/// Initializes a new instance of the <see cref="SpectralController"/> class.
		/// </summary>
		/// <param name="workspace">The workspace providing the epoch size.</param>
		public SpectralController(IWorkspace workspace)
		{
			_epochDuration = workspace.EpochSize;
		}

		/// <summary>
		/// Sets the signal sheet which is to be used as source.
		/// </summary>
		/// <param name="sheet">The signal sheet.</param>
		public void SetSignalSheet(ISignalSheet sheet)
		{
			// The old sheet is unsubscribed before _sheet is replaced because
			// DisconnectSheetEvents works on _sheet; passing null just detaches and skips
			// Initialize.
			if (sheet != _sheet)
			{
				if (_sheet != null)
					DisconnectSheetEvents();

				_sheet = sheet;

				if (_sheet != null)
				{
					ConnectSheetEvents();
					Initialize();
				}
			}
		}

		public ISignal ActiveSignal { get { return _activeSignal; } }
		public int MinimumNumberOfSamples { get { return _minimumNumberOfSamples; } set { _minimumNumberOfSamples = value; } }
		public int MaximumNumberOfSamples { get { return _maximumNumberOfSamples; } set { _maximumNumberOfSamples = value; } }
		public int MaximumTimeMarkerSamples { get { return _maximumTimeMarkerSamples; } set { _maximumTimeMarkerSamples = value; } }
		public string ViewName { get { return _viewName; } set { _viewName = value; } }
		public string WindowText { get { return _windowText; } }
		/// <summary>
		/// Converts by the enum's underlying number, so the order of the SampleState members
		/// decides which ViewState is reported.
		/// </summary>
		public BraneRix.UI.Forms.Controls.GraphBase.ViewState State { get { return (BraneRix.UI.Forms.Controls.GraphBase.ViewState)_state; } }

		/// <summary>
		/// Gets the information text.
		/// </summary>
		/// <param name="tooltip">Whether this is for inclusion in tooltip.</param>
		/// <returns>The information text.</returns>
		public string GetInfoText(bool tooltip)
		{
			StringBuilder infoText = new StringBuilder();

			// Tooltips omit the header and blank line; the final Trim drops the trailing newline
			// that AppendLine leaves.
			if (!tooltip)
			{
				infoText.AppendLine(NSize.Strings.FFTGraphInfo);
				infoText.AppendLine();
			}
			if (_activeSignal != null && _activeSignal.Sessions.Count > 0)
			{
				// The sampling rate comes from the first session, rounded to one decimal (255.96
				// becomes 256), and the locked marker is appended only while the lock is on.
				infoText.AppendLine(string.Format(NSize.Strings.SignalInfo,
							_activeSignal.Info.Label,
							Math.Round(_activeSignal.Sessions[0].SamplingRate, 1),
							_lockedToSignal ? ", " + NSize.Strings.Locked : string.Empty));
			}

			return infoText.ToString().Trim();
		}

		private void ConnectSheetEvents()
		{
			if (_sheet.Selections != null)
			    _sheet.Selections.SelectionsChanged += Selections_SelectionsChanged;

			_sheet.TimeAxis.DelayedAxisTimeChanged += new EventHandler<AxisTimeArgs>(OnAxisTimeChanged);
			_sheet.TimeAxis.AxisSpanChanged += new EventHandler<AxisSpanArgs>(OnAxisSpanChanged);

			_sheet.ActiveSignalChanged += new EventHandler<SignalSelectionArgs>(OnActiveSignalChanged);

			if (_sheet.SignalCanvas != null)
                _sheet.SignalCanvas.ScoringCaretChanged += SignalCanvas_ScoringCaretChanged;

			_sheet.TimeAxis.TimeMarkerChanged += TimeAxis_TimeMarkerChanged;
		}

		private void DisconnectSheetEvents()
		{
			if (_sheet != null)
			{
				if (_sheet.Selections != null)
				    _sheet.Selections.SelectionsChanged -= Selections_SelectionsChanged;

				_sheet.TimeAxis.DelayedAxisTimeChanged -= OnAxisTimeChanged;
				_sheet.TimeAxis.AxisSpanChanged -= OnAxisSpanChanged;

				_sheet.ActiveSignalChanged -= OnActiveSignalChanged;

				if (_sheet.SignalCanvas != null)
				    _sheet.SignalCanvas.ScoringCaretChanged -= SignalCanvas_ScoringCaretChanged;

				_sheet.TimeAxis.TimeMarkerChanged -= TimeAxis_TimeMarkerChanged;
			}
		}

		/// <summary>
		/// Disconnects the controller from the events of the signal sheet.
		/// </summary>
		public void Dispose()
		{
			DisconnectSheetEvents();
		}

		private void OnActiveSignalChanged(object sender, SignalSelectionArgs e)
		{
			// An in-place replacement of the tracked signal is followed even when locked, without
			// autoscaling; any other change goes through the lock-aware overload.
			if (_activeSignal != null && _activeSignal.IsMatch(e.OldSignal) && e.IsInplace)
				NewSignalSelected(e.NewSignal, false);
			else
				NewSignalSelected();

			UpdateEpochDuration();
			RaiseRefreshEvent();
		}

		private void UpdateEpochDuration()
		{
			if (_activeSignal != null && _activeSignal.Sessions.Count > 0 && _sheet != null)
			{
				// Example: with 1026 marker samples at 256 Hz the fit is 1024 / 256 = 4 s, so a 30
				// s workspace epoch is cut to 4 s; the shorter of the two always wins.
				TimeSpan sampleFitDuration = TimeSpan.FromSeconds((_maximumTimeMarkerSamples - 2.0) / _activeSignal.Sessions[0].SamplingRate);
				_epochDuration = _sheet.Workspace.EpochSize < sampleFitDuration ? _sheet.Workspace.EpochSize : sampleFitDuration;
			}
		}

		private bool IsScoringTime()
		{
			if (_sheet.SignalCanvas.ScoringCaret.IsEmpty)
				return false;
			// The caret range is tested against the visible axis range with
			// Period.Relation.Contains; an empty caret never counts.
			Period p1 = new Period(_sheet.SignalCanvas.ScoringCaret.From, _sheet.SignalCanvas.ScoringCaret.To);
			Period p2 = new Period(_sheet.TimeAxis.Low, _sheet.TimeAxis.High);
			return p1.IsRelatedTo(p2, Period.Relation.Contains);
		}

		private void UpdateWindowText()
		{
			if (_activeSignal != null && _sheet != null)
			{
				// Title priority: a selection, then the epoch length in seconds when IsScoringTime
				// is false, otherwise the caret's epoch number counted from the axis minimum using
				// the workspace epoch size.
				if (_sheet.Selections.Items.Length != 0)
					_windowText = _viewName + " - " + _activeSignal.Info.Label + " (" + Lorvitor.CommonStrings.Strings.SelectionTitle + ")";
				else if (!IsScoringTime())
					_windowText = _viewName + " - " + _activeSignal.Info.Label + " (" + string.Format(Lorvitor.CommonStrings.Strings.EpochTitle, _epochDuration.TotalSeconds) + ")";
				else
				{
					ScoringCaret caret = _sheet.SignalCanvas.ScoringCaret;
					int epochNum = Utilities.CalculateEpochNumber(caret.From, _sheet.TimeAxis.Min, _sheet.Workspace.EpochSize);
					_windowText = _viewName + " - " + _activeSignal.Info.Label + " (#" + epochNum + ")";
				}
			}
			else
			{
				_windowText = Lorvitor.CommonStrings.Strings.NoSignalSelected;
			}
		}

		private void Selections_SelectionsChanged(object sender, EventArgs e)
		{
			// Only the first selection is watched; the previous handler is removed first so a
			// selection is never subscribed twice.
			if (_selection != null)
				_selection.SelectionChanged -= _selection_SelectionChanged;

			if (_sheet.Selections.Items.Length != 0)
            {
				_selection = _sheet.Selections.Items[0];
				_selection.SelectionChanged += _selection_SelectionChanged;
			}
			RaiseRefreshEvent();
		}

		void _selection_SelectionChanged(object sender, EventArgs e)
		{
			RaiseRefreshEvent();
		}

		private void TimeAxis_TimeMarkerChanged(object sender, EventArgs e)
		{
			RaiseRefreshEvent();
		}

		private void SignalCanvas_ScoringCaretChanged(object sender, EventArgs e)
		{
			RaiseRefreshEvent();
		}

		private void OnAxisTimeChanged(object sender, AxisTimeArgs e)
		{
			RaiseRefreshEvent();
		}

		private void OnAxisSpanChanged(object sender, AxisSpanArgs e)
		{
			RaiseRefreshEvent();
		}

		private void RaiseRefreshEvent()
		{
			// Duration and title are refreshed before RefreshView fires so handlers read the
			// current WindowText.
			UpdateEpochDuration();
			UpdateWindowText();
			if (RefreshView != null)
				RefreshView(this, EventArgs.Empty);
		}

		private void RaiseActiveSignalChangedEvent(bool autoScale)
		{
			if (ActiveSignalChanged != null)
				ActiveSignalChanged(this, new ActiveSignalChangedEventArgs(_activeSignal, autoScale));
		}

		private void NewSignalSelected()
		{
			// When locked and a signal is already held, the sheet's choice is ignored and
			// listeners are only renotified, without autoscale.
			if (_lockedToSignal && _activeSignal != null)
				RaiseActiveSignalChangedEvent(false);
			else
				NewSignalSelected(_sheet.ActiveSignal, true);
		}

		private void NewSignalSelected(ISignal signal, bool autoScale)
		{
			_activeSignal = signal;

			// The stored name is the signal's XML description, which Initialize later uses as the
			// key into the recording's signals; a signal without sessions gets an empty name.
			if (_activeSignal != null && _activeSignal.Sessions.Count > 0)
				_activeSignalName = _activeSignal.GetXMLDescription();
			else
				_activeSignalName = string.Empty;

			UpdateWindowText();
			RaiseActiveSignalChangedEvent(autoScale);
		}

		internal double[] ReadSamples()
		{
			bool tooManySamples = false;
			if (_activeSignal != null)
			{
				DateTime from;
				DateTime to;

				// Range priority: the first selection, then the scoring caret when IsScoringTime
				// holds, then one epoch centred on the time marker when the epoch is shorter than
				// the visible window, else the whole visible window.
				if (_sheet.Selections.Items.Length != 0)
                {
					from = _sheet.Selections.Items[0].From;
					to = _sheet.Selections.Items[0].To;
				}
                else if (IsScoringTime())
                {
					from = _sheet.SignalCanvas.ScoringCaret.From;
					to = _sheet.SignalCanvas.ScoringCaret.To;
				}
                else if (_epochDuration < _sheet.TimeAxis.WindowSpan)
                {
					// Example: Low 10:00:00, a marker offset of 15 s and a 4 s epoch give from
					// 10:00:13 to 10:00:17.
					TimeSpan halfDuration = TimeSpan.FromTicks(_epochDuration.Ticks / 2);
					from = _sheet.TimeAxis.Low + _sheet.TimeAxis.TimeMarker - halfDuration;
					to = from + _epochDuration;
				}
                else
                {
					from = _sheet.TimeAxis.Low;
					to = _sheet.TimeAxis.High;
				}

				ISession[] sessions = _activeSignal.Sessions.FromTimeRange(from, to, false);

				if (sessions.Length > 0)
				{
					ISession session = sessions[0];
				    if (session != null)
				    {
				        long fromIndex = session.DateToIndex(from);
				        long toIndex = session.DateToIndex(to);
				        long numSamples = toIndex - fromIndex;
				        if (numSamples <= _maximumNumberOfSamples && numSamples >= _minimumNumberOfSamples)
				        {
				            var samples = session.ReadSamples(fromIndex, toIndex - fromIndex);

				            if (_activeSignal.HasInvalidSamples)
				            {
				                // When ProcessNaN reports failure the samples are dropped and
				                // State becomes InvalidSamples.
				                if (!SignalConditioning.ProcessNaN(ref samples, 0.1, 0.0))
				                {
				                    _state = SampleState.InvalidSamples;
				                    return null;
				                }
				            }

				            _state = SampleState.Normal;
				            return samples;
				        }

				        tooManySamples = numSamples >= _maximumNumberOfSamples;
				    }
				}
			}

			// Reached with no signal, no session, or a count outside the limits; a count above the
			// maximum reports TooManySamples, every other case NoSamples.
			_state = tooManySamples ? SampleState.TooManySamples : SampleState.NoSamples;
			return null;
		}

		internal void Initialize()
		{
			// When locked with a stored name, the signal is looked up again by that name among the
			// new sheet's signals, so the lock survives a sheet switch; NewSignalSelected then
			// keeps it.
			if (_lockedToSignal && !String.IsNullOrEmpty(_activeSignalName))
				_activeSignal = _sheet.Signals.FindInArray(_sheet.Workspace.Recording.Signals[_activeSignalName]);

			NewSignalSelected();
			UpdateWindowText();
		}
	}
}
