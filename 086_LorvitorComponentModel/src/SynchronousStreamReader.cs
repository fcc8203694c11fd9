/*
 * Steps through a set of named signals one fixed-length epoch at a time and returns, per signal,
 * the samples of the epoch at CurrentTime. The window is the overlap of the caller's start and
 * stop with the span the signals cover, with the start rounded up and the stop rounded down to
 * epoch boundaries. Signals come from input streams opened by CreateFromStreams, or are added with
 * AddSignal. ReadSamples advances ReadIndex, and IsAtEnd becomes true once CurrentTime reaches
 * StopTime. The epoch duration must be nonzero, because the rounding takes ticks modulo it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel {
	/// <summary>
	/// Reads every registered branerix epoch at a time; ReadIndex counts epochs from the rounded
	/// StartTime.
	/// </summary>
	public class SynchronousStreamReader {

		private int _readIndex;
		private TimeSpan _epochDuration;

		private SortedList<string, ISignal> _signals;
		private IInputStreams _streams;

		private DateTime _startTime;
		private DateTime _stopTime;

		public SynchronousStreamReader(TimeSpan epochDuration, DateTime startTime, DateTime stopTime) : this(epochDuration, null, startTime, stopTime) { }


		/// <summary>
		/// With the public constructor, streams is null, so signals exist only once AddSignal is
		/// called.
		/// </summary>
		private SynchronousStreamReader(TimeSpan epochDuration, IInputStreams streams, DateTime starTtime, DateTime stopTime) {

			_startTime = starTtime;
			_stopTime = stopTime;

			_signals = new SortedList<string, ISignal>();

			_streams = streams;

			_readIndex = 0;
			_epochDuration = epochDuration;

			InitializeObject();
		}

		private void InitializeObject() {

			// Register the input streams if they are there:
			if (_streams != null) {
				// Each non-null stream is opened and its Source is registered under its name;
				// SortedList.Add throws if a name is already registered.
				foreach (var name in _streams.Names) {
					var stream = _streams[name];
					if (stream != null) {
						_streams.Open(name);
						_signals.Add(name, stream.Source);
					}
				}
			}
		}

		public int ReadIndex {
			get {
				return _readIndex;
			}
			set {
				_readIndex = value;
			}
		}

		public TimeSpan EpochDuration {
			get {
				return _epochDuration;
			}
			set {
				// CurrentTime and the rounded window both depend on the duration, so a change
				// restarts reading from the first epoch.
				if (_epochDuration != value) {
					_epochDuration = value;
					_readIndex = 0;
				}
			}
		}

		/// <summary>
		/// For a one-hour window and 30 s epochs this gives 3600 / 30 = 120; Ceiling counts a
		/// partial last epoch as a whole one.
		/// </summary>
		public int NumberOfEpochs => (int)System.Math.Ceiling((StopTime - StartTime).TotalSeconds / EpochDuration.TotalSeconds);


		/// <summary>
		/// Gives each signal's aligned start time for the current epoch without advancing
		/// ReadIndex, using the same session rule as ReadSamples.
		/// </summary>
		public Dictionary<string, DateTime> NextStartTimes() {
			var startTimes = new Dictionary<string, DateTime>();
			if (_signals.Count > 0) {
				var currentTime = CurrentTime;
				var nextTime = currentTime.Add(_epochDuration);
				// Determine the sequence of sessions to read:
				foreach (var kvp in _signals) {
					var sessions = kvp.Value.Sessions.FromTimeRange(currentTime, nextTime, false);
					// A signal counts only if exactly one session overlaps the epoch and that
					// session began at or before the epoch start. An epoch that spans a gap or a
					// session start is skipped for that signal.
					if (sessions.Length == 1 && sessions[0].StartTime <= currentTime) {
						var index = sessions[0].DateToIndex(currentTime);
						// Converting the time to a sample index and back yields the time of that
						// sample on the session's own sampling grid.
						var nextStartTime = sessions[0].IndexToDate(index);
						startTimes.Add(kvp.Key, nextStartTime);
					}
				}
			}
			return startTimes;
		}


		public Dictionary<string, double[]> ReadSamples() {

			var samples = new Dictionary<string, double[]>();

			if (_signals.Count > 0) {

				var currentTime = CurrentTime;
				var nextTime = currentTime.Add(_epochDuration);
				// Determine the sequence of sessions to read:
				foreach (KeyValuePair<string, ISignal> kvp in _signals) {
					var sessions = kvp.Value.Sessions.FromTimeRange(currentTime, nextTime, false);
					if (sessions.Length == 1 && sessions[0].StartTime <= currentTime) {
						var index = sessions[0].DateToIndex(currentTime);
						// Length is the index difference across the epoch: a 30 s epoch in a
						// session indexed at 256 samples per second gives 7680.
						var length = (int)(sessions[0].DateToIndex(nextTime) - index);
						var vals = sessions[0].ReadSamples(index, length, ReadOptions.ZeroFillInvalidData);
						// The samples are kept only if at least half the requested count came
						// back; with integer division, 7680 requires 3840.
						if (vals.Length >= length / 2) {
							samples.Add(kvp.Key, vals);
						}
					}
					// If possible, seek to the current time on the stream:
					if (_streams != null) {
						// Any exception from the lookup or the seek is swallowed, so the read
						// still finishes and the index still advances.
						try {
							if (_streams[kvp.Key].CanSeekTo(currentTime)) {
								_streams[kvp.Key].Seek(currentTime);
							}
						} catch { }
					}
				}

				// increment the read index:
				_readIndex++;
			}
			return samples;
		}

		public void AddSignal(string name, ISignal signal) {
			_signals.Add(name, signal);
		}

		/// <summary>
		/// With no signals, the reader reports that it is at the end at once.
		/// </summary>
		public bool IsAtEnd => (_signals.Count <= 0 || CurrentTime >= StopTime);

		public DateTime StartTime {
			get {
				// Find earliest starttime
				if (_signals.Count > 0) {
					var startTime = DateTime.MaxValue;
					foreach (var kvp in _signals) {
						if (startTime > kvp.Value.StartTime) {
							startTime = kvp.Value.StartTime;
						}
					}
					// The effective start is the later of the earliest signal start and the
					// requested start.
					startTime = startTime > _startTime ? startTime : _startTime;
					// Round off the starttime, so that the first epoch is always a whole epoch (if EpochDuration is a whole number of minutes)
					var remainder = startTime.Ticks % _epochDuration.Ticks;
					var roundedTicks = startTime.Ticks;
					if (remainder > 0) {
						roundedTicks -= remainder;
						roundedTicks += _epochDuration.Ticks;
					}
					return new DateTime(roundedTicks);
				}
				return _startTime;
			}
		}

		public DateTime StopTime {
			get {
				// Find latest endtime
				if (_signals.Count > 0) {
					var endTime = DateTime.MinValue;
					foreach (var kvp in _signals) {
						if (endTime < kvp.Value.StopTime) {
							endTime = kvp.Value.StopTime;
						}
					}
					// The effective stop is the earlier of the latest signal stop and the
					// requested stop.
					endTime = endTime < _stopTime ? endTime : _stopTime;

					// Round off endtime, so that the last epoch is not cropped:
					var remainder = endTime.Ticks % _epochDuration.Ticks;
					var roundedTicks = endTime.Ticks;
					if (remainder > 0) {
						roundedTicks -= remainder;
					}
					return new DateTime(roundedTicks);
				}
				return _stopTime;
			}
		}

		/// <summary>
		/// Each access recomputes StartTime by scanning every signal.
		/// </summary>
		public DateTime CurrentTime => StartTime.AddSeconds(_epochDuration.TotalSeconds * _readIndex);

		public static SynchronousStreamReader CreateFromStreams(IInputStreams streams, TimeSpan epochSize, DateTime startTime, DateTime stopTime) {
			return new SynchronousStreamReader(epochSize, streams, startTime, stopTime);
		}

		public static SynchronousStreamReader CreateFromStreams(IInputStreams streams, TimeSpan epochSize, Period period) {
			// A null period opens the requested range fully, so only the signals bound the window.
			return new SynchronousStreamReader(epochSize, streams, period == null ? DateTime.MinValue : period.From, period == null ? DateTime.MaxValue : period.To);
		}
	}
}
