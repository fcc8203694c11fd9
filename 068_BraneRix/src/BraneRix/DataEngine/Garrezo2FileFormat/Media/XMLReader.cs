/*
 * Parses a video sidecar XML into one XMLDescription. LoadFile or LoadXML creates a reader and
 * runs private_load. That parses the text with XmlDocument and walks the root's direct children,
 * copying known "micro:" elements into the description. A null reader signals missing text, bad
 * XML, no root element, or a value that cannot be converted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using log4net;
using Lorvitor.ComponentModel;
using SignalUtility = Lorvitor.ApplicationModel.SignalUtility;

namespace BraneRix.DataEngine.Garrezo2FileFormat.Media;

public class XMLDescription
{
    #region Properties

    public string CameraName { get; set; }
    public DateTime StartTime { get; set; }
    public string CreatorTool { get; set; }
    public string[] AnimalIDs { get; set; }
    public string Version { get; set; }
    public string VideoPath { get; set; }
    public DateTime UtcStartTime { get; set; }
    /// <summary>
    /// Read as an unsigned 32-bit value, so it is never negative.
    /// </summary>
    public long SyncOffset { get; set; }

    #endregion
}

public class XMLReader
{
    #region Data members

    private static ILog log = LogManager.GetLogger(typeof(XMLReader));
    /// <summary>
    /// Holds at most one entry. Traverse creates it on the first child and reuses it after that.
    /// </summary>
    private readonly List<XMLDescription> m_descriptions = new();

    private readonly string m_xml;

    #endregion

    #region Constructors

    public XMLReader(string xml)
    {
        m_xml = xml;
    }

    #endregion

    #region Public methods

    public static XMLReader LoadFile(string path)
    {
        // A missing file gives null rather than an exception.
        if (!File.Exists(path))
            return null;

        return LoadXML(File.ReadAllText(path));
    }

    public static XMLReader LoadXML(string xml)
    {
        var xmlReader = new XMLReader(xml);
        // Callers get null whenever loading fails, never a half-loaded reader.
        if (xmlReader.private_load())
            return xmlReader;
        return null;
    }

    #endregion

    #region Properties

    public XMLDescription[] Descriptions
    {
        // Returns a copy. It is empty if the root element had no children.
        get { return m_descriptions.ToArray(); }
    }

    #endregion

    #region Private methods

    private bool private_load()
    {
        // Null or empty text fails at once, without logging.
        if (string.IsNullOrEmpty(m_xml))
            return false;

        try
        {
            var doc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the text is
            // loaded.
            doc.XmlResolver = null;

            doc.LoadXml(m_xml);
            // A parse error or a bad number inside Traverse(XmlNode) throws, and the catch turns
            // it into false. One bad element fails the whole load.
            if (!Traverse(doc))
                return false;
        }
        catch (Exception ex)
        {
            log.Error("Error traversing xml", ex);
            return false;
        }


        return true;
    }

    private bool Traverse(XmlDocument doc)
    {
        if (null == doc.DocumentElement)
            return false;

        // Only direct children of the root are examined. Deeper elements are reached only through
        // GetChildInnerText for animal IDs. The result is true even when no element matched.
        foreach (var child in doc.DocumentElement.OfType<XmlNode>())
            Traverse(child);

        return true;
    }

    private void Traverse(XmlNode node)
    {
        // Every child writes into the same single description. If an element name repeats, the
        // last value wins.
        var description = m_descriptions.Count == 0 ? new XMLDescription() : m_descriptions[0];
        if (m_descriptions.Count == 0)
            m_descriptions.Add(description);

        // Names are compared by exact case, including the "micro:" prefix.
        if (node.Name == "micro:datetimeofexperiment") description.StartTime = readDateTime(node.InnerText);

        if (node.Name == "micro:nameofcamera") description.CameraName = node.InnerText;

        if (node.Name == "micro:IDsofassociatedanimals") description.AnimalIDs = GetChildInnerText(node);

        if (node.Name == "micro:prefixorVideoPath") description.VideoPath = node.InnerText;

        if (node.Name == "micro:version") description.Version = node.InnerText;

        // Convert.ToUInt32 throws on negative or non-numeric text, which ends the whole load
        // through the catch in private_load.
        if (node.Name == "micro:utc_time") description.UtcStartTime = SignalUtility.Time_T2DateTime(Convert.ToUInt32(node.InnerText));

        if (node.Name == "micro:sync_offset") description.SyncOffset = Convert.ToUInt32(node.InnerText);
    }

    private string[] GetChildInnerText(XmlNode node)
    {
        var ls = new List<string>();
        if (null == node)
            return ls.ToArray();

        // Takes each child node's inner text as one ID, so text or whitespace nodes also become
        // entries.
        foreach (XmlNode chile in node.ChildNodes) ls.Add(chile.InnerText);

        return ls.ToArray();
    }

    private DateTime readDateTime(string str)
    {
        // Expects colon-separated year, month, day, hour, minute and second. 1900 is added to the
        // year field and 1 to the month field, so a month field of 0 becomes January. Any fields
        // after the sixth are ignored.
        var sp = str.Split(':');
        try
        {
            // With fewer than six fields it returns MinValue without logging.
            if (sp.Length > 5)
                return new DateTime(s2i(sp[0]) + 1900, s2i(sp[1]) + 1, s2i(sp[2]), s2i(sp[3]), s2i(sp[4]), s2i(sp[5]),
                    DateTimeKind.Unspecified);
        }
        catch (Exception ex)
        {
            // An out-of-range part is logged here and gives MinValue. This includes a field that
            // s2i turned into -1, for example a day field of -1.
            log.Error("Fail to convert to DateTime: " + str, ex);
        }

        return DateTime.MinValue;
    }

    private int s2i(string str)
    {
        // -1 is the failure value. readDateTime relies on the DateTime constructor rejecting it
        // for most fields.
        if (!int.TryParse(str, out var parsedInt))
            return -1;
        return parsedInt;
    }

    #endregion
}
