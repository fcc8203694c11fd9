/*
 * Asks the licensing server for a licence, sending this PC's hardware description as XML, and
 * saves the returned XML as an indented UTF-8 file. The outcome is reported as a Status value.
 */
using System;
using BraneRix;
using BraneRix.WebClients.S1;
using System.Text;
using System.Xml;

namespace BraneRix.Licensing
{
	public static class Networked
	{
		/// <summary>
		/// Returns InvalidArgument for an empty file name or a null server reply. Any exception,
		/// whether network, parsing or writing, is reported as NoConnection. InProgress is never
		/// returned here.
		/// </summary>
		public static Networked.Status FetchAndWriteEVRALIXLicense(string licenseId, string licenseFileName)
		{
			if (string.IsNullOrEmpty(licenseFileName))
			{
				return Networked.Status.InvalidArgument;
			}
			HardwareInfo thisPC = ThisPC.Instance;
			try
			{
				string orCreateLicense = Server.GetOrCreateLicense(licenseId, thisPC.ToXml());
				if (orCreateLicense == null)
				{
					return Networked.Status.InvalidArgument;
				}
				XmlDocument xmlDocument = new XmlDocument();
				// Entities and DTDs referenced by the server's reply are not resolved.
				xmlDocument.XmlResolver = null;
				xmlDocument.LoadXml(orCreateLicense);
				// The file is opened only after the reply parses, so a malformed reply never
				// creates or truncates the target file.
				XmlTextWriter xmlTextWriter = new XmlTextWriter(licenseFileName, Encoding.UTF8);
				try
				{
					xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
					xmlDocument.WriteTo(xmlTextWriter);
					xmlTextWriter.Flush();
				}
				finally
				{
					if (xmlTextWriter != null)
					{
						((IDisposable)xmlTextWriter).Dispose();
					}
				}
				return Networked.Status.OK;
			}
			catch (System.Exception)
			{
				return Networked.Status.NoConnection;
			}
		}

		public enum Status
		{
			OK,
			InProgress,
			NoConnection,
			InvalidArgument
		}
	}
}
