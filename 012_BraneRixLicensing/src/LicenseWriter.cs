/*
 * Writes licence XML documents to disk as indented UTF-8, using the reader's writable path when no
 * file name is given. It also turns documents into strings, either raw or indented.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace BraneRix.Licensing
{
	public class LicenseWriter
	{
		public LicenseWriter()
		{
		}

		public static void CreateLicense(XmlDocument document, string fileName)
		{
			// Null or empty falls back to LicenseReader.WritableLicenseFile.
			if (string.IsNullOrEmpty(fileName))
			{
				fileName = LicenseReader.WritableLicenseFile;
			}
			XmlTextWriter xmlTextWriter = new XmlTextWriter(fileName, Encoding.UTF8);
			try
			{
				xmlTextWriter.Formatting = Formatting.Indented;
				document.WriteTo(xmlTextWriter);
				// Close flushes the output. The finally block still disposes the writer when
				// WriteTo throws.
				xmlTextWriter.Close();
			}
			finally
			{
				if (xmlTextWriter != null)
				{
					((IDisposable)xmlTextWriter).Dispose();
				}
			}
		}

		public static void CreateLicense(LicenseData data)
		{
			LicenseWriter.CreateLicense(data, null, false);
		}

		/// <summary>
		/// The signature style is decided inside LicenseData.ToXmlDocument. This method only saves
		/// the result.
		/// </summary>
		public static void CreateLicense(LicenseData data, string fileName, bool useOldStyleSignature)
		{
			XmlDocument xmlDocument = data.ToXmlDocument(useOldStyleSignature);
			LicenseWriter.CreateLicense(xmlDocument, fileName);
		}

		/// <summary>
		/// Unindented, so the string keeps the document's own whitespace rather than the indented
		/// form written to files.
		/// </summary>
		internal static string RawXmlDocToString(XmlDocument document)
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
			document.WriteTo(xmlTextWriter);
			return stringWriter.ToString();
		}

		// The document indented, as CreateLicense writes it to a file.
		internal static string FormattedXml(XmlDocument document)
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter) { Formatting = Formatting.Indented };
			document.WriteTo(xmlTextWriter);
			return stringWriter.ToString();
		}
	}
}
