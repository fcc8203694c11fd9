namespace BraneRix.ComponentModel
{
    /// <summary>
	/// Scoring types used when adding scoring data and the resulting markers created in NeuroScore.
	/// </summary>
    public enum ScoringType : int
    {
        /// <summary>
        /// Manual methods used for scoring.
        /// </summary>
        Manual = 0,

        /// <summary>
        /// Automatic scoring methods.
        /// </summary>
        Automatic = 1,

        /// <summary>
        /// Scoring data imported from a external source file.
        /// </summary>
        Imported = 2,

        /// <summary>
        /// Scoring data obtained directly from device.
        /// </summary>
        Device = 3,

        /// <summary>
        /// Undefined scoring data.
        /// </summary>
        Undefined = 4,

        PrefMarker, AdjMarker, OrderArbiter
    }
}
