namespace MiniUi.Core.ViewModels
{
    /// <summary>
    /// Used to show a Lorvitor defined TimeZone in the settings TimeZoneComboBox
    /// </summary>
    public class TimeZoneDisplayViewModel
    {
        public TimeZoneInfo? Info { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// Combo boxes show ToString, so a null DisplayName shows as blank.
        /// </summary>
        public override string ToString() => DisplayName;
    }
}
