using System.Resources;

namespace BraneRix.Logging.Resources
{
    /// <summary>
    /// The logging framework's strings, read from Strings.resx (embedded as
    /// BraneRix.Logging.Resources.Strings.resources).
    /// </summary>
    internal static class Strings
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("BraneRix.Logging.Resources.Strings", typeof(Strings).Assembly));

        internal static string ArchivingError => ResourceManager.GetString(nameof(ArchivingError));
        internal static string CannotSetProperty => ResourceManager.GetString(nameof(CannotSetProperty));
        internal static string DayFriday => ResourceManager.GetString(nameof(DayFriday));
        internal static string DayMonday => ResourceManager.GetString(nameof(DayMonday));
        internal static string DaySaturday => ResourceManager.GetString(nameof(DaySaturday));
        internal static string DayShortFri => ResourceManager.GetString(nameof(DayShortFri));
        internal static string DayShortMon => ResourceManager.GetString(nameof(DayShortMon));
        internal static string DayShortSat => ResourceManager.GetString(nameof(DayShortSat));
        internal static string DayShortSun => ResourceManager.GetString(nameof(DayShortSun));
        internal static string DayShortThu => ResourceManager.GetString(nameof(DayShortThu));
        internal static string DayShortTue => ResourceManager.GetString(nameof(DayShortTue));
        internal static string DayShortWed => ResourceManager.GetString(nameof(DayShortWed));
        internal static string DaySunday => ResourceManager.GetString(nameof(DaySunday));
        internal static string DayThursday => ResourceManager.GetString(nameof(DayThursday));
        internal static string DayTuesday => ResourceManager.GetString(nameof(DayTuesday));
        internal static string DayWednesday => ResourceManager.GetString(nameof(DayWednesday));
        internal static string InvalidFilePath => ResourceManager.GetString(nameof(InvalidFilePath));
        internal static string LevelAll => ResourceManager.GetString(nameof(LevelAll));
        internal static string LevelConfig => ResourceManager.GetString(nameof(LevelConfig));
        internal static string LevelDebug => ResourceManager.GetString(nameof(LevelDebug));
        internal static string LevelException => ResourceManager.GetString(nameof(LevelException));
        internal static string LevelInfo => ResourceManager.GetString(nameof(LevelInfo));
        internal static string LevelNone => ResourceManager.GetString(nameof(LevelNone));
        internal static string LevelVerbose => ResourceManager.GetString(nameof(LevelVerbose));
        internal static string LevelWarning => ResourceManager.GetString(nameof(LevelWarning));
        internal static string MonthApril => ResourceManager.GetString(nameof(MonthApril));
        internal static string MonthAugust => ResourceManager.GetString(nameof(MonthAugust));
        internal static string MonthDecember => ResourceManager.GetString(nameof(MonthDecember));
        internal static string MonthFebruary => ResourceManager.GetString(nameof(MonthFebruary));
        internal static string MonthJanuary => ResourceManager.GetString(nameof(MonthJanuary));
        internal static string MonthJuly => ResourceManager.GetString(nameof(MonthJuly));
        internal static string MonthJune => ResourceManager.GetString(nameof(MonthJune));
        internal static string MonthMarch => ResourceManager.GetString(nameof(MonthMarch));
        internal static string MonthMay => ResourceManager.GetString(nameof(MonthMay));
        internal static string MonthNovember => ResourceManager.GetString(nameof(MonthNovember));
        internal static string MonthOctober => ResourceManager.GetString(nameof(MonthOctober));
        internal static string MonthSeptember => ResourceManager.GetString(nameof(MonthSeptember));
        internal static string MonthShortApr => ResourceManager.GetString(nameof(MonthShortApr));
        internal static string MonthShortAug => ResourceManager.GetString(nameof(MonthShortAug));
        internal static string MonthShortDec => ResourceManager.GetString(nameof(MonthShortDec));
        internal static string MonthShortFeb => ResourceManager.GetString(nameof(MonthShortFeb));
        internal static string MonthShortJan => ResourceManager.GetString(nameof(MonthShortJan));
        internal static string MonthShortJul => ResourceManager.GetString(nameof(MonthShortJul));
        internal static string MonthShortJun => ResourceManager.GetString(nameof(MonthShortJun));
        internal static string MonthShortMar => ResourceManager.GetString(nameof(MonthShortMar));
        internal static string MonthShortMay => ResourceManager.GetString(nameof(MonthShortMay));
        internal static string MonthShortNov => ResourceManager.GetString(nameof(MonthShortNov));
        internal static string MonthShortOct => ResourceManager.GetString(nameof(MonthShortOct));
        internal static string MonthShortSep => ResourceManager.GetString(nameof(MonthShortSep));
    }
}
