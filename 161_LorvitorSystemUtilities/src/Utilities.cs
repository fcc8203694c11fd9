/*
 * Integer modulo with a non-negative result for positive divisors, and lenient parsing of dotted
 * version strings.
 */
using System;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.SystemUtilities
{
    public sealed class Utilities
    {
        /// <summary>
        /// True mod function -5 % 4 = -1 returns 3
        /// </summary>
        public static int PositiveMod(int num, int mod)
        {
            // Example: num -5, mod 4: -5 % 4 is -1, plus 4 gives 3, and 3 % 4 is 3. A mod of zero
            // throws DivideByZeroException.
            return (num % mod + mod) % mod;
        }

        public static Version ParserVersion(string versionString)
        {
            if (versionString.IsNullOrWhiteSpace())
                return null;

            var versionItems = versionString.Split('.');

            if (versionItems.Length < 2)
                return null;

            var major = versionItems[0];
            var minor = versionItems[1];
            var revision = "";
            var fileBuild = "";

            if (versionItems.Length >= 3)
            {
                revision = versionItems[2];
                if (versionItems.Length >= 4)
                    fileBuild = versionItems[3];
            }

            Version version;
            // Tries four, then three, then two components; "1.2.3" fails the first attempt because
            // of the empty fourth field and succeeds on the second. Items after the fourth are
            // ignored, and a single number returns null.
            if (Version.TryParse(major + "." + minor + "." + revision + "." + fileBuild, out version))
                return version;

            if (Version.TryParse(major + "." + minor + "." + revision, out version))
                return version;

            if (Version.TryParse(major + "." + minor, out version))
                return version;

            return null;
        }
    }
}
