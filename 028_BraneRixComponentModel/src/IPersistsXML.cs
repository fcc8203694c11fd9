/*
 * Saves via an XmlWriter, loads from an XmlNode, and reports a dirty flag.
 */
using System.Xml;

namespace BraneRix.ComponentModel
{
    public interface IPersistsXML
    {
        void Save (XmlWriter writer);
        void Load (XmlNode node);
        bool IsDirty { get; }
    }
}
