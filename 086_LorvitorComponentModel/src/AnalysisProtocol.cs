/*
 * Holds a named list of detector entries with descriptive fields, and converts it to and from XML.
 * Entries are added from plugin info or from ready-made entries. They are found and removed by
 * case-insensitive name or by index, and cloned as fresh entry copies. Save writes a Protocol
 * element holding Name, Description, Category, AllowDetectorFailure and a Detectors list, and each
 * entry writes its own element. Load reads the same elements back and appends the entries it
 * finds. Id and IsGlobal are never written, so the XML constructor takes IsGlobal, and a
 * replacement name, from its arguments.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace Lorvitor.ComponentModel
{
    public class AnalysisProtocol : IAnalysisProtocol, IPersistsXML
    {
        /// <summary>
        /// Element names shared by Save and Load; changing one stops Load from reading XML written
        /// with the old name.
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

        /// <summary>
        /// Items becomes a new list, but it holds the same entry objects as src, so editing an
        /// entry affects both protocols; Clone gives independent entries.
        /// </summary>
        public AnalysisProtocol(AnalysisProtocol src)
            : this(src.Id, src.Name, src.Description, src.Category, src.AllowDetectorFailures, src.Items, src.IsGlobal)
        {
        }

        /// <summary>
        /// New protocols allow detector failures by default and have a null Id until one is
        /// assigned.
        /// </summary>
        public AnalysisProtocol(string name)
            : this(null, name, string.Empty, string.Empty, true, null, false)
        {
        }

        public AnalysisProtocol()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// The XML is parsed by LoadFromXML and then copied; the name read from the XML is then
        /// replaced by the name argument.
        /// </summary>
        public AnalysisProtocol(string name, string xmlDescription, bool isGlobal)
            : this(LoadFromXML(xmlDescription))
        {
            Name = name;
            IsGlobal = isGlobal;
        }

        public AnalysisProtocol(string id, string name, string description, string category, bool allowDetectorFailures, IEnumerable<AnalysisProtocolEntry> entries, bool isGlobal)
        {
            Id = id;
            Name = name;
            IsGlobal = isGlobal;
            Description = description;
            Category = category;
            AllowDetectorFailures = allowDetectorFailures;
            // A null entries sequence yields an empty list, so Items is not null after
            // construction.
            Items = entries == null ? new List<AnalysisProtocolEntry>() : new List<AnalysisProtocolEntry>(entries);
        }

        public string Name { get; set; }

        public List<AnalysisProtocolEntry> Items { get; protected set; }

        public string Id { get; set; }

        public string Description { get; set; }

        public string Category { get; set; }

        public bool IsGlobal { get; set; }

        public bool AllowDetectorFailures { get; set; }

        /// <summary>
        /// Linear search returning the first entry whose Name matches ignoring case, or null when
        /// none does.
        /// </summary>
        public AnalysisProtocolEntry FromName(string name)
        {
            foreach (var detector in Items)
            {
                if (string.Compare(detector.Name, name, true) == 0)
                {
                    return detector;
                }
            }

            return null;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Reads only the first node of the string as the protocol element; missing child elements
        /// keep the defaults of the parameterless constructor.
        /// </summary>
        public static AnalysisProtocol LoadFromXML(string xml)
        {
            var result = new AnalysisProtocol();

            using (var sr = new StringReader(xml))
            using (var xr = new XmlTextReader(sr))
            {
                // With no resolver, external DTDs and entities referenced by the XML are not
                // fetched.
                xr.XmlResolver = null;
                var doc = new XmlDocument();
                var node = doc.ReadNode(xr);
                ((IPersistsXML)result).Load(node);
            }

            return result;
        }

        #region IAnalysisProtocol
        /// <summary>
        /// Builds a new array on each call, so changing the array does not alter Items.
        /// </summary>
        public IAnalysisProtocolEntry[] DetectorEntries
        {
            get
            {
                var entries = new IAnalysisProtocolEntry[Items.Count];
                for (var i = 0; i < Items.Count; i++)
                {
                    entries[i] = Items[i];
                }
                return entries;
            }
        }

        /// <summary>
        /// The plugin ID becomes the entry name, which is what FromName and RemoveDetector(string)
        /// match against.
        /// </summary>
        public void AddDetector(IDetectorPlugin info)
        {
            var entry = new AnalysisProtocolEntry(info.ID, info.Version);
            Items.Add(entry);
        }

        public bool RemoveDetector(IDetectorPlugin info)
        {
            return RemoveDetector(info.ID);
        }

        /// <summary>
        /// An out-of-range index is reported as false instead of throwing.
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
        /// Returns right after the first removal, so only one entry goes even if several share the
        /// name, and the list is not enumerated again after it changes.
        /// </summary>
        public bool RemoveDetector(string name)
        {
            foreach (var entry in Items)
            {
                if (string.Compare(name, entry.Name, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return Items.Remove(entry);
                }
            }
            return false;
        }

        /// <summary>
        /// MemberwiseClone copies the scalar fields, then Items is replaced by per-entry clones, so
        /// the copy shares no entries with this protocol; with resetId the protocol Id and every
        /// entry Id are cleared.
        /// </summary>
        public IAnalysisProtocol Clone(bool resetId)
        {
            var clone = (AnalysisProtocol)MemberwiseClone();
            clone.Items = new List<AnalysisProtocolEntry>();

            clone.Items = Items.Select(i => (AnalysisProtocolEntry)i.Clone(resetId)).ToList();

            if (resetId)
            {
                clone.Id = null;
            }

            return clone;
        }

        #endregion


        #region IAnalysisProtocol2
        public IAnalysisProtocolEntry FindEntry(string name)
        {
            return FromName(name);
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other implementation of the interface.
        /// </summary>
        public void AddDetector(IAnalysisProtocolEntry entry)
        {
            Items.Add((AnalysisProtocolEntry)entry);
        }
        #endregion
        #region IPersists

        void IPersistsXML.Save(XmlWriter writer)
        {
            writer.WriteStartElement(Schema.Protocol);

            writer.WriteElementString(Schema.Name, Name);
            writer.WriteElementString(Schema.Description, Description);
            writer.WriteElementString(Schema.Category, Category);
            // Invariant culture writes True or False, which bool.Parse in Load reads back.
            writer.WriteElementString(Schema.AllowDetectorFailure, AllowDetectorFailures.ToString(CultureInfo.InvariantCulture));

            writer.WriteStartElement(Schema.Detectors);

            // Null entries are skipped, so they are gone after a save and reload.
            foreach (var entry in Items)
            {
                if (entry != null)
                {
                    ((IPersistsXML)entry).Save(writer);
                }
            }

            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Missing child elements leave the current values; detector entries are appended to Items
        /// rather than replacing existing ones.
        /// </summary>
        void IPersistsXML.Load(XmlNode node)
        {
            if (node == null)
            {
                return;
            }

            if (node[Schema.Name] != null)
            {
                Name = node[Schema.Name].InnerText;
            }

            if (node[Schema.Description] != null)
            {
                Description = node[Schema.Description].InnerText;
            }

            if (node[Schema.Category] != null)
            {
                Category = node[Schema.Category].InnerText;
            }
            if (node[Schema.AllowDetectorFailure] != null)
            {
                // Any text other than true or false, ignoring case, makes bool.Parse throw
                // FormatException.
                AllowDetectorFailures = bool.Parse(node[Schema.AllowDetectorFailure].InnerText);
            }

            // The leading // searches from the document root, so every Detector element in the
            // owning document is read, not only those under this node's Detectors element.
            var detectorNodes = node.SelectNodes("//" + Schema.Detector);
            if (detectorNodes != null)
            {

                foreach (XmlNode detectorNode in detectorNodes)
                {
                    var detector = new AnalysisProtocolEntry();
                    ((IPersistsXML)detector).Load(detectorNode);
                    Items.Add(detector);
                }
            }
        }

        /// <summary>
        /// Always reports a change, so any caller that checks it will save.
        /// </summary>
        bool IPersistsXML.IsDirty
        {
            get { return true; }
        }

        #endregion
    }
}
