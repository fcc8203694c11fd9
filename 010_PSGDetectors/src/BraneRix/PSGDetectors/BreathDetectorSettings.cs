using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary;

namespace BraneRix.PSGDetectors
{
    /// <summary>
    /// This class encapsulates the settings used by the breath detector when
    /// performing an analysis on a set of signals.
    /// </summary>
    public class BreathDetectorSettings: AppDetectorSettings
    {

        /// <summary>
        /// Default constructor
        /// </summary>
        public BreathDetectorSettings()
        {
            // These defaults match the fallback values passed to LoadIfExists and SaveIfDirty
            // below; change all three places together or stored values will drift from the
            // defaults.
            shortestDuration = 0.0;
            longestDuration = 6;
            joinInterval = 1;
        }

        #region Overrides

        /// <summary>
        /// Populates the current settings object from values stored in the database
        /// if such values exist.
        /// </summary>
        protected override void Load()
        {
            // Each missing key falls back to the same default the constructor sets, so a fresh
            // database yields a 0 to 6 range with a join interval of 1.
            shortestDuration = LoadIfExists("ShortestDuration", 0.0);
            longestDuration = LoadIfExists("LongestDuration", 6.0);
            joinInterval = LoadIfExists("JoinInterval", 1.0);
        }

        /// <summary>
        /// Stores current settings in the database if they have changed since
        /// the last save.
        /// </summary>
        protected override void Save()
        {
            // The third argument matches the default used by Load, so a value is stored only when
            // it differs from what Load would fall back to.
            SaveIfDirty("ShortestDuration", shortestDuration, 0.0);
            SaveIfDirty("LongestDuration", longestDuration, 6.0);
            SaveIfDirty("JoinInterval", joinInterval, 1.0);
        }

        #endregion

        #region Property Declarations

        /// <summary>
        /// Nothing here checks that the shortest duration stays below the longest, or that any
        /// value is non-negative.
        /// </summary>
        double shortestDuration;
        /// <summary>
        /// Gets or sets the shortest duration of a breathing gap before it is flagged as
        /// a hypopnea.
        /// </summary>
        public double ShortestDuration
        {
            get { return shortestDuration; }
            set { shortestDuration = value; }
        }

        double longestDuration;
        /// <summary>
        /// Gets or sets the longest duration of a breathing gap before it is considered
        /// too long to be a hypopnea.
        /// </summary>
        public double LongestDuration
        {
            get { return longestDuration; }
            set { longestDuration = value; }
        }

        double joinInterval;
        /// <summary>
        /// Gets or sets the maximum interval between two breathing irregularities for
        /// those irregularities to be joined as a single event.
        /// </summary>
        public double JoinInterval
        {
            get { return joinInterval; }
            set { joinInterval = value; }
        }

        #endregion

        /// <summary>
        /// Creates the sets of display attributes used to represent the
        /// possible results.
        /// </summary>
        protected override void CreateMarkerDescriptions()
        {
            // No markers produced
        }

        /// <summary>
        /// Creates the list of required inputs.
        /// </summary>
        protected override void CreateInputSources()
        {
            // Airflow is the only input this detector asks for.
            AddInputSource(KnownInputs.Describe(KnownInputs.Airflow, true));
        }
    }
}
