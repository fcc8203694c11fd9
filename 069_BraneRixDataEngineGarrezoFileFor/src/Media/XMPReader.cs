/*
 * Parses XMP metadata text into one XMPDescription holding start time, camera name, creator tool,
 * relative video path, version and animal IDs. LoadFile reads a file's text and passes it to
 * LoadXML, which builds a reader and runs Parse. Parse sets up the namespace manager that
 * ParseDocument, ParseDescription and ReadAnimalIDs share for their XPath queries. Any failure
 * makes the factories return null rather than a partly filled reader.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace BraneRix.DataEngine.GarrezoFileFormat.Media
{
    public class XMPReader
    {
        static ILog logger = LogManager.GetLogger(typeof(XMPReader));
        /// <summary>
        /// Filled by Parse before ParseDocument runs; every XPath call below depends on the
        /// prefixes registered here.
        /// </summary>
        private XmlNamespaceManager namespaceManager = null;
        private string xmlText = null;
        /// <summary>
        /// Never holds more than one entry, because ParseDescription merges every rdf:Description
        /// node into the first.
        /// </summary>
        private List<XMPDescription> descriptions = new List<XMPDescription>();

        public XMPReader(string xml)
        {
            xmlText = xml;
        }

        public static XMPReader LoadFile(string path)
        {
            if (!File.Exists(path))
                return null;

            return LoadXML(File.ReadAllText(path));
        }

        public static XMPReader LoadXML(string xml)
        {
            XMPReader reader = new XMPReader(xml);

            if (reader.Parse())
                return reader;

            return null;
        }

        /// <summary>
        /// Returns a new copy on each read; it is empty when the document has an rdf:RDF element
        /// but no rdf:Description under it.
        /// </summary>
        public XMPDescription[] Descriptions { get { return descriptions.ToArray(); } }

        private bool Parse()
        {
            if (string.IsNullOrEmpty(xmlText))
                return false;

            try
            {
                // Load XML doc
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch any external DTD or entity that the
                // text refers to.
                doc.XmlResolver = null;

                // Setup namespace manager
                namespaceManager = new XmlNamespaceManager(doc.NameTable);
                namespaceManager.AddNamespace("x", "adobe:ns:meta/");
                namespaceManager.AddNamespace("rdf", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
                namespaceManager.AddNamespace("xmp", "http://ns.adobe.com/xap/1.0/");
                namespaceManager.AddNamespace("xmpDM", "http://ns.adobe.com/xmp/1.0/DynamicMedia/");

                // Load XML
                doc.LoadXml(xmlText);

                // Parse document
                if (!ParseDocument(doc))
                    return false;
            }
            catch (Exception ex)
            {
                logger.Error("Failed to read XMP", ex);
                return false;
            }

            return true;
        }

        private bool ParseDocument(XmlDocument doc)
        {
            // The indexer matches the child by qualified name, so the root needs a child written
            // exactly as rdf:RDF or parsing fails.
            if (doc.DocumentElement["rdf:RDF"] == null)
                return false;

            XmlNodeList list = doc.DocumentElement.SelectNodes("rdf:RDF/rdf:Description", namespaceManager);

            if (list == null)
                return false;

            foreach (XmlNode child in list.OfType<XmlNode>().Where(p => p != null))
                ParseDescription(child);

            return true;
        }

        private void ParseDescription(XmlNode n)
        {
            // All Description nodes write into the same object, so a later node overwrites any
            // field it also carries.
            XMPDescription description = descriptions.Count == 0 ? new XMPDescription() : descriptions[0];

            if (descriptions.Count == 0)
                descriptions.Add(description);

            // Each field comes from an attribute first and from a same-named child element only
            // when the attribute is missing; if both are absent, the earlier value stays.
            if (n.Attributes["startTime"] != null)
                description.StartTime = ParseStartTime(n.Attributes["startTime"].InnerText);
            else if (n["startTime"] != null)
                description.StartTime = ParseStartTime(n["startTime"].InnerText);

            if (n.Attributes["CameraName"] != null)
                description.CameraName = n.Attributes["CameraName"].InnerText;
            else if (n["CameraName"] != null)
                description.CameraName = n["CameraName"].InnerText;

            if (n.Attributes["CreatorTool"] != null)
                description.CreatorTool = n.Attributes["CreatorTool"].InnerText;
            else if (n["xmp:CreatorTool"] != null)
                description.CreatorTool = n["xmp:CreatorTool"].InnerText;

            if (n.Attributes["xmpDM:relativePath"] != null)
                description.VideoPath = n.Attributes["xmpDM:relativePath"].InnerText;
            else if (n["xmpDM:relativePath"] != null)
                description.VideoPath = n["xmpDM:relativePath"].InnerText;

            if (n.Attributes["Version"] != null)
                description.Version = n.Attributes["Version"].InnerText;
            else if (n["Version"] != null)
                description.Version = n["Version"].InnerText;

            // Replaced for every node, even with an empty array when that node has no
            // MultipleAnimalIDs bag.
            description.AnimalIDs = ReadAnimalIDs(n);
        }

        private string[] ReadAnimalIDs(XmlNode node)
        {
            XmlNode bag = node.SelectSingleNode("MultipleAnimalIDs", namespaceManager);
            if (bag != null)
                return bag.SelectNodes("rdf:li", namespaceManager).OfType<XmlNode>().Select(p => p.InnerText).ToArray();
            return new string[] { };
        }

        private DateTime ParseStartTime(string p)
        {
            string[] array = p.Split(new char[] { ':' });
            try
            {
                // Fields are tm-style: the year counts from 1900 and the month from zero, so
                // "124:0:15:10:30:0" gives 15 January 2024 10:30:00. Unparsable parts become -1;
                // where that is out of range, as with day -1, the constructor throws and the
                // result is DateTime.MinValue, the same as for fewer than six parts.
                if (array.Length > 5)
                    return new DateTime(ParseInt(array[0]) + 1900, ParseInt(array[1]) + 1, ParseInt(array[2]), ParseInt(array[3]), ParseInt(array[4]), ParseInt(array[5]), DateTimeKind.Unspecified);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to read StartTime", ex);
            }

            return DateTime.MinValue;
        }

        private int ParseInt(string n)
        {
            int v;

            if (!int.TryParse(n, out v))
                return -1;

            return v;
        }
    }
}
