/*
 * Runs a detector as an ordered list of analysis phases over shared input streams and scorings. A
 * caller invokes Initialize once with the inputs. It stores them, lets the subclass register
 * phases through AddPhase in its Initialize override, starts the first phase that initializes and
 * sums phase weights for progress. The caller then calls Process repeatedly: each call steps the
 * active phase, and when that phase is done it is finalized and the next one starts. FailCondition
 * decides whether a single failing phase ends the run. Settings of type T are created on
 * construction and can be replaced through ISettingsContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
	public abstract class DetectorBase<T>: IDetector, ISettingsContainer where T:DetectorSettings

	{
		private FailCondition _failCondition;
		private int _activeProgressDuration;
		private int _totalProgress;
		private int _currentProgress;
		private int _activePhaseIndex;
		/// <summary>
		/// Phases in run order; filled by AddPhase and never removed, so _activePhaseIndex always
		/// indexes this list or equals its count.
		/// </summary>
		private readonly List<IAnalysisPhase> _phases = new List<IAnalysisPhase>();
		private IAnalysisPhase _activePhase;
		private T _settings;

        public DetectorBase()
		{
			Scoring = null;
			Scorings = null;
			Streams = null;

            try
            {
	            _settings = Activator.CreateInstance<T>(); 
            }
            catch (Exception)
            {
	           throw; 
            }
        }

		public bool Initialize(IInputStreams streams, IScorings scorings, IScoring scoring, Period period, IRecordingInfo recordingInfo, Cloud.AnalysisProtocolMetadata analysisInfo)
		{
			if (streams == null)
			{
				throw new ArgumentNullException("Input stream object is null");
			}
			if (scorings == null)
			{
				throw new ArgumentNullException("Scorings object is null");
			}

			Streams = streams;
			Scorings = scorings;
			Scoring = scoring;
			Period = period;
			RecordingInfo = recordingInfo;

			// Runs after the inputs are stored, so AddPhase calls made by the override pass real
			// values on to each phase.
			Initialize();


			if (_phases.Count > 0)
			{
				// Skips phases whose Initialize fails until one succeeds, unless FailCondition is
				// SinglePhaseFails or the failing phase is the last one.
				do
				{
					_activePhase = _phases[_activePhaseIndex];
					if (_activePhase.Initialize()) break;
					// A failure on the last phase always cancels, so this loop ends either on a
					// phase that initialized or by returning false, never with no started phase.
					if (FailureCancelsDetector()) return false;
					_activePhaseIndex++;
				} while (_activePhaseIndex < _phases.Count);

				var phasesScoringLocations = _phases.Where(p => p.ScoredMarkers != null).ToList();
				if (phasesScoringLocations.Any())
				{
					// Combines the markers of every phase that has them, including phases skipped
					// above, by bitwise OR; a null Scoring skips preparation.
					var expression = phasesScoringLocations.Select(p => p.ScoredMarkers).Aggregate((x, y) => x | y);
					Scoring?.PrepareForAnalysis(analysisInfo, expression);
				}

				// Weights count only from the started phase on. Example: Tiny, unlisted and Long
				// phases give 10 + 100 + 200 = 310.
				for (int i = _activePhaseIndex; i < _phases.Count; i++)
				{
					_totalProgress += GetPhaseDuration(_phases[i].Duration);
				}
				_activeProgressDuration = GetPhaseDuration(_activePhase.Duration);
			}

			return true;
		}

		public virtual string ID { get; set; }

		/// <summary>
		/// A failure is fatal when FailCondition is SinglePhaseFails or when no later phase is left to try.
		/// </summary>
		private bool FailureCancelsDetector()
		{
			return _failCondition == FailCondition.SinglePhaseFails || _activePhaseIndex == _phases.Count - 1;
		}

		private int GetPhaseDuration(PhaseDuration phaseDuration)
		{
			// Weight used for any PhaseDuration not listed below.
			int duration = 100;

			switch (phaseDuration)
			{
				case PhaseDuration.Tiny:
					duration = 10;
					break;
				case PhaseDuration.Short:
					duration = 50;
					break;
				case PhaseDuration.Long:
					duration = 200;
					break;
			}

			return duration;
		}

		protected FailCondition FailCondition
		{
			get => _failCondition;
			set => _failCondition = value;
		}

		public virtual DetectorProcessingStatus Process()
		{
			if (_activePhase == null)
			{
				return DetectorProcessingStatus.Finished;
			}

			if (_activePhase.IsDone)
			{
				_activePhase.Finalizing();

				// Running is returned even when no phase remains, because the next call then sees
				// a null active phase and returns Finished.
				return TryToInitializeNextPhase() ? DetectorProcessingStatus.Running : DetectorProcessingStatus.Failed;
			}

			// A false result from a phase that is not yet done ends the whole detector as
			// Finished, and later phases never run.
			if (!_activePhase.Process() && !_activePhase.IsDone)
			{
				return DetectorProcessingStatus.Finished;
			}

			return DetectorProcessingStatus.Running;
		}

		private bool TryToInitializeNextPhase()
		{
			var proceed = true;
			_activePhaseIndex++;
			// Past the last phase the active phase is cleared and the loop is skipped, which makes
			// Process return Finished and Progress 1.0.
			if (_activePhaseIndex == _phases.Count)
			{
				_activePhase = null;
			}

			while (_activePhaseIndex < _phases.Count)
			{
				// Banks the outgoing phase's weight before replacing it; a phase that then fails
				// to initialize is banked the same way on the next pass, so progress still moves
				// forward.
				_currentProgress += GetPhaseDuration(_activePhase.Duration);

				(_activePhase as IDisposable)?.Dispose();

				_activePhase = _phases[_activePhaseIndex];
				_activeProgressDuration = GetPhaseDuration(_activePhase.Duration);
				// Called once for every candidate phase, including ones whose Initialize then
				// fails.
				Streams.Reset();

				if (_activePhase.Initialize())
				{
					break;
				}

				if (FailureCancelsDetector())
				{
					proceed = false;
					break;
				}
				_activePhaseIndex++;
			}

			return proceed;
		}

		object ISettingsContainer.Settings
		{
			get => _settings;
			// A value that is not a T makes the cast throw; null is kept and later replaced by a
			// default T through Settings.
			set => _settings = (T)value;
		}

		/// <summary>
		/// Copies the inputs stored by Initialize into the phase, so it must be called from the
		/// Initialize override or later; a null phase is ignored.
		/// </summary>
		protected void AddPhase(IAnalysisPhase phase)
        {
            if (phase != null)
            {
                phase.Period = Period;
				phase.Scorings = Scorings;
				phase.Streams = Streams;
				phase.SetScoring(Scoring);
				_phases.Add(phase);
			}
		}

		/// <summary>
		/// Example: with a total of 310, a finished Tiny phase banked as 10 and the active
		/// 100-weight phase half done, progress is (10 + 0.5 × 100) / 310 ≈ 0.19.
		/// </summary>
		public double Progress => _activePhase == null ? 1.0 : (_currentProgress + (_activePhase.Progress * _activeProgressDuration)) / _totalProgress;

		protected IInputStreams Streams { get; private set; }

		protected IScorings Scorings { get; private set; }

		protected IScoring Scoring { get; private set; }

		protected IRecordingInfo RecordingInfo { get; set; }

		protected Period Period { get; private set; }

		protected T Settings
		{
			get
			{
				if (_settings == null)
				{
					_settings = Activator.CreateInstance<T>();
				}
				return _settings;
			}
		}

		protected void ValidateInputExists(string name)
		{
            // Before Initialize, Streams is null and the check is skipped.
            if (Streams != null && !Streams.Contains(name))
            {
                throw new Exception("Input streams does not contain the " + name + " input stream");
            }
		}

		public string Message => _activePhase == null ? string.Empty : _activePhase.Message;

		public string AnalysisDescription => GetAnalysisDescription();

		protected virtual string GetAnalysisDescription()
		{
			return Settings != null ? Settings.Summary : string.Empty;
		}

		public virtual bool CreateScoring => true;

		public virtual bool ModifyRecordingInfo => false;

		protected abstract void Initialize();
	}
}
