/*
 * Holds the set of plugin IDs a licence grants, or a flag that grants every plugin, and answers
 * whether a type or an ID is allowed. Validate reads ClassLicensingAttribute instances from a type
 * by reflection and passes each Uid through ValidateLicenseFor to IsPluginAllowed, where the
 * all-allowed flag is checked before any list lookup. WriteXml and ReadXml move the same state to
 * and from a licence XML node. When the flag is set only the flag attribute is written, and
 * ReadXml skips the plugin list once it reads the flag as true. EnableAll clears the list before
 * raising the flag so the in-memory state matches what WriteXml emits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using BraneRix.ComponentModel;

namespace BraneRix.Licensing
{
    /// <summary>
    /// A set of plugins.
    /// </summary>
	public class AllowedPlugins : IEnumerable<AllowedPlugin>, IComparable<AllowedPlugins>
	{
		/// <summary>
		/// The plugins
		/// </summary>
        private readonly List<AllowedPlugin> plugins;

        /// <summary>
        /// Whether this contains all plugins
        /// </summary>
        private bool allowAll;

        /// <summary>
        /// Initializes a new instance of the <see cref="AllowedPlugins"/> class.
        /// </summary>
        /// <param name="allowAll">if set to <c>true</c> [allow all].</param>
        public AllowedPlugins(bool allowAll = false)
        {
            SetAllowAll(allowAll);
            this.plugins = new List<AllowedPlugin>();
        }

        /// <summary>
        /// Builds a new list from the sequence without checking for duplicates; the all-allowed
        /// flag keeps its default of false.
        /// </summary>
        public AllowedPlugins(IEnumerable<AllowedPlugin> plugins)
        {
            this.plugins = new List<AllowedPlugin>(plugins);
        }

        /// <summary>
        /// Gets a value indicating whether all plugins are allowed
        /// </summary>
        /// <value><c>true</c> if all plugins are allowed; otherwise, <c>false</c>.</value>
        public bool AllAllowed
        {
            get { return this.allowAll; }
        }

        /// <summary>
        /// Sets whether all plugins are allowed
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        private void SetAllowAll(bool value)
        {
            this.allowAll = value;
        }

        /// <summary>
        /// Gets the number of plugins allowed in this set
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get { return this.plugins.Count; }
        }

        /// <summary>
		/// Validates whether the licence allows a given plugin
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns><c>true</c>, if licensed, <c>false</c> otherwise.</returns>
		public bool Validate(Type type)
        {
            // The flag takes precedence, so a type with no licensing attribute still passes when
            // all plugins are allowed.
            if (AllAllowed)
                return true;
            // With the flag off, an empty list can allow nothing, so the reflection lookup is
            // skipped.
            if (this.plugins.Count == 0)
                return false;
            
            // Locate all plugin's attributes.
            var attributes = type.GetCustomAttributes(typeof(ClassLicensingAttribute), false);
            // Only attributes declared on the type itself count, because inherit is false; a type
            // whose base class carries the attribute but which has none of its own returns false.
            if (attributes.Length > 0)
            {
                var casted = from attr in attributes.Cast<ClassLicensingAttribute>()
                             where ValidateLicenseFor(attr)
                             select attr;

                // Any() stops at the first attribute whose Uid is allowed. Example: the list holds
                // "A" and the type carries Uids "B" and "A"; "B" fails, "A" passes, and the result
                // is true.
                return casted.Any();
            }
            return false;
        }

        /// <summary>
        /// Returns GetEnumerator.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<AllowedPlugin> GetEnumerator()
        {
            return this.plugins.GetEnumerator();
        }

        /// <summary>
        /// Returns GetEnumerator.
        /// </summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.plugins.GetEnumerator();
        }

        /// <summary>
        /// Enables a plugin.
        /// </summary>
        /// <param name="plugin">The plugin to enable.</param>
        public void Enable(AllowedPlugin plugin)
        {
            // The match uses the == operator on AllowedPlugin, so whether a different instance
            // with the same ID counts as already present depends on that type; only a plugin not
            // found is appended.
            var existingAssembly = this.plugins.Find(a => a == plugin);

            if (existingAssembly == null)
                this.plugins.Add(plugin);
        }

        /// <summary>
        /// Validates whether the licence allows a given plugin
        /// </summary>
        /// <returns><c>true</c>, if licensed, <c>false</c> otherwise.</returns>
        internal bool IsPluginAllowed(string UID)
        {
            // With the flag set, any UID string is accepted without looking at the list.
            if (AllAllowed)
                return true;
            // UID matching is an exact, case-sensitive string comparison against each plugin's
            // ID.
            var plugin = this.plugins.Find(p => p.ID == UID);
            return plugin != null;
        }

        internal void WriteXml(XmlDocument document, XmlElement parent)
        {
            // The container element is appended even when it ends up empty, so a licence with the
            // flag off and no plugins still carries it.
            XmlElement plugins = document.CreateElement(StringDecoder.ResolveString(-1565764215));
            parent.AppendChild(plugins);
            if (AllAllowed)
            {
                XmlAttribute allAllowedAttributes = document.CreateAttribute(StringDecoder.ResolveString(-1565764101));
                // bool.ToString gives "True", which Convert.ToBoolean in
                // ReadNodeAndCheckAllAllowedProperty parses back.
                allAllowedAttributes.Value = true.ToString();
                plugins.Attributes.Append(allAllowedAttributes);
            }
            else
            {
                if (this.plugins.Count > 0)
                {
                    foreach (var plugin in this.plugins)
                    {
                        // Each plugin becomes one child element with its ID and Name as
                        // attributes; the name attribute uses the same resolved name as a
                        // property's name attribute below.
                        XmlElement pluginNode = document.CreateElement(StringDecoder.ResolveString(-1565764182));
                        XmlAttribute pluginUIDAttr = document.CreateAttribute(StringDecoder.ResolveString(-1565764117));
                        pluginUIDAttr.Value = plugin.ID;
                        pluginNode.Attributes.Append(pluginUIDAttr);
                        XmlAttribute pluginNameAttr = document.CreateAttribute(StringDecoder.ResolveString(-1565764206));
                        pluginNameAttr.Value = plugin.Name;
                        pluginNode.Attributes.Append(pluginNameAttr);

                        // The properties wrapper is omitted for a plugin with no properties; on
                        // reading, no property nodes are found and the plugin gets an empty array.
                        if (plugin.Properties.Length > 0)
                        {
                            var properties = document.CreateElement(StringDecoder.ResolveString(-1565764128));
                            foreach (var prop in plugin.Properties)
                            {
                                var propertyElement = document.CreateElement(StringDecoder.ResolveString(-1565764143));
                                var nameAttribute = document.CreateAttribute(StringDecoder.ResolveString(-1565764206));
                                nameAttribute.Value = prop.Name;
                                var valueAttribute = document.CreateAttribute(StringDecoder.ResolveString(-1565764160));
                                valueAttribute.Value = prop.Value;
                                propertyElement.Attributes.Append(nameAttribute);
                                propertyElement.Attributes.Append(valueAttribute);
                                properties.AppendChild(propertyElement);
                            }
                            pluginNode.AppendChild(properties);
                        }
                        plugins.AppendChild(pluginNode);
                    }
                }
            }
        }

        internal void ReadXml(XmlNode root)
        {
            // When the flag reads as true, the plugin list is not read at all, matching WriteXml,
            // which writes no plugin nodes in that case.
            if (ReadNodeAndCheckAllAllowedProperty(root))
                return;

            // Plugins read here are appended to whatever the list already holds.
            ReadAllowedPluginsIfNotAllAllowed(root);
        }

        private bool ReadNodeAndCheckAllAllowedProperty(XmlNode root)
        {
            // Only the first matching container node's attribute is consulted.
            var plugins = root.SelectNodes(string.Format(StringDecoder.ResolveString(-1565764300), StringDecoder.ResolveString(-1565764215)));
            // With no container node the flag keeps its current value and false is returned, so
            // ReadXml still goes on to read plugin nodes.
            if (plugins.Count == 0)
                return false;
            var allAllowed = plugins[0].Attributes[StringDecoder.ResolveString(-1565764101)];
            // A missing attribute means false; a present one must parse as a boolean ("True" or
            // "False", in any case), or Convert.ToBoolean throws FormatException.
            SetAllowAll(allAllowed != null && Convert.ToBoolean(allAllowed.Value));

            return AllAllowed;
        }
        
        private void ReadAllowedPluginsIfNotAllAllowed(XmlNode root)
        {
            var plugins = root.SelectNodes(string.Format(StringDecoder.ResolveString(-1565764312), StringDecoder.ResolveString(-1565764215), StringDecoder.ResolveString(-1565764182)));
            if (plugins != null)
            {
                foreach (XmlNode node in plugins)
                {
                    // Each plugin node must carry both the ID and the name attribute; for a
                    // missing one the attribute indexer returns null and .Value throws
                    // NullReferenceException.
                    string uid = node.Attributes[StringDecoder.ResolveString(-1565764117)].Value;
                    string name = node.Attributes[StringDecoder.ResolveString(-1565764206)].Value;
                    var props = new List<PluginProperty>();
                    // Property nodes are selected relative to this plugin node, so each plugin
                    // gets only its own properties.
                    var nodes = node.SelectNodes(string.Format(StringDecoder.ResolveString(-1565764312), StringDecoder.ResolveString(-1565764128), StringDecoder.ResolveString(-1565764143)));
                    foreach (XmlNode child in nodes)
                    {
                        props.Add(new PluginProperty(child.Attributes[StringDecoder.ResolveString(-1565764206)].Value, child.Attributes[StringDecoder.ResolveString(-1565764160)].Value));
                    }

                    this.plugins.Add(new AllowedPlugin(uid, name, props.ToArray()));
                }
            }
        }

        public int CompareTo(AllowedPlugins other)
        {
            // Sets are ordered first by count, then by the first differing plugin at the same
            // index, so list order matters and the AllAllowed flag is not compared. Example:
            // counts 2 and 3 give -1 without looking at any plugin.
            int result = plugins.Count.CompareTo(other.plugins.Count);
            if (result == 0)
            {
                // Compare each plugin
                for (int i = 0; i < plugins.Count; ++i)
                {
                    result = plugins[i].CompareTo(other.plugins[i]);
                    if (result != 0)
                        break;
                }
            }
            return result;
        }

        public void EnableAll()
        {
            // Clearing first keeps the list empty while the flag is set, the state WriteXml and
            // ReadXml use for all-allowed.
            plugins.Clear();
            SetAllowAll(true);
        }

        private bool ValidateLicenseFor(ClassLicensingAttribute licenseAttribute)
        {
            return IsPluginAllowed(licenseAttribute.Uid);
        }

	}
}
