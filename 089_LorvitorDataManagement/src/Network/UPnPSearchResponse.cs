/*
 * Turns the text of an HTTP-style UPnP search response into a response object, or null when the
 * status line is not a 200 reply. Parse splits the text into CRLF lines. Status lines fill Header.
 * Every other line is cut at its first colon into a field name and a value, and names it
 * recognises fill the matching property. ToString writes all properties back out, one labelled
 * line each, for logging.
 */
using System;
using System.Text;
using Lorvitor.ComponentModel;
using log4net;

namespace Lorvitor.DataManagement.Network
{
	public class UPnPSearchResponse : IUPnPSearchResponse
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		public string Header { get; set; }
		public string CacheControl { get; set; }
		public string Date { get; set; }
		public string Ext { get; set; }
		public string Location { get; set; }
		public string Server { get; set; }
		public string SearchTarget { get; set; }
		public string UniqueServiceName { get; set; }
		public string BootID { get; set; }
		public string NextBootID { get; set; }
		public string ConfigID { get; set; }
		public string SearchPort { get; set; }
		public string RawResponse { get; set; }

		/// <summary>
		/// Private, so instances come only from Parse, which hands them out through the interface.
		/// </summary>
		private UPnPSearchResponse()
		{
		}

		public static IUPnPSearchResponse Parse(string rawResponse)
		{
			const char FIELD_DELIM = ':';

			// RemoveEmptyEntries drops the blank line that ends the headers; text using bare LF
			// endings stays a single line and ends up entirely in Header.
			string[] responseLines = rawResponse.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

			// Contains("200") matches anywhere in the first line, as in "HTTP/1.1 200 OK"; a
			// failed check returns null instead of throwing.
			if (responseLines.Length == 0 || !responseLines[0].StartsWith("HTTP", StringComparison.CurrentCultureIgnoreCase) || !responseLines[0].Contains("200")) // quick sanity check, should begin with "HTTP ... 200
				return null;

			var response = new UPnPSearchResponse { RawResponse = rawResponse };

			foreach (string responseLine in responseLines)
			{
				if (responseLine.StartsWith("HTTP", StringComparison.CurrentCultureIgnoreCase))
				{
					response.Header = responseLine;
					continue;
				}

				// A limit of 2 cuts only at the first colon, so a Location value keeps the colons
				// after its scheme; lines with no colon are skipped.
				string[] fieldParts = responseLine.Split(new[] {FIELD_DELIM}, 2);
				if (fieldParts.Length != 2)
					continue;
				// Names are trimmed and lowercased so matching ignores case and padding; a
				// repeated name overwrites the earlier value and unknown names are dropped.
				string field = fieldParts[0].Trim().ToLower();
				string fieldValue = fieldParts[1].Trim();
				switch (field)
				{
					case "cache-control":
						response.CacheControl = fieldValue;
						break;
					case "date":
						response.Date = fieldValue;
						break;
					case "ext":
						response.Ext = fieldValue;
						break;
					case "location":
						response.Location = fieldValue;
						break;
					case "server":
						response.Server = fieldValue;
						break;
					case "st":
						response.SearchTarget = fieldValue;
						break;
					case "usn":
						// The USN value is not stored as received but passed through
						// NetworkUtilities.ParseUUID first.
						response.UniqueServiceName = NetworkUtilities.ParseUUID(fieldValue);
						break;
					case "bootid.upnp.org":
						response.BootID = fieldValue;
						break;
					case "configid.upnp.org":
						response.ConfigID = fieldValue;
						break;
					case "searchport.upnp.org":
						response.SearchPort = fieldValue;
						break;
				}
			}

			return response;
		}

		/// <summary>
		/// Properties that were never set print as nothing after their label, since concatenating
		/// null yields an empty string.
		/// </summary>
		public override string ToString()
		{
			var sb = new StringBuilder();

			sb.AppendLine("Header: " + Header);
			sb.AppendLine("CacheControl: " + CacheControl);
			sb.AppendLine("Date: " + Date);
			sb.AppendLine("Ext: " + Ext);
			sb.AppendLine("Location: " + Location);
			sb.AppendLine("Server: " + Server);
			sb.AppendLine("SearchTarget: " + SearchTarget);
			sb.AppendLine("UniqueServiceName: " + UniqueServiceName);
			sb.AppendLine("BootID: " + BootID);
			sb.AppendLine("NextBootID: " + NextBootID);
			sb.AppendLine("ConfigID: " + ConfigID);
			sb.AppendLine("SearchPort: " + SearchPort);
			sb.AppendLine("RawResponse: " + RawResponse);
 
			return sb.ToString();
		}
	}

}
