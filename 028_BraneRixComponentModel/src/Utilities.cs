/*
 * Static helpers for file probing, data-folder resolution, culture-aware and invariant conversions
 * of numbers, dates and durations, stream copying, chart tick labels, localized labels for device
 * events and recording states, and per-UI-culture rewriting of stored label text. Apart from the
 * filename mask field, which NextAvailableFilename passes into GetNextFileName, the methods keep
 * no state between calls. GetDataPath drives CreatePath, which asks PathIsWritable and
 * CanWriteToLocation before it may create the folder. FixTranslationText normalizes the text once
 * and then hands it to at most one culture-specific rewrite table, chosen from the current
 * thread's UI culture.
 */
namespace BraneRix.ComponentModel
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Globalization;
    using System.Threading;
    using System.Diagnostics;
    using BraneRix.CommonStrings;
    using System.Security.AccessControl;
    using System.Security.Principal;

    public sealed partial class Utilities
    {
        /// <summary>
        /// Mask inserted into a taken filename to number it. It must contain a {0} index
        /// placeholder, because GetNextFileName rejects any pattern that string.Format leaves
        /// unchanged. The field is a non-readonly static, so assigning it changes every later
        /// NextAvailableFilename call in the process.
        /// </summary>
        static string DefaultNewFileNameFormat = NextAvailableFilenameMaskString;
        #region File operations

        /// <summary>
        /// Bit flags that callers combine with |. GetDataPath tries the location flags in the fixed
        /// order CommonAppData, AppData, LocalAppData, whatever order they are combined in. If none
        /// of the three is set, no location is assumed and GetDataPath returns an empty string.
        /// </summary>
        [Flags]
        public enum DataPathOptions
        {
            /// <summary>
            /// Create path folder hyerarchy if it doesn't exist
            /// </summary>
            CreateFolder = 0x01,

            /// <summary>
            /// Create path in CommonApplicationData (Default: AppData)
            /// </summary>
            CommonAppData = 0x02,

            /// <summary>
            /// Create path in AppData (Default: AppData)
            /// </summary>
            AppData = 0x04,

            /// <summary>
            /// Add Company name to the path (Company -> Product -> Version name)
            /// </summary>
            UseCompanyPathName = 0x08,

            /// <summary>
            /// Return empty string if cannot write to the folder
            /// </summary>
            FailOnDenyWrite = 0x10,

            /// <summary>
            /// GetDataPath tries this last, after CommonAppData and AppData. In CreatePath it
            /// resolves through the same LOCALAPPDATA variable as AppData.
            /// </summary>
            LocalAppData = 0x20,
        }

        /// <summary>
        /// Returns false for a missing file. For an existing file, a GetAccessControl call that
        /// returns normally counts as readable. Only UnauthorizedAccessException is caught, so any
        /// other exception from that call reaches the caller.
        /// </summary>
        public static bool HasReadAccessToFile(string path)
        {
            // Stays false for a missing file and for an access failure whose message lacks the
            // read-only wording.
            bool hasAccess = false;

            FileInfo fileInfo = new FileInfo(path);
            if (fileInfo.Exists)
            {
                try
                {
                    var rules = fileInfo.GetAccessControl(); // NOTE: May NOT throw exception when restricted!
                    hasAccess = true;
                }
                catch (UnauthorizedAccessException ua)
                {
                    // An UnauthorizedAccessException whose message says "read-only" still counts
                    // as readable; a denied access does not. The match depends on the message
                    // language.
                    if (ua.Message.Contains("read-only"))
                    {
                        hasAccess = true;
                    }
                }
            }

            return hasAccess;
        }

        /// <summary>
        /// Probes by opening the file for reading with FileShare.None. If any other handle is open,
        /// the open fails with IOException and the file counts as in use. A missing file counts as
        /// not in use. Exceptions other than IOException, such as UnauthorizedAccessException, are
        /// not caught and reach the caller.
        /// </summary>
        public static bool IsFileInUse(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }

            // Starts as true, so a caught IOException leaves the answer at in use.
            bool fileInUse = true;
            try
            {
                FileStream fileStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None);
                // Closing at once releases the exclusive handle, so the probe itself does not keep
                // the file locked for other callers.
                fileStream.Close();
                fileInUse = false;
            }
            catch (IOException)
            {
            }
            return fileInUse;
        }
        
        /// <summary>
        /// Windows shell import. No CharSet is given, so the default ANSI string marshaling applies
        /// to the path argument.
        /// </summary>
        [DllImport("shlwapi.dll")]
        private static extern bool PathIsNetworkPath(string path);

        /// <summary>
        /// Wrapper so callers do not touch the native import. The shell function applies its own
        /// rules, so a UNC path such as \\server\share\file is reported as a network path.
        /// </summary>
        public static bool IsNetworkPath(string path)
        {
            return PathIsNetworkPath(path);
        }

        /// <summary>
        /// Decides from IntPtr.Size, the pointer width of the running process: 8 bytes gives true
        /// and 4 bytes gives false.
        /// </summary>
        public static bool Is64BitOS
        {
            get
            {
                return (IntPtr.Size == 8);
            }
        }

        /// <summary>
        /// Returns path unchanged if no file exists there. Otherwise it builds a pattern by
        /// inserting DefaultNewFileNameFormat before the extension, or appending it when there is
        /// none, and lets GetNextFileName find a free index. Example: for C:\logs\run.csv the mask
        /// goes in just before .csv, so the numbered name keeps the .csv extension. Only files are
        /// checked, so a directory with the same name does not count as taken.
        /// </summary>
        public static string NextAvailableFilename(string path)
        {
            // Short-cut if already available
            if (!File.Exists(path))
            {
                return path;
            }

            // If path has extension then insert the number pattern just before the extension and return next filename
            if (Path.HasExtension(path))
            {
                // LastIndexOf is used because the extension text could also appear earlier in the
                // path. The last occurrence is the real extension.
                return GetNextFileName(path.Insert(path.LastIndexOf(Path.GetExtension(path)), DefaultNewFileNameFormat));
            }

            // Otherwise just append the pattern to the path and return next filename
            return GetNextFileName(path + DefaultNewFileNameFormat);
        }

        /// <summary>
        /// Finds a free index for a {0} pattern in O(log n) existence checks: it tries index 1,
        /// then doubles to bracket the first free index, then binary-searches inside the bracket.
        /// It assumes taken names form an unbroken run 1..n. If there are gaps, it still returns a
        /// free index directly after a taken one, though not necessarily the lowest free index. The
        /// whole path is the format string, so any other brace in it makes string.Format throw
        /// FormatException.
        /// </summary>
        private static string GetNextFileName(string pattern)
        {
            // Formatting with 1 both produces the first candidate and tests the pattern. If the
            // text is unchanged, there was no {0} to fill.
            string tmp = string.Format(pattern, 1);
            if (tmp == pattern)
            {
                // Raised before any file check, so a mask without a placeholder fails on the first
                // name collision rather than looping.
                throw new ArgumentException("The pattern must include an index place-holder", "pattern");
            }

            if (!File.Exists(tmp))
            {
                // The common case: only the base name was taken, so the first numbered name is
                // returned after a single extra check.
                return tmp; // short-circuit if no matches
            }

            int min = 1, max = 2; // min is inclusive, max is exclusive/untested

            // Doubling phase: each hit moves min up to max and doubles max. Example with pattern
            // log{0}.csv and log1 to log5 present: probes 2 (taken), 4 (taken) and 8 (free) leave
            // min=4 and max=8.
            while (File.Exists(string.Format(pattern, max)))
            {
                min = max;
                max *= 2;
            }

            // Binary phase: halves the gap while the name at min stays taken and the name at max
            // stays free. Continuing the example, pivot 6 is free so max=6, then pivot 5 is taken
            // so min=5. Now max equals min+1 and the loop stops.
            while (max != min + 1)
            {
                int pivot = (max + min) / 2;
                if (File.Exists(string.Format(pattern, pivot)))
                {
                    min = pivot;
                }
                else
                {
                    max = pivot;
                }
            }

            // max is the first free index after the last taken one found, so the example returns
            // log6.csv.
            return string.Format(pattern, max);
        }

        /// <summary>
        /// Strips invalid filename characters and replaces them with replacement string.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="replace">The replace.</param>
        /// <returns></returns>
        public static string GetValidFileName(string filename, string replace)
        {
            // Each character in the platform's invalid filename set is replaced by replace, so an
            // empty replace simply removes them. On Windows both slash characters are in that set,
            // so the result is a single name rather than a path. Example: with replace "_", a?b:c
            // becomes a_b_c.
            char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();
            foreach (char invalid in invalidChars)
            {
                filename = filename.Replace(new string(invalid,1), replace);
            }

            return filename;
        }

        /// <summary>
        /// Builds a relative path from subfolder, or Company\ApplicationNameWithVersion\subfolder
        /// when UseCompanyPathName is set. It then tries CommonAppData, AppData and LocalAppData in
        /// that order and returns the first non-empty result. CreatePath returns empty only when
        /// FailOnDenyWrite is set and the root fails the write test. Without that flag, the first
        /// location flag that is set always wins. Example: CommonAppData | AppData |
        /// FailOnDenyWrite falls back to the AppData result when the ProgramData root cannot be
        /// written.
        /// </summary>
        public static string GetDataPath(string subfolder, DataPathOptions options)
        {
            // Append Company, Product Name and Version to the path
            string path = subfolder;
            string storageLocation = string.Empty;

            if ((options & DataPathOptions.UseCompanyPathName) == DataPathOptions.UseCompanyPathName)
            {            
                // Company and ApplicationNameWithVersion come from the shared supplier constants.
                // subfolder is appended afterwards, so it ends up deepest.
                path = Path.Combine(Constants.SupplierInfo.Company, Constants.SupplierInfo.ApplicationNameWithVersion);
                path = Path.Combine(path, subfolder);
            }

            if ((options & DataPathOptions.CommonAppData) == DataPathOptions.CommonAppData)
            {
                storageLocation = CreatePath(Environment.SpecialFolder.CommonApplicationData, path, options);
                if (!string.IsNullOrEmpty(storageLocation))
                {
                    return storageLocation;
                }
            }

            if ((options & DataPathOptions.AppData) == DataPathOptions.AppData)
            {
                storageLocation = CreatePath(Environment.SpecialFolder.ApplicationData, path, options);
                if (!string.IsNullOrEmpty(storageLocation))
                {
                    return storageLocation;
                }
            }

            if ((options & DataPathOptions.LocalAppData) == DataPathOptions.LocalAppData)
            {
                storageLocation = CreatePath(Environment.SpecialFolder.LocalApplicationData, path, options);
                if (!string.IsNullOrEmpty(storageLocation))
                {
                    return storageLocation;
                }
            }
            // Reached when no location flag is set or every candidate was rejected by the write
            // test.
            return string.Empty;
        }

        /// <summary>
        /// Resolves the root from environment variables before the special-folder API: ProgramData
        /// for CommonApplicationData, and LOCALAPPDATA for every other folder. So AppData and
        /// LocalAppData share a root whenever LOCALAPPDATA is set. The write test runs on the root,
        /// not on fullpath. fullpath is returned whether or not the folder could be created.
        /// </summary>
        private static string CreatePath(Environment.SpecialFolder targetFolder, string path, DataPathOptions options)
        {
            string storageLocation = string.Empty;
            
            if (targetFolder == Environment.SpecialFolder.CommonApplicationData)
            {
                storageLocation = Environment.GetEnvironmentVariable("ProgramData");
            }
            else
            {
                storageLocation = Environment.GetEnvironmentVariable("LOCALAPPDATA");
            }

            if (string.IsNullOrEmpty(storageLocation))
            {
                // Used only when the environment variable is missing or empty.
                // Environment.GetFolderPath then supplies the folder for the requested
                // SpecialFolder value.
                storageLocation = Environment.GetFolderPath(targetFolder);
            }

            // Target folder + add path... (Common Data / Company Name / Product Name / Version)
            string fullpath = Path.Combine(storageLocation, path);

            // pathOk is false only when FailOnDenyWrite is set and writing a probe file into the
            // root failed. That is the single case that yields an empty string here.
            bool pathOk = PathIsWritable(storageLocation, options);

            if (!pathOk)
            {
                if ((options & DataPathOptions.FailOnDenyWrite) == DataPathOptions.FailOnDenyWrite)
                {
                    return string.Empty;
                }
            }
            else
            {
                // The folder is created only for a root that passed or skipped the write test, and
                // only when CreateFolder is set.
                CreatePath(fullpath, options);
            }

            return fullpath;
        }

        /// <summary>
        /// Creates the whole folder chain when CreateFolder is set. Any failure is swallowed, so
        /// callers cannot rely on the returned path existing.
        /// </summary>
        private static void CreatePath(string fullpath, DataPathOptions options)
        {
            if ((options & DataPathOptions.CreateFolder) == DataPathOptions.CreateFolder)
            {
                try
                {
                    Directory.CreateDirectory(fullpath);
                }
                catch // Just catch if fails ...
                {
                }
            }
        }

        /// <summary>
        /// Without FailOnDenyWrite the || short-circuits to true, so no probe file is written. With
        /// the flag set, the answer comes from CanWriteToLocation.
        /// </summary>
        private static bool PathIsWritable(string PathToCheck, DataPathOptions options)
        {
            return ((options & DataPathOptions.FailOnDenyWrite) != DataPathOptions.FailOnDenyWrite || CanWriteToLocation(PathToCheck));
        }

        /// <summary>
        /// Converts the gender to its display text.
        /// </summary>
        /// <param name="gender">The gender.</param>
        /// <returns></returns>
        public static string GenderToString(GenderType gender)
        {
            // Any value other than Male or Female, including numeric values that name no enum
            // member, maps to the Unknown text.
            switch (gender)
            {
                case GenderType.Male:
                    return CommonStrings.Strings.Male;
                case GenderType.Female:
                    return CommonStrings.Strings.Female;
                default:
                    return CommonStrings.Strings.Unknown;

            }
        }

        /// <summary>
        /// Tests writability by creating canwrite.tmp in path, closing it and deleting it. Any
        /// exception gives false: a missing folder, denied access, a failed delete, or a bad path
        /// string. True means this process could create and remove a file there at that moment.
        /// </summary>
        public static bool CanWriteToLocation(string path)
        {
            string testFileName = Path.Combine(path, "canwrite.tmp");

            try
            {
                // FileMode.CreateNew throws if canwrite.tmp already exists, so a probe file left
                // behind also yields false.
                FileStream fs = new FileStream(testFileName, FileMode.CreateNew, FileAccess.Write);
                fs.Close();
                File.Delete(testFileName);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Fixes the decimal separator from the current culture
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double LocaleIndependentDouble(string data)
        {
            // Both '.' and ',' are forced to the current culture's decimal separator, so either
            // one is read as the decimal point. Example in a culture that uses ',': 3.5 becomes
            // 3,5 and parses as 3.5. Text that also carries a grouping separator, such as 1,234.5,
            // ends up with two decimal points, and Double.Parse throws FormatException.
            data = data.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            data = data.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            return Double.Parse(data);
        }

        /// <summary>
        /// The invariant culture always writes '.' as the decimal point and no grouping, which is
        /// the form DoubleStringToValue and TryParseInvariant read back.
        /// </summary>
        public static string DoubleValueToString(Double val)
        {
            return val.ToString(CultureInfo.InvariantCulture);
        }

        public static double DoubleStringToValue(string doubleVal)
        {
            return Convert.ToDouble(doubleVal.Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Uses the same comma handling as DoubleStringToValue but reports failure through the
        /// return value instead of throwing. NumberStyles.Any also accepts surrounding whitespace,
        /// signs, parentheses, exponents and a currency symbol. On failure, value is set to 0.
        /// </summary>
        public static bool TryParseInvariant(string text, out double value)
        {
            string normalized = text.Replace(',', '.');
            return double.TryParse(normalized, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Invariant-culture output uses a month/day/year and 24-hour layout that is the same on
        /// every machine, and DateTimeFromString parses it back. The DateTimeKind of the value is
        /// not written.
        /// </summary>
        public static string DateTimeToString(DateTime val)
        {
            return val.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A null value gives an empty string rather than throwing. Otherwise the output matches
        /// the non-nullable overload.
        /// </summary>
        public static string DateTimeToString(DateTime? val)
        {
            if (!val.HasValue)
            {
                return string.Empty;
            }

            return val.Value.ToString(CultureInfo.InvariantCulture);
        }
        
        /// <summary>
        /// Reads the invariant layout produced by DateTimeToString. Text in another culture's
        /// day/month order may be misread or may throw FormatException.
        /// </summary>
        public static DateTime DateTimeFromString(String val)
        {
            return Convert.ToDateTime(val, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gives the share of span covered by coverageSpan as a whole percentage; the int cast
        /// truncates toward zero. Example: a span of 2 h with 30 min coverage gives 0.25, written
        /// as 25 followed by the localized percent sign, and 0.999 shows as 99.
        /// </summary>
        public static string GetCoverageString(TimeSpan span, TimeSpan coverageSpan)
        {
            double perc = coverageSpan.TotalSeconds / span.TotalSeconds;
            // A 0/0 division, with both spans zero, yields NaN, which is shown as 0.
            if (Double.IsNaN(perc))
            {
                perc = 0;
            }

            return ((int)(perc * 100)).ToString() + CommonStrings.Strings.PercentageSign;
        }

        /// <summary>
        /// Shorthand for the three-argument overload without fractional seconds.
        /// </summary>
        public static string TimespanToFormatText(TimeSpan span, bool includeSeconds)
        {
            return TimespanToFormatText(span, includeSeconds, false);
        }


        /// <summary>
        /// Null gives an empty string. A value is formatted exactly like the non-nullable overload.
        /// </summary>
        public static string TimespanToFormatText(TimeSpan? span, bool includeSeconds)
        {
            if (span != null)
            {
                return TimespanToFormatText(span.Value, includeSeconds, false);
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Joins only the non-zero parts: days followed by ':', hours with 'h', minutes with 'm',
        /// and seconds with 's' when includeSeconds is set. Example: 1 day 2 h 3 min 4.2 s with
        /// includeSeconds gives 1:2h3m04s, and with includeFractions as well gives 1:2h3m04.2s. A
        /// zero span gives an empty string, as does a span under a minute when includeSeconds is
        /// off.
        /// </summary>
        public static string TimespanToFormatText(TimeSpan span, bool includeSeconds, bool includeFractions)
        {
            string str = String.Empty;

            //Days
            if (span.Days > 0)
            {
                // Whole days only, followed by a colon. Hours and minutes that follow carry their
                // own unit letters.
                str += span.Days.ToString() + ":";
            }
            //Hours
            if (span.Hours > 0)
            {
                str += span.Hours.ToString() + "h";
            }
            // minutes
            if (span.Minutes > 0)
            {
                str += span.Minutes.ToString() + "m";
            }

            //seconds
            if (includeSeconds)
            {
                // "00.##" keeps up to two fraction digits, written with the current culture's
                // separator, while "00" rounds to whole seconds.
                string secondFormatter = (includeFractions ? "00.##" : "00");

                // The remainder of TotalSeconds is used rather than the Seconds component, so
                // fractions survive. Example: 125.25 s gives 5.25.
                double seconds = span.TotalSeconds % 60;
                // Remainders of at least one second are printed padded to two digits, so 5 s shows
                // as 05s.
                if (seconds >= 1)
                {
                    str += seconds.ToString(secondFormatter) + "s" + " ";
                }
                else if (span.TotalSeconds > 0 && span.TotalSeconds < 1)
                {
                    str += seconds.ToString("0.0") + "s" + " ";
                }
            }

            //trim
            str = str.TrimEnd();
            return str;
        }

        /// <summary>
        /// Returns a user friendly time span (in minutes or hours) text of the specified timespan
        /// </summary>
        /// <param name="span"></param>
        /// <returns></returns>
        public static string TimeSpanToText(TimeSpan span)
        {
            string result;
            // Thresholds: at least one hour is shown in hours, under 60 seconds in seconds, and
            // everything between in minutes. Each value is rounded to two decimals in the current
            // culture. Examples: 90 s gives 1.5m, 5400 s gives 1.5h, and 3599 s gives 59.98m.
            if (span.TotalHours >= 1)
            {
                var val = Math.Round(span.TotalHours, 2);
                result = val.ToString(CultureInfo.CurrentCulture) + "h";
            }
            else if (span.TotalSeconds < 60)
            {
                var val = Math.Round(span.TotalSeconds, 2);
                result = val.ToString(CultureInfo.CurrentCulture) + "s";
            }
            else
            {
                var val = Math.Round(span.TotalMinutes, 2);
                result = val.ToString(CultureInfo.CurrentCulture) + "m";
            }
            return result;
        }

        /// <summary>
        /// Converts a text type of a timespan into a TimeSpan object
        /// Timespan is assumed to have that last character as the identifier. 
        /// Currently 's', 'm', 'h' and 'd' are supported.
        /// default is 's' (when no identifier specified)
        /// </summary>
        /// <param name="timeSpanText"></param>
        /// <returns></returns>
        public static TimeSpan TextToTimeSpan(string timeSpanText)
        {
            // Default value: 10 secs
            return TextToTimeSpan(timeSpanText, TimeSpan.FromSeconds(10.0));
        }

        /// <summary>
        /// Null or empty text gives a zero span, not defaultDuration; defaultDuration is returned
        /// only when the conversion throws. A trailing letter is the unit, matched
        /// case-insensitively through ToLower: s, m, h or d. Any other trailing letter is stripped
        /// but matches no case, so the span stays zero. The number is parsed in the current
        /// culture. Examples: 1.5h in a '.' culture gives 90 minutes, 45 gives 45 seconds, and abc
        /// fails to parse and gives defaultDuration.
        /// </summary>
        public static TimeSpan TextToTimeSpan(string timeSpanText, TimeSpan defaultDuration)
        {
            // If no text -> zero duration
            TimeSpan str = TimeSpan.FromSeconds(0.0);

            if (!string.IsNullOrEmpty(timeSpanText))
            {
                try
                {
                    // Fetch last character from the text
                    char lastCharacter = timeSpanText.ToLower()[timeSpanText.Length - 1];
                    
                    // If last character is a letter -> Get rid of the unit character
                    if (Char.IsLetter(lastCharacter))
                    {
                        // Only one character is removed, so a multi-letter unit such as min leaves
                        // mi behind, parsing fails, and the fallback is returned.
                        timeSpanText = timeSpanText.Substring(0, timeSpanText.Length - 1);
                    }

                    // Convert string to number (from time span)
                    double timespanValue = Double.Parse(timeSpanText, CultureInfo.CurrentCulture);

                    // Last character of the text is also a unit of time -> get the specified amount of time.  Else -> Seconds
                    if (Char.IsLetter(lastCharacter))
                    {
                        // Only the four unit letters are handled. An unrecognized letter leaves
                        // str at zero rather than falling back.
                        switch (lastCharacter)
                        {
                            case 's':
                                str = TimeSpan.FromSeconds(timespanValue);
                                break;

                            case 'm':
                                str = TimeSpan.FromMinutes(timespanValue);
                                break;

                            case 'h':
                                str = TimeSpan.FromHours(timespanValue);
                                break;

                            case 'd':
                                str = TimeSpan.FromDays(timespanValue);
                                break;
                        }
                    }
                    else
                    {
                        // A number with no unit letter is taken as seconds.
                        str = TimeSpan.FromSeconds(timespanValue);
                    }

                }
                catch (Exception)
                {
                    // Any failure returns the caller's fallback. That includes FormatException or
                    // OverflowException from parsing, and overflow from TimeSpan.FromX on a huge
                    // value.
                    return defaultDuration;
                }
            }
            return str;
        }

        /// <summary>
        /// Counts the whole days between now and midnight of time's date, so the label depends on
        /// the calendar day rather than on a 24-hour distance. Example: 23:00 yesterday, viewed at
        /// 01:00 today, is 1 day 1 h after yesterday's midnight, so Days is 1 and the label is
        /// Yesterday. Days 0 to 9 each have their own localized label. The time part uses the
        /// current culture's long or short time pattern.
        /// </summary>
        public static string DateTimeToText(DateTime time, bool includeSeconds)
        {
            //Get the Date time Now.
            DateTime presentDateTime = DateTime.Now;
            //Subtract the date time, which you have to convert to string.
            TimeSpan tsDateTime = presentDateTime - time.Date;
            //If the Date as today.
            string timeString = includeSeconds ? time.ToLongTimeString() : time.ToShortTimeString();
            if (tsDateTime.Days == 0)
            {
                return CommonStrings.Strings.Today + " " + timeString;
            }
            else if (tsDateTime.Days == 1)
            {
                return CommonStrings.Strings.Yesterday + " " + timeString;
            }
            else if (tsDateTime.Days == 2)
            {
                return CommonStrings.Strings.TwoDaysAgo + " " + timeString;
            }
            else if (tsDateTime.Days == 3)
            {
                return CommonStrings.Strings.ThreeDaysAgo + " " + timeString;
            }
            else if (tsDateTime.Days == 4)
            {
                return CommonStrings.Strings.FourDaysAgo + " " + timeString;
            }
            else if (tsDateTime.Days == 5)
            {
                return CommonStrings.Strings.FiveDaysAgo + " " + timeString;
            }
            else if (tsDateTime.Days == 6)
            {
                return CommonStrings.Strings.SixDaysAgo + " " + timeString;
            }
            else if (tsDateTime.Days == 7)
            {
                return CommonStrings.Strings.SevenDaysAgo + " " + timeString;
            }
            else if (tsDateTime.Days == 8)
            {
                return CommonStrings.Strings.EightDaysAgo + " " + timeString;
            }
            else if (tsDateTime.Days == 9)
            {
                return CommonStrings.Strings.NineDaysAgo + " " + timeString;
            }

            // Ten or more days back falls back to the current culture's short date plus the same
            // time text.
            return time.ToShortDateString() + " " + timeString;
        }

        #endregion

        #region General

        /// <summary>
        /// Logs the exception.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <param name="logger">The Logger Instance</param>
        public static void LogException(Exception ex, ILogger logger, string category)
        {
            // A null logger makes the call a no-op. Only the top-level message and stack trace are
            // passed on, not inner exceptions.
            if (logger != null)
            {                
                logger.Error(ex.Message, category, ex.StackTrace);                
            }
        }

        /// <summary>
        /// Rounds the elapsed time up to whole epochs, so any partial epoch counts as the next
        /// number. Example: with 30 s epochs, 90 s elapsed gives 3 and 91 s gives 4. At startTime
        /// exactly the result is 0. Times before startTime give 0 or negative numbers, for example
        /// -40 s gives -1.
        /// </summary>
        public static int CalculateEpochNumber(DateTime currentime, DateTime startTime, TimeSpan epochDuration)
        {
            TimeSpan timePassedFromStart = currentime - startTime;
            return (int)Math.Ceiling( timePassedFromStart.TotalSeconds/epochDuration.TotalSeconds );
        }
                        
        #endregion

        #region Files & folders
        /// <summary>
        /// Starts Explorer with the folder as its argument; the format call passes the folder text
        /// unchanged. Any failure to start the process is swallowed, so the caller gets no result.
        /// </summary>
        public static void BrowseToFolder(string folder)
        {
            try
            {
                Process.Start("explorer", string.Format("{0}", folder));
            }
            catch (Exception) 
            { }
        }

        /// <summary>
        /// The /select, switch makes Explorer open the containing folder with the file highlighted.
        /// Errors starting Explorer are swallowed.
        /// </summary>
        public static void BrowseToFile(string filePath)
        {
            try
            {
                string param = "/select, " + filePath;
                Process.Start("explorer", param);
            }
            catch
            { }
        }

        /// <summary>
        /// Hands the path straight to Process.Start. Every exception is swallowed, so a failure to
        /// open is silent.
        /// </summary>
        public static void OpenFile(string filePath)
        {
            try
            {
                Process.Start(filePath);
            }
            catch (Exception)
            { }
        }
        #endregion

        #region CopyStream

        /// <summary>
        /// Keeps calling Read until exactly count bytes are stored from buffer[offset], because a
        /// single Read may return fewer bytes than requested. A return of 0 before that means the
        /// stream ended early, which is reported as IOException. A count of 0 returns 0 without
        /// reading. On a normal return the result always equals count.
        /// </summary>
        public static int ReadFromStream(Stream input, byte[] buffer, int offset, int count)
        {
            int read = 0;
            while (read < count)
            {
                int chunk = input.Read(buffer, offset + read, count - read);
                if (chunk == 0)
                {
                    throw new IOException("Unexpected end of stream");
                }
                read += chunk;
            }
            return read;
        }

        /// <summary>
        /// Copies in 4096-byte chunks until the input ends or maxBytes have been written; a
        /// maxBytes of -1 means no limit. When a chunk would pass the limit, only its first part is
        /// written, and the loop stops because fewer bytes were written than read. Example:
        /// maxBytes 5000 writes 4096 bytes, then 904 of the next chunk, and returns 5000. If the
        /// limit falls exactly on a chunk boundary and more input remains, one extra chunk is read
        /// and discarded. The result is the number of bytes written.
        /// </summary>
        public static long CopyStream(Stream input, Stream output, long maxBytes)
        {
            long bytesCopied = 0;
            var buffer = new byte[4096];
            int read;
            var bytesToCopy = 0;
            do
            {
                read = input.Read(buffer, 0, buffer.Length);
                // End of input: a zero-byte read ends the copy before any limit arithmetic.
                if (read == 0)
                {
                    break;
                }
                if (maxBytes != -1 && bytesCopied + read > maxBytes)
                {
                    // This cast cannot overflow: the condition above means the remaining allowance
                    // is smaller than read, which is at most 4096.
                    bytesToCopy = (int)(maxBytes - bytesCopied);
                }
                else
                {
                    bytesToCopy = read;
                }
                if (bytesToCopy > 0)
                {
                    output.Write(buffer, 0, bytesToCopy);
                }
                // The running total counts bytes written, not bytes read, so a truncated final
                // chunk adds only its written part.
                bytesCopied = bytesCopied + bytesToCopy;
            } while (bytesToCopy == read);

            return bytesCopied;
        }

        /// <summary>
        /// Unlimited copy: passes -1 as the limit.
        /// </summary>
        public static long CopyStream(Stream input, Stream output)
        {
            return CopyStream(input, output, -1);
        }

        #endregion

        #region DateTime
        /// <summary>
        /// Returns the Minimum value available
        /// </summary>
        /// <param name="dt1">The dt1.</param>
        /// <param name="dt2">The dt2.</param>
        /// <returns></returns>
        public static DateTime DateTimeMin(DateTime dt1, DateTime dt2)
        {
            // The comparison uses ticks only and ignores DateTimeKind. On a tie, dt1 is returned.
            if (dt1 > dt2) 
            { 
                return dt2; 
            }
            return dt1;
        }

        /// <summary>
        /// Returns the Maximum value available
        /// </summary>
        /// <param name="dt1">The dt1.</param>
        /// <param name="dt2">The dt2.</param>
        /// <returns></returns>
        public static DateTime DateTimeMax(DateTime dt1, DateTime dt2)
        {
            // On a tie, dt2 is returned. As in DateTimeMin, Kind is ignored.
            if (dt1 > dt2) 
            { 
                return dt1; 
            }
            return dt2;
        }
        #endregion

        #region FormatTickLabel
        /// <summary>
        /// Formats the tick label.
        /// </summary>
        /// <param name="tickDate">The tick date.</param>
        /// <param name="minuteSkip">The minute skip.</param>
        /// <returns></returns>
        public static string FormatTickLabel(DateTime tickDate, double minuteSkip)
        {
            string tickStr = string.Empty;

            // Picks the detail from the tick spacing in minutes. One day (1440) or more shows only
            // the short date. Below that it shows hours and minutes, adds seconds when the spacing
            // is under one minute, and adds milliseconds under 0.1 minute. The AM/PM designator
            // follows after a space. Example in a 12-hour culture: 14:05:30.250 with spacing 0.05
            // gives 02:05:30.25 PM.
            if (minuteSkip >= 1440)
            {
                tickStr = tickDate.ToShortDateString();
                return tickStr;
            }

            string hourMinute, hourMinuteSecond;
            // Minutes are padded by hand to two digits, so 5 becomes 05, whichever hour format is
            // chosen below.
            hourMinute = tickDate.Minute.ToString();
            if (hourMinute.Length == 1)
            {
                hourMinute = "0" + hourMinute;
            }

            string hoursFormat = "hh";
            // An empty AM/PM designator marks a 24-hour culture, which gets the "H" format without
            // padding. 12-hour cultures get "hh" plus the designator.
            string tod = tickDate.ToString("tt");
            if (tod.Length == 0)
            {
                hoursFormat = "H";
            }

            // The hour comes from the format chosen above, and the padded minutes are appended
            // after a colon.
            tickStr = tickStr + tickDate.ToString(hoursFormat) + ":" + hourMinute;
            if (minuteSkip < 1)
            {
                // Seconds get the same two-digit padding as minutes, so 7 becomes 07.
                hourMinuteSecond = tickDate.Second.ToString();
                if (hourMinuteSecond.Length == 1)
                {
                    hourMinuteSecond = "0" + hourMinuteSecond;
                }
                tickStr = tickStr + ":" + hourMinuteSecond;

                // Below 0.1 minutes (6 s) of spacing, milliseconds are added with trailing zeros
                // removed. The value is padded to three digits first, so 50 ms shows as ".05" and
                // 500 ms as ".5".
                if (minuteSkip < 0.1 && tickDate.Millisecond != 0)
                {
                    string millisecondStr = tickDate.Millisecond.ToString("000");
                    tickStr = tickStr + "." + millisecondStr.TrimEnd(new char[] { '0' });
                }
            }
            tickStr = tickStr + " " + tod;

            return tickStr;
        }
        #endregion

        #region Doubles
        /// <summary>
        /// Compares two doubles
        /// </summary>
        /// <param name="p1">First parameter</param>
        /// <param name="p2">Second parameter</param>
        /// <param name="delta">The accepted difference</param>
        /// <returns>0 if they are within the accepted way of difference, 1 if first param is bigger, -1 if second is bigger</returns>
        public static int CompareDoubleValues(double p1, double p2, double delta)
        {
            // The tolerance is inclusive. Example: 1.05 against 1.0 gives 0 with delta 0.1, and 1
            // with delta 0.01. If either value is NaN, both the Abs test and the diff > 0 test are
            // false, so the result is -1.
            double diff = p1 - p2;
            if (Math.Abs(diff) <= delta)
            {
                return 0;
            }
            else
            {
                if (diff > 0)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }            
        }
        #endregion

        #region Button events
        /// <summary>
        /// Maps each device event to its localized label. Values with no case, and
        /// OximeterBatteryCritical, whose case only breaks out of the switch, fall through to an
        /// empty string. Callers therefore have to handle an empty label.
        /// </summary>
        public static string GetDeviceEventTypeLabel(DeviceEventType type)
        {
            switch (type)
            {
                case DeviceEventType.BatteryStatus:
                    return CommonStrings.Strings.BatteryStatus;
                case DeviceEventType.LowDiskspaceStop:
                    return CommonStrings.Strings.Muscle_LowOnDiskStop;
                case DeviceEventType.DisplayTurnedOff:
                    return CommonStrings.Strings.Muscle_OnDisplayOff;
                case DeviceEventType.DisplayTurnedOn:
                    return CommonStrings.Strings.Muscle_OnDisplayOn;
                case DeviceEventType.AbdomenOff:
                    return CommonStrings.Strings.Muscle_OnAbdomenOff;
                case DeviceEventType.ThoraxOff:
                    return CommonStrings.Strings.Muscle_OnThoraxOff;
                case DeviceEventType.AutoStart:
                    return CommonStrings.Strings.Muscle_OnAutoStart;
                case DeviceEventType.AutoStop:
                    return CommonStrings.Strings.Muscle_OnAutoStop;
                case DeviceEventType.BatteryStop:
                    return CommonStrings.Strings.Muscle_OnBatteryStop;
                case DeviceEventType.RecordingStarted:
                    return CommonStrings.Strings.Muscle_OnStart;
                case DeviceEventType.ManualStart:
                    return CommonStrings.Strings.Muscle_OnManualStart;
                case DeviceEventType.RecordingStopped:
                    return CommonStrings.Strings.Muscle_LowOnDiskStop;
                case DeviceEventType.DeviceRestart:
                    return CommonStrings.Strings.Muscle_OnDeviceRestart;
                case DeviceEventType.ManualStop:
                    return CommonStrings.Strings.Muscle_OnManualStop;
                case DeviceEventType.Button:
                    return CommonStrings.Strings.Button;
                //Etco2
                case DeviceEventType.Etco2DeviceOn:
                    return CommonStrings.Strings.Muscle_OnEtco2DeviceOn;
                case DeviceEventType.Etco2DeviceOff:
                    return CommonStrings.Strings.Muscle_OnEtco2DeviceOff;
                //Oximetry
                case DeviceEventType.OximeterBatteryLow:
                    return CommonStrings.Strings.Muscle_OnOximeterBatteryStatus;
                case DeviceEventType.OximeterBatteryCritical:                    
                    break;
                case DeviceEventType.OximeterProbeNotOnFinger:
                    return CommonStrings.Strings.Muscle_OnOximeterNotOnFinger;
                case DeviceEventType.OximeterSensorFault:
                    return Strings.Oximeter_Sensor_Fault;
                case DeviceEventType.OximeterDeviceOn:
                    return CommonStrings.Strings.Muscle_OnOximeterDeviceOn;
                case DeviceEventType.OximeterDeviceOff:
                    return CommonStrings.Strings.Muscle_OnOximeterDeviceOff;
                //Device connection events
                case DeviceEventType.DeviceConnected:
                    return CommonStrings.Strings.DeviceConnected;
                case DeviceEventType.DeviceDisconnected:
                    return CommonStrings.Strings.DeviceDisconnected;
            }
            // Shared fallback for unmatched values and for any case that breaks instead of
            // returning.
            return String.Empty;
        }
        #endregion

        #region Pending Task
        /// <summary>
        /// Each listed task name is returned exactly as matched, and any other text, null included,
        /// falls through unchanged. So the result equals the input in every case.
        /// </summary>
        public static string PendingTaskToText(string task)
        {
            switch (task)
            {
                case "get_note":
                    return "get_note";
                case "import_sample":
                    return "import_sample";
                case "import_metadata":
                    return "import_metadata";
                case "get_parsed_metadata":
                    return "get_parsed_metadata";
            }

            return task;
        }

        #endregion

        #region RecordingStatus
        /// <summary>
        /// First compares text with the localized display strings, so text produced by StatusToText
        /// without a prefix maps back. Otherwise it tries the enum member name through
        /// Enum.TryParse, which is case-sensitive and also accepts numeric text, even values that
        /// name no member.
        /// </summary>
        public static RecordingStatus TextToStatus(string text)
        {
            if (text == CommonStrings.Strings.RecordingIsNew)
            {
                return RecordingStatus.RecordingIsNew;
            }
            else if (text == CommonStrings.Strings.RecordingIsInvalid)
            {
                return RecordingStatus.RecordingIsInvalid;
            }
            else if (text == CommonStrings.Strings.RecordingIsScored)
            {
                return RecordingStatus.RecordingIsScored;
            }
            else if (text == CommonStrings.Strings.RecordingIsReviewed)
            {
                return RecordingStatus.RecordingIsReviewed;
            }
            else if (text == CommonStrings.Strings.RecordingIsInterpreted)
            {
                return RecordingStatus.RecordingIsInterpreted;
            }
            else if (text == CommonStrings.Strings.RecordingIsDone)
            {
                return RecordingStatus.RecordingIsDone;
            }
            else
            {
                RecordingStatus status = RecordingStatus.RecordingIsNew;
                // On failure, Enum.TryParse sets status to the enum's zero value, replacing the
                // RecordingIsNew assigned just before.
                Enum.TryParse(text, out status);
                return status;
            }
        }

        /// <summary>
        /// Unknown values give an empty status text. With addPrefix, the text is inserted into the
        /// localized RecordingStatusFormat through string.Format. TextToStatus matches only the
        /// unprefixed text.
        /// </summary>
        public static string StatusToText(RecordingStatus status, bool addPrefix)
        {
            string statusText = string.Empty;
            switch (status)
            {
                case RecordingStatus.RecordingIsNew:
                    statusText = CommonStrings.Strings.RecordingIsNew;
                    break;

                case RecordingStatus.RecordingIsInvalid:
                    statusText = CommonStrings.Strings.RecordingIsInvalid;
                    break;

                case RecordingStatus.RecordingIsScored:
                    statusText = CommonStrings.Strings.RecordingIsScored;
                    break;

                case RecordingStatus.RecordingIsReviewed:
                    statusText = CommonStrings.Strings.RecordingIsReviewed;
                    break;

                case RecordingStatus.RecordingIsInterpreted:
                    statusText = CommonStrings.Strings.RecordingIsInterpreted;
                    break;

                case RecordingStatus.RecordingIsDone:
                    statusText = CommonStrings.Strings.RecordingIsDone;
                    break;
            }

            if (addPrefix)
            {
                return string.Format(CommonStrings.Strings.RecordingStatusFormat, statusText);
            }
            else
            {
                return statusText;
            }
        }

        #endregion

        /// <summary>
        /// Rewrites one normalized label for the en-US UI. Checks run top to bottom on tempText.
        /// Most return a fixed label at once, while some only reassign tempText, so later checks
        /// and the final replacements see the new text. Several tests use StartsWith or Contains,
        /// which maps any text holding that fragment as a whole. When the same text is tested more
        /// than once, the first test that returns decides.
        /// </summary>
        private static string FixTranslationTextEnUS(string txt, string labelName)
        {
            string tempText = txt;

            // The prefix test guards both replacements, so the fragments are rewritten only in
            // text that starts with one of them. The text then continues down the chain.
            if (tempText.StartsWith("Murphysboro") || tempText.StartsWith("MurphyShet") )
            {

                    tempText = tempText.Replace("Murphysboro","Bluebeam");
                    tempText = tempText.Replace("MurphyShet","Bluebeam");
            }

            // A Contains test: any text holding this fragment, not only an exact match, gets the
            // fixed label.
            if (tempText.Contains("IIIII"))
            {
                return "C3 odd (C3o)";
            }
            if (tempText == "CICONTROL")
            {
                return "C3 control";
            }
            if (tempText.Contains("Arousal"))
            {
                return "Arousal (CLC)";
            }
            if (tempText.Contains("TwitchTest"))
            {
                return "Twitch Test";
            }
            if (tempText == "EverydayEventsSingleuse")
            {
                return "Everyday event (single use)";
            }
            if (tempText == "EverydayEventsMultiuse")
            {
                return "Everyday event (multiple use)";
            }
            if (tempText == "ExperimentalEvent")
            {
                return "Experiment event";
            }
            if (tempText == "InhibitorySpatter")
            {
                return "Inhibitory spatter (IS)";
            }
            if (tempText == "LooseElectrodes")
            {
                // An assignment rather than a return: the rewritten text continues down the chain
                // and can still be changed by later checks and the final replacements.
                tempText = "Loose electrodes (LE)";
            }
            if (tempText == "Shakedetected")
            {
                tempText = "Shake detected";
            }
            if (tempText == "PersonOut/Nochange")
            {
                tempText = "Person out / No change (PO/NC)";
            }
            if (tempText == "PeripheralThermal")
            {
                tempText = "Peripheral thermal signal (PTS)";
            }
            if (tempText == "LowerSignalQualityII")
            {
                tempText = "Lower signal quality II (LSQII)";
            }
            if (tempText.StartsWith("Snore/Nasalsnore"))
            {
                tempText = "Snore / Nasal snore";
            }
            if (tempText == "PlethysmographIntervention")
            {
                tempText = "Plethysmograph intervention";
            }
            if (tempText == "RunstogglingInhibeyour:")
            {
                tempText = "Runs toggling (Inhibe your:)";
            }
            if (tempText == "IgnoreMovements")
            {
                tempText = "Ignore Movements";
            }
            if (tempText == "Deflationofsphygmomanometer")
            {
                return "Deflation of sphygmomanometer";
            }
            if (tempText == "Inhibitorytrain")
            {
                return "Inhibitory train";
            }
            if (tempText == "Cuffeventexcluded")
            {
                return "Cuff event excluded";
            }
            if (tempText == "Wakeuptime")
            {
                return "Twitch Test";
            }
            if (tempText == "PositionUprigth")
            {
                return "Position upright";
            }
            if (tempText == "Stapedialreflex")
            {
                return "Stapedial reflex";
            }
            if (tempText == "Conditioning/AFO")
            {
                return "Conditioning / AFO";
            }
            if (tempText == "MotorunitLost;5spausebtm.")
            {
                return "Motor unit lost;5s pause btm.";
            }
            if (tempText == "Single32Hz")
            {
                return "Single 32 Hz";
            }
            if (tempText == "Ch.5changed-threshold")
            {
                return "Single 32 Hz";
            }
            if (tempText == "LEDLookingAway")
            {
                return "LED Looking away";
            }
            if (tempText == "Port-Hole")
            {
                return "Portable Plethysmograph Hole (PP-H)";
            }
            if (tempText == "NPCM")
            {
                return "NPCM (N-P-CM)";
            }
            if (tempText == "CollibrationSupramaximal")
            {
                return "Collibration / Supramaximal";
            }
            if (tempText == "CH.15-ch.5=20ms,jitter<5ms")
            {
                return "CH.15-ch.5 = 20ms, jitter < 5ms";
            }
            if (tempText == "Event2nd-AriusalContinue")
            {
                return "Event (2nd) with Arrosal";
            }
            if (tempText == "Event2nd-BodyPainContinue")
            {
                return "Event (2nd) with Body Pain";
            }
            if (tempText == "Event2nd-ChewingContinue")
            {
                tempText = "Event (2nd) with Chewing";
            }
            if (tempText == "Event2nd-DepthBreathsContinue")
            {
                return "Event (2nd) with Depth Breaths";
            }
            if (tempText == "Event2nd-RestroomBreakContinue")
            {
                return "Event (2nd) with Restroom Break";
            }
            if (tempText == "Conditioning / AFO")
            {
                return "Conditioning / AFO";
            }
            if (tempText == "Event2nd-ShouldThisTask50triesbeaccepted?Continue")
            {
                return "Event (2nd) with Should This Task 50 Tries Be Accepted?";
            }
            if (tempText == "Event2nd-WorriesContinue")
            {
                return "Event (2nd) with Worries";
            }
            if (tempText == "Event2nd-BodyPain")
            {
                return "(2nd) with Body Pain";
            }
            if (tempText == "Event2nd-Arousal")
            {
                return "(2nd) with Arrosal";
            }
            if (tempText == "Event2nd-RestroomBreak")
            {
                return "(2nd) with Arrosal";
            }
            if (tempText == "Event2nd-DepthBreathsContinue")
            {
                return "Event (2nd) with Depth Breaths";
            }
            if (tempText == "Event1st-ChangesSleepPosition")
            {
                return "Single 32 Hz";
            }
            // Replaces the fragment inside the text and returns at once, so the text around the
            // fragment is kept.
            if (tempText.Contains("CannotManipulateDevice/DeviceResistance/Loose Bags"))
            {
                return tempText.Replace("CannotManipulateDevice/DeviceResistance/Loose Bags", "Bluebeam");
            }
            if (tempText.Contains("O2311-:Acinar/areoliarwindow"))
            {
                return "C3 - odd (C3o) / Acinar arewliar window (AAW)";
            }
            if (tempText == "IfthatisthecasethisdatashouldthenberemovedLongtest-e.g.standardday1tasksc")
            {
                return "[If that is the case this data should then be removed] Long test e.g. standard day # tasks c1-d";
            }
            // Replaces within the text instead of returning a fixed label. The surrounding text is
            // kept and the remaining checks still run on the result.
            if (tempText.Contains("NPCMaftertestin5minutes"))
            {
                tempText = tempText.Replace("NPCMaftertestsin5minutes", "NPCM after test, in 5 min");
                tempText = tempText.Replace("NPCMaftertestin5minutes", "NPCM after test, in 5 min");
            }
            if (tempText == "NPCMafter5-minutebreakintestofTP")
            {
                return "NPCM after 5 min break during test of TP";
            }
            if (tempText == "Conditioning/Arterialocclusion")
            {
                return "Conditioning / Arterial Occlusion (A/O";
            }
            if (tempText == "ReminderforpersontowearsockswithlargerThenormaleletrodr")
            {
                return "Reminder for person to wear socks with larger then normal electrodes";
            }
            if (tempText == "CollisionFaultcenter,checksignalcable")
            {
                return "Collibration / Supramaximal";
            }
            if (tempText == "Port-HoleAClick")
            {
                return "Portable Plethysmograph Hole Click (PP-H)";
            }
            if (tempText == "Skindrycellswhenbringbackelectrodes.Pleaseraiseelectrodebagseverytimeyouadjustelectrodes.")
            {
                return "CH.15-ch.5 = 20ms, jitter < 5ms";
            }
            if (tempText == "Pulserate")
            {
                tempText = "Pulse rate";
            }
            if (tempText == "Event2nd-AriusalContinue")
            {
                return "Event (2nd) with Arrosal";
            }
            if (tempText == "Event2nd-BodyPainContinue")
            {
                return "Event (2nd) with Body Pain";
            }
            if (tempText == "CasheswhenNIinbeginningofALLtest")
            {
                return "Cache when NI in beginning of all test";
            }
            if (tempText == "O2011-Stapedialreflex:PHC")
            {
                return "Single 32 Hz";
            }
            if (tempText == "DealingwithLSQ-LowsignalqualitydeviceI")
            {
                return "Dealing with LSQ Low signal quality device I";
            }
            if (tempText == "Conditioning/UnintentionalmusclecontractionConditioning")
            {
                return "Conditioning / Unintentional muscle contraction Conditioning";
            }
            if (tempText == "Person'sdevicewawinplacedonthewrongbodyside-exchangethebagwiththetube")
            {
                return "Person's device wawin placed on the wrong body side - exchange the bag with the tube";
            }
            if (tempText == "Personsclosedtheireyes.Pleasekeeptheireyesopenwhileacquiringsleepdata")
            {
                return "Person closed their eyes. Please keep their eyes open while acquiring sleep data";
            }
            if (tempText == "Personhasturnedthedeviceoffandonmanytimes.PleasedesourageingatwillandUPOOPperson")
            {
                return "Person has turned the device off and on many times. Please discourqaging at will and notify person";
            }
            if (tempText == "O21211-:RalsedUpon" || tempText == "O22211-:VARC/visualacuitylog")
            {
                return "O21211 - Raised Up on ";
            }
            if (tempText == "O23211-:Acinar/areoliarwindow")
            {
                return "O23311 - ODD / Areoliar Window (AAW)";
            }
            if (tempText == "Conditioning/UnintentionalmusclecontractionConditioning")
            {
                return "Conditioning / Unintentional muscle contraction Conditioning";
            }
            if (tempText == "O02211-Blink-:GSRBlink")
            {
                return "Experiment event";
            }
            if (tempText == "O02211-Cross-:atimeatCh.5less")
            {
                return "O02211 - Crossing Channel 5 CI*";
            }
            if (tempText == "O02211-SingleGEA-:LongGSRSingle")
            {
                return "O02211 - Single GEA - long GSR single";
            }
            if (tempText == "O02311-Signalcable")
            {
                return "C3 - odd (C3o)";
            }
            if (tempText == "O02311-:UnstablePHC")
            {
                return "Shake detected";
            }
            if (tempText.StartsWith("O0b211-EOG-:MvmtdeteccionRt.ear"))
            {
                return "O0b211 - EOG - Mvmt detecion Rt. ear";
            }
            if (tempText == "O10311-SegmentedGEA-:ZigZagPattern2ndCh")
            {
                return "Bluebeam";
            }
            if (tempText == "R31111-:Left/external")
            {
                return "R31111 - Left / external";
            }
            if (tempText == "R31111-:Zero")
            {
                return "R31111 - Zero";
            }
            if (tempText == "R31111-Hypoventilation-:ConstantLevel")
            {
                return "R31111 - Hypoventilation - Constant Level";
            }
            if (tempText == "Event1st-ChangesSleepPosition")
            {
                return "Single 32 Hz";
            }
            if (tempText == "NPCMafter5-minutebreakintestofTP")
            {
                return "NPCM after 5 min break during test of TP";
            }
            if (tempText == "Conditioning/Arterialocclusion")
            {
                return "Conditioning / Arterial Occlusion (A/O";
            }
            if (tempText == "R31111-Hypopnea-:surroundedby")
            {
                return "R31111 - Hypopnea - surrounded by";
            }
            if (tempText == "R31211-EMG-:DeletedepochCh.6due")
            {
                return "R31211 - EMG - Delete epoch Ch.6 due (check if Ch. 8 is excluded too)";
            }
            if (tempText == "R31211-ExperimentEvent-:Experimentevent")
            {
                return "R31211 - Experiment Event - Experiment event";
            }
            if (tempText == "R31211-ChiefComplaint-:dizziness")
            {
                return "R31211 - Chief Complaint - dizziness";
            }
            if (tempText == "R31111-EventatNI-:Artifact")
            {
                return "R31111 - Event at NI - Artifact";
            }
            if (tempText == "R31111-NI-:interpreted")
            {
                return "R31111 - NI - interpreted";
            }
            if (tempText == "R31111-AHI-:decreasedby")
            {
                return "R31111 - AHl - decreased by";
            }
            if (tempText == "R31211-ChiefComplaint-:Dizziness")
            {
                return "R31211 - Chief Complaint - Dizziness";
            }
            if (tempText == "r31211-exp.Event-:someexperimental")
            {
                return "R31211 - Exp.Event - some experimental";
            }
            if (tempText == "NeedHelp")
            {
                return "Need Help";
            }
            if (tempText == "NPTest")
            {
                return "NP Test";
            }
            if (tempText == "LowerSignalQualityII")
            {
                return "Lower signal quality II";
            }
            if (tempText == "LLILL")
            {
                return "Loose leg leads (LLL)";
            }
            if (tempText == "LongGEA")
            {
                return "Long GEA";
            }

            // Final pass for text that no earlier check returned. Both capitalizations of the
            // fragment are rewritten the same way.
            tempText = tempText.Replace("Snoremic", "Snore mic.");
            tempText = tempText.Replace("SnoreMic", "Snore mic.");
            return tempText;
        }

        /// <summary>
        /// Rewrites one normalized label for the pt-BR UI as a single else-if chain, so an earlier
        /// test wins over any later test for the same text. labelName changes the result in two
        /// places: it picks a shorter label for one TBC text and a Portuguese-only sentence for one
        /// eye-closure text. Entries built on Contains and Replace keep the text around the matched
        /// fragment. Text that matches nothing is returned unchanged.
        /// </summary>
        private static string FixTranslationTextPtBR(string txt, string labelName)
        {
            if (txt == "Event2nd-ChewingContinue")
            {
                return "Evento (2nd) com Mastigando / Chewing";
            }
            else if (txt == "NeedHelp")
            {
                return "Need Help";
            }
            else if (txt == "NPTest")
            {
                return "NP Test";
            }
            else if (txt == "E/SO-TBCFullorfragmented" && labelName == "TBC")
            {
                return "E/SO - TBC (Full)";
            }
            else if (txt == "E/SO-TBCFullorfragmented")
            {
                return "E/SO - TBC (Full or fragmented)";
            }
            else if (txt == "LLILL")
            {
                return "Loose leg leads (LLL)";
            }
            else if (txt == "LLL")
            {
                return "Loose leg leads (LLL)";
            }
            else if (txt == "Snoremic")
            {
                return "Snore mic.";
            }
            else if (txt.Contains("Snore"))
            {
                return "Snore mic.";
            }
            else if (txt == "NA-notavilable/differenttimefornext")
            {
                return "NA - not available / different time for next";
            }
            else if (txt == "R31112-MissedHypoventilationsDueToZigZag")
            {
                return "R31112 - Missed Hypoventilations Due To Zig Zag";
            }
            else if (txt == "IgnoreMovements")
            {
                return "Ignore Movements";
            }
            else if (txt == "Deflationofsphygmomanometer")
            {
                return "Deflation of sphygmomanometer";
            }
            else if (txt == "Deflationofsphygmomanometers")
            {
                return "Deflation of sphygmomanometer";
            }
            else if (txt == "Inhibitorytrain")
            {
                return "Inhibitory train";
            }
            else if (txt == "Cuffeventexcluded")
            {
                return "Cuff event excluded";
            }
            else if (txt == "Wakeuptime")
            {
                return "Wake up time";
            }
            else if (txt == "PositionUprigth")
            {
                return "Position upright";
            }
            else if (txt == "Stapedialreflex")
            {
                return "Stapedial reflex";
            }
            else if (txt == "Conditioning/AFO")
            {
                return "Conditioning / AFO";
            }
            else if (txt == "MotorunitLost;5spausebtm.")
            {
                return "Motor unit lost; 5s pause btm.";
            }
            else if (txt.Contains("Single32Hz"))
            {
                return "Single 32 Hz";
            }
            else if (txt.Contains("LEDLookingAway"))
            {
                return "LED Looking away";
            }
            else if (txt == "Port-Hole")
            {
                return "Portable Plethysmograph Hole (PP-H)";
            }
            else if (txt == "NPCM")
            {
                return "NPCM (N-P-CM)";
            }
            else if (txt.StartsWith("Single32"))
            {
                return "Single 32 Hz";
            }
            else if (txt == "Deflationofsphygmomanometer")
            {
                return "Deflation of sphygmomanometer";
            }
            else if (txt.EndsWith("Supramaximal"))
            {
                return "Collibration / Supramaximal";
            }
            else if (txt == "CH.15-ch.5 = 20ms, jitter < 5ms")
            {
                return "CH.15-ch.5 = 20ms, jitter < 5ms";
            }
            else if (txt == "Event2nd-AriusalContinue")
            {
                return "Evento (2nd) com Arosential / Arousal";
            }
            else if (txt == "Event2nd-BodyPainContinue")
            {
                return "Evento (2nd) com Dor Corpóreo / Body Pain";
            }
            else if (txt == "Event2nd-DepthBreathsContinue")
            {
                return "Evento (2nd) com Respiraions Profundas / Depth Breaths";
            }
            else if (txt == "Event2nd-RestroomBreakContinue")
            {
                return "Evento (2nd) com Retorno ao Banheiro / Restroom Break";
            }
            else if (txt == "Event2nd-ShouldThisTask50triesbeaccepted?Continue")
            {
                return "Evento (2nd) com Será que esta tarefa 50 Tentativas Ser Aceita? / Should This Task 50 Tries Be Accepted?";
            }
            else if (txt == "Event2nd-WorriesContinue")
            {
                return "Evento (2nd) com preocupações / Worries";
            }
            else if (txt == "Event1st-ChangesSleepPosition")
            {
                return "Muda a turno de dormir / Changes sleep position";
            }
            else if (txt == "CannotManipulateDevice/DeviceResistance/Loose Bags")
            {
                return "Não pode manipular o dispositivo / Device Resistência / Sacos soltos";
            }
            else if (txt == "O2311-:Acinar/areoliarwindow")
            {
                return "C3 - odd (C3o) / Acinar areoliar window (AAW)";
            }
            else if (txt == "IfthatisthecasethisdatashouldthenberemovedLongtest-e.g.standardday1tasksc")
            {
                return "[Se este for o caso estes dados deve então ser removida] Long test - e.g. standard day # tasks c1-d";
            }
            else if (txt == "EverydayEventsSingleuse")
            {
                return "Evento cotidiano (uso único) / Everyday event (single use)";
            }
            else if (txt == "Longtest")
            {
                return "Long test (LT)";
            }
            else if (txt == "Event1st-ChangesPosition")
            {
                return "Muda a turno de dormir / Changes sleep position";
            }
            else if (txt == "Conditioning/Arterialocclusion")
            {
                return "Condicionamento / Oclusão Arterial / Conditioning / Arterial occlusion (A/O)";
            }
            else if (txt.Contains("ReminderforpersontowearsockswithlargerThenormaleletrodr"))
            {
                return txt.Replace("ReminderforpersontowearsockswithlargerThenormaleletrodr", "Lembrete para a pessoa a usar meias com eletrodos maiores do que o normal / Reminder for person to wear socks with larger then normal electrodes");
            }
            else if (txt.Contains("CollisionFaultcenter,checksignalcable"))
            {
                return txt.Replace("CollisionFaultcenter,checksignalcable", "Falha de Colisão do centro, verificar cabo de sinal / C3 - odd (C3o) / Collision Fault center, check signal cable");
            }
            else if (txt.Contains("Port-HoleAClick"))
            {
                return txt.Replace("Port-HoleAClick", "Clique no Port-Hole / Portable Plethysmograph Hole Click (PP-H)");
            }
            else if (txt.Contains("Skindrycellswhenbringbackelectrodes.Pleaseraiseelectrodebagseverytimeyouadjustelectrodes."))
            {
                return txt.Replace("Skindrycellswhenbringbackelectrodes.Pleaseraiseelectrodebagseverytimeyouadjustelectrodes.", "Pele seca / células ao trazer de volta os eletrodos. Por favor, levante bolsa eletrodo toda vez que se ajustam eletrodos/ Skin dry cells when bringing back electrodes, Please raise electrode bag every time you adjust electrodes");
            }
            else if (txt == "Pulserate")
            {
                return "Frequência de Pulso / Pulse rate";
            }
            else if (txt.Contains("CasheswhenNIinbeginningofALLtest"))
            {
                return "Cache when NI in beginning of all test";
            }
            else if (txt == "DealingwithLEQ.")
            {
                return "Cache when NI in beginning of all test / Dealing with LSQ Low signal quality device I";
            }
            else if (txt == "Conditioning/UnintentionalmusclecontractionConditioning")
            {
                return "Condicionamento `` Condicionamento, Contrações Musculares Involuntário / Conditioning / Unintentional muscle contraction Conditioning";
            }
            else if (txt == "Person'sdevicewawinplacedonthewrongbodyside-exchangethebagwiththetube")
            {
                return "O dispositivo da Person'swawin colocados no lado errado do corpo - trocar a bolsa com o tubo / Person's device wawin placed on the wrong body side - exchange the bag with the tube";
            }
            else if (txt == "Personsclosedtheireyes.Pleasekeeptheireyesopenwhileacquiringsleepdata" && labelName == "Pessoa")
            {
                return "A pessoa fechou os olhos. Por favor, mantenha seus olhos abertos enquanto adquirindo dados de sono";
            }
            else if (txt == "Personsclosedtheireyes.Pleasekeeptheireyesopenwhileacquiringsleepdata")
            {
                return "A pessoa fechou os olhos. Por favor, mantenha seus olhos abertos enquanto adquirindo dados de sono / Person closed their eyes. Please keep their eyes open while acquiring sleep data";
            }
            else if (txt == "LongGEA")
            {
                return "GEA longo";
            }
            else if (txt.StartsWith("Snoring"))
            {
                return txt.Replace("Snoring", "Snore");
            }
            else if (txt == "E/SO-TBCFull")
            {
                return "E/SO - TBC (Full)";
            }
            else if (txt == "Ch.5changed-threshold")
            {
                return "Ch.5 changed - threshold";
            }
            else if (txt.StartsWith("Personhasturned"))
            {
                return "A pessoa tem desligado o dispositivo a partir e em muitas vezes. Por favor, desencorajando ao gosto e notificar a pessoa / Person has turned the device off and on many times. Please discourqaging at will and notify person";
            }
            else if (txt == "O2011-Stapedialreflex:PHC")
            {
                return "O2o11 - Estapedial reflexo de PHC";
            }
            else if (txt == "O21211-:RalsedUpon")
            {
                return "O21211 - Levantado em cima";
            }
            else if (txt == "O22211-:VARC/visualacuitylog")
            {
                return "O22211 - Visual Acuidade / Visual de teste de VARC Acuity Log (PERLA)";
            }
            else if (txt == "O23211-:Acinar/areoliarwindow")
            {
                return "O23311-Odd/aréola Windows (AAW)";
            }
            else if (txt == "O02211-Blink-:GSRBlink")
            {
                return "O02211 - Piscar - Piscando GSR";
            }
            else if (txt.Trim() == "O02211-Cross-:atimeatCh.5less")
            {
                return "Cruzando Canal 5 CI - O02211 - Cruzando Canal 5 CI*";
            }
            else if (txt == "O02211-SingleGEA-:LongGSRSingle")
            {
                return "O02211 - Única GEA - GSR longo solteiros";
            }
            else if (txt == "O02311-Signalcable")
            {
                return "C3 - Estranho (C3o)";
            }
            else if (txt.StartsWith("O02311-:UnstablePHC"))
            {
                return "C3 - Estranho (C3o) / PHC Instável";
            }
            else if (txt == "O0b211-EOG-:MvmtdeteccionRt.ear")
            {
                return "O0b211-OG - Mvmt detecção Rt . ouvido";
            }
            else if (txt == "O10311-SegmentedGEA-:ZigZagPattern2ndCh")
            {
                return "O10311-SegmentedGEA - Zig-Zag Pattern (2 º Ch)";
            }
            else if (txt == "O11411-Atonia-:Chin")
            {
                return "O11411-Atonia - Chin.";
            }
            else if (txt == "R31111-:Left/external")
            {
                return "R31111 - Esquerda / externa";
            }
            else if (txt == "R31111-:Zero")
            {
                return "R31111 - Zero";
            }
            else if (txt == "R31111-Hypoventilation-:ConstantLevel")
            {
                return "R31111 - Hipoventilação - Nível Constante";
            }
            else if (txt == "R31111-Hypopnea-:surroundedby")
            {
                return "R31111 - Hypopnea - cercado por";
            }
            else if (txt == "R31211-EMG-:DeletedepochCh.6due")
            {
                return "R31211 - EMG - Excluir época Ch.6 devido (verificar se Ch. 8 está excluído também)";
            }
            else if (txt == "R31211-ExperimentEvent-:Experimentevent")
            {
                return "R31211 - Experimento Evento - evento Experimento";
            }
            else if (txt == "R31211-ChiefComplaint-:dizziness")
            {
                return "R31211 - queixa principal - tontura";
            }
            return txt;
        }

        /// <summary>
        /// Rewrites a few normalized labels for any German UI culture. NPTest maps to an empty
        /// string, and some entries return their input unchanged. All other text is returned as
        /// given.
        /// </summary>
        private static string FixTranslationTextDe(string txt, string labelName)
        {
            if (txt == "NeedHelp")
            {
                return "Need Help";
            }
            else if (txt == "NPTest")
            {
                return string.Empty;
            }
            else if (txt == "E/SO-TBCFullorfragmented")
            {
                return "E/SO - TBC (Full or fragmented)";
            }
            else if (txt == "PROP1")
            {
                return "PROP1";
            }
            else if (txt == "O21311-button")
            {
                return "O21311-button";
            }
            else if (txt == "LLILL")
            {
                return "Loose leg leads (LLL)";
            }
            else if (txt == "LongGEA")
            {
                return "Long GEA";
            }
            else if (txt == "R31112-MissedHypoventilationsDueToZigZag")
            {
                return "R31112 - Missed Hypoventilations Due To Zig Zag";
            }
            return txt;
        }

        /// <summary>
        /// Only two labels are rewritten for the ja-JP UI. All other text is returned as given.
        /// </summary>
        private static string FixTranslationTextJaJP(string txt, string labelName)
        {
            if (txt == "LongGEA")
            {
                return "Long GEA";
            }
            else if (txt == "Ch.5changed-threshold")
            {
                return "Ch.5 changed - threshold";
            }
            return txt;
        }

        /// <summary>
        /// Entry point for label cleanup. Null or empty text is returned as is. Otherwise every
        /// colon is removed and surrounding whitespace trimmed before one table is chosen by the UI
        /// culture name. Any de culture uses the German table, while English, Portuguese and
        /// Japanese match only the exact en-US, pt-BR and ja-JP prefixes. Any other UI culture gets
        /// only the colon removal and trim. Example: NeedHelp: under en-US becomes NeedHelp, then
        /// Need Help.
        /// </summary>
        public static string FixTranslationText(string txt, string labelName)
        {
            if (string.IsNullOrEmpty(txt))
            {
                return txt;
            }

            // The culture tables therefore always receive colon-free, trimmed text.
            txt = txt.Replace(":",string.Empty).Trim();

            // Read on every call from the calling thread, so the same text can be rewritten
            // differently on threads with different UI cultures.
            string uiCulture = Thread.CurrentThread.CurrentUICulture.Name;
            if (uiCulture.StartsWith("de"))
            {
                txt = FixTranslationTextDe(txt, labelName);
            }
            else if (uiCulture.StartsWith("en-US"))
            {
                txt = FixTranslationTextEnUS(txt, labelName);
            }
            else if (uiCulture.StartsWith("pt-BR"))
            {
                txt = FixTranslationTextPtBR(txt, labelName);
            }
            else if (uiCulture.StartsWith("ja-JP"))
            {
                txt = FixTranslationTextJaJP(txt, labelName);
            }
            return txt;
        }


        /// <summary>
        /// True only on the NT platform when Environment.OSVersion reports version 6.0. Any
        /// exception while reading the version gives false.
        /// </summary>
        public static bool IsWindowsVista()
        {
            bool isVista = false;

            try
            {
                System.OperatingSystem os = Environment.OSVersion;
                System.Version osVersion = os.Version;

                // Not Windows NT -> definetly not Vista
                if (os.Platform == PlatformID.Win32NT)
                {
                    // Both numbers must match exactly, so any other minor number under major 6
                    // gives false.
                    if (osVersion.Major == 6 && osVersion.Minor == 0)
                    {
                        isVista = true;
                    }
                }
            }
            catch { } //ignore on exception & return false

            return isVista;
        }

        /// <summary>
        /// True for NT-platform versions with major number 6 or higher, so later releases count
        /// too. The answer follows whatever version Environment.OSVersion reports, and any
        /// exception gives false.
        /// </summary>
        public static bool IsWindowsVistaOrLater()
        {
            bool isVistaOrLater = false;

            try
            {
                System.OperatingSystem os = Environment.OSVersion;
                System.Version osVersion = os.Version;

                // Not Windows NT -> definetly not Vista
                if (os.Platform == PlatformID.Win32NT)
                {
                    isVistaOrLater = (osVersion.Major >= 6);
                }
            }
            catch { } //ignore on exception & return false

            return isVistaOrLater;
        }

    }
}
