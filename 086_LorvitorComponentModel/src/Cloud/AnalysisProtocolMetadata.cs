/*
 * Builds a lowercase, hyphen-joined key from application name, protocol name and version, for
 * example "My App", "Sleep Study", "1.2" gives "my-app-sleep-study-1.2".
 */
using System.Text.RegularExpressions;

namespace Lorvitor.ComponentModel.Cloud
{
    public class AnalysisProtocolMetadata
    {
        private readonly Regex _regex;

        public string ApplicationName { get; }

        public string ProtocolName { get; }

        public string VersionString { get; }

        public AnalysisProtocolMetadata(string applicationName, string protocolName, string versionString)
        {
            ApplicationName = applicationName;
            ProtocolName = protocolName;
            VersionString = versionString;

            // Matches whole runs of whitespace, so "a  b" becomes "a-b" rather than "a--b".
            _regex = new Regex(@"\s+");
        }

        public override string ToString()
        {
            // Only the two names are lowercased and de-spaced; VersionString is appended
            // unchanged.
            return _regex.Replace(ApplicationName.ToLower(), "-") + "-" +
                   _regex.Replace(ProtocolName.ToLower(), "-") + "-" +
                   VersionString;
        }
    }
}
