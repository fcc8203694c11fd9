using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// Helper class that wraps pre-defined settings tab group names.
    /// </summary>
    public static class DefaultSettingsTabGroupNames
    {
        /// <summary>
        /// Gets the name of the "Patient" settings tab group
        /// </summary>
        public static string Patient { get { return Lorvitor.CommonStrings.Strings.Patient; } }

        /// <summary>
        /// Gets the name of the "Address" settings tab group
        /// </summary>
        public static string Address { get { return Lorvitor.CommonStrings.Strings.PatientAddress; } }

        /// <summary>
        /// Gets the name of the "Recording" settings tab group
        /// </summary>
        public static string Recording { get { return Lorvitor.CommonStrings.Strings.Recording; } }

        /// <summary>
        /// Gets the name of the "Miscellaneous" settings tab group
        /// </summary>
        public static string Miscellaneous { get { return Lorvitor.CommonStrings.Strings.MiscellaneousSettingsGroupName; } }
    }
}
