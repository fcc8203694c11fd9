namespace Lorvitor.ParameterLibrary.Properties
{
    /// <summary>
    /// The library's settings (no Settings.settings came with the part): the one setting DefaultFormat
    /// reads, with the floating-value format DefaultFormat writes ("{0:0.0}") as its default.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("{0:0.0}")]
        public string FloatingValueFormat
        {
            get { return (string)this["FloatingValueFormat"]; }
            set { this["FloatingValueFormat"] = value; }
        }
    }
}
