namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Objects implementing this interface has a specific setting object
    /// </summary>
    public interface ISettingsContainer
    {
        /// <summary>
        /// Untyped on purpose, so every container defines its own settings object; callers must
        /// cast.
        /// </summary>
        object Settings { get; set; }
    }
}
