/*
 * Reads the setup-parser version from the first line of a setup text, and pulls numeric indices
 * out of two styles of data file name.
 */
using System;
using System.Text.RegularExpressions;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
    public static class DeviceFileUtilities
    {
        public static SetupParserVersion GetVersionFromSetupFile(string configuration)
        {
            string[] splitLines = configuration.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (splitLines.Length == 0)
            {
                return SetupParserVersion.Undefined;
            }

            // Takes the text after the first '=' on the first line, or the whole line when it has
            // none, since IndexOf returns -1 and -1 + 1 = 0; then it keeps the part before the
            // first ';'.
            string[] entries = splitLines[0].Substring(splitLines[0].IndexOf("=") + 1).Split(new[] { ';' });

            if (entries.Length > 0)
            {
                // Enum names or numbers parse; any other text is read as NewLegacy.
                if(!Enum.TryParse(entries[0], out SetupParserVersion version))
                {
                    return SetupParserVersion.NewLegacy;
                }
                return version;
            }

            return SetupParserVersion.Undefined;
        }

        public static int GetIndexFromFile(string fileName)
        {
            // The '.' is not escaped, so it matches any character. Example: "Data_07.nif" gives 7
            // and "data3.nxf" gives 3; a name with no match gives -1.
            var result = Regex.Match(fileName, @"Data_?(?<index>\d+).n\wf\b", RegexOptions.IgnoreCase);
            var index = -1;

            if (!result.Success)
            {
                return index;
            }

            int.TryParse(result.Groups["index"].Value, out index);

            return index;
        }

        public static int GetIndexFromFileSecondGen(string fileName)
        {
            // Needs two digits, an underscore, five hex characters in either case, any character
            // and "nif" at the end. Example: "x03_ab12f.nif" gives 3.
            var result = Regex.Match(fileName, @"(?<index>\d{2})_[a-f0-9]{5}.nif$", RegexOptions.IgnoreCase);
            if (!result.Success)
            {
                return -1;
            }

            int.TryParse(result.Groups["index"].Value, out int index);
            return index;
        }
    }
}
