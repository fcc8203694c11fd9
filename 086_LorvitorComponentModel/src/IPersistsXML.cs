/*
 * Persists state as XML: writes with an XmlWriter, reads back from an XmlNode.
 */
using System.Xml;

namespace Lorvitor.ComponentModel
{
    public interface IPersistsXML
    {
        void Save(XmlWriter writer);
        void Load(XmlNode node);
        bool IsDirty { get; }

    }
}
