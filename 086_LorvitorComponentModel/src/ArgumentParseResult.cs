/*
 * Parses an application link into an action, ids, a host and a base URL, and checks that the
 * fields the action needs are present. Parse removes the custom prefix, settles the scheme, reads
 * ids from the query string and the action from the last path segment. It returns either the
 * result or an exception instead of throwing. With and Empty build instances directly, without
 * that check.
 */
using System;
using System.Linq;
using System.Web;
using OneOf;

namespace Lorvitor.ComponentModel
{
    public class ArgumentParseResult
    {
        public const string SupportedActionConfigure = "configure";
        public const string SupportedActionUpload = "upload";
        public const string SupportedActionOnline = "online";
        public const string SupportedActionRecording = "recording";
        public const string SupportedActionSettings = "settings";

        private const string DalbevikPrefix = "dalbevik:/";

        private const string RecordingIdKey = "recordingid";
        private const string ScoringIdKey = "scoringid";
        private const string OrganizationIdKey = "organizationid";
        private const string TenantIdKey = "tenantId";
        private const string UserIdKey = "userId";

        public string Url { get; }
        public string RecordingId { get; }
        public string Action { get; }
        public string ScoringId { get; }
        public string Host { get; }
        public string OrganizationId { get; set; }
        public string TenantId { get; }
        public string UserId { get; }

        private ArgumentParseResult(string uriWithPrefix,
            string recordingId,
            string action,
            string host,
            string scoringId = null,
            string organizationId = null,
            string tenantId = null,
            string userId = "")
        {
            Url = uriWithPrefix;
            RecordingId = recordingId;
            Action = action;
            ScoringId = scoringId;
            Host = host;
            OrganizationId = organizationId;
            TenantId = tenantId;
            UserId = userId;
        }

        /// <summary>
        /// Called only from Parse; instances built by With or Empty have no tenant and would not
        /// pass.
        /// </summary>
        private bool IsValid()
        {
            return !string.IsNullOrEmpty(Url) &&
                   !string.IsNullOrEmpty(Action) &&
                   !string.IsNullOrEmpty(TenantId) &&
                   HasRequiredParameters();
        }

        private bool HasRequiredParameters()
        {
            // The action is lowercased before matching. Upload needs only the common fields,
            // recording needs both a recording id and a scoring id, and unknown actions fail.
            switch (Action.ToLower())
            {
                case SupportedActionSettings:
                    return !string.IsNullOrEmpty(OrganizationId);
                case SupportedActionConfigure:
                    return !string.IsNullOrEmpty(RecordingId);
                case SupportedActionUpload:
                    return true;
                case SupportedActionOnline:
                    return !string.IsNullOrEmpty(RecordingId);
                case SupportedActionRecording:
                    if (!string.IsNullOrEmpty(RecordingId))
                    {
                        return !string.IsNullOrEmpty(ScoringId);
                    }
                    break;
                default:
                    return false;
            }

            // Reached only for a recording link without a recording id.
            return false;
        }

        public static ArgumentParseResult With(string uriWithPrefix = "",
            string recordingId = "",
            string action = "",
            string host = "",
            string scorindId = null)
        {
            return new ArgumentParseResult(uriWithPrefix, recordingId, action, host, scorindId);
        }

        public static ArgumentParseResult Empty()
        {
            return With("", "", "", "", "");
        }

        public static OneOf<ArgumentParseResult, Exception> Parse(string argument)
        {
            if (string.IsNullOrEmpty(argument))
            {
                return new ArgumentException("argument cannot be empty");
            }

            try
            {
                var url = argument.Replace(DalbevikPrefix, "");
                if (url.StartsWith("/"))
                {
                    url = url.Substring(1);
                }

                // True for links with no scheme or with https; only an explicit http link keeps
                // http. UriBuilder treats a scheme-less link as http, so the parsing copy is
                // switched to https on port 443.
                var useHttps = !url.StartsWith("http") || url.StartsWith("https");

                var uriBuilder = new UriBuilder(url);

                var uriBuilderForParsing = new UriBuilder(url);

                if (useHttps)
                {
                    uriBuilderForParsing.Scheme = "https";
                    uriBuilderForParsing.Port = 443;
                }

                var sanitized = uriBuilderForParsing.Uri;

                // Query and path come from the unmodified builder; only host and Url come from the
                // https copy.
                var queryParameters = HttpUtility.ParseQueryString(uriBuilder.Query);

                var recordingId = queryParameters[RecordingIdKey];
                var scoringId = queryParameters[ScoringIdKey];
                var organizationId = queryParameters[OrganizationIdKey];
                var tenantId = queryParameters[TenantIdKey];
                // The last path segment is the action: "server/app/configure" gives "configure".
                var action = uriBuilder.Uri.LocalPath.Split('/').Last().Replace("/", "");
                var userId = !string.IsNullOrWhiteSpace(queryParameters[UserIdKey]) ? queryParameters[UserIdKey] : string.Empty;

                var host = sanitized.Host;
                // Only localhost hosts keep the port, as in "localhost:5000"; other hosts drop it.
                if (sanitized.Host.Contains("localhost"))
                {
                    host = $"{sanitized.Host}:{sanitized.Port}";
                }

                var result = new ArgumentParseResult(
                    sanitized.UriWithPrefix(),
                    recordingId,
                    action,
                    host,
                    scoringId,
                    organizationId,
                    tenantId,
                    userId
                );

                return result.IsValid() ?
                    (OneOf<ArgumentParseResult, Exception>)result :
                    new Exception($"{argument} is invalid");
            }
            catch (Exception exception)
            {
                // Failures from UriBuilder or query parsing are returned, not thrown.
                return exception;
            }
        }
    }
}
