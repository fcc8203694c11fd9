/*
 * Holds a named analysis protocol as an ordered list of detector entries, each a detector ID plus
 * an XML settings fragment, and converts it to and from XML. LoadFromXML parses a string into a
 * root node and hands it to the explicit IPersistsXML.Load. Load fills the scalar properties and
 * adds one AnalysisProtocolEntry per Detector element. Save writes the same element names back out
 * and lets each entry write itself. The constructor taking an AnalysisProtocolDescription runs
 * this parse, copies the result, then stamps subject and recording IDs onto the Info. The detector
 * list can be edited by plugin, ID or index, and ID lookups ignore case.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Xml;
using System.Globalization;

using BraneRix.ComponentModel;



namespace BraneRix.AnalysisEngine
{
	/// <summary>
	/// AnalysisProtocol class
	/// Container for a sequence of IDetector.
	/// </summary>
	public class AnalysisProtocol : IAnalysisProtocol, IPersistsXML
	{
		#region Schematic

		/// <summary>
		/// Element names shared by Save and Load; renaming one changes the stored format and stops
		/// XML written with the previous name from loading.
		/// </summary>
		internal static class Schema
		{
			internal const string Protocol = "Protocol";
			internal const string Name = "Name";
			internal const string Description = "Description";
			internal const string Category = "Category";			
			internal const string Keywords = "Keywords";
			internal const string AllowDetectorFailure = "AllowDetectorFailure";			
			internal const string Detectors = "Detectors";
			internal const string Detector = "Detector";
		}

		#endregion
		
		#region Protocol - Members

		/// <summary>
		/// Constructs a protocol from the given configuration entry
		/// </summary>
		/// <param name="description">AnalysisProtocolDescription</param>
		public AnalysisProtocol( AnalysisProtocolDescription description ) :
			this( LoadFromXML(description.XmlDescription) )
		{
			// The copy constructor shares the Info object built by LoadFromXML, so these IDs land
			// on that one instance; they are not part of the protocol XML and come only from the
			// description.
			Info.SubjectID = description.SubjectID;
			Info.RecordingID = description.RecordingID;
		}

		/// <summary>
		/// Protocol Constructor
		/// </summary>
		/// <param name="src">active protocol</param>
		public AnalysisProtocol( AnalysisProtocol src ) : 
			this( src.Info, src.Description, src.Category, src.AllowDetectorFailures, src._items, src.IsGlobal )
		{
			// Keywords is not a parameter of the private constructor, so it is copied here. The
			// copy keeps the same Info instance as src but gets its own item list holding the same
			// entry objects.
			Keywords = src.Keywords;
		}
		
		/// <summary>
		/// Protocol Constructor
		/// </summary>
		public AnalysisProtocol(string name) :
			this(new AnalysisProtocolInfo(name, null, null), string.Empty, string.Empty, true, null, false)
		{
		}
		
		/// <summary>
		/// Protocol Constructor
		/// </summary>
		public AnalysisProtocol() :
			this( string.Empty )
		{
		}
		
		/// <summary>
		/// Every public constructor ends here. A null entry sequence yields an empty list;
		/// otherwise the entries are copied into a new list, so adding or removing items on one
		/// protocol does not change the source collection.
		/// </summary>
		private AnalysisProtocol(AnalysisProtocolInfo info, string description, string category, bool allowDetectorFailures, IEnumerable<AnalysisProtocolEntry> entries, bool isGlobal)
		{
			Info = info;
			IsGlobal = isGlobal;

			Description = description;
			Category = category;
			AllowDetectorFailures = allowDetectorFailures;

			_items = (entries == null) ? new List<AnalysisProtocolEntry>() :
				new List<AnalysisProtocolEntry>(entries);
		}

		public static AnalysisProtocol LoadFromXML(string xml)
		{
			AnalysisProtocol protocol = new AnalysisProtocol();

			using (XmlTextReader textReader = new XmlTextReader(new StringReader(xml)))
			{
				// A null resolver keeps the reader from fetching external resources, such as DTDs,
				// referenced by the XML.
				textReader.XmlResolver = null;

				XmlDocument document = new XmlDocument();
				// ReadNode returns the node at the reader's position, expected to be the Protocol
				// element. If no node is read, Load receives null and returns at once, leaving a
				// protocol with an empty name and no detectors.
				XmlNode rootNode = document.ReadNode(textReader);
				
				((IPersistsXML) protocol).Load(rootNode);
			}

			return protocol;
		}

		/// <summary>
		/// Protocol Name
		/// </summary>
		public AnalysisProtocolInfo Info { get; private set; }

		/// <summary>
		/// Collection of AnalysisProtocolEntry items
		/// </summary>
		public List<AnalysisProtocolEntry> Items
		{
			get { return _items; }
		}

		/// <summary>
		/// Description of this protocol
		/// </summary>
		public string Description { get; set; }
		
		/// <summary>
		/// Protocol search keywords
		/// </summary>
		public string Keywords { get; set; }
		
		/// <summary>
		/// Logical category to group Analysis Protocols
		/// </summary>
		public string Category { get; set; }

		/// <summary>
		/// False if this protocol was stored in user data.
		/// </summary>
		public bool IsGlobal { get; set; }
		
		/// <summary>
		/// Defaults to true in the name-only constructors and round-trips through the
		/// AllowDetectorFailure element as True or False.
		/// </summary>
		public bool AllowDetectorFailures { get; set; }
		
		/// <summary>
		/// Returns the first entry whose ID matches ignoring case under the current culture, or
		/// null when none does; FindEntry exposes this through the interface.
		/// </summary>
		public AnalysisProtocolEntry FromID(string id)
		{
			foreach (AnalysisProtocolEntry item in Items)
			{
				if (string.Compare(item.ID, id, true) == 0)
					return item;
			}
			return null;
		}
		
		#endregion
		
		#region Object - Members

		public override string ToString()
		{
			return Info.ToString();
		}
		
		#endregion
		
		#region IPersistsXML - Members

		/// <summary>
		/// Writes Protocol with child elements in the order Name, Description, Keywords, Category,
		/// AllowDetectorFailure, Detectors. Entries that do not implement IPersistsXML are left out
		/// of the output.
		/// </summary>
		void IPersistsXML.Save( XmlWriter writer )
		{
			writer.WriteStartElement(Schema.Protocol);			
			writer.WriteElementString(Schema.Name, Info.Name);
			writer.WriteElementString(Schema.Description, Description);
			writer.WriteElementString(Schema.Keywords, Keywords);
			writer.WriteElementString(Schema.Category, Category);
			// Invariant culture writes True or False, which bool.Parse in Load accepts.
			writer.WriteElementString(Schema.AllowDetectorFailure, 
				AllowDetectorFailures.ToString(CultureInfo.InvariantCulture));
			writer.WriteStartElement(Schema.Detectors);
			
			foreach (AnalysisProtocolEntry item in Items)
			{
				IPersistsXML persistsXML = item as IPersistsXML;
				if (persistsXML != null)
					persistsXML.Save(writer);
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		
		void IPersistsXML.Load(XmlNode node)
		{
			if (null == node)
				return;

			// Name is the one element read unconditionally, so it must exist. The optional
			// elements below keep their current values when absent.
			Info.Name = node[Schema.Name].InnerText;
			if (node[Schema.Description] != null) Description = node[Schema.Description].InnerText;
			if (node[Schema.Keywords] != null) Keywords = node[Schema.Keywords].InnerText;
			if (node[Schema.Category] != null) Category = node[Schema.Category].InnerText;
			// bool.Parse accepts true or false in any letter case and throws on any other text,
			// which makes the whole load fail.
			if (node[Schema.AllowDetectorFailure] != null) AllowDetectorFailures = bool.Parse(node[Schema.AllowDetectorFailure].InnerText);
			
			// Detector elements are found with an XPath descendant query rather than by walking
			// the Detectors element. Each is loaded into a fresh entry and appended, so loading
			// into a protocol that already has items adds to them.
			XmlNodeList detectorNodes = node.SelectNodes("//" + Schema.Detector);
			foreach (XmlNode detectorNode in detectorNodes)
			{
				AnalysisProtocolEntry item = new AnalysisProtocolEntry();
				
				IPersistsXML persistsXML = item as IPersistsXML;
				if (persistsXML != null)
				{
					persistsXML.Load(detectorNode);
					Items.Add(item);
				}				
			}
		}
		
		/// <summary>
		/// Reports dirty unconditionally; no change tracking exists.
		/// </summary>
		bool IPersistsXML.IsDirty
		{
			get { return true; }
		}
		
		#endregion

		#region IAnalysisProtocol - Members

		/// <summary>
		/// Builds a new array on each call: replacing slots in it does not change Items, but the
		/// entry objects themselves are shared.
		/// </summary>
		public IAnalysisProtocolEntry[] DetectorEntries
		{
			get
			{
				IAnalysisProtocolEntry[] results = new IAnalysisProtocolEntry[Items.Count];
				for(int ii=0; ii<Items.Count; ii++)
				{
					results[ii] = Items[ii];
				}
				return results;
			}
		}
		
		/// <summary>
		/// Adds an entry with the plugin's ID and empty settings. Duplicates are not checked, so
		/// the same detector can appear more than once.
		/// </summary>
		public void AddDetector(IDetectorPlugin info)
		{
			AnalysisProtocolEntry entry = new AnalysisProtocolEntry(info.ID, string.Empty);
			Items.Add(entry);
		}
		
		public bool RemoveDetector(IDetectorPlugin info)
		{
			return RemoveDetector(info.ID);
		}
		
		/// <summary>
		/// An out-of-range index makes RemoveAt throw; the catch turns that into false.
		/// </summary>
		public bool RemoveDetector(int index)
		{
			try
			{
				Items.RemoveAt(index);
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Removes only the first entry matching the ID ignoring case. Returning straight after
		/// Remove leaves the foreach before the modified list is enumerated again.
		/// </summary>
		public bool RemoveDetector(string id)
		{
			foreach (AnalysisProtocolEntry item in Items)
			{
				if (string.Compare(id, item.ID, StringComparison.CurrentCultureIgnoreCase) == 0)
					return Items.Remove(item);
			}
			return false;
		}
		
		public IAnalysisProtocolEntry FindEntry(string id)
		{
			return FromID(id);
		}

		/// <summary>
		/// Appends an entry with the given settings text, which Save later writes unescaped inside
		/// the Settings element.
		/// </summary>
		public void AddDetector(string id, string settings)
		{
			Items.Add(new AnalysisProtocolEntry(id, settings));
		}

		#endregion

		private readonly List<AnalysisProtocolEntry> _items;
	}
	
	/// <summary>
	/// 	AnalysisProtocolEntry container class
	/// </summary>
	public class AnalysisProtocolEntry : IPersistsXML, IAnalysisProtocolEntry
	{
        /// <summary>
        /// Element names for one detector entry, written inside the protocol's Detectors element.
        /// </summary>
        private static class Schema
        {
            internal const string Detector = "Detector";
            internal const string ID = "ID";
            internal const string Settings = "Settings";
        }

        /// <summary>
        /// Protocol Entry CTOR
        /// </summary>
        public AnalysisProtocolEntry()
        {
            ID = string.Empty;
            Settings = string.Empty;
        }

        /// <summary>
        /// Protocol Entry CTOR
        /// </summary>
        public AnalysisProtocolEntry(string id, string settings)
        {
            ID = id;
            Settings = settings;
        }

        /// <summary>
        /// Detector's ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Detector's Settings
        /// </summary>
        public string Settings { get; set; }

        /// <summary>
        /// Settings must implement IPersistsXML
        /// </summary>
        /// <param name="settings">Detector Settings</param>
        public void ApplySettings(object settings)
        {
            // Serializes an IPersistsXML settings object into indented XML text and stores it as
            // Settings. Any other object, including null, leaves Settings unchanged.
            var sw = new StringWriter();
            var writer = new XmlTextWriter(sw) {Formatting = Formatting.Indented};
            var persist = settings as IPersistsXML;

            if (persist != null)
            {
                persist.Save(writer);
                Settings = sw.GetStringBuilder().ToString();
            }
        }

        #region IPersistsXML

        /// <summary>
        ///     Serialize entry to given writer
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        void IPersistsXML.Save(XmlWriter writer)
        {
            writer.WriteStartElement(Schema.Detector);
            writer.WriteElementString(Schema.ID, ID);
            writer.WriteStartElement(Schema.Settings);

            if (!string.IsNullOrEmpty(Settings))
            {
                // WriteRaw inserts the text without escaping, so Settings must hold well-formed
                // XML for the output to parse. Load reads it back with InnerXml, which returns
                // markup rather than plain text.
                writer.WriteRaw(Settings);
            }

            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Protocol entry deserializer
        /// </summary>
        /// <param name="node">IPersistsXML</param>
        void IPersistsXML.Load(XmlNode node)
        {
            // Both the ID and Settings elements are read without null checks, so each Detector
            // element needs both.
            ID = node[Schema.ID].InnerText;
            Settings = node[Schema.Settings].InnerXml;
        }

        /// <summary>
        /// Always return true.
        /// </summary>
        bool IPersistsXML.IsDirty
        {
            get { return true; }
        }

        #endregion
    }
}
