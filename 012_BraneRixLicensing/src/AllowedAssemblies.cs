using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using System.Reflection;

using System.Xml;
using System.Xml.XPath;

using System.Text.RegularExpressions;
using BraneRix.ComponentModel;

namespace BraneRix.Licensing
{
    public class AllowedAssemblies : IEnumerable<AllowedAssembly>, IComparable<AllowedAssemblies>
    {
        private List<AllowedAssembly> allowed;
        private bool allowAll;

        public AllowedAssemblies(AllowedAssemblies src)
        {
            // The list is copied into a new List, so later Allow or Clear calls on either instance
            // do not affect the other. The AllowedAssembly entries themselves are shared, not
            // cloned.
            initialize(src.allowed, src.allowAll);
        }

        public AllowedAssemblies(IEnumerable<AllowedAssembly> allowed)
        {
            initialize(allowed, false);
        }

        public AllowedAssemblies()
            : this(false)
        {

        }

        /// <summary>
        /// This initializer naturally allows passing instances of List, Collection
        /// and basically any array, since all these types implement IEnumerable.
        /// </summary>
        private void initialize(IEnumerable<AllowedAssembly> allowed, bool allAllowed)
        {
            this.allowed = new List<AllowedAssembly>();
            // AddRange throws ArgumentNullException on a null sequence. Duplicates in the source
            // are kept as they are here, because only Allow removes duplicates.
            this.allowed.AddRange(allowed);
            this.allowAll = allAllowed;
        }
        
        /// <summary>
        /// This constructor allows the allowed assemblies to start off as empty
        /// so that afterwards they can be added manually
        /// </summary>
        public AllowedAssemblies(bool allowAll)
        {
            initialize(new List<AllowedAssembly>(), allowAll);
        }

        /// <summary>
        /// Clears the restrictions such that the AllowAll is false and the
        /// allowed assemblies list is empty.
        /// </summary>
        public void Clear()
        {
            this.allowed.Clear();
            this.allowAll = false;
        }

        /// <summary>
        /// Searches the given assembly's meta data and uses it to determine
        /// if the given assembly if allowed in the allowed assemblies list
        /// </summary>
        internal bool containsPlugin(IPlugin plugin)
        {
            // If all are allowed, just return true
            if (allowAll)
                return true;

            // Get the assembly for the given plugin
            Assembly a = Assembly.GetAssembly(plugin.GetType());

            // If the assembly is a standard (.Net FCL) assembly
            // just return true... standard .Net libraries will all be allowed
            if (isStandardAssembly(a))
                return true;

            // Only the GUID and an empty property set are built here. Since CompareTo also
            // compares property counts, an entry stored with properties never matches this lookup.
            AllowedAssembly aa = getAssembly(a, new AssemblyProperty[0]);
            // A null result means the assembly carries no single GuidAttribute, and such an
            // assembly is always rejected.
            return aa != null && contains(aa);
        }

        /// <summary>
        /// This will validate if the given type is allowed to pass based
        /// on the configured AllowedAssemblies
        /// </summary>
        public bool Validate(Type type)
        {
            // If all are allowed, just return true
            if (allowAll)
                return true;

            // Get the assembly for the given type
            Assembly a = Assembly.GetAssembly(type);

            // If the assembly is a standard (.Net FCL) assembly
            // just return true... standard .Net libraries will all be allowed
            if (isStandardAssembly(a))
                return true;

            // Get the AllowedAssembly for the assembly of the given type
            AllowedAssembly aa = getAssembly(a, new AssemblyProperty[0]);

            // If it's nonsense, return false
            if (aa == null)
                return false;

            // Return whether or not the list of allowed assemblies contains
            // the given type
            return contains(aa);
        }

        /// <summary>
        /// Will get or set whether or not all assemblies are allowed to contribute
        /// to the current license.
        /// </summary>
        public bool AllAllowed
        {
            get { return allowAll; }
            set { allowAll = value; }
        }

        /// <summary>
        /// Count of allowed assemblies.
        /// </summary>
        public int Count
        {
            get { return allowed.Count; }
        }

        /// <summary>
        /// Allow the specified assembly to impact license decisions.
        /// </summary>
        public AllowedAssembly Allow(Assembly assembly)
        {
            // If the assembly has no single GuidAttribute, getAssembly returns null, and Allow
            // then throws a NullReferenceException when it calls allowed.CompareTo.
            return Allow(getAssembly(assembly, new AssemblyProperty[0]));
        }

        /// <summary>
        /// Allow the assembly that the specified type exists in to impact license decisions.
        /// </summary>
        public AllowedAssembly Allow(Type type, params AssemblyProperty[] properties)
        {
            return Allow(getAssembly(type, properties));
        }

        /// <summary>
        /// Uniqueness is decided by CompareTo, which looks at the ID and the properties, never the
        /// Name. Two entries with the same GUID but different properties are both kept, and an
        /// entry with the same GUID and properties but a different Name is treated as already
        /// present.
        /// </summary>
        public AllowedAssembly Allow(AllowedAssembly allowed)
        {
            // Get the index of the assembly if it already is added
            // Gets an instance of the existing assembly if already added
            // NOTE: the return may not be the same instance as the one
            // passed in the parameter (i.e., allowed != aa), but it will
            // be the same instance as the one already added.  This
            // should only allow for unique assemblies to be added
            AllowedAssembly aa = this.allowed.Find(delegate(AllowedAssembly granted)
                {return allowed.CompareTo(granted) == 0;});

            // Return the existing assembly allowance instance
            if (aa != null)
                return aa;

            // Add the assembly to the list if it wasn't already there
            this.allowed.Add(allowed);
            // The caller's instance is stored by reference, so changes made to it later are seen
            // by this list.
            return allowed;
        }

        /// <summary>
        /// Gets the current set of allowed assemblies.
        /// </summary>
        public AllowedAssembly[] Allowed
        {
            // Callers get a copy of the list, so ToXml can enumerate it while the list changes
            // without an enumerator exception.
            get { return allowed.ToArray(); }
        }

        /// <summary>
        /// Determines if a specific assembly is explicitly allowed in the list 
        /// of allowed assemblies and returns true if so, otherwise false
        /// </summary>
        private bool contains(AllowedAssembly aa)
        {
            // This is a linear search with the same equality rule as Allow, so each Validate call
            // costs O(n).
            AllowedAssembly t = this.allowed.Find(
                delegate(AllowedAssembly allowed)
                {return aa.CompareTo(allowed) == 0;});

            return t != null;
        }

        /// <summary>
        /// Identifies an assembly as a standard .Net FCL assembly based
        /// on its location on disk
        /// </summary>
        private static bool isStandardAssembly(Assembly assembly)
        {
            return Regex.IsMatch(assembly.CodeBase, @"\\Microsoft.Net\\Framework\\", RegexOptions.IgnoreCase);
        }

        private static AllowedAssembly getAssembly(Type type, AssemblyProperty[] properties)
        {
            return getAssembly(Assembly.GetAssembly(type), properties);
        }

        private static AllowedAssembly getAssembly(Assembly assembly, AssemblyProperty[] properties)
        {
            string id = null;

            // Only a GuidAttribute applied directly to the assembly is read. Zero or several such
            // attributes both produce no ID.
            object[] attr = assembly.GetCustomAttributes(typeof(GuidAttribute), false);

            if (attr.Length == 1)
            {
                id = ((GuidAttribute)attr[0]).Value;
            }
            if (id != null)
                return new AllowedAssembly(id, assembly.GetName().Name, properties);
            else
                return null;
        }

        #region IEnumerable<AllowedAssembly> Members

        public IEnumerator<AllowedAssembly> GetEnumerator()
        {
            return this.allowed.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.allowed.GetEnumerator();
        }

        #endregion

        #region IComparable<AllowedAssemblies> Members

        public int CompareTo(AllowedAssemblies other)
        {
            // Ordering is by the allow-all flag first (false before true), then by list count,
            // then by element, so two lists holding the same entries in a different order compare
            // as unequal.
            int ret = this.allowAll.CompareTo(other.allowAll);

            if (ret == 0)
            {
                ret = this.allowed.Count.CompareTo(other.allowed.Count);
                if (ret == 0)
                    for (int i = 0; i < this.allowed.Count; i++)
                    {
                        ret = this.allowed[i].CompareTo(other.allowed[i]);
                        if (ret != 0)
                            break;
                    }
            }
            return ret;
        }

        #endregion

        /// <summary>
        /// Serializes the current state of the current instance into XML
        /// </summary>
        internal void ToXml(XmlDocument doc, XmlElement node)
        {
            // If all are allowed, just add an XML element
            // and an attribute to the "AllowedAssemblies"
            // element.
            if (AllAllowed)
            {
                // Element: <AllowedAssemblies allowAllAssemblies="{true}"/>
                XmlElement allAllowedAssemblies = doc.CreateElement(AllowedAssemblyLicense.AllowedAssemblies);
                // In allow-all mode, only the flag is written and the explicit list is dropped,
                // which matches FromXml returning before it reads any entries.
                node.AppendChild(allAllowedAssemblies);

                XmlAttribute allowAll = doc.CreateAttribute(AllowedAssemblyLicense.AllowAllAssemblies);
                // The value is written as "True". FromXml searches with the same true.ToString(),
                // and its XPath comparison is case-sensitive, so the two must stay in step.
                allowAll.Value = true.ToString();
                allAllowedAssemblies.Attributes.Append(allowAll);

                return;
            }

            // Only if there are actual Assemblies configured will we serialize
            // anything
            if (Count > 0)
            {
                // Append the AllowedAssemblies element to the given node
                // This will look like the following element in the XML result
                // <AllowedAssemblies>
                XmlElement allowedAssemblies = doc.CreateElement(AllowedAssemblyLicense.AllowedAssemblies);
                node.AppendChild(allowedAssemblies);

                // For each allowed assembly, add the Assembly XML element
                // with the ID and Name attributes.  If there are assembly
                // properties, then an AssemblyProperties element will be added
                // to the Assembly element, holding an AssemblyProperty element
                // with Name and Value attributes for each property.
                foreach (AllowedAssembly assembly in Allowed)
                {
                    // Create the Assembly element.
                    // <Assembly>
                    XmlElement assemblyElm = doc.CreateElement(AllowedAssemblyLicense.Assembly);

                    // Append the ID attribute to the Assembly element
                    XmlAttribute aID = doc.CreateAttribute(AllowedAssemblyLicense.ID);
                    aID.Value = assembly.ID;
                    assemblyElm.Attributes.Append(aID);

                    // Append the Name attribute to the Assembly element
                    XmlAttribute aName = doc.CreateAttribute(AllowedAssemblyLicense.ItemName);
                    aName.Value = assembly.Name;
                    assemblyElm.Attributes.Append(aName);

                    if (assembly.Properties.Length > 0)
                    {
                        // Create an AssemblyProperties XML element
                        // <AssemblyProperties>
                        XmlElement props = doc.CreateElement(AllowedAssemblyLicense.AssemblyProperties);
                        foreach (AssemblyProperty prop in assembly.Properties)
                        {
                            // Add the AssemblyProperty element
                            // <AssemblyProperty>
                            XmlElement propElm = doc.CreateElement(AllowedAssemblyLicense.AssemblyProperty);

                            // Create the Name attribute for the AssemblyProperty element
                            XmlAttribute name = doc.CreateAttribute(AllowedAssemblyLicense.ItemName);
                            name.Value = prop.Name;

                            // Create the Value attribute for the AssemblyProperty element
                            XmlAttribute val = doc.CreateAttribute(AllowedAssemblyLicense.ItemValue);
                            val.Value = prop.Value;

                            // Append the Assemlby Property element to the 
                            // AssemblyProperties element collection
                            propElm.Attributes.Append(name);
                            propElm.Attributes.Append(val);
                            props.AppendChild(propElm);
                        }
                        // Append the AssemblyProperties element to the Assembly XML element
                        assemblyElm.AppendChild(props);
                    }

                    // Append the Assembly element to the AllowedAssemblies element
                    allowedAssemblies.AppendChild(assemblyElm);
                }
            }
        }

        /// <summary>
        /// Restores the state of the current instance from XML
        /// </summary>
        internal void FromXml(XmlNode node)
        {
            // If AllAllowed, no need to deserialize from XML
            string trueAssemblyNode = "//{0}[@{1}='{2}']";
            string trueAssembly =
                String.Format(trueAssemblyNode, AllowedAssemblyLicense.AllowedAssemblies,
                AllowedAssemblyLicense.AllowAllAssemblies, true.ToString());

            // The "//" makes this search the whole document, not only below node, so a flag
            // anywhere in the document turns allow-all on.
            XmlNode all = node.SelectSingleNode(trueAssembly);

            if (all != null)
            {
                // Okay, they were all allow... just set and return
                AllAllowed = true;
                // AllAllowed is only ever set, never cleared, and entries already present are
                // kept, so FromXml merges into the current state rather than replacing it.
                return;
            }

            // Get the assembly nodes with their id and name info
            XmlNodeList assemblyNodes = node.SelectNodes(
                String.Format(
                    "//{0}/{1}", 
                    AllowedAssemblyLicense.AllowedAssemblies,
                    AllowedAssemblyLicense.Assembly));

            // If we have valid assemblies
            if (assemblyNodes != null)
            {
                foreach (XmlNode n in assemblyNodes)
                {
                    // A missing ID attribute makes the indexer return null, and reading Value then
                    // throws a NullReferenceException. Name is the only attribute that is
                    // optional.
                    string id = n.Attributes[AllowedAssemblyLicense.ID].Value;
                    string name = string.Empty;

                    try {
                        // Name is optional
                        name = n.Attributes[AllowedAssemblyLicense.ItemName].Value;
                    } catch {}

                    // This should contain all AssemblyProperty XML element nodes
                    List<AssemblyProperty> properties = new List<AssemblyProperty>();
                    // This path is relative to the Assembly element, so properties are read only
                    // from that element's own child.
                    XmlNodeList propertyNodes = n.SelectNodes(
                        String.Format("{0}/{1}", 
                        AllowedAssemblyLicense.AssemblyProperties,
                        AllowedAssemblyLicense.AssemblyProperty));

                    foreach (XmlNode prop in propertyNodes)
                    {
                        // Both property attributes are required here. If either is missing, a
                        // NullReferenceException is thrown.
                        string pname = prop.Attributes[AllowedAssemblyLicense.ItemName].Value;
                        string pvalue = prop.Attributes[AllowedAssemblyLicense.ItemValue].Value;
                        properties.Add(new AssemblyProperty(pname, pvalue));
                    }

                    // Allow drops entries that compare equal, so repeated entries in the XML do
                    // not add duplicates.
                    Allow(new AllowedAssembly(id, name, properties.ToArray()));
                }
            }
        }
    }
}
