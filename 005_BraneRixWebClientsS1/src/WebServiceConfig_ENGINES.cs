/*
 * Supplies the fixed host, resource paths, URL templates, header names, Accept media type and
 * error text that the Server client combines into every request, so changing a value here changes
 * all calls that use it.
 */
namespace BraneRix.WebClients.S1
{
    static class WebServiceConfig_ENGINES {

        public static string Host
        {
            get { return "http://licensing.example/"; }
        }

        public static string ApiKeys
        {
            get { return "api/licenses"; }
        }

        public static string PendingLicenses
        {
            get { return "api/pending"; }
        }

        public static string DemoLicenses
        {
            get { return "api/demos"; }
        }

        public static string Feedbacks
        {
            get { return "api/feedbacks"; }
        }
        
        public static string DongleIds
        {
            get { return "api/dongles"; }
        }

        public static string PluginModules
        {
            get { return "api/modulenames"; }
        }

        public static string IdSegmentName {
            get { return "id"; }
        }

        /// <summary>
        /// Yields "/{id}"; POSTs with an id append it to the resource and fill it through
        /// AddUrlSegment with IdSegmentName, so the two must match.
        /// </summary>
        public static string IdSegment
        {
            get { return "/{" + IdSegmentName + "}"; }
        }

        public static string ApiKeysWithParams
        {
            get { return "api/licenses?{0}"; }
        }

        /// <summary>
        /// With an id, "api/dongles" and "X1" give "api/dongles/X1"; IdSegmentTemplateNot gives
        /// "api/dongles/" when the id is null or empty.
        /// </summary>
        public static string IdSegmentTemplate
        {
            get { return "{0}/{1}"; }
        }

        public static string IdSegmentTemplateNot
        {
            get { return "{0}/"; }
        }

        public static string MediaType {
            get { return "application/xml"; }
        }

        public static string SeedHeaderKey {
            get { return "SEED"; }
        }

        public static string SignatureHeaderKey
        {
            get { return "AUTH"; }
        }

        /// <summary>
        /// Thrown by the GET helpers on any non-success status, not only when the connection fails.
        /// </summary>
        public static string NoConnectionExceptionMessage
        {
            get { return "Web-Service is unavailable. Try again later"; }
        }

    }
}
