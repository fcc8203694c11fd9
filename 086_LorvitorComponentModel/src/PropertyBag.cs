// PropertyBag, taken over from BraneRix.ComponentModel's (Serializable.cs), in the Lorvitor namespace so that it
// carries MarkerProperties.
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.ComponentModel;

using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Dictionary of any serializable values that can be written into xml and back
    /// </summary>
    [Serializable]
    public class PropertyBag : IXmlSerializable, System.Collections.IEnumerable
    {
        /// <summary>
        /// Keys are compared with the default ordinal, case-sensitive string comparer, so "Name"
        /// and "name" are separate entries.
        /// </summary>
        private readonly Dictionary<String, Object> _items = new Dictionary<String, Object>();

        #region Object cycle
        public PropertyBag()
        {
        }

        /// <summary>
        /// Shallow copy: reference values such as DataTable are shared with the clone, so Union can
        /// change tables that this bag also holds.
        /// </summary>
        public PropertyBag Clone()
        {
            PropertyBag pb = new PropertyBag();
            foreach (string key in _items.Keys)
            {
                object value = _items[key];
                pb[key] = value;
            }
            return pb;
        }

        public bool IsEmpty
        {
            get
            {
                return this._items.Count == 0;
            }
        }

        #region Collection operations

        /// <summary>
        /// Merges the items of the bag into this bag. This bag values will be replaced with values in other bag
        /// </summary>
        /// <param name="bag"></param>
        public void Add(PropertyBag bag)
        {
            string[] keys = bag.Keys;
            foreach (string key in keys)
                this[key] = bag[key];
        }

        /// <summary>Sets one value (a collection initializer's entry).</summary>
        public void Add(string key, object value)
        {
            this[key] = value;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        /// <summary>
        /// Option to add the values in another bag under prefix
        /// </summary>
        /// <param name="prefix"></param>
        /// <param name="bag"></param>
        public void Add(string prefix, PropertyBag bag)
        {
            string[] keys = bag.Keys;
            foreach (string key in keys)
                this[prefix + key] = bag[key];
        }

        /// <summary>
        /// Keys only in the other bag are added; for a key in both, only DataTable values are
        /// combined, and any other value in this bag wins. The clone shares tables, so dt1.Merge
        /// also changes the table held by this bag.
        /// </summary>
        public PropertyBag Union(PropertyBag bag)
        {
            PropertyBag pb = Clone();
            foreach (string key in bag.Keys)
            {
                if (pb.ValueExists(key))
                {
                    object obj = pb[key];
                    if (obj is System.Data.DataTable)
                    {
                        System.Data.DataTable dt1 = (System.Data.DataTable)obj;
                        System.Data.DataTable dt2 = (System.Data.DataTable)bag[key];
                        // Throws InvalidCastException if this bag holds a DataTable under the key
                        // and the other bag holds a different type there.
                        dt1.Merge(dt2);
                    }
                }
                else
                    pb[key] = bag[key];
            }
            return pb;
        }

        /// <summary>
        /// Takes the keys that start with prefix and strips the prefix: for prefix "a.", key "a.x"
        /// becomes "x". An empty prefix copies every key.
        /// </summary>
        public PropertyBag GetBag(string prefix)
        {
            PropertyBag pb = new PropertyBag();
            string[] keys = this.Keys;
            foreach (string key in keys)
            {
                if (key.StartsWith(prefix))
                    pb[key.Remove(0, prefix.Length)] = this[key];
            }
            return pb;
        }

        public bool ValueExists(string key)
        {
            return _items.ContainsKey(key);
        }

        /// <summary>
        /// Needs an exact runtime type match, so a boxed long does not match typeof(int) and a
        /// derived type does not match its base.
        /// </summary>
        public bool ValueExists(string key, System.Type type)
        {
            return ValueExists(key) && this[key] != null && type.Equals(this[key].GetType());
        }

        /// <summary>
        /// A missing key and a key stored with a null value both read as null; use ValueExists to
        /// tell them apart.
        /// </summary>
        public object this[String key]
        {
            get
            {
                if (!_items.ContainsKey(key))
                    return null;
                return _items[key];
            }
            set
            {
                _items[key] = value;
            }
        }

        /// <summary>
        /// Removes given property from the property bag
        /// </summary>
        /// <param name="key"></param>
        public void RemoveKey(string key)
        {
            this._items.Remove(key);
        }

        /// <summary>
        /// Removes all items from the dictionary
        /// </summary>
        public void Clear()
        {
            _items.Clear();
        }

        #endregion

        public XmlSchema GetSchema()
        {
            return null;
        }

        public MarkerProperties ToMarkerProperties()
        {
            MarkerProperties p = new MarkerProperties();
            foreach (string key in this.Keys)
                p.Add(key, key, this._items[key].ToString());
            return p;
        }

        /// <summary>
        /// The reserved "PropertyBagXml" entry is parsed first and the other properties are applied
        /// afterwards, so a plain property overrides an XML entry with the same key.
        /// </summary>
        public static PropertyBag FromMarkerProperties(MarkerProperties properties)
        {
            PropertyBag bag = new PropertyBag();
            MarkerProperty xml = properties["PropertyBagXml"];
            if (xml != null)
            {
                bag.ReadXml(xml.Value);
            }
            foreach (MarkerProperty p in properties.Where(a=>a.Key != "PropertyBagXml"))
                bag[p.Key] = p.Value;
            return bag;
        }

        /// <summary>
        /// Properties whose type cannot be resolved or converted are skipped without error. Because
        /// Dictionary.Add throws on a duplicate key, which the empty catch swallows, a key that
        /// already exists keeps its old value.
        /// </summary>
        public void ReadXml(XmlNode node)
        {
            System.ComponentModel.TypeConverter c;
            Type t;
            // The relative path "Bag/Property" expects a Bag element under node, so node has to be
            // the parent of Bag, not the Bag element itself.
            XmlNodeList properties = node.SelectNodes("Bag/Property");
            foreach (XmlNode childNode in properties)
            {
                string key = childNode["Key"].InnerText;
                string typeName = childNode["Type"].InnerText;
                string value = childNode["Value"].InnerText;
                try
                {
                    t = System.Type.GetType(typeName, false);
                    if (t != null)
                    {
                        c = TypeDescriptor.GetConverter(t);
                        _items.Add(key, c.ConvertFromInvariantString(value));
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Expects the reader to be one node before the wrapper's Bag element; it ends on the Bag
        /// end tag without reading past it.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            System.ComponentModel.TypeConverter c;
            Type t;

            reader.Read();
            reader.ReadStartElement("Bag");

            // The loop exits on Bag's end tag. An empty self-closing <Bag/> has no end element, so
            // this loop misreads it.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("Property");

                string key = reader.ReadElementString("Key");
                string typeName = reader.ReadElementString("Type");
                string value = reader.ReadElementString("Value");
                reader.ReadEndElement();
                reader.MoveToContent();

                try
                {
                    // Type.GetType without an assembly name only resolves types from mscorlib and
                    // the calling assembly, so other types are dropped when read.
                    t = System.Type.GetType(typeName, false);
                    if (t != null)
                    {
                        c = TypeDescriptor.GetConverter(t);
                        _items.Add(key, c.ConvertFromInvariantString(value));
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// A null or empty string leaves the bag unchanged. An existing key is never overwritten
        /// here.
        /// </summary>
        public void ReadXml(string xml)
        {
            if (String.IsNullOrEmpty(xml))
                return;
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the DTD and external entity references in the input from being
            // fetched.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            this.ReadXml((XmlNode)doc);
        }

        /// <summary>
        /// Null values, and values whose converter cannot produce a string, are left out entirely,
        /// so a round trip can lose keys.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {            
            writer.WriteStartElement("Bag");

            foreach (string key in this._items.Keys)
            {
                object value = this._items[key];                

                if (value != null)
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(value);

                    if (converter.CanConvertTo(typeof(string)))
                    {
                        string stringValue = String.Empty;

                        if (value is string)
                            stringValue = (string)value;
                        else
                            stringValue = converter.ConvertToInvariantString(value);

                        writer.WriteStartElement("Property");
                        writer.WriteElementString("Key", key);
                        // Only FullName is stored, without the assembly, which matches the
                        // Type.GetType lookup used when reading.
                        string fullName = value.GetType().FullName;
                        writer.WriteElementString("Type", fullName);
                        writer.WriteElementString("Value", stringValue);
                        writer.WriteEndElement(); 
                    }
                }
            }            
            writer.WriteEndElement(); // Bag
        }

        /// <summary>
        /// Values are compared with object.Equals, so reference types such as DataTable count as
        /// equal only when they are the same instance. GetHashCode is not overridden to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (!(obj is PropertyBag))
                return false;
            PropertyBag toBeCompared = (PropertyBag)obj;
            if (toBeCompared.Keys.Length != this.Keys.Length)
                return false;
            foreach (string key in this.Keys)
            {
                if (toBeCompared.ValueExists(key))
                {
                    if (!object.Equals(this[key], toBeCompared[key]))
                    {
                        return false;
                    }
                }
                else
                    return false;
            }
            return true;
        }

        #endregion

        public string[] Keys
        {
            get
            {
                List<string> keys = new List<string>(this._items.Keys);
                return keys.ToArray();
            }
        }

        #region Xml
        public string ToXml()
        {
            // The string that is returned has no XML declaration and contains only the Bag
            // element.
            System.IO.StringWriter sw = new System.IO.StringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw);
            this.WriteXml(writer);
            return sw.GetStringBuilder().ToString();
        }

        #endregion


        /// <summary>
        /// Returns the live internal dictionary; changes made through it change this bag.
        /// </summary>
        public Dictionary<string, object> GetCollection()
        {
            return this._items;
        }
    }
}
