using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Describes a reference template, which can be used to create
	/// a reference in an instance of a session.
	/// </summary>
	public class ReferenceTemplate
	{
		#region Private Members

		/// <summary>
		/// Gets the channel names.
		/// </summary>
		/// <value>The channel names.</value>
		readonly List<string> _channelNames = new List<string>();

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the Name of the reference.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets the number of channels.
		/// </summary>
		/// <value>The count.</value>
		public int Count => _channelNames.Count;

	    #endregion

		/// <summary>
		/// Clears the template's contents.
		/// </summary>
		public void Clear()
		{
			// Only the channels are removed; Name keeps its value.
			_channelNames.Clear();
		}

		/// <summary>
		/// Adds the specified channel name.
		/// </summary>
		/// <param name="channelName">Name of the channel.</param>
		public void Add(string channelName)
		{
			// Duplicate channel names are ignored, so each channel appears at most once and Count
			// reflects distinct names; the comparison is ordinal and case-sensitive.
			if (_channelNames.Contains(channelName) == false)
			{
				_channelNames.Add(channelName);
			}
		}

		/// <summary>
		/// Gets the channel names from which a reference may be build.
		/// </summary>
		/// <value>The channel names.</value>
		public IEnumerable<string> Channels => _channelNames;

	    /// <summary>
		/// Serializes the template into XML. This string is properly formatted to be stored on disk.
		/// </summary>
		/// <returns>Returns the XML string.</returns>
		public string ToXML()
		{
			using (StringWriter writer = new StringWriter())
			{   using (XmlTextWriter xtr = new XmlTextWriter(writer))
                {
					// Produces a fragment with no XML declaration, so it can be embedded inside a
					// larger document or read back by FromXML(string).
					xtr.WriteStartElement(Schema.Reference);
					// A null Name writes an empty Name element, which reads back as an empty
					// string rather than null.
					xtr.WriteElementString(Schema.Name, Name);

					xtr.WriteStartElement(Schema.Channels);
					foreach (string channel in _channelNames)
						xtr.WriteElementString(Schema.Channel, channel);
					xtr.WriteEndElement(); // </Channels>

					xtr.WriteEndElement(); // </Reference>
					return writer.ToString();
				}
			}
		}

		/// <summary>
		/// Creates a ReferenceTemplate from an XML string.
		/// </summary>
		/// <param name="xml">The XML string.</param>
		/// <returns>A ReferenceTemplate instance on success, otherwise null.</returns>
		public static ReferenceTemplate FromXML(string xml)
		{
			XmlDocument document = new XmlDocument();
			// A null resolver stops the document from fetching external DTDs or entities while
			// loading.
			document.XmlResolver = null;
			// Malformed XML throws here, so the "otherwise null" result only covers a missing root
			// element.
			document.LoadXml(xml);

			// The root element must be named Reference, or null is returned.
			return FromXML(document[Schema.Reference]);
		}
		
		/// <summary>
		/// Creates a ReferenceTemplate from an XML node.
		/// </summary>
		/// <param name="reference">The XML node.</param>
		/// <returns>A ReferenceTemplate instance on success, otherwise null.</returns>
		public static ReferenceTemplate FromXML(XmlNode reference)
		{
			if (reference != null)
			{
				ReferenceTemplate template = new ReferenceTemplate();

				// A missing Name element leaves Name null; a missing Channels element gives an
				// empty template.
				if (reference[Schema.Name] != null) template.Name = reference[Schema.Name].InnerText;
				if (reference[Schema.Channels] != null)
				{
					foreach (XmlNode node in reference[Schema.Channels].ChildNodes)
					{
						// Comments, whitespace and other element names inside Channels are
						// skipped, and duplicates collapse through Add.
						if (node.Name == Schema.Channel)
							template.Add(node.InnerText);
					}
				}

				return template;
			}

			return null;
		}

		#region XML Schema

		internal static class Schema
		{
			internal const string Reference = "Reference";
			internal const string Name = "Name";
			internal const string Channels = "Channels";
			internal const string Channel = "Channel";
		}

		#endregion

		/// <summary>
		/// Gets the default Dutch EXG reference.
		/// </summary>
		/// <value>The Dutch EXG reference.</value>
		public static ReferenceTemplate DefaultExGReference
		{
			get
			{
				// Each getter builds a new instance, so callers may change the result without
				// affecting later reads.
				ReferenceTemplate result = new ReferenceTemplate { Name = "EXGReference" }; // LOCALIZABLE, template name
				result.Add("EXG4");
				result.Add("EXG5");
				return result;
			}
		}

		/// <summary>
		/// Gets the adaptive EXG reference.
		/// </summary>
		/// <value>The adaptive EXG reference.</value>
		public static ReferenceTemplate AdaptiveExGReference
		{
			get
			{
				// Uses the same template name as DefaultExGReference, so a name lookup cannot tell
				// the two apart.
				ReferenceTemplate result = new ReferenceTemplate { Name = "EXGReference" }; // LOCALIZABLE, template name
				result.Add("Adaptive");
				return result;
			}
		}

		/// <summary>
		/// Gets the SAS EXG aid reference.
		/// </summary>
		public static string SASExGReferenceChannelName = "EXG12";

		/// <summary>
		/// Gets the SAS EXG reference.
		/// </summary>
		public static ReferenceTemplate SASExGReference
        {
			get
            {
				ReferenceTemplate refTemplate = new ReferenceTemplate { Name = "EXGReference" }; // LOCALIZABLE, template name
				// Reads the static field at call time, so reassigning SASExGReferenceChannelName
				// changes every template built after that.
				refTemplate.Add(SASExGReferenceChannelName);
				return refTemplate;
			}
		}

	}
}
