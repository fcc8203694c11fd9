namespace BraneRix.ComponentModel {
	/// <summary>An analysis phase</summary>
	public abstract class AnalysisPhase : IAnalysisPhase {
		/// <summary>
		/// Streams, scorings, scoring, logger and period are set by whoever runs the phase; none is
		/// checked for null here.
		/// </summary>
		private IInputStreams _streams;

		private IScorings _scorings;

		private IScoring _scoring;

		private ILogger _logger;

		private Period _period;

		/// <summary>Initializes the analysis phase</summary>
		/// <returns>True if ready</returns>
		public abstract bool Initialize();

		/// <summary>Processes the analysis phase</summary>
		/// <returns>True if done</returns>
		public abstract bool Process();

		/// <summary>Finalizes the analysis phase</summary>
		public abstract void Finalizing();

		/// <summary>Executing progress</summary>
		public abstract double Progress {
			get;
		}

		/// <summary>Has completed all of its work</summary>
		public abstract bool IsDone {
			get;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		protected AnalysisPhase() {
		}

		/// <summary>Phase Duration</summary>
		public virtual PhaseDuration Duration {
			// Phases that expect a different running time override this; the base always reports
			// Normal.
			get { return PhaseDuration.Normal; }
		}

		/// <summary>Executing task message</summary>
		public virtual string Message {
			// Empty by default, so a runner can show this text without first checking for null.
			get { return string.Empty; }
		}

		/// <summary>Input Data Streams</summary>
		public IInputStreams Streams {
			get { return _streams; }

			set { _streams = value; }
		}

		/// <summary>Scoring Configurations</summary>
		public IScorings Scorings {
			get { return _scorings; }

			set { _scorings = value; }
		}

		/// <summary>Scoring Configuration</summary>
		public IScoring Scoring {
			get { return _scoring; }

			set { _scoring = value; }
		}

		/// <summary>Start and stop bounds of the epoch</summary>
		public Period Period {
			get { return _period; }

			set { _period = value; }
		}

		/// <summary>Log</summary>
		public ILogger Logger {
			get { return _logger; }

			set { _logger = value; }
		}

		/// <summary>
		/// Logs informational progress
		/// </summary>
		/// <param name="message">Note</param>
		/// <param name="data">Additional data</param>
		protected void LogInfo(string message, object data) {
			// Logging is optional: with no Logger assigned, every Log call is silently skipped.
			if (_logger != null)
				_logger.Info(message, ComponentModelStrings.AnalysisTag, data);
		}

		/// <summary>
		/// Logs progress warning
		/// </summary>
		/// <param name="message">Warning</param>
		/// <param name="data">Additional data</param>
		protected void LogWarning(string message, object data = null) {
			// Data defaults to null here only, so a warning can be logged with just a message.
			if (_logger != null)
				_logger.Warning(message, ComponentModelStrings.AnalysisTag, data);
		}

		/// <summary>
		/// Logs exception
		/// </summary>
		/// <param name="message">Exception</param>
		/// <param name="data">Additional data</param>
		protected void LogException(string message, object data) {
			// Reported through the logger's Error level under the same analysis tag as the other
			// log calls.
			if (_logger != null)
				_logger.Error(message, ComponentModelStrings.AnalysisTag, data);
		}
	}
}
