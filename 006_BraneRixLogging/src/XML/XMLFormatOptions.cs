using System;
using System.Text;

namespace BraneRix.Logging.XML
{
    /// <summary>
    /// This enumeration defines the means of formatting names
    /// according to case.
    /// </summary>
    public enum Case
    {
        /// <summary>
        /// The lower-case specifier forces all characters to be lower-case.
        /// </summary>
        Lower,

        /// <summary>
        /// The upper-case specifier forces all characters to be upper-case.
        /// </summary>
        Upper,

        /// <summary>
        /// The heads-down-camel-case specifier lower-cases the first word and capitalizes
        /// the first character of every following word.
        /// </summary>
        HeadsDownCamel,

        /// <summary>
        /// The heads-up-camel-case specifier capitalizes the first character of
        /// every word.
        /// </summary>
        HeadsUpCamel
    };
    
    /// <summary>
    /// This enumeration defines the means of word-separating
    /// words in compound names.
    /// </summary>
    public enum Separator
    {
        /// <summary>
        /// The hyphen specifier separates words in compound name with '-' characters.
        /// </summary>
        Hyphen,

        /// <summary>
        /// The none specifier will remove word breaks when creating compound names.
        /// </summary>
        None,

        /// <summary>
        /// The underscore specifier separates words in compound names with '_' characters.
        /// </summary>
        Underscore
    };
    
    /// <summary>
    /// Defines formatting options for use with XMLEventFormatter.
    /// </summary>
    /// <remarks>
    /// Thread safety: this class is not thread safe.
    /// </remarks>
    public sealed class XMLFormatOptions
    {
        // global flag for all XML formatting
        private Boolean _isIndentationEnabled;

        // for tabs
        private Int32 _indentationWidth = 3;

        // formatting options for elements
        private Case _elementCase;
        /// <summary>
        /// Element and attribute names take their case and separator settings separately.
        /// </summary>
        private Separator _elementSeparator;

        // formatting options for attributes
        private Case _attributeCase;
        private Separator _attributeSeparator;

        // flag to determine whether to include the XML version line
        private Boolean _isVersionLineEnabled;
        
        /// <summary>
        /// Defines 'None' as the element and attribute name separator, and 'HeadsDownCamel'
        /// as the element and attribute name case.
        /// </summary>
        public XMLFormatOptions()
        {
            // With these defaults, a name of two words such as "time stamp" is formatted as
            // "timeStamp".
            _elementCase = Case.HeadsDownCamel;
            _elementSeparator = Separator.None;
            _attributeCase = Case.HeadsDownCamel;
            _attributeSeparator = Separator.None;
            _isIndentationEnabled = false;
        }
        
        /// <summary>
        /// Creates a new XMLFormatOptions instance using the same case and separator
        /// for element and attribute names.
        /// </summary>
        /// <param name="_case">the element and attribute case</param>
        /// <param name="_separator">the element and attribute separator</param>
        public XMLFormatOptions(Case _case, Separator _separator)
        {
            this._elementCase = _case;
            this._attributeCase = _case;
            this._elementSeparator = _separator;
            this._attributeSeparator = _separator;
            _isIndentationEnabled = false;
        }

        /// <summary>
        /// Creates a new XMLFormatOptions instance using the same case and separator
        /// for element and attribute names.
        /// </summary>
        /// <param name="_case">the element and attribute case</param>
        /// <param name="_separator">the element and attribute separator</param>
        /// <param name="_isIndentationEnabled">indicates whether to add indentation to XML structure</param>
        public XMLFormatOptions(Case _case, Separator _separator, Boolean _isIndentationEnabled)
        {
            this._elementCase = _case;
            this._attributeCase = _case;
            this._elementSeparator = _separator;
            this._attributeSeparator = _separator;
            this._isIndentationEnabled = _isIndentationEnabled;
        }

        /// <summary>
        /// Creates a new XMLFormatOptions instance with extended element and attribute names.
        /// </summary>
        /// <param name="_elementCase">the element case</param>
        /// <param name="_elementSeparator">the element separator</param>
        /// <param name="_attributeCase">the attribute case</param>
        /// <param name="_attributeSeparator">the attribute separator</param>
        public XMLFormatOptions(Case _elementCase, Separator _elementSeparator, Case _attributeCase, Separator _attributeSeparator)
        {
            this._elementCase = _elementCase;
            this._elementSeparator = _elementSeparator;
            this._attributeCase = _attributeCase;
            this._attributeSeparator = _attributeSeparator;
            _isIndentationEnabled = false;
        }

        /// <summary>
        /// Creates a new XMLFormatOptions instance with extended element and attribute names.
        /// </summary>
        /// <param name="_elementCase">the element case</param>
        /// <param name="_elementSeparator">the element separator</param>
        /// <param name="_attributeCase">the attribute case</param>
        /// <param name="_attributeSeparator">the attribute separator</param>
        /// <param name="_isIndentationEnabled">indicates whether to add indentation to XML structure</param>
        public XMLFormatOptions(Case _elementCase, Separator _elementSeparator, Case _attributeCase, Separator _attributeSeparator, Boolean _isIndentationEnabled)
        {
            this._elementCase = _elementCase;
            this._elementSeparator = _elementSeparator;
            this._attributeCase = _attributeCase;
            this._attributeSeparator = _attributeSeparator;
            this._isIndentationEnabled = _isIndentationEnabled;
        }
        
        /// <summary>
        /// Returns a deep copy of this XMLFormatOptions instance.
        /// </summary>
        /// <returns>a copy of this instance</returns>
        public XMLFormatOptions Copy()
        {
            // Starting from the parameterless constructor and then overwriting every field means a
            // field added later must also be copied here, or the copy will quietly fall back to
            // its default.
            XMLFormatOptions copy = new XMLFormatOptions();
            copy._elementCase = this._elementCase;
            copy._elementSeparator = this._elementSeparator;
            copy._attributeCase = this._attributeCase;
            copy._attributeSeparator = this._attributeSeparator;
            copy._isIndentationEnabled = this._isIndentationEnabled;
            // The width is copied as well, so the copy builds the same indentation.
            copy._indentationWidth = this._indentationWidth;
            copy._isVersionLineEnabled = this._isVersionLineEnabled;
            return copy;
        }

        /// <summary>
        /// Sets both the element and attribute cases simultaneously.
        /// </summary>
        /// <remarks>
        /// This method will prevent compilation problems when upgrading
        /// to version 3, which separates element and attribute casing
        /// parameters.
        /// </remarks>
        public Case Case
        {
            // Setting Case changes element and attribute case together; there is no getter.
            set { this._elementCase = value; this._attributeCase = value; }
        }

        /// <summary>
        /// Sets both the element and attribute separators simultaneously.
        /// </summary>
        /// <remarks>
        /// This method will prevent compilation problems when upgrading
        /// to version 3, which separates element and attribute separator
        /// parameters.
        /// </remarks>
        public Separator Separator
        {
            // Setting Separator changes element and attribute separator together; there is no
            // getter.
            set { this._elementSeparator = value; this._attributeSeparator = value; }
        }

        /// <summary>
        /// Sets the element naming case.
        /// </summary>
        /// <value>
        /// The element naming case.
        /// </value>
        public Case ElementCase
        {
            get { return this._elementCase; }
            set { this._elementCase = value; }
        }

        /// <summary>
        /// Sets the element naming separator.
        /// </summary>
        /// <value>
        /// The element naming separator.
        /// </value>
        public Separator ElementSeparator
        {
            get { return this._elementSeparator; }
            set { this._elementSeparator = value; }
        }

        /// <summary>
        /// Sets the attribute naming case.
        /// </summary>
        /// <value>
        /// The attribute naming case.
        /// </value>
        public Case AttributeCase
        {
            get { return this._attributeCase; }
            set { this._attributeCase = value; }
        }

        /// <summary>
        /// Sets the attribute naming separator.
        /// </summary>
        /// <value>
        /// The attribute naming separator.
        /// </value>
        public Separator AttributeSeparator
        {
            get { return this._attributeSeparator; }
            set { this._attributeSeparator = value; }
        }

        /// <summary>
        /// Enables line-breaking to format the XML in an easily-readable fashion.
        /// Default value is false.
        /// </summary>
        /// <value>Indicates whether to add indentation to XML structure</value>
        public Boolean IsIndentationEnabled
        {
            get { return _isIndentationEnabled; }
            set { _isIndentationEnabled = value; }
        }

        /// <summary>
        /// Tab width in spaces. Default is 3 spaces.  (Only relevant when IsIndentationEnabled is true)
        /// </summary>
        /// <value>The number of spaces per indentation level</value>
        public Int32 IndentationWidth
        {
            get { return _indentationWidth; }
            // Values below 1 are raised to 1, so 0 or -4 gives a width of 1.
            set { _indentationWidth = Math.Max(1, value); }
        }
        
        /// <summary>
        /// Enables XML version line to be added when this XMLFormatOptions is used by
        /// an XMLEventFormatter.
        /// </summary>
        /// <value>
        ///     <c>true</c> if the version line should be added and <c>false</c> if it should not
        /// </value>
        public Boolean IsVersionLineEnabled
        {
            get { return _isVersionLineEnabled; }
            set { _isVersionLineEnabled = value; }
        }

        /// <summary>
        /// Names are split only on spaces; ValidateElementName has already turned '-' and '_' into
        /// spaces.
        /// </summary>
        private static Char[] _separators = { ' ' };

        /// <summary>
        /// Formats an attribute name according to this XMLFormatOptions instance.
        /// </summary>
        /// <param name="name">the name to format</param>
        /// <returns>the name formatted according to this XMLFormatOptions instance</returns>
        public String GetFormattedAttributeName(String name)
        {
            String word; Int32 i;
            String sep;
            switch (_attributeSeparator)
            {
                case Separator.Hyphen:
                    sep = ACS.gx(1982989762);
                    break;
                case Separator.Underscore:
                    sep = ACS.gx(1982994879);
                    break;
                default:
                    // Separator.None and any value not named here join the words with nothing
                    // between them.
                    sep = String.Empty;
                    break;
            }

            switch (_attributeCase)
            {
                case Case.Lower:
                {
                    // Lower and Upper only change the case and join the words with the separator;
                    // "time stamp" with Hyphen gives "time-stamp".
                    return String.Join(sep, name.ToLower().Split(_separators));
                }
                case Case.Upper:
                {
                    return String.Join(sep, name.ToUpper().Split(_separators));
                }
                case Case.HeadsDownCamel:
                {
                    // Consecutive spaces produce empty tokens; each one still adds a separator, so
                    // "a  b" with Hyphen gives "a--B".
                    String[] tokens = name.Split(_separators);
                    StringBuilder sb = new StringBuilder(64);
                    if (tokens.Length > 0)
                    {
                        // first token all lower
                        sb.Append(tokens[0].ToLower());
                        // other tokens head up
                        for (Int32 j=1; j<tokens.Length; j++)
                        {
                            sb.Append(sep);
                            String t = tokens[j];
                            if (t.Length > 0)
                            {
                                // Only the first character of each later word is upper-cased; the
                                // rest of the word keeps its original case, so "time sTamp" gives
                                // "timeSTamp".
                                sb.Append(Char.ToUpper(t[0]));
                                for (Int32 k=1;k<t.Length;k++)
                                {
                                    sb.Append(t[k]);
                                }
                            }
                        }
                    }
                    return sb.ToString();
                }
                case Case.HeadsUpCamel:
                // Any case value not listed above is handled as HeadsUpCamel.
                default:
                {
                    String[] tokens = name.Split(_separators);
                    StringBuilder sb = new StringBuilder(64);
                    if (tokens.Length > 0)
                    {
                        word = tokens[0];
                        if (word.Length > 0)
                        {
                            // Every word, including the first, has its first character upper-cased
                            // and keeps the rest as written; "time stamp" with None gives
                            // "TimeStamp".
                            sb.Append(Char.ToUpper(word[0]));
                            i = 1;
                            for (; i<word.Length ; i++)
                            {
                                sb.Append(word[i]);
                            }
                        }
                        for (Int32 j=1; j<tokens.Length; j++)
                        {
                            sb.Append(sep);
                            word = tokens[j];
                            if (word.Length > 0)
                            {
                                sb.Append(Char.ToUpper(word[0]));
                                i = 1;
                                for (; i<word.Length ; i++)
                                {
                                    sb.Append(word[i]);
                                }
                            }
                        }
                    }
                    return sb.ToString();
                }
            }
        }

        /// <summary>
        /// Formats an element name according to this XMLFormatOptions instance.
        /// </summary>
        /// <param name="name">the name to format</param>
        /// <returns>the name formatted according to this XMLFormatOptions instance</returns>
        public String GetFormattedElementName(String name)
        {
            String word; Int32 i;
            String sep;
            switch (_elementSeparator)
            {
                case Separator.Hyphen:
                    sep = ACS.gx(1982989762);
                    break;
                case Separator.Underscore:
                    sep = ACS.gx(1982994879);
                    break;
                default:
                    sep = String.Empty;
                    break;
            }

            switch (_elementCase)
            {
                case Case.Lower:
                {
                    // The same rules as GetFormattedAttributeName, applied using the element case
                    // and separator settings.
                    return String.Join(sep, name.ToLower().Split(_separators));
                }
                case Case.Upper:
                {
                    return String.Join(sep, name.ToUpper().Split(_separators));
                }
                case Case.HeadsDownCamel:
                {
                    // Empty tokens from repeated spaces still add a separator, just as for
                    // attribute names.
                    String[] tokens = name.Split(_separators);
                    StringBuilder sb = new StringBuilder(64);
                    if (tokens.Length > 0)
                    {
                        // first token all lower
                        sb.Append(tokens[0].ToLower());
                        // other tokens head up
                        for (Int32 j=1; j<tokens.Length; j++)
                        {
                            sb.Append(sep);
                            String t = tokens[j];
                            if (t.Length > 0)
                            {
                                sb.Append(Char.ToUpper(t[0]));
                                for (Int32 k=1;k<t.Length;k++)
                                {
                                    sb.Append(t[k]);
                                }
                            }
                        }
                    }
                    return sb.ToString();
                }
                case Case.HeadsUpCamel:
                // Any case value not listed above formats element names as HeadsUpCamel.
                default:
                {
                    String[] tokens = name.Split(_separators);
                    StringBuilder sb = new StringBuilder(64);
                    if (tokens.Length > 0)
                    {
                        word = tokens[0];
                        if (word.Length > 0)
                        {
                            sb.Append(Char.ToUpper(word[0]));
                            i = 1;
                            for (; i<word.Length ; i++)
                            {
                                sb.Append(word[i]);
                            }
                        }
                        for (Int32 j=1; j<tokens.Length; j++)
                        {
                            sb.Append(sep);
                            word = tokens[j];
                            if (word.Length > 0)
                            {
                                sb.Append(Char.ToUpper(word[0]));
                                i = 1;
                                for (; i<word.Length ; i++)
                                {
                                    sb.Append(word[i]);
                                }
                            }
                        }
                    }
                    return sb.ToString();
                }
            }
        }
    }
}
