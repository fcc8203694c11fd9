/*
 * Parses a comma-separated argument definition into a SomnoArgs holding sleep, position, period
 * and marker-type strings. Each static factory splits the text with Split, checks the field count
 * for its own format, and returns null on a mismatch rather than throwing. Instances cannot be
 * changed from outside after construction.
 */
using System.Linq;

namespace Lorvitor.ApplicationModel.ParameterLibrary.Parsers
{
    internal class SomnoArgs
    {
        #region Constructors

        public SomnoArgs(string sleepArg, string positionArg, string periodArg = null, string markerTypeArg = null)
        {
            SleepArg = sleepArg;
            PositionArg = positionArg;
            PeriodArg = periodArg;
            MarkerTypeArg = markerTypeArg;
        }

        #endregion

        #region Properties

        public string SleepArg { get; private set; }

        public string PositionArg { get; private set; }

        public string PeriodArg { get; private set; }

        public string MarkerTypeArg { get; private set; }

        #endregion

        #region Methods

        private static string[] Split(string argsDef)
        {
            // Each piece is trimmed, so "a, b" gives ["a","b"]; empty pieces are kept, and a null
            // argsDef throws.
            return argsDef.Split(',').Select(a => a.Trim()).ToArray();
        }

        public static SomnoArgs FromMarkerTypeArgs(string argsDef)
        {
            string[] fields = Split(argsDef);
            // The marker type comes first, so "M, S, P" gives marker M, sleep S and position P,
            // with no period.
            if (fields.Length != 3) return null;

            string markerType = fields[0];
            string sleepArg = fields[1];
            string positionArg = fields[2];

            return new SomnoArgs(sleepArg, positionArg, null, markerType);
        }

        internal static SomnoArgs FromLegacyRespArgs(string argsDef, string idlMarkerTypes)
        {
            string[] fields = Split(argsDef);
            if (fields.Length != 2) return null;

            string sleepArg = fields[0];
            string positionArg = fields[1];

            // The marker type is taken from idlMarkerTypes, not from the parsed text.
            return new SomnoArgs(sleepArg, positionArg, null, idlMarkerTypes);
        }

        public static SomnoArgs FromSleepArgs(string argsDef)
        {
            string[] fields = Split(argsDef);
            if (fields.Length < 2 || fields.Length > 3)
                return null;

            string position = fields[0];
            string sleepArg = fields[1];
            // The period is optional; with only two fields it stays null.
            string periodArg = fields.Length == 3 ? fields[2] : null;

            return new SomnoArgs(position, sleepArg, periodArg);
        }

        #endregion
    }
}
