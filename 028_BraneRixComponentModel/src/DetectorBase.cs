using System;
using System.Collections.Generic;
using System.Diagnostics;
using Strings = BraneRix.ComponentModel.ComponentModelStrings;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Base class for a detector.
    /// </summary>
    /// <typeparam name="T">The settings type</typeparam>
    public abstract class DetectorBase<T> : IDetector, ISettingsContainer where T : DetectorSettings
    {
        #region Private fields
        
        // used to show analysis progress
        // total duration
        private int totalDuration = 0;
        // counter of durations that finished
        private int counter = 0;
        // duration of the current phase
        private int currentPhaseDuration = 0;
        // fail condition
        private FailCondition failCondition;
        // our analysis phases
        private List<IAnalysisPhase> phases = new List<IAnalysisPhase>();
        // current index in phases
        private int currentPhaseIndex = 0;
        // current phase
        private IAnalysisPhase currentPhase = null;

        /// <summary>
        /// References passed to Initialize and handed to every phase added afterwards.
        /// </summary>
        private IInputStreams streams;
        private IScorings scorings;
        private IScoring scoring;
        private ILogger logger;
        private Period period;
        #endregion

        #region Fields, properties
        // settings container
        private T settings = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs a new instance of <see cref="DetectorBase&lt;T&gt;"/>.
        /// </summary>
        public DetectorBase()
        {
            try
            {
                // creates default settings instance
                settings = Activator.CreateInstance<T>();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region IDetector implementation

        /// <summary>
        /// <see cref="IDetector" />
        /// </summary>
        public bool Initialize(IInputStreams streams, IScorings scorings, IScoring scoring, ILogger logger, Period period)
        {
            if (streams == null) throw new ArgumentNullException("streams");
            if (scorings == null) throw new ArgumentNullException("scorings");

            // assign references
            this.streams = streams;
            this.scorings = scorings;
            this.scoring = scoring;
            this.logger = logger;
            this.period = period;

            // initialize analysis phases
            Initialize();

            // Skips leading phases that fail to initialize until one succeeds, unless the fail
            // condition says to stop.
            if (phases.Count > 0)
            {
                // initialize phase start phase
                do
                {
                    currentPhase = phases[currentPhaseIndex];
                    if (currentPhase.Initialize())
                        break;

                    if (FailConditionExpression())
                        return false;

                    // If every phase fails but the last does not stop, the loop ends with
                    // currentPhase pointing at the last phase.
                    currentPhaseIndex++;
                }
                while (currentPhaseIndex < phases.Count);

                // compute overall duration
                for (int i = currentPhaseIndex; i < phases.Count; i++)
                    totalDuration += DurationFromPhaseDuration(phases[i].Duration);

                // set current phase duration
                currentPhaseDuration = DurationFromPhaseDuration(currentPhase.Duration);
            }
            return true;
        }

        /// <summary>
        /// Called when initialization is finished
        /// </summary>
        protected abstract void Initialize();

        /// <summary>
        /// <see cref="IDetector" />
        /// </summary>
        public virtual string ID
        {
            get
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Determines whether execution can continued in case of a failure
        /// </summary>
        private bool FailConditionExpression()
        {
            // Also true on the last phase, since there is nothing left to fall back to.
            return (failCondition == FailCondition.SinglePhaseFails || currentPhaseIndex == phases.Count - 1);
        }

        /// <summary>
        /// Translates a Phase duration to a duration, measure in %.
        /// </summary>
        private int DurationFromPhaseDuration(PhaseDuration duration)
        {
            // Normal and any other duration count as 100; Tiny 10, Short 50, Long 200.
            var result = 100;

            switch (duration)
            {
                case PhaseDuration.Tiny:
                    result = 10;
                    break;
                case PhaseDuration.Short:
                    result = 50;
                    break;
                case PhaseDuration.Long:
                    result = 200;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Controls behavior after an initialization or processing error.
        /// </summary>
        protected FailCondition FailCondition
        {
            get { return failCondition; }
            set { failCondition = value; }
        }

        /// <summary>
        /// <see cref="IDetector" />
        /// </summary>
        public virtual bool Process()
        { 
            // if no current phase exist, dont do anything
            if( currentPhase == null )
                return false;

            // if current phase is complete, move on to the next
            if (currentPhase.IsDone)
            {
                // signal phase is done
                currentPhase.Finalizing();

                // move on to the next phase
                return MoveToNextPhase();
            }

            // process curretn phase
            if (!currentPhase.Process() && !currentPhase.IsDone)
            {
                // an error occourred while processing
                // return false
                return false;
            }
            
            // default case, signal process is not done
            return true;            
        }

        /// <summary>
        /// Move execution to next phase.
        /// </summary>
        private bool MoveToNextPhase()
        {
            // Reaching the end of the list returns true with currentPhase null, which Progress
            // reports as 1.0.
            bool success = true;

            // increment phase index
            currentPhaseIndex++;

            // if all phases are done, we are done
            if (currentPhaseIndex == phases.Count)
            {
                currentPhase = null;
                return success;
            }

            // process loop
            while (currentPhaseIndex < phases.Count)
            {
                // increate how much we have finished
                counter += DurationFromPhaseDuration(currentPhase.Duration);

                // dispose the old phase
                if (currentPhase is IDisposable)
                    ((IDisposable)currentPhase).Dispose();

                // move to the next phase
                currentPhase = phases[currentPhaseIndex];

                // set duration for new phase
                currentPhaseDuration = DurationFromPhaseDuration(currentPhase.Duration);

                // reset streams
                Streams.Reset();

                // if we initialize without problems we are done 
                if (currentPhase.Initialize())
                    break;

                // see if we should continue based on failCondition
                if (FailConditionExpression())
                {
                    success = false;
                    break;
                }

                currentPhaseIndex++;
            }

            return success;
        }

        #region ISettingsContainer
        /// <summary>
        /// <see cref="ISettingsContainer" />
        /// </summary>
        object ISettingsContainer.Settings
        {
            get { return settings; }
            set { settings = (T)value; }
        }
        #endregion
        #endregion

        #region Protected methods
        /// <summary>
        /// Adds an <see cref="IAnalysisPhase" /> to this detector.
        /// </summary>
        /// <param name="phase">An analysis phase</param>
        protected void AddPhase(IAnalysisPhase phase)
        {
            if (phase != null)
            {
                phase.Period = period;
                phase.Scoring = scoring;
                phase.Scorings = scorings;
                phase.Streams = streams;
                phases.Add(phase);
            }
        }
        #endregion

        #region Protected properties
        /// <summary>
        /// <see cref="IDetector" />
        /// </summary>
        public double Progress
        {
            // Example: counter 60, phase weight 100 at 0.5 progress, total 260, gives (60 + 50) /
            // 260, about 0.42.
            get
            {
                if (currentPhase != null)
                    return ((counter + (currentPhase.Progress * currentPhaseDuration)) / totalDuration);

                return 1.0;
            }
        }

        /// <summary>
        /// Returns the <see cref="IInputStreams" />
        /// </summary>
        protected IInputStreams Streams
        {
            get
            {
                return streams;
            }
        }

        protected IScorings Scorings
        {
            get
            {
                return scorings;
            }
        }

        protected IScoring Scoring
        {
            get
            {
                return scoring;
            }
        }

        protected Period Period
        {
            get
            {
                return period;
            }
        }

        /// <summary>
        /// Returns an instance of the settings
        /// <typeparamref name="T"/>.
        /// The type is defined by the generic.
        /// </summary>
        protected T Settings
        {
            get
            {
                // Recreated when the settings container was assigned null.
                if( settings == null )
                    settings = Activator.CreateInstance<T>();

                return settings;
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Validate that the input name exists.
        /// </summary>
        /// <param name="name">The input source name</param>
        protected void ValidateInputExists(string name)
        {
            // With no streams assigned, no check is made.
            if (Streams != null)
            {
                if (!Streams.Contains(name))
                {
                    throw new Exception(String.Format(Strings.COULD_NOT_FIND_INPUTSOURCE_VALUE, name));
                }
            }
        }

        /// <summary>
        /// Called by the Detector if a hit should be scored.
        /// </summary>
        /// <param name="startTime">Start time of hit</param>
        /// <param name="stopTime">Stop time of hit</param>
        /// <param name="markerType">Type of hit</param>
        /// <param name="signalType">Type of marker</param>
        /// <param name="sampleWidth">Width of the analyzed epoch</param>
        protected void ScoreMarker(DateTime startTime, DateTime stopTime, MarkerType markerType, SignalType signalType, TimeSpan sampleWidth)
        {
            // The marker end is widened by one sample width so the last analysed epoch is covered.
            this.Scoring.Add(
                new Marker(
                    new Period(startTime, stopTime + sampleWidth),
                    markerType,
                    signalType,
                    null));
        }

        /// <summary>
        /// Called by the Detector. it will log the message to the internal log window in the app.
        /// </summary>
        /// <param name="message">Your documented data.</param>
        /// <param name="data">The raw data you logged. You can inspect it later in the log.</param>
        protected void LogInfo(string message, object data)
        {
            if (this.logger != null)
                logger.Info(message, Strings.DETECTOR, data);
        }

        /// <summary>
        /// Called by the Detector. it will log the message to the internal log window in the app.
        /// </summary>
        /// <param name="message">Your documented data.</param>
        /// <param name="data">The raw data you logged. You can inspect it later in the log.</param>
        protected void LogWarning(string message, object data)
        {
            if (this.logger != null)
                logger.Warning(message, Strings.DETECTOR, data);
        }

        /// <summary>
        /// Called by the Detector. it will log the message to the internal log window in the app.
        /// </summary>
        /// <param name="message">Your documented data.</param>
        /// <param name="data">The raw data you logged. You can inspect it later in the log.</param>
        protected void LogException(string message, object data) 
        {
            if (this.logger != null)
                logger.Error(message, Strings.DETECTOR, data); 
        }
        #endregion

        #region Message, Description, CreateScoring
        /// <summary>
        /// <see cref="IDetector"/>
        /// </summary>
        public string Message
        {
            get
            {
                if (this.currentPhase != null)
                    return this.currentPhase.Message;

                return string.Empty;
            }
        }

        public string AnalysisDescription
        {
            get 
            {
                return GetAnalysisDescription();
            }
        }

        /// <summary>
        /// Called when this detector should compile a string describing its settings.
        /// </summary>
        /// <returns>A string describing the settings of this detector.</returns>
        protected virtual string GetAnalysisDescription()
        {
            if (Settings != null)
            {
                var settings = this.Settings as T;
                return settings.Summary;
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Called when the UI need to determine whether a scoring should be created or not.
        /// </summary>
        public virtual bool CreateScoring
        {
            get { return true; }
        } 
        #endregion
    }
}
