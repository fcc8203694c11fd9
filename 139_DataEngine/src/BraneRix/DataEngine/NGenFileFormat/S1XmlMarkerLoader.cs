// Written from its callers: reads one S1 XML scoring file (.scr or .add) in the layout S1XmlScoringWriter writes.
using System;
using System.Xml;
using System.Xml.XPath;

using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.DataEngine.NGenFileFormat
{
    /// <summary>
    /// Loads the markers of one scoring file: its "included" markers are present, its "excluded"
    /// ones removed. Markers of a temporary file load writable.
    /// </summary>
    public class S1XmlMarkerLoader : IMarkerLoader
    {
        private readonly string _path;
        private readonly bool _writable;

        public S1XmlMarkerLoader(string path, bool writable)
        {
            _path = path;
            _writable = writable;
        }

        public IMarkerContainer Load(long scoringId)
        {
            var root = Open(_path);
            var key = GetKey(root);
            var container = new MarkerContainer();
            var included = root.Select("markers/included/marker");
            while (included.MoveNext())
                container.Add(LoadMarker(included.Current, key));
            var excluded = root.Select("markers/excluded/marker");
            while (excluded.MoveNext())
                container.Remove(LoadMarker(excluded.Current, key), false);
            container.IsReadOnly = !_writable;
            return container;
        }

        /// <summary>
        /// Reads the key written at the top of a scoring file.
        /// </summary>
        public static ScoringKey GetKey(string path)
        {
            return GetKey(Open(path));
        }

        /// <summary>
        /// Reads a key from the date, title, owner and type elements below the given node.
        /// </summary>
        public static ScoringKey GetKey(XPathNavigator node)
        {
            var date = Convert.ToDateTime(node.SelectSingleNode("date").Value);
            var type = (ScoringType)Convert.ToInt32(node.SelectSingleNode("type").Value);
            return new ScoringKey(node.SelectSingleNode("owner").Value, node.SelectSingleNode("title").Value, type, date);
        }

        /// <summary>
        /// The writer declares its namespace as a plain attribute, so names are read without
        /// namespaces; DTDs are refused and no resolver is set.
        /// </summary>
        internal static XmlReader CreateReader(string path)
        {
            return new XmlTextReader(path) { Namespaces = false, DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
        }

        private static XPathNavigator Open(string path)
        {
            XPathDocument document;
            using (var reader = CreateReader(path))
                document = new XPathDocument(reader);
            return document.CreateNavigator().SelectSingleNode("scoring");
        }

        private static Marker LoadMarker(XPathNavigator node, ScoringKey key)
        {
            var period = new Period(Convert.ToDateTime(node.SelectSingleNode("start").Value), Convert.ToDateTime(node.SelectSingleNode("end").Value));
            var marker = new Marker(period, MarkerType.Parse(node.SelectSingleNode("report").Value), SignalType.Parse(node.SelectSingleNode("signal").Value));
            var comment = node.SelectSingleNode("comment").Value;
            if (comment.Length > 0)
                marker.Properties.Add(MarkerProperties.LegacyNotesKey, comment);
            marker.Properties.ScoringKey = key;
            return marker;
        }
    }
}
