/*
 * Turns a raw SSDP search response into an object whose properties hold the individual header
 * values. Parse rejects anything that is not an HTTP/1.x 200 reply and keeps the whole text in
 * RawResponse. It passes every other line to ParseRawResponse, which sets the property matching a
 * recognised header name. The private constructor means instances come only from Parse.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.Network
{
    /// <summary>
    /// This representes a UPnPSearchResponse Response
    /// </summary>
    // Also the newer base's IUPnPSearchResponse (the same members), which the camera listeners take.
    public class UPnPSearchReponse : IUPnPSearchResponse, Lorvitor.ComponentModel.IUPnPSearchResponse
    {
        #region Variables

        /// <summary>
        /// Header fields hold values as received, including any whitespace that followed the colon.
        /// </summary>
        private string _header;
        private string _cacheControl;
        private string _date;
        private string _ext;
        private string _location;
        private string _server;
        private string _searchTarget;
        private string _uniqueServiceName;
        private string _bootId;
        private string _nextBootId;
        private string _configId;
        private string _searchPort;
        private string _rawResponse;

        #endregion

        #region Constructor

        private UPnPSearchReponse()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The Header Response (HTTP/1.1 200 OK)
        /// </summary>
        public string Header
        {
            get { return _header; }
            set {_header = value; }
        }

        /// <summary>
        /// The CacheControl Header
        /// </summary>
        public string CacheControl
        {
            get { return _cacheControl; }
            set { _cacheControl = value; }
        }

        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string Ext
        {
            get { return _ext; }
            set { _ext = value; }
        }

        /// <summary>
        /// Location header.
        /// </summary>
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }

        public string SearchTarget
        {
            get { return _searchTarget; }
            set { _searchTarget = value; }
        }

        /// <summary>
        /// Unique service header.
        /// </summary>
        public string UniqueServiceName
        {
            get { return _uniqueServiceName; }
            set { _uniqueServiceName = value; }
        }

        public string BootID
        {
            get { return _bootId; }
            set { _bootId = value; }
        }

        public string NextBootID
        {
            get { return _nextBootId; }
            set { _nextBootId = value; }
        }

        public string ConfigID
        {
            get { return _configId; }
            set { _configId = value; }
        }

        public string SearchPort
        {
            get { return _searchPort; }
            set { _searchPort = value; }
        }

        /// <summary>
        /// The full, unsplit text given to Parse, for callers that need headers this class does not
        /// map to a property.
        /// </summary>
        public string RawResponse
        {
            get { return _rawResponse; }
            set { _rawResponse = value; }
        }

        #endregion

        #region Methods

        /// <summary>Parses a raw UPnPSearchResponse response string.</summary>
        /// <param name="rawResponse">The raw SSDP Response received from the device.</param>
        /// <returns>IUPnPSearchResponse Instance</returns>
        public static IUPnPSearchResponse Parse(string rawResponse)
        {
            // Splitting on both CRLF and bare LF accepts either line ending, and removing empty
            // entries drops blank lines such as the one that ends the header block. A null
            // rawResponse throws here.
            string[] responseParts = rawResponse.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            // Only a first line that starts with HTTP/1. (in any case) and contains " 200 " is
            // accepted; an empty or other reply returns null. Example: "HTTP/1.1 404 Not Found"
            // returns null.
            if (responseParts.Length == 0 || !responseParts[0].StartsWith("HTTP/1.", StringComparison.CurrentCultureIgnoreCase)
                    || !responseParts[0].Contains(" 200 "))
                return null;

            UPnPSearchReponse response = new UPnPSearchReponse();
            response.RawResponse = rawResponse;

            foreach (string part in responseParts)
            {
                // The status line goes to Header; a later line starting the same way would replace
                // it.
                if (part.StartsWith("HTTP/1.", StringComparison.CurrentCultureIgnoreCase))
                    response.Header = part;
                else
                    ParseRawResponse(part, response);
            }
            return response;
        }

        /// <summary>
        /// Splits at the first colon only. The name keeps the colon and is lower-cased, and the
        /// value is the untrimmed rest. Example: "ST: upnp:rootdevice" gives the name "st:" and the
        /// value " upnp:rootdevice". Lines without a colon and names not listed below are ignored,
        /// and a repeated header keeps its last value.
        /// </summary>
        private static void ParseRawResponse(string part, UPnPSearchReponse response)
        {
            int seperator = part.IndexOf(":");

            if (seperator < 0)
                return;

            string paramName = part.Substring(0, seperator + 1).ToLower();
            string paramValue = part.Substring(seperator + 1);


            switch (paramName)
            {
                case "cache-control:":
                    response.CacheControl = paramValue;
                    break;
                case "date:":
                    response.Date = paramValue;
                    break;
                case "ext:":
                    response.Ext = paramValue;
                    break;
                case "location:":
                    response.Location = paramValue;
                    break;
                case "server:":
                    response.Server = paramValue;
                    break;
                case "st:":
                    response.SearchTarget = paramValue;
                    break;
                // The USN value goes through NetworkUtilities.ParseUUID before it is stored.
                case "usn:":
                    response.UniqueServiceName = NetworkUtilities.ParseUUID(paramValue);
                    break;
                case "bootid.upnp.org:":
                    response.BootID = paramValue;
                    break;
                case "configid.upnp.org:":
                    response.ConfigID = paramValue;
                    break;
                case "searchport.upnp.org:":
                    response.SearchPort = paramValue;
                    break;
            }
        }
        #endregion
    }
}
