namespace BraneRix.UI.Core
{
    /// <summary>
    /// A collection of keys to retrieve data from a Workspace's ExtraProperty dictionary.
    /// Using these public constant values help increase maintainability of this application as the codebase grows.
    /// 
    /// So, for example, instead of using:
    /// var temperatureUnits = workspace.ExtraProperties["TemperatureUnits"];
    /// You would use:
    /// var temperatureUnits = workspace.ExtraProperties[WorkspaceExtraPropertyKeys.TemperatureUnits];
    /// </summary>
    public static class WorkspaceExtraPropertyKeys
    {
        /// <summary>
        /// The labels to show in the 'Overview' spectrogram [bool].
        /// </summary>
        public const string OverviewSpectrogramSignalLabels = "overview_spectrogram_signal_labels";
        
        /// <summary>
        /// The labels to show in the 'Overview' spectrogram color map [bool].
        /// </summary>
        public const string OverviewSpectrogramColorMapLabels = "overview_spectrogram_colormap_labels";
    }
}
