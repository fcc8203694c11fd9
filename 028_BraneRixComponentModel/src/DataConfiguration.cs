/*
 * Reads the library's settings from an XML configuration section and exposes them through static
 * properties. Create is the section handler: it walks the element children and copies the known
 * ones into a new instance, ignoring any others. All fetches that instance through
 * ConfigurationManager on every access. Encode turns the connection string into an interleaved
 * ASCII form for ConnectionStringEncrypted.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/DataConfiguration.xmldoc' file='Type[@name="DataConfiguration"]/*'/>
	public partial class DataConfiguration : IConfigurationSectionHandler, IDataConfiguration
	{
		Encoding usedEncoding = Encoding.Unicode;

		#region Properties

		/// <include path='Docs/DataConfiguration.xmldoc' file='Property[@name="All"]/*'/>
		public static DataConfiguration All
		{
			// GetSection returns null when the section is not registered, and the static
			// properties below then throw NullReferenceException.
			get { return (DataConfiguration)ConfigurationManager.GetSection(DataConfigurationSectionName); }
		}

		/// <include path='Docs/DataConfiguration.xmldoc' file='Property[@name="DefaultDataType"]/*'/>
		public static string DefaultDataType
		{
			get
			{ return All.CommandSetType; }
		}

		/// <include path='Docs/DataConfiguration.xmldoc' file='Property[@name="ConnectionString"]/*'/>
		public static string ConnectionString
		{
			get
			{ return All.ConnectString; }
		}

		/// <include path='Docs/DataConfiguration.xmldoc' file='Property[@name="ConnectionStringProtectedLocation"]/*'/>
		public static string ConnectionStringProtectedLocation
		{
			get
			{
				string location = All.CurrentFolder;

				//Clean up location so that we have the exact directory
				if (!string.IsNullOrEmpty(location))
				{
					// Strips the last directory name. For C:\App\Data the name is Data, its last
					// occurrence starts at index 7, and the result is C:\App\ with its trailing
					// separator.
					string dirName = new System.IO.DirectoryInfo(location).Name;
					location = location.Remove(location.LastIndexOf(dirName));
				}

				return location;
			}
		}

		#endregion Properties

		#region IConfigurationSectionHandler Members
		/// <include path='Docs/DataConfiguration.xmldoc' file='Method[@name="Create"]/*'/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public object Create(object parent, object configContext, System.Xml.XmlNode section)
		{
			DataConfiguration dataConfiguration = new DataConfiguration();
			if (section != null)
			{
				foreach (System.Xml.XmlNode node in section.ChildNodes)
				{
					if (node.NodeType == System.Xml.XmlNodeType.Element)
					{
						switch (node.Name)
						{
							case "DataConfiguration":
								// Each case reads its attribute directly, so a missing attribute
								// throws NullReferenceException. bool.Parse throws FormatException
								// for text other than true or false.
								dataConfiguration.CommandSetType = node.Attributes["Type"].Value;
								break;
							case "ConnectString":
								dataConfiguration.ConnectString = new ConnectString(node).ToString();
								break;
							case "ProtectedLocation":
								dataConfiguration.ProtectedLocation = bool.Parse(node.Attributes["Use"].Value);
								break;
							case "CryptoKey":
								dataConfiguration.CryptoKey = node.Attributes["Key"].Value;
								dataConfiguration.CryptoInitVector = node.Attributes["InitVector"].Value;
								break;
							case "SystemLockFile":
								// Unlike the other cases, a missing Use attribute here gives false
								// instead of throwing.
								dataConfiguration.SystemLockFile = (node is System.Xml.XmlElement && ((System.Xml.XmlElement)node).HasAttribute("Use")) ? bool.Parse(node.Attributes["Use"].Value) : false;
								break;
							default:
								break;
						}
					}
				}
			}
			return dataConfiguration;
		}
		#endregion

		#region IDataConfiguration Members

		/// <include path='Docs/DataConfiguration.xmldoc' file='Property[@name="ConnectionStringEncrypted"]/*'/>
		public string ConnectionStringEncrypted
		{
			// Each read encodes the current ConnectString afresh.
			get { return Encode(ConnectString); }
		}

		/// <include path='Docs/DataConfiguration.xmldoc' file='Property[@name="CryptoKey"]/*'/>
		public string CryptoKey
		{
			set { usedEncoding.GetBytes(value); }
		}

		/// <include path='Docs/DataConfiguration.xmldoc' file='Property[@name="CryptoInitVector"]/*'/>
		public string CryptoInitVector
		{
			set { usedEncoding.GetBytes(value); }
		}

		#endregion

		#region Private Methods
		const string DataConfigurationSectionName = "BraneRix.ComponentModel";
		static string Encode(string text)
		{
			// ASCIIEncoding turns any non-ASCII character into '?', so such characters cannot be
			// recovered from the output.
			ASCIIEncoding encoding = new ASCIIEncoding();
			byte[] bytes = encoding.GetBytes(text);
			byte[] bytesEncoded = encoding.GetBytes("ENCRYPTED_TEXT_ENCODED");
			byte[] bytesMerge = new byte[bytes.Length + bytesEncoded.Length];

			// The loop steps i by two and runs while i is below the text length. On each step it
			// writes a source byte at i, and that byte with its low bit flipped at i+1 and i+2;
			// the next step replaces the i+2 write. While i is inside the fixed marker, the source
			// is marker[i], so the first letter E (69, odd) yields 69 then 68, "ED". Past the
			// marker, the source comes from the text.
			for (int i = 0; i < bytes.Length;)
			{
				for (int j = -1; j < 2; j++)
				{
					if (bytesEncoded.Length > i)
					{
						if (j != -1)
						{
							if (bytesEncoded[i] % 2 == 0)
							{
								bytesMerge[i + j + 1] = Convert.ToByte(bytesEncoded[i] + 1);
							}
							else
							{
								bytesMerge[i + j + 1] = Convert.ToByte(bytesEncoded[i] - 1);
							}
						}
						else
						{
							bytesMerge[i + j + 1] = bytesEncoded[i];
						}
					}
					else
					{
						if (j != -1)
						{
							if (bytes[i - bytesEncoded.Length + 1] % 2 == 0)
							{
								bytesMerge[i + j + 1] = Convert.ToByte(bytes[i - bytesEncoded.Length + 1] + 1);
							}
							else
							{
								bytesMerge[i + j + 1] = Convert.ToByte(bytes[i - bytesEncoded.Length + 1] - 1);
							}
						}
						else
						{
							bytesMerge[i + j + 1] = bytes[i - bytesEncoded.Length + 1];
						}
					}
				}
				i += 2;
			}

			return encoding.GetString(bytesMerge);
		}
		#endregion
	}
}
