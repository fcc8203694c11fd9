using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lorvitor.SystemUtilities.Extensions {
    public static class StringExtensions {

        /// <summary>
        /// Converts a compact ISO time string to a date time.
        /// For example 20111028T110420.2479711
        /// </summary>
        /// <param name="isoTime"></param>
        /// <returns></returns>
        public static DateTime CompactISOAsDateTime(this string isoTime) {
            // Expects yyyyMMddTHHmm followed by optional seconds. Any field that fails to parse
            // becomes 0, which makes the DateTime constructor throw (month 0, day 0).
            if (isoTime.Length < 13 || isoTime[8] != 'T') {
                //Not an ISO time
                return DateTime.MinValue;
            }

            int year;
            int.TryParse(isoTime.Substring(0, 4), out year);

            int month;
            int.TryParse(isoTime.Substring(4, 2), out month);

            int day;
            int.TryParse(isoTime.Substring(6, 2), out day);

            int hr;
            int.TryParse(isoTime.Substring(9, 2), out hr);

            int min;
            int.TryParse(isoTime.Substring(11, 2), out min);

            // Seconds may carry a fraction. For example "20.2479711" is added on top of the whole
            // minute.
            double sec = DoubleUtils.DoubleStringToValue(isoTime.Substring(13));
            var dt = new DateTime(year, month, day, hr, min, 0);
            return dt.AddSeconds(sec);
        }

        /// <summary>
        /// Test to see if a string is a Compact ISO or not
        /// </summary>
        /// <param name="isoTime"></param>
        /// <returns>true if the string is a valid compact ISO</returns>
        public static bool IsCompactIso(this string isoTime) {
            try {
                // Both the MinValue result and a constructor exception count as "not ISO". This is
                // why the call is wrapped in try/catch.
                return CompactISOAsDateTime(isoTime) != DateTime.MinValue;
            }
            catch (Exception) {
                return false;
            }
        }

        public static string RemoveAll(this string seed, params char[] chars) {
            // Replacements run in order, each on the result of the previous one.
            return chars.Aggregate(seed, (str, cItem) => str.Replace(cItem.ToString(), string.Empty));
        }

        public static string ReplaceAll(this string seed, string[] chars, string replacementCharacter) {
            return chars.Aggregate(seed, (str, cItem) => str.Replace(cItem, replacementCharacter));
        }

        /// <summary>
        /// Easier way of testing whether a string contains a value or not
        /// </summary>
        /// <param name="str">String to check</param>
        /// <returns>True if the string contains content.  False if the string is null or contains nothing but whitespace.</returns>
        public static bool HasContent(this string str) {
            return !string.IsNullOrWhiteSpace(str);

        }

        /// <summary>
        /// Easier way of testing whether a string is empty or not.
        /// This is the same as string.IsNullOrWhiteSpace(str).
        /// </summary>
        /// <param name="str">String to check</param>
        /// <returns>True if the string is null or contains nothing but whitespace.  False if the string contains content.</returns>
        public static bool IsNullOrWhiteSpace(this string str) {
            return string.IsNullOrWhiteSpace(str);
        }

        /// <summary>
        /// Returns up to a maximum number of characters from a string.
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <param name="length">The maximum length of the output string</param>
        /// <returns>A new string with up to "length" number of characters.  If the string is null, null is returned.</returns>
        public static string TakeMax(this string str, int length) {
            if (str == null) {
                return null;
            }
            return str.Length > length ? str.Substring(0, length) : str;
        }

        /// <summary>
        /// Joins an array of strings with a ";" delimeter
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <returns>A new string</returns>
        public static string SemiColonJoin(this string[] str) {
            return string.Join(";", str);
        }

        /// <summary>
        /// Splits a string on the ";" character
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <returns>An array of strings</returns>
        public static string[] SemiColonSplit(this string str) {
            return str.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Makes sure that the string ends with a "whitespace" followed by a single ":" character
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <returns>A new string </returns>
        public static string EndsWithColon(this string str) {
            if (String.IsNullOrWhiteSpace(str)) {
                return null;
            }
            // Strips any trailing run of whitespace and punctuation, then adds exactly one colon.
            // For example "Name.:" becomes "Name:".
            return str.TrimEnd(' ', '\t', '\r', '\n', '.', ',', ':', ';') + ":";
        }

        /// <summary>
        /// Returns a new string, converted to camelCase.  Eg "some strings with white space" becomes
        /// someStringsWithWhiteSpace.
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <returns>A new string </returns>
        public static string ToCamelCase(this string str) {
            if (IsNullOrWhiteSpace(str)) {
                return null;
            }
            // The first character is lowered before splitting. Later words get only their first
            // letter raised, and the rest of each word is kept as is.
            str = str.Substring(0, 1).ToLower() + str.Substring(1);

            if (str.Length == 1) {
                return str;
            }

            return str.Split(' ').Where(w => !IsNullOrWhiteSpace(w)).Aggregate((current, next) => current + next.Substring(0, 1).ToUpper() + next.Substring(1));
        }

        /// <summary>
        /// Returns a new string, converted to a  TitleCase.  Eg someStringsWithWhiteSpace becomes
        /// SomeStringsWithWhiteSpace.
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <returns>A new string </returns>
        public static string ToFirstUpper(this string str) {
            if (IsNullOrWhiteSpace(str)) {
                return null;
            }
            if (str.Length == 1) {
                return str.ToUpper();
            }
            return str.Substring(0, 1).ToUpper() + str.Substring(1);
        }

        /// <summary>
        /// Returns a new string, converted to a  camelCase.  Eg SomeStringsWithWhiteSpace becomes
        /// someStringsWithWhiteSpace.
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <returns>A new string </returns>
        public static string ToFirstLower(this string str) {
            if (IsNullOrWhiteSpace(str)) {
                return null;
            }
            if (str.Length == 1) {
                return str.ToLower();
            }
            return str.Substring(0, 1).ToLower() + str.Substring(1);
        }

        /// <summary>
        /// Returns a new string, removing any whitespace.  Eg "Dog Cat  Mouse" becomes
        /// "DogCatMouse"
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <returns>A new string </returns>
        public static string RemoveWhitespace(this string str) {
            if (IsNullOrWhiteSpace(str)) {
                return null;
            }

            // A null separator array splits on all whitespace characters, not just spaces.
            return string.Join("", str.Split((string[])null, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Splits a string, placing each set of characters, upper, lower, or whitespace into a
        /// separate strings.
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <returns>A new list of strings</returns>
        public static List<string> SplitIntoUpperLowerWhitespace(this string str) {
            var list = new List<string>();
            var start = 0;
            var isCurrCharUpper = false;
            var isCurrCharWhitespace = false;

            // Starts as "lower, non-whitespace", so a leading uppercase char causes an empty
            // split, which is skipped. For example "AbC d" gives "A", "b", "C", " ", "d".
            for (var i = 0; i < str.Length; i++) {
                var isUpper = Char.IsUpper(str[i]);
                var isSpace = Char.IsWhiteSpace(str[i]);


                if ((isCurrCharUpper != isUpper) || (isCurrCharWhitespace != isSpace)) {

                    var result = str.Substring(start, i - start);
                    if (result != String.Empty) {
                        list.Add(result);
                    }
                    start = i;
                    isCurrCharUpper = isUpper;
                    isCurrCharWhitespace = isSpace;
                }


            }

            // The final run is always added. For an empty string this adds a single empty string.
            var lastResult = str.Substring(start, str.Length - start);
            list.Add(lastResult);

            return list;
        }

        /// <summary>
        /// Tests a string for equality, ignore case and cultural issues
        /// </summary>
        /// <param name="str1">The 1st string to check.</param>
        /// <param name="str2">The 2nd string to check.</param>
        /// <returns>True if the strings are equal, false if null or not equal.</returns>
        public static bool EqualsCaseInsensitiveInvariantCulture(this string str1, string str2) {
            if (str1 == null || str2 == null) {
                return false;
            }

            return String.Equals(str1, str2, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Truncates an input string to fit inside a maximum width constraint (pixels)
        ///
        /// Removes words one by one and appends ... after.
        /// if returns empty string then the input function isn't long enough for a single word
        /// </summary>
        /// <param name="inputString">string to truncate</param>
        /// <param name="stringMeasurementFunction">
        /// A function to measure the true with of the input string.
        /// Input: string
        /// Output: numeric type representing the width
        /// </param>
        /// <param name="maximumWidth">maximum allowed width</param>
        /// <returns></returns>
        public static string TruncateString(this string inputString, Func<string, double> stringMeasurementFunction, double maximumWidth) {
            if (inputString == null) {
                return null;
            }

            if (stringMeasurementFunction == null) {
                throw new ArgumentNullException();
            }

            var workingString = inputString;
            // Trimming happens before measuring, so a string that fits is still returned without
            // its outer whitespace.
            workingString = workingString.Trim(); //remove trailing whitespaces

            if (stringMeasurementFunction(workingString) <= maximumWidth) {
                return workingString;
            }

            // Each pass drops one space-separated word and retries with "...". If no word fits
            // even with the suffix, string.Empty is returned.
            while (workingString.Length > 0) {
                //Check the length after '...' appended to it
                if (stringMeasurementFunction(workingString + "...") <= maximumWidth) {
                    return workingString + "...";
                }

                workingString = workingString.RemoveLastWordFromSentence();
            }

            return string.Empty;
        }


        public static string RemoveLastWordFromSentence(this string sentence) {
            if (sentence == string.Empty) {
                return string.Empty;
            }

            // Splits on single spaces only. Repeated spaces create empty words, which then each
            // take one removal.
            var splitString = sentence.Trim().Split(' ').ToList();
            splitString.RemoveAt(splitString.Count - 1);

            return splitString.Count == 0 ? string.Empty : splitString.Aggregate((a, b) => a + " " + b);
        }

        /// <summary>
        /// Only checks if it exists in terms of directory
        /// path = possibleSubDirectoryPath, directoryPath = c:\a\b
        ///   Returns true only if path = c:\a\b\**** , where ***** is any combination of additional child directories
        /// </summary>
        /// <param name="possibleSubDirectoryPath"></param>
        /// <param name="directoryPath"></param>
        /// <returns></returns>
        public static bool IsASubDirectoryOf(this string possibleSubDirectoryPath, string directoryPath) {
            var dinfo = new DirectoryInfo(directoryPath);
            var possibleSubDInfo = new DirectoryInfo(possibleSubDirectoryPath);

            // Both directories must exist on disk. A missing one gives false and is not an error.
            if (!dinfo.Exists || !possibleSubDInfo.Exists) {
                return false; //either one does not exist
            }

            // Uri needs absolute paths, and a relative one throws. Both paths get one trailing
            // separator so IsBaseOf keeps the last segment, and equal paths are excluded.
            var dUri = new Uri(directoryPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar);
            var possibleSubDUri = new Uri(possibleSubDirectoryPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar);

            return dUri.IsBaseOf(possibleSubDUri) && !dUri.Equals(possibleSubDUri);
        }

        /// <summary>
        /// Naive method of pluralising a word.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string Plural(this string text) {
            return text + "s";
        }
    }
}
