/*
 * Keeps keys in a dictionary indexed by UID, so a second key with the same UID replaces the first
 * in each constructor, in both Add overloads and in ReadXml. WriteXml and ReadXml move the set to
 * and from a container element of key nodes. CompareTo orders sets by count, then by value per
 * UID.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BraneRix.ComponentModel;

namespace BraneRix.Licensing
{
	/// <summary>
	/// A collection of keys used for user validation
	/// </summary>
    public class Keys : IEnumerable<Key>, IComparable<Keys>
    {
        private Dictionary<string, Key> keys;

        public Keys()
        {
            keys = new Dictionary<string,Key>();
        }
        
        /// <summary>
        /// Stores the given Key instances themselves; the copy constructor below clones them
        /// instead.
        /// </summary>
        public Keys(IEnumerable<Key> keys) : this()
        {
            foreach (Key key in keys)
            {
                this.keys[key.UID] = key;
            }
        }

        public Keys(Keys src)
        {
            keys = new Dictionary<string, Key>();
            foreach (string uid in src.keys.Keys)
            {
                // Each entry is cloned, so the copy shares no Key objects with src.
                keys[uid] = src.keys[uid].Clone();
            }
        }

        public Key this[string uid]
        {
            // Throws KeyNotFoundException for an unknown UID; ContainsUid can be checked first.
            get { return keys[uid]; }
        }

        internal bool ContainsUid(string uid)
        {
            return keys.ContainsKey(uid);
        }

        public void Add(string uid, string value)
        {
            keys[uid] = new Key(uid, value);
        }

        public void Add(Key key)
        {
            keys[key.UID] = key;
        }

        /// <summary>
        /// Gets the number of keys
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get
            {
                return keys.Count;
            }
        }

	    internal void WriteXml(XmlDocument document, XmlElement parent)
        {
            // No container element is written for an empty set; ReadXml then selects no nodes and
            // leaves the set unchanged.
            if (this.keys.Count > 0)
            {
                XmlElement keys = document.CreateElement(StringDecoder.ResolveString(-1565764570));
                parent.AppendChild(keys);
                // Dictionary enumeration order is not specified, so key nodes are not guaranteed
                // to follow insertion order.
                foreach (var key in this.keys.Values)
                {
                    XmlElement keyNode = document.CreateElement(StringDecoder.ResolveString(-1565764560));
                    XmlAttribute keyAttributeID = document.CreateAttribute(StringDecoder.ResolveString(-1565764193));
                    keyAttributeID.Value = key.UID;
                    keyNode.Attributes.Append(keyAttributeID);
                    XmlAttribute keyAttributeValue = document.CreateAttribute(StringDecoder.ResolveString(-1565764160));
                    keyAttributeValue.Value = key.Value;
                    keyNode.Attributes.Append(keyAttributeValue);

                    keys.AppendChild(keyNode);
                }
            }
        }
        
        internal void ReadXml(XmlNode root)
        {
            XmlNodeList keys = root.SelectNodes(string.Format(StringDecoder.ResolveString(-1565764312), StringDecoder.ResolveString(-1565764570), StringDecoder.ResolveString(-1565764560)));
            if (keys != null)
            {
                foreach (XmlNode node in keys)
                {
                    // If either attribute is missing, the indexer returns null and .Value throws
                    // NullReferenceException.
                    string id = node.Attributes[StringDecoder.ResolveString(-1565764193)].Value;
                    string value = node.Attributes[StringDecoder.ResolveString(-1565764160)].Value;
                    // Nodes are merged into the existing entries, so a UID already present is
                    // overwritten, not duplicated.
                    this.keys[id] = new Key(id, value);
                }
            }
        }

        /// <summary>
        /// Returns the enumerator.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<Key> GetEnumerator()
        {
            return keys.Values.GetEnumerator();
        }

        /// <summary>
        /// Returns the enumerator
        /// </summary>
        /// <returns>The enumerator.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return keys.Values.GetEnumerator();
        }

        public int CompareTo(Keys other)
        {
            // The larger set compares greater; with equal counts, each UID of this set is looked
            // up in other.
            int result = this.keys.Keys.Count.CompareTo(other.keys.Keys.Count);
            if (result != 0)
                return result;
            foreach (var key in keys.Keys)
            {
                // A UID missing from other gives 1; otherwise the two values are compared.
                // Example: {a:"1", b:"2"} against {a:"1", c:"2"}. If a comes first it gives 0,
                // then b is missing, so the result is 1.
                if (!other.keys.ContainsKey(key))
                    result = 1;
                else
                    result = keys[key].Value.CompareTo(other.keys[key].Value);
                if (result != 0)
                    break;
            }
            return result;
        }
    }
}
