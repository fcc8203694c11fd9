using System;
using System.Xml;
using System.Text.RegularExpressions;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel {
    /// <summary>
    /// This class classifies a type of <see cref="ISignal"/> with MainType and SubType strings.
    /// </summary>
    public class SignalType : Expression, IComparable<SignalType>, IDbSerializable, IFilterDef, IPersistsXML
    {
        /// <summary>
        /// The fields are interned so that equal type strings share a single instance.
        /// </summary>
        private string reference;  // reference subtype
        private string mainType;  // main type of signal
        private string subType; // sub type of signal
        private string fullType; // fully qualified fullType
        private Alias alias; // type alias
        private SignalType originalType; // hold for existing type if alias created
        /// <summary>
        /// Constructs an empty, indeterminate signal classification.
        /// </summary>
        public SignalType()
            : this(String.Empty, String.Empty, String.Empty) { }

        /// <summary>
        /// Constructs a signal classification by main and subtype, and an arbitrary reference.
        /// </summary>
        /// <param name="mainType">The main type of signal.</param>
        /// <param name="subType">The sub type of signal.</param>
        /// <param name="reference">An arbitrary string reference.</param>
        public SignalType(string mainType, string subType, string reference)       
        {
            this.mainType = string.Intern(mainType);
            this.subType = string.Intern(subType);
            this.reference = string.Intern(reference);
        }

        /// <summary>
        /// A short hand to MainType and SubType string (Reference not included)
        /// </summary>
        /// <param name="mainType">The main type of signal.</param>
        public SignalType(string mainType) : this(mainType, String.Empty, string.Empty) { }

  
        /// <summary>
        /// Returns a SignalType object based upon an XML description.
        /// </summary>
        /// <param name="description">The XML-based description.</param>
        /// <returns>A valid SignalType object.</returns>
        public static SignalType FromXmlDescription(string description)
        {
            SignalType t = null;

            try
            {
                XmlDocument _doc = new XmlDocument();
                // With no resolver, external entities and DTDs in the description are not fetched.
                _doc.XmlResolver = null;
                _doc.LoadXml(description);
                
                // Two layouts are accepted: a type node inside a metadata node, or the type
                // element placed straight under the root.
                XmlNode typeNode = _doc.DocumentElement[ab.gx(465150801)];
                if (typeNode != null)
                {
                    XmlNode metadataNode = typeNode[ab.gx(465150884)];
                    if (metadataNode != null && metadataNode[ab.gx(465149113)] != null)
                    {
                        XmlNode node = metadataNode[ab.gx(465149113)];
                        if (node != null)
                        {
                            t = SignalType.Parse(node.InnerText);
                        }
                    }
                }

                else if (_doc.DocumentElement[ab.gx(465149113)] != null)
                {
                    t = SignalType.Parse(_doc.DocumentElement[ab.gx(465149113)].InnerText);
                }
            }
            catch
            {
            }
       
            return t;
        }

        /// <summary>
        /// Returns a <see cref="SignalType"/> object from a string split by a regular expression.
        /// </summary>
        internal static SignalType ParseDashed(string signalType)
        {
            string main = string.Empty, sub = string.Empty, reference = string.Empty;
            string[] vals = Regex.Split(signalType, ab.gx(465148487));
            if (vals.Length > 0)
            {
                main = vals[0];
                if (vals.Length > 1)
                {
                    sub = vals[1];
                    if (vals.Length > 2)
                    {
                        reference = vals[2];
                    }
                }
            }

            return new SignalType(main, sub, reference);
        }

        /// <summary>
        /// Gets the type of the main.
        /// </summary>
        /// <value>The type of the main.</value>
        public string MainType
        {
            get
            {
                return mainType;
            }
            set
            {
                // Each setter clears the cached FullType so that it is built again on the next
                // read.
                fullType = null;

                mainType = string.Intern(value);

            }
        }

        /// <summary>
        /// Gets the type of the sub.
        /// </summary>
        /// <value>The type of the sub.</value>
        public string SubType
        {
            get
            {
                return subType;
            }
            set
            {
                fullType = null;

                subType = string.Intern(value);

            }
        }

        /// <summary>
        /// Gets the type of the reference.
        /// </summary>
        /// <value>The type of the reference.</value>
        public string Reference
        {
            get
            {
                return reference;
            }
            set
            {
                fullType = null;
                reference = string.Intern(value);
            }
        }

        /// <summary>
        /// Gets the full type id.
        /// </summary>
        /// <value>The full type.</value>
        public string FullType
        {
            get
            {
                // The cache is used only when it is not empty, so an empty type is rebuilt on
                // every call.
                if (!String.IsNullOrEmpty(fullType))
                {
                    return fullType;
                }


                // Empty parts are left out along with their separator, so a main and reference
                // with no sub type join only once.
                string full = mainType;

                if (!String.IsNullOrEmpty(subType))
                {
                    full = full + ab.gx(465148487);
                    full = full + subType;
                }

                if (!String.IsNullOrEmpty(reference))
                {
                    full = full + ab.gx(465148487);
                    full = full + reference;
                }


                fullType = full;
                return full;
            }
        }

        /// <summary>
        /// Gets or sets the alias.
        /// </summary>
        /// <value>The alias.</value>
        public Alias Alias
        {
            get
            {
                return alias;
            }
            set
            {
                alias = value;
                if (alias != null)
                {
                    // The type in place before the alias is saved, so setting Alias to null can
                    // bring it back.
                    if (originalType == null)
                        originalType = Parse(this.MainType, this.SubType, this.Reference);
                    SignalType parse = Parse(alias.Type);
                    this.MainType = parse.MainType;
                    this.SubType = parse.SubType;
                    this.Reference = parse.Reference;
                }
                else
                {
                    // Clearing the alias restores the saved type only when one was saved;
                    // otherwise the current type stays as it is.
                    if (originalType != null)
                    {
                        this.MainType = originalType.MainType;
                        this.SubType = originalType.SubType;
                        this.Reference = originalType.Reference;
                    }
                    originalType = null;
                }
            }
        }

        /// <summary>
        /// Returns True if this type is the "empty" type, e.g. it does not contain any type designations.
        /// </summary>
        /// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
        public bool IsEmpty
        {
            get
            {
                return
                    mainType.Length == 0 &&
                    subType.Length == 0 &&
                    reference.Length == 0;
            }
        }

        /// <summary>
        /// Returns True if this type is a same as another (using MainType and SubType).
        /// </summary>
        /// <param name="type">The signalType.</param>
        public bool IsSame(SignalType type)
        {
            if (type == null) return false;

            int compare = String.Compare(type.MainType,
                                         this.MainType,
                                         StringComparison.CurrentCultureIgnoreCase);
            if (compare == 0)
            {
                compare = String.Compare(type.SubType,
                                             this.SubType,
                                             StringComparison.CurrentCultureIgnoreCase);

            }

            return compare == 0;
        }

        /// <summary>
        /// Returns a <see cref="SignalType"/> object from a string in the form "main-subtype-reference".
        /// </summary>
        /// <param name="signalType">The string to convert</param>
        /// <returns>A <see cref="SignalType"/> object describing the type.</returns>
        public static SignalType Parse(string signalType)
        {
            char[] _sep = { '-', ':', ',' };
            // Empty pieces are dropped, so "a--b" gives main a and sub b; more than three pieces
            // are ignored.
            string[] _split = signalType.Split(_sep, StringSplitOptions.RemoveEmptyEntries);
            if (_split.Length > 0)
            {
                string main = _split[0];
                string sub = string.Empty;
                string refer = string.Empty;
                if (_split.Length > 1)
                    sub = _split[1];
                if (_split.Length > 2)
                    refer = _split[2];

                return new SignalType(main, sub, refer);
            }
            else
                return SignalType.Empty;
        }

        /// <summary>
        /// Returns a <see cref="SignalType"/> object from separate strings MainType and SubType parts.
        /// </summary>
        /// <param name="mainType">The main type.</param>
        /// <param name="subType">The sub type.</param>
        /// <param name="reference">The reference.</param>
        public static SignalType Parse(string mainType, string subType, string reference)
        {
            return new SignalType(mainType, subType, reference);
        }

        /// <summary>
        /// Returns a <see cref="SignalType"/> object from separate strings MainType and SubType parts.
        /// </summary>
        public static SignalType Parse(string mainType, string subType)
        {
            return new SignalType(mainType, subType, String.Empty);
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"></see> is equal to the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"></see> to compare with the current <see cref="T:System.Object"></see>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"></see> is equal to the current <see cref="T:System.Object"></see>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            SignalType t = obj as SignalType;
            if (t == null)
            {
                return false;
            }
            // Equality also needs the same IsInverted flag, but GetHashCode uses FullType only.
            // This is still consistent, because equal objects always share a FullType up to case,
            // and the hash ignores case.
            return (String.Compare(this.FullType, t.FullType, StringComparison.CurrentCultureIgnoreCase) == 0 &&
                this.IsInverted == t.IsInverted);
        }

        /// <summary>
        /// Returns the string form of the <see cref="SignalType"/>.
        /// </summary>
        public override string ToString()
        {
            return this.AsExpressionString(this.FullType);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. GetHashCode is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"></see>.
        /// </returns>
        public override int GetHashCode()
        {
            return StringComparer.CurrentCultureIgnoreCase.GetHashCode(this.FullType);
        }

        /// <summary>
        /// Compares the "MainType" and "SubType" fullType fields of this class with another.  Useful in sorting.
        /// </summary>
        /// <param name="type">The type.</param>
        public int CompareBaseTo(SignalType type)
        {
            int compare = String.Compare(MainType,
                                         type.MainType,
                                         StringComparison.CurrentCultureIgnoreCase);
           
            if (compare == 0)
            {
                compare = String.Compare(SubType,
                                             type.SubType,
                                             StringComparison.CurrentCultureIgnoreCase);
            }

            return compare;
        }


        /// <summary>
        /// The "Empty" value signifies an empty SignalType.
        /// </summary>
        public static SignalType Empty
        {
            get
            {
                return new SignalType(string.Empty, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Returns true if a Type is empty or a null-reference.
        /// </summary>
        /// <param name="type">The type.</param>
        public static bool IsNullOrEmpty(SignalType type)
        {
            // Equals also compares IsInverted, so an inverted empty type is not counted as empty
            // here.
            return type == null || type.Equals(SignalType.Empty);
        }


        #region IComparable<SignalType> Members

        public int CompareTo(SignalType other)
        {
            // other must not be null here; unlike IsSame, there is no null check.
            return String.Compare(FullType, other.FullType, StringComparison.CurrentCultureIgnoreCase);
        }

        #endregion

        #region IPersistsXML Members

        void IPersistsXML.Save(XmlWriter writer)
        {
            if (writer != null)
            {
                writer.WriteElementString(ab.gx(465150897), mainType);
                writer.WriteElementString(ab.gx(465150908), subType);
                writer.WriteElementString(ab.gx(465153751), reference);
            }
        }

        void IPersistsXML.Load(XmlNode node)
        {
            // Loaded values are not interned and the cached FullType is not cleared.
            mainType = node[ab.gx(465150897)].InnerText;
            subType = node[ab.gx(465150908)].InnerText;
            reference = node[ab.gx(465153751)].InnerText;
        }

        bool IPersistsXML.IsDirty
        {
            get
            {
                // Reads as dirty when no FullType has been cached since the last change.
                return fullType == null;
            }
        }

        #endregion

        #region Expression Overrides

        /// <summary>
        /// Determines whether or not a SignalType matches this one.
        /// </summary>
        /// <param name="type">The type.</param>
        public bool IsMatch(SignalType type)
        {
            return CompareTo(type) == 0;
        }

        /// <summary>
        /// Determines whether or not a Marker matches this SignalType.
        /// </summary>
        /// <param name="marker">The marker.</param>
        public override bool Matches(Marker marker)
        {
            return this.Matches(marker.Key);
        }

        /// <summary>
        /// Determines whether or not a MarkerKey matches this SignalType.
        /// </summary>
        /// <param name="key">The key.</param>
        public override bool Matches(MarkerKey key)
        {
            return Matches(key.Location);
        }

        /// <summary>
        /// Determines whether or not a SignalType matches this one, honouring inversion.
        /// </summary>
        /// <param name="signalType">The signal type.</param>
        public override bool Matches(SignalType signalType)
        {
            // An empty type matches every type, whether or not it is inverted.
            if (this.MatchesAlways) return true;
            bool val = CompareTo(signalType) == 0;

            if (!this.IsInverted)
                return val;
            else
                return !val;
        }

        /// <summary>
        /// Always matches a type name.
        /// </summary>
        /// <param name="typeName">The type name.</param>
        public override bool Matches(TypeName typeName)
        {
            return true;
        }

        /// <summary>
        /// Always matches a marker type.
        /// </summary>
        /// <param name="type">The marker type.</param>
        public override bool Matches(MarkerType type)
        {
            return true;
        }

        /// <summary>
        /// Returns a deep copy of this expression.
        /// </summary>
        public override Expression Clone()
        {
            SignalType retType = new SignalType(mainType, subType, reference);
            retType.IsInverted = this.IsInverted;
            return retType;
        }

        /// <summary>
        /// Gets a value indicating whether this expression matches everything, which is the case when it is empty.
        /// </summary>
        public override bool MatchesAlways
        {
            get
            {
                return this.IsEmpty;
            }
        }



        #endregion

        #region IDbSerializable Members

        DbSchema IDbSerializable.GetSchema()
        {
            DbSchema schema = new DbSchema(ab.gx(465144673), ab.gx(465155528));
            schema.AddField(ab.gx(465150858), FieldType.Text, true);
            schema.AddField(ab.gx(465150874), FieldType.Text, true);
            schema.AddField(ab.gx(465150949), FieldType.Text, true);
            return schema;
        }
        void IDbSerializable.WriteTo(Record record)
        {
            record[ab.gx(465150858)] = mainType; 
            record[ab.gx(465150874)] = subType; 
            record[ab.gx(465150949)] = reference; 
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            // A missing or non-string field is read as an empty string.
            fullType = null;
            mainType = string.Intern(record[ab.gx(465150858)] as string ?? String.Empty); 
            subType = string.Intern(record[ab.gx(465150874)] as string ?? String.Empty); 
            reference = string.Intern(record[ab.gx(465150949)] as string ?? String.Empty); 
           
        }

        #endregion


        #region IFilterDef Members

        string IFilterDef.AsFilterDefinition()
        {
            // The filter definition is a fixed prefix followed by FullType.
            return ab.gx(465150965) + FullType;
        }

        #endregion
    }

}
