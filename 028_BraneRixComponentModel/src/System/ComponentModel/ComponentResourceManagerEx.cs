/*
 * Applies localized resources to the properties of an object. ApplyResources builds, for each
 * culture, a sorted name-to-value table merged from that culture and its parents, and caches it.
 * It then writes each entry whose key starts with objectName followed by a dot onto the matching
 * writable property. Components in design mode are set through TypeDescriptor instead of plain
 * reflection. GetObject ignores the current culture and resolves against defaultCulture.
 */
namespace System.ComponentModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using System.Runtime;

    public class ComponentResourceManagerEx : ResourceManager
    {
        /// <summary>
        /// Maps each CultureInfo to the merged SortedList built by GetResources. It is created
        /// lazily on the first ApplyResources call.
        /// </summary>
        private Hashtable dynamicResourceStores;
        /// <summary>
        /// Filled lazily by GetNeutralResourcesLanguage from the main assembly, and stays null
        /// while MainAssembly is null.
        /// </summary>
        private CultureInfo neutralResourceLanguage;

        public ComponentResourceManagerEx()
        {
        }

        public ComponentResourceManagerEx(Type t) : base(t)
        {
        }

        /// <summary>
        /// The fixed culture used by GetObject(string), built once when the class is first used.
        /// </summary>
        private static CultureInfo defaultCulture = new CultureInfo(ab.gx(0x1bb99a4f));

        private CultureInfo GetNeutralResourcesLanguage()
        {
            if ((this.neutralResourceLanguage == null) && (base.MainAssembly != null))
            {
                this.neutralResourceLanguage = ResourceManager.GetNeutralResourcesLanguage(base.MainAssembly);
            }
            return this.neutralResourceLanguage;
        }

        public void ApplyResources(object value, string objectName)
        {
            this.ApplyResources(value, objectName, null);
        }

        /// <summary>
        /// A null culture falls back to CurrentUICulture, so the two-argument overload applies the
        /// resources of the UI culture.
        /// </summary>
        public virtual void ApplyResources(object value, string objectName, CultureInfo culture)
        {
            if (value == null)
            {
                throw new ArgumentNullException(ab.gx(0x1bb9f0b0));
            }
            if (objectName == null)
            {
                throw new ArgumentNullException(ab.gx(0x1bb9f0bf));
            }
            if (culture == null)
            {
                culture = CultureInfo.CurrentUICulture;
            }
            ResourceSet set;
            SortedList<string, object> resources;
            if (this.dynamicResourceStores == null)
            {
                this.dynamicResourceStores = new Hashtable();
                resources = this.GetResources(culture, out set);
                this.dynamicResourceStores[culture] = resources;
            }
            else
            {
                resources = (SortedList<string, object>)this.dynamicResourceStores[culture];
                // Rebuilds the table when nothing is cached for this culture, or when the cached
                // list's comparer no longer agrees with IgnoreCase. For example, a list built
                // case-sensitively is rebuilt after IgnoreCase is switched to true.
                if ((resources == null) || (!resources.Comparer.Equals(StringComparer.OrdinalIgnoreCase) == base.IgnoreCase))
                {
                    ResourceSet set2;
                    resources = this.GetResources(culture, out set2);
                    this.dynamicResourceStores[culture] = resources;
                }
            }
            BindingFlags bindingAttr = BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty;
            if (base.IgnoreCase)
            {
                // This makes the reflection lookup of each property name ignore case, matching the
                // key comparison below.
                bindingAttr |= BindingFlags.IgnoreCase;
            }
            bool setThroughTypeDescriptor = false;
            if (value is IComponent)
            {
                ISite site = ((IComponent)value).Site;
                if ((site != null) && site.DesignMode)
                {
                    // Only sited components in design mode take the TypeDescriptor path; all other
                    // objects use GetProperty.
                    setThroughTypeDescriptor = true;
                }
            }
            foreach (KeyValuePair<string, object> pair in resources)
            {
                string key = pair.Key;
                // Example: with objectName "button1", the key "button1.Text" matches and gives the
                // name "Text". The keys "button1" and "button10.Text" are skipped, because the
                // character right after the prefix must be a dot. The prefix comparison follows
                // IgnoreCase.
                if (((key != null) && ((!base.IgnoreCase || (string.Compare(key, 0, objectName, 0, objectName.Length, StringComparison.OrdinalIgnoreCase) == 0)) && (base.IgnoreCase || (string.CompareOrdinal(key, 0, objectName, 0, objectName.Length) == 0)))) && ((key.Length > objectName.Length) && (key[objectName.Length] == '.')))
                {
                    string name = key.Substring(objectName.Length + 1);
                    if (setThroughTypeDescriptor)
                    {
                        PropertyDescriptor descriptor = TypeDescriptor.GetProperties(value).Find(name, base.IgnoreCase);
                        // The value is assigned only when the property is writable and the value
                        // is null or of a compatible type; other entries are skipped silently.
                        if (((descriptor != null) && !descriptor.IsReadOnly) && ((pair.Value == null) || (descriptor.PropertyType.IsInstanceOfType(pair.Value))))
                        {
                            descriptor.SetValue(value, pair.Value);
                        }
                    }
                    else
                    {
                        PropertyInfo property = null;
                        try
                        {
                            property = value.GetType().GetProperty(name, bindingAttr);
                        }
                        catch (AmbiguousMatchException)
                        {
                            // GetProperty throws AmbiguousMatchException when a derived type hides
                            // a base property. Walking from the most derived type with
                            // DeclaredOnly picks the nearest declaration.
                            for (Type type = value.GetType(); (property == null) && ((type != null) && (type != typeof(object))); type = type.BaseType)
                            {
                                property = type.GetProperty(name, bindingAttr | BindingFlags.DeclaredOnly);
                            }
                        }
                        if (((property != null) && property.CanWrite) && ((pair.Value == null) || property.PropertyType.IsInstanceOfType(pair.Value)))
                        {
                            property.SetValue(value, pair.Value, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the merged table recursively. It first recurses through ci.Parent until it
        /// reaches the invariant or neutral culture, where it creates an empty list with a comparer
        /// that follows IgnoreCase. It then overlays the entries of each culture on the way back.
        /// Example: fr-CA recurses to fr and then to invariant, so a key present in both fr and
        /// fr-CA ends up with the fr-CA value.
        /// </summary>
        private SortedList<string, object> GetResources(CultureInfo ci, out ResourceSet resourceSet)
        {
            SortedList<string, object> list;
            ResourceSet other = null;
            if (!(ci.Equals(CultureInfo.InvariantCulture) || ci.Equals(this.GetNeutralResourcesLanguage())))
            {
                list = this.GetResources(ci.Parent, out other);
            }
            else if (base.IgnoreCase)
            {
                list = new SortedList<string, object>(StringComparer.OrdinalIgnoreCase);
            }
            else
            {
                list = new SortedList<string, object>(StringComparer.Ordinal);
            }
            // With tryParents set to true, this can return the parent's set when the culture has
            // none of its own. The ReferenceEquals check then skips adding those same entries
            // again.
            resourceSet = base.GetResourceSet(ci, true, true);
            if ((resourceSet != null) && !ReferenceEquals(resourceSet, other))
            {
                foreach (DictionaryEntry entry in resourceSet)
                {
                    entry.Key.ToString();
                    // The indexer overwrites an existing key, which is how a more specific culture
                    // overrides its parent.
                    list[(string)entry.Key] = entry.Value;
                }
            }
            return list;
        }

        public override object GetObject(string name)
        {
            // Only this one-argument overload is redirected to defaultCulture; the overload that
            // takes a culture keeps its base behaviour.
            return base.GetObject(name, defaultCulture);
        }
    }
}
