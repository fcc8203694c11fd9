/*
 * Exposes the logging library's localized texts as static properties. Each property looks up the
 * resource of its own name through one ResourceManager, created on first use for this assembly's
 * embedded Strings resources. Lookups follow the current UI culture and fall back to the neutral
 * resources. A name with no resource in any culture gives null rather than an exception.
 */
using System.Resources;

namespace BraneRix.Logging.Resources
{
    /// <summary>
    /// The logging framework's strings, read from Strings.resx (embedded as
    /// BraneRix.Logging.Resources.Strings.resources).
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// Stays null until ResourceManager is first read; after that the same instance serves
        /// every lookup.
        /// </summary>
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The base name must equal the embedded resource's name without its .resources
                // extension, and the assembly must be the one holding it. If either does not
                // match, every GetString call throws MissingManifestResourceException instead of
                // returning text.
                return 
                    _resourceManager ?? (_resourceManager = new ResourceManager("BraneRix.Logging.Resources.Strings", typeof(Strings).Assembly));
            }
        }

        /// <summary>
        /// nameof ties each key to its property name. Renaming a property therefore changes the key
        /// it reads, and the entry in Strings.resx must be renamed to match, or the property
        /// returns null.
        /// </summary>
        internal static string ArchivingError { get { return ResourceManager.GetString(nameof(ArchivingError)); } }
        internal static string CannotSetProperty { get { return ResourceManager.GetString(nameof(CannotSetProperty)); } }
        /// <summary>
        /// Full weekday names. They are listed in alphabetical order of property name, not week
        /// order, so their position here carries no meaning.
        /// </summary>
        internal static string DayFriday { get { return ResourceManager.GetString(nameof(DayFriday)); } }
        internal static string DayMonday { get { return ResourceManager.GetString(nameof(DayMonday)); } }
        internal static string DaySaturday { get { return ResourceManager.GetString(nameof(DaySaturday)); } }
        /// <summary>
        /// Abbreviated weekday names, each keyed by a three-letter abbreviation after DayShort.
        /// </summary>
        internal static string DayShortFri { get { return ResourceManager.GetString(nameof(DayShortFri)); } }
        internal static string DayShortMon { get { return ResourceManager.GetString(nameof(DayShortMon)); } }
        internal static string DayShortSat { get { return ResourceManager.GetString(nameof(DayShortSat)); } }
        internal static string DayShortSun { get { return ResourceManager.GetString(nameof(DayShortSun)); } }
        internal static string DayShortThu { get { return ResourceManager.GetString(nameof(DayShortThu)); } }
        internal static string DayShortTue { get { return ResourceManager.GetString(nameof(DayShortTue)); } }
        internal static string DayShortWed { get { return ResourceManager.GetString(nameof(DayShortWed)); } }
        internal static string DaySunday { get { return ResourceManager.GetString(nameof(DaySunday)); } }
        internal static string DayThursday { get { return ResourceManager.GetString(nameof(DayThursday)); } }
        internal static string DayTuesday { get { return ResourceManager.GetString(nameof(DayTuesday)); } }
        internal static string DayWednesday { get { return ResourceManager.GetString(nameof(DayWednesday)); } }
        internal static string InvalidFilePath { get { return ResourceManager.GetString(nameof(InvalidFilePath)); } }
        /// <summary>
        /// Level names, one per property. No string is cached, so each read does a fresh lookup and
        /// a change of UI culture shows on the next read.
        /// </summary>
        internal static string LevelAll { get { return ResourceManager.GetString(nameof(LevelAll)); } }
        internal static string LevelConfig { get { return ResourceManager.GetString(nameof(LevelConfig)); } }
        internal static string LevelDebug { get { return ResourceManager.GetString(nameof(LevelDebug)); } }
        internal static string LevelException { get { return ResourceManager.GetString(nameof(LevelException)); } }
        internal static string LevelInfo { get { return ResourceManager.GetString(nameof(LevelInfo)); } }
        internal static string LevelNone { get { return ResourceManager.GetString(nameof(LevelNone)); } }
        internal static string LevelVerbose { get { return ResourceManager.GetString(nameof(LevelVerbose)); } }
        internal static string LevelWarning { get { return ResourceManager.GetString(nameof(LevelWarning)); } }
        /// <summary>
        /// Full month names, again in alphabetical rather than calendar order.
        /// </summary>
        internal static string MonthApril { get { return ResourceManager.GetString(nameof(MonthApril)); } }
        internal static string MonthAugust { get { return ResourceManager.GetString(nameof(MonthAugust)); } }
        internal static string MonthDecember { get { return ResourceManager.GetString(nameof(MonthDecember)); } }
        internal static string MonthFebruary { get { return ResourceManager.GetString(nameof(MonthFebruary)); } }
        internal static string MonthJanuary { get { return ResourceManager.GetString(nameof(MonthJanuary)); } }
        internal static string MonthJuly { get { return ResourceManager.GetString(nameof(MonthJuly)); } }
        internal static string MonthJune { get { return ResourceManager.GetString(nameof(MonthJune)); } }
        internal static string MonthMarch { get { return ResourceManager.GetString(nameof(MonthMarch)); } }
        internal static string MonthMay { get { return ResourceManager.GetString(nameof(MonthMay)); } }
        internal static string MonthNovember { get { return ResourceManager.GetString(nameof(MonthNovember)); } }
        internal static string MonthOctober { get { return ResourceManager.GetString(nameof(MonthOctober)); } }
        internal static string MonthSeptember { get { return ResourceManager.GetString(nameof(MonthSeptember)); } }
        /// <summary>
        /// Abbreviated month names, keyed by a three-letter abbreviation after MonthShort. Like the
        /// other properties, they return the neutral text when the current culture has no
        /// translation.
        /// </summary>
        internal static string MonthShortApr { get { return ResourceManager.GetString(nameof(MonthShortApr)); } }
        internal static string MonthShortAug { get { return ResourceManager.GetString(nameof(MonthShortAug)); } }
        internal static string MonthShortDec { get { return ResourceManager.GetString(nameof(MonthShortDec)); } }
        internal static string MonthShortFeb { get { return ResourceManager.GetString(nameof(MonthShortFeb)); } }
        internal static string MonthShortJan { get { return ResourceManager.GetString(nameof(MonthShortJan)); } }
        internal static string MonthShortJul { get { return ResourceManager.GetString(nameof(MonthShortJul)); } }
        internal static string MonthShortJun { get { return ResourceManager.GetString(nameof(MonthShortJun)); } }
        internal static string MonthShortMar { get { return ResourceManager.GetString(nameof(MonthShortMar)); } }
        internal static string MonthShortMay { get { return ResourceManager.GetString(nameof(MonthShortMay)); } }
        internal static string MonthShortNov { get { return ResourceManager.GetString(nameof(MonthShortNov)); } }
        internal static string MonthShortOct { get { return ResourceManager.GetString(nameof(MonthShortOct)); } }
        internal static string MonthShortSep { get { return ResourceManager.GetString(nameof(MonthShortSep)); } }
    }
}
