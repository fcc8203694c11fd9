namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Implementing classes can be used to load data into an IScorings service.
    /// </summary>
    /// <remarks>
    /// Implementing classes should be technology-specific (i.e. database, CSV, etc.) to
    /// enable IScorings to be source-agnostic. Loaded data should be written to IScorings
    /// using the IScoringWriter interface. Since the load process may take place outside the program's
    /// target thread, operations performed in the Load method should not directly modify any program
    /// elements or settings.
    /// </remarks>
    public interface IScoringReader
    {
        /// <summary>
        /// Loads all data from source into memory. Writes all loaded data to a ScoringsReader.
        /// </summary>
        /// <remarks>
        /// All data must be loaded, including history over Scoring revisions. The Load function must not attempt to write to
        /// Scorings as that might lead to a deadlock.
        /// </remarks>
        ScoringLoadResults Load(ILogger logger);
    }
}
