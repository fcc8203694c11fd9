// Written from its caller GeneralPage, which names the application settings it edits as
// nameof(ApplicationSettings) and nameof(ApplicationSettings.X)): the settings group and the names of its values;
// the class is in no part. The names are the ones the program reads back (Application, the report viewer,
// Constants.Settings.AppSettings_* names).
namespace BraneRix.UI.Forms.Settings
{
    /// <summary>The names of the values in the "ApplicationSettings" settings group.</summary>
    public static class ApplicationSettings
    {
        public const string PaperSize = nameof(PaperSize);
        public const string SetPaperSize = nameof(SetPaperSize);
        public const string AutoSaveActive = nameof(AutoSaveActive);
        public const string AutoSaveInterval = nameof(AutoSaveInterval);
        public const string DefaultEpochSize = nameof(DefaultEpochSize);
        public const string UnitSystem = nameof(UnitSystem);
        public const string WatermarkLocation = nameof(WatermarkLocation);
        public const string WatermarkOpacity = nameof(WatermarkOpacity);
        public const string PowerLineFrequency = nameof(PowerLineFrequency);
        public const string HalfPageFlip = nameof(HalfPageFlip);
        public const string MouseWheelScrollMode = nameof(MouseWheelScrollMode);
        public const string DefaultSelectionSignal = nameof(DefaultSelectionSignal);
        public const string DataLocation = nameof(DataLocation);
        public const string EventVisibility = nameof(EventVisibility);
        public const string WakeCriticalMarkers = nameof(WakeCriticalMarkers);
    }

    /// <summary>
    /// The paper sizes the General page offers, stored by value as the "PaperSize" setting (the report viewer reads
    /// 0 = A4, 1 = Letter, 2 = Legal).
    /// </summary>
    public enum PaperSize
    {
        A4,
        Letter,
        Legal
    }
}
