/*
 * Renders any object as an XML text fragment for logging: each value becomes one element that
 * carries an attribute naming its kind, with its text XML-escaped. The public Format overloads
 * enter a private recursive Format at depth 1 using the Item tags. Arrays, other enumerables and
 * dictionaries recurse with the Value and Key tags until MaximumDepth is reached. Init builds the
 * cached tag strings from the current XMLFormatOptions. Both constructors and the XMLFormatOptions
 * setter call it, so the tags always match the options in use. Number, date and boolean text comes
 * from format fields inherited from DataFormatter.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

using BraneRix.Logging.XML;

namespace BraneRix.Logging.DataFormatters
{
	[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
	public sealed class XMLDataFormatter : DataFormatter
	{
		/// <summary>
		/// Lookup table indexed by a TimeSpan's Milliseconds value (1 to 999) and used only for the
		/// fractional seconds of a TimeSpan.
		/// </summary>
		private static readonly string[] MILLISECONDS_FORMAT_INT = FormatUtils.CreateMillisecondsFormats();
		/// <summary>
		/// Always CRLF, whatever the platform's Environment.NewLine is.
		/// </summary>
		private static readonly string NEW_LINE = new string( new char[] { '\r', '\n' } );
		// Letters, digits and the space that '-' and '_' become (the constant was missing).
		private const string VALID_ELEMENT_CHARACTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789 ";

		/// <summary>
		/// Raw element and attribute names; Init passes each through the options before building
		/// the tags.
		/// </summary>
		private string _elementDictionaryEntry = "Entry";
		private string _elementAttributes      = "Attributes";
		private string _elementItem            = "Item";
		private string _elementKey             = "Key";
		private string _elementValue           = "Value";

		/// <summary>
		/// Cached tag fragments. The Item, Key and Value openings end in a space so the Attributes
		/// attribute can be appended; the Entry tags are complete because entries carry no
		/// attribute.
		/// </summary>
		private string _openingElementDictionaryEntry = null;
		private string _openingElementAttributes      = null;
		private string _openingElementItem            = null;
		private string _openingElementKey             = null;
		private string _openingElementValue           = null;

		private string _closingElementDictionaryEntry = null;
		private string _closingElementItem            = null;
		private string _closingElementKey             = null;
		private string _closingElementValue           = null;

		/// <summary>
		/// One indentation step of IndentationWidth spaces; _newLineString is CRLF followed by one
		/// such step.
		/// </summary>
		private string _indentationString = null;
		private string _newLineString     = null;

		/// <summary>
		/// Set only through options.Copy() or a new instance, then Init is run so the cached tags
		/// follow it.
		/// </summary>
		private XMLFormatOptions _xmlFormatOptions = null;

		// PUBLIC CONSTRUCTORS
		public XMLDataFormatter( XMLFormatOptions options )
		{
			// A null argument is rejected here; the parameterless constructor is the way to get
			// default options.
			if ( options == null )
			{
				throw new ArgumentNullException();
			}
			// Stores the result of Copy() rather than the caller's instance, so later edits to
			// that object are not seen until the setter is used again.
			_xmlFormatOptions = options.Copy();
			// Year, month, day, hour, minute and second are unpadded, so 5 Mar 2021 09:07:03.040
			// UTC gives "2021-3-5T9:7:3.040Z".
			_dateTimeFormat   = "yyyy-M-d'T'H:m:s.fffK";
			Init();
		}
		
		public XMLDataFormatter()
		{
			_xmlFormatOptions = new XMLFormatOptions();
			_dateTimeFormat   = "yyyy-M-d'T'H:m:s.fffK";
			Init();
		}
		// :~

		private void Init()
		{
			string elementFormattedElement;

			lock ( _monitor )
			{
				XMLFormatOptions options = _xmlFormatOptions;
				// PadLeft on an empty string yields IndentationWidth spaces; with a width of 0 the
				// indentation is empty but CRLF line breaks are still written.
				_indentationString       = String.Empty.PadLeft( options.IndentationWidth );
				_newLineString           = NEW_LINE + _indentationString;

				// Passes the names through the options first in case formatting is
				// required by the consumer.
				elementFormattedElement  = options.GetFormattedElementName( _elementDictionaryEntry );
				_openingElementDictionaryEntry = "<" + elementFormattedElement + ">";
				_closingElementDictionaryEntry = "</" + elementFormattedElement + ">";

				// Initializes the internal tags used by the formatter to simplify its job.
				// The internal tags don't include the attributes and are combined at runtime
				// with an attributes element.
				elementFormattedElement = options.GetFormattedElementName( _elementItem );
				// Result is, for example, "<Item " which Format completes as <Item
				// Attributes="int">…</Item>, using whatever names the options return.
				_openingElementItem     = "<" + elementFormattedElement + " ";
				_closingElementItem     = "</" + elementFormattedElement + ">";

				elementFormattedElement = options.GetFormattedElementName( _elementKey );
				_openingElementKey      = "<" + elementFormattedElement + " ";
				_closingElementKey      = "</" + elementFormattedElement + ">";

				elementFormattedElement = options.GetFormattedElementName( _elementValue );
				_openingElementValue    = "<" + elementFormattedElement + " ";
				_closingElementValue    = "</" + elementFormattedElement + ">";

				// Initializes the opening tag used for attributes which only has to be created
				// once unlike the elements.
				_openingElementAttributes = options.GetFormattedAttributeName( _elementAttributes ) + "=\"";
			}
		}

		/// <summary>
		/// Write-only property; it runs Init while still holding _monitor, which works because
		/// Monitor locks are reentrant.
		/// </summary>
		public XMLFormatOptions XMLFormatOptions
		{
			set
			{
				if ( value == null )
				{
					throw new ArgumentNullException();
				}

				lock ( _monitor )
				{
					_xmlFormatOptions = value.Copy();
					Init();
				}
			}
		}

		/// <summary>
		/// Convenience overload that builds the output in a fresh builder.
		/// </summary>
		public override String Format( Object o )
		{
			StringBuilder sb = new StringBuilder( 128 );
			Format( o, sb );
			return sb.ToString();
		}

		public override void Format( Object o, StringBuilder sb )
		{
			// Top-level values start at depth 1 and are wrapped in Item tags; nested values use
			// Value or Key tags.
			Format( o, sb, 1, _openingElementItem, _closingElementItem );
		}

		private void Format( Object o, StringBuilder sb, int depth, string openingElement, string closingElement )
		{
			if ( _xmlFormatOptions.IsIndentationEnabled )
			{
				// Indents the element by the depth - indentation is enabled.
				sb.Append( _newLineString );
				// Together with the one step already in _newLineString, a value at depth d gets d
				// indentation steps, so with width 2 depth 1 is indented 2 spaces and depth 3 is
				// indented 6.
				for ( int index = 1; index < depth; index++ )
				{
					sb.Append( _indentationString );
				}
			}
			// Checks for a null first!
			if ( o == null )
			{
				// A static element, because an exception is not possible!
				sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "null" ).Append( "\">" );
				// Null is written with both the type attribute and the content set to the text
				// null.
				sb.Append( "null" );
				sb.Append( closingElement );
				return;
			}
			// Identify the type and behave accordingly.
			Type type = o.GetType();
			// Special case!
			if ( type == DataFormatter.STRING )
			{
				// The string is escaped by FormatString, so markup characters in log data cannot
				// break the surrounding element.
				sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "String" ).Append( "\">" );
				sb.Append( FormatString( (string) o ) );
				sb.Append( closingElement );
				return;
			}
			if ( type.IsPrimitive )
			{
				// Primitives are treated specially. Hopefully, this will improve performance
				// a bit. And yeah.., I know it's a bit insane.
				if ( type == DataFormatter.BOOLEAN )
				{
					// Booleans are still somewhat special...
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "Boolean" ).Append( "\">" );
					// _trueValue and _falseValue are cast to string and escaped like any other
					// text.
					sb.Append( FormatString( ( (bool) o ) ? (string) _trueValue : (string) _falseValue ) );
					sb.Append( closingElement );
					return;
				}
				if ( type == DataFormatter.INT32 )
				{
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "int" ).Append( "\">" );
					// With no _integerFormat, ToString() uses the current culture's default
					// formatting.
					string format = _integerFormat;
					if ( format != null )
					{
						sb.Append( FormatString( ( (int) o ).ToString( format ) ) );
					}
					else
					{
						sb.Append( FormatString( o.ToString() ) );
					}
					sb.Append( closingElement );
					return;
				}
				if ( type == DataFormatter.INT64 )
				{
					// 64-bit values take _longFormat rather than _integerFormat, and the attribute
					// is still int.
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "int" ).Append( "\">" );
					string format = _longFormat;
					if ( format != null )
					{
						sb.Append( FormatString( ( (long) o ).ToString( format ) ) );
					}
					else
					{
						sb.Append( FormatString( o.ToString() ) );
					}
					sb.Append( closingElement );
					return;
				}
				if ( type == DataFormatter.SINGLE )
				{
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "float" ).Append( "\">" );
					string format = _floatFormat;
					if ( format != null )
					{
						sb.Append( FormatString( ( (float) o ).ToString( format ) ) );
					}
					else
					{
						sb.Append( FormatString( o.ToString() ) );
					}
					sb.Append( closingElement );
					return;
				}
				if ( type == DataFormatter.DOUBLE )
				{
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "double" ).Append( "\">" );
					string format = _doubleFormat;
					if ( format != null )
					{
						sb.Append( FormatString( ( (double) o ).ToString( format ) ) );
					}
					else
					{
						sb.Append( FormatString( o.ToString() ) );
					}
					sb.Append( closingElement );
					return;
				}
				if ( type == DataFormatter.INT16 )
				{
					// short, ushort, uint, byte and sbyte all share _integerFormat and the int
					// attribute; ulong shares _longFormat.
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "int" ).Append( "\">" );
					string format = _integerFormat;
					if ( format != null )
					{
						sb.Append( FormatString( ( (short) o ).ToString( format ) ) );
					}
					else
					{
						sb.Append( FormatString( o.ToString() ) );
					}
					sb.Append( closingElement );
					return;
				}
				if ( type == DataFormatter.UINT16 )
				{
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "int" ).Append( "\">" );
					string format = _integerFormat;
					if ( format != null )
					{
						sb.Append( FormatString( ( (ushort) o ).ToString( format ) ) );
					}
					else
					{
						sb.Append( FormatString( o.ToString() ) );
					}
					sb.Append( closingElement );
					return;
				}
				if ( type == DataFormatter.UINT32 )
				{
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "int" ).Append( "\">" );
					string format = _integerFormat;
					if ( format != null )
					{
						sb.Append( FormatString( ( (uint) o ).ToString( format ) ) );
					}
					else
					{
						sb.Append( FormatString( o.ToString() ) );
					}
					sb.Append( closingElement );
					return;
				}
				if ( type == DataFormatter.UINT64 )
				{
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "int" ).Append( "\">" );
					string format = _longFormat;
					if ( format != null )
					{
						sb.Append( FormatString( ( (ulong) o ).ToString( format ) ) );
					}
					else
					{
						sb.Append( FormatString( o.ToString() ) );
					}
					sb.Append( closingElement );
					return;
				}
				if ( type == DataFormatter.BYTE )
				{
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "int" ).Append( "\">" );
					string format = _integerFormat;
					if ( format != null )
					{
						sb.Append( FormatString( ( (byte) o ).ToString( format ) ) );
					}
					else
					{
						sb.Append( FormatString( o.ToString() ) );
					}
					sb.Append( closingElement );
					return;
				}
				if ( type == DataFormatter.SBYTE )
				{
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "int" ).Append( "\">" );
					string format = _integerFormat;
					if ( format != null )
					{
						sb.Append( FormatString( ( (sbyte) o ).ToString( format ) ) );
					}
					else
					{
						sb.Append( FormatString( o.ToString() ) );
					}
					sb.Append( closingElement );
					return;
				}
				if ( type == DataFormatter.CHAR )
				{
					// A char is reported with the String attribute and escaped like a
					// one-character string.
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "String" ).Append( "\">" );
					sb.Append( FormatString( o.ToString() ) );
					sb.Append( closingElement );
					return;
				}
			}
			else
			{
				if ( type == DataFormatter.DATE_TIME )
				{
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "DateTime" ).Append( "\">" );
					String format = _dateTimeFormat;
					if ( format != null )
					{
						// Uses the ISO-like pattern set in the constructors unless it has been
						// replaced; K appends Z for UTC values, an offset for local values and
						// nothing for unspecified ones.
						sb.Append( FormatString( ( (DateTime) o ).ToString( format ) ) );
					}
					else
					{
						sb.Append( FormatString( o.ToString() ) );
					}
					sb.Append( closingElement );
					return;
				}
				if ( type == DataFormatter.DECIMAL )
				{
					// Decimal is not a primitive type, so it is handled in this non-primitive
					// branch.
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "Decimal" ).Append( "\">" );
					String format = _decimalFormat;
					if ( format != null )
					{
						sb.Append( FormatString( ( (decimal) o ).ToString( format ) ) );
					}
					else
					{
						sb.Append( FormatString( o.ToString() ) );
					}
					sb.Append( closingElement );
					return;
				}
				if ( o is XmlDocument )
				{
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "XmlDocument" ).Append( "\">" );
					XmlDocument document = (XmlDocument) o;
					// WARNING: No optimization applied on this formatter yet!
					StringWriter sw = new StringWriter( sb );
					XmlTextWriter xw = new XmlTextWriter( sw );
					xw.Formatting = Formatting.Indented;
					document.WriteContentTo( xw );
					sb.Append( closingElement );
					return;
				}
				if ( o is XmlNode )
				{
					// Nodes other than whole documents take this path and get the same XmlDocument
					// attribute, but they are written with WriteTo, which includes the node
					// itself.
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "XmlDocument" ).Append( "\">" );
					XmlNode node = (XmlNode) o;
					// WARNING: No optimization applied on this formatter yet!
					StringWriter sw = new StringWriter( sb );
					XmlTextWriter xw = new XmlTextWriter( sw );
					xw.Formatting = Formatting.Indented;
					node.WriteTo( xw );
					sb.Append( closingElement );
					return;
				}
				if ( type == DataFormatter.TIMESPAN )
				{
					TimeSpan timeSpan = (TimeSpan) o;
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "TimeSpan" ).Append( "\">" );
					// Builds an ISO 8601 style duration, for example 1 day 2 h 3 min 4 s becomes
					// P1DT2H3M4S; milliseconds are added after a dot only when the value is
					// positive.
					sb.Append( 'P' );
					sb.Append( timeSpan.Days ).Append( "DT" );
					sb.Append( timeSpan.Hours ).Append( 'H' );
					sb.Append( timeSpan.Minutes ).Append( 'M' );
					sb.Append( timeSpan.Seconds );
					if ( timeSpan.Milliseconds > 0 )
					{
						sb.Append( '.' ).Append( MILLISECONDS_FORMAT_INT[ timeSpan.Milliseconds ] );
					}
					sb.Append( 'S' );
					sb.Append( closingElement );
					return;
				}
				if ( type.IsArray )
				{
					// Arrays and collections at or beyond MaximumDepth take neither this branch
					// nor the type-formatter fallback below.
					if ( depth < MaximumDepth )
					{
						sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "Array" ).Append( "\">" );
						
						// Relatively simple to implement, just start outputting the items contained.
						int nextDepth = depth + 1;
						// Each element recurses one level deeper inside Value tags; null elements
						// become the null element described above.
						Array a = (Array) o;
						for ( int index = 0, count = a.Length; index < count; index++ )
						{
							Format( a.GetValue( index ), sb, nextDepth, _openingElementValue, _closingElementValue );
						}
						if ( _xmlFormatOptions.IsIndentationEnabled )
						{
							sb.Append( _newLineString );
							// The closing tag gets the same indentation as the opening one, so it
							// lines up beneath it.
							for ( int index = 1; index < depth; index++ )
							{
								sb.Append( _indentationString );
							}
						}
						sb.Append( closingElement );
						return;
					}
				}
				else if ( o is IDictionary )
				{
					if ( depth < MaximumDepth )
					{
						sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "Dictionary" ).Append( "\">" );
						
						// Depth rises by 2 because each key and value sits inside an Entry element
						// that is itself one level deeper than the dictionary.
						int nextDepth              = depth + 2;
						IDictionary dictionary     = (IDictionary) o;
						IEnumerator keyEnumeration = dictionary.Keys.GetEnumerator();
						while ( keyEnumeration.MoveNext() )
						{
							// Indents the element by the depth - indentation is enabled.
							if ( _xmlFormatOptions.IsIndentationEnabled )
							{
								sb.Append( _newLineString );
								// The loop starts at 0 rather than 1, which puts Entry tags one
								// step deeper than the dictionary element; with width 2 at depth 1
								// that is 4 spaces.
								for ( int index = 0; index < depth; index++ )
								{
									sb.Append( _indentationString );
								}
							}
							sb.Append( _openingElementDictionaryEntry );

							Object key = keyEnumeration.Current;

							// The key is formatted with Key tags and the value it maps to with
							// Value tags, in the order the Keys collection enumerates.
							Format( key, sb, nextDepth, _openingElementKey, _closingElementKey );
							Format( dictionary[ key ], sb, nextDepth, _openingElementValue, _closingElementValue );

							if ( _xmlFormatOptions.IsIndentationEnabled )
							{
								sb.Append( _newLineString );
								for ( int index = 0; index < depth; index++ )
								{
									sb.Append( _indentationString );
								}
							}
							sb.Append( _closingElementDictionaryEntry );
						}
						// Same closing alignment as for arrays: the tag is indented to the
						// dictionary's own depth.
						if ( _xmlFormatOptions.IsIndentationEnabled )
						{
							sb.Append( _newLineString );
							for ( int index = 1; index < depth; index++ )
							{
								sb.Append( _indentationString );
							}
						}
						sb.Append( closingElement );
						return;
					}
				}
				else if ( o is IEnumerable )
				{
					if ( depth < MaximumDepth )
					{
						sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "Array" ).Append( "\">" );

						int nextDepth        = depth + 1;
						// Any other IEnumerable, such as a list, is written like an array with the
						// Array attribute; IDictionary is tested first because dictionaries are
						// enumerable too.
						IEnumerator iterator = ( (IEnumerable) o ).GetEnumerator();
						while ( iterator.MoveNext() )
						{
							Format( iterator.Current, sb, nextDepth, _openingElementValue, _closingElementValue );
						}
						if ( _xmlFormatOptions.IsIndentationEnabled )
						{
							sb.Append( _newLineString );
							for ( int index = 1; index < depth; index++ )
							{
								sb.Append( _indentationString );
							}
						}
						sb.Append( closingElement );

						return;
					}
				}
				else
				{
					// Maybe someone is lucky and there might be a formatter for the type...
					TypeFormatter typeFormatter = GetTypeFormatter( type );
					// A registered TypeFormatter's SupportedTypeDescriptor becomes the attribute
					// value.
					if ( typeFormatter != null )
					{
						sb.Append( openingElement ).Append( _openingElementAttributes ).Append( typeFormatter.SupportedTypeDescriptor ).Append( "\">" );
						// A pass-through formatter's text is inserted unescaped, so it must
						// already be valid XML content; otherwise it is escaped.
						if ( typeFormatter.IsPassThroughRequested )
						{
							sb.Append( typeFormatter.Format( o ) );
						}
						else
						{
							sb.Append( FormatString( typeFormatter.Format( o ) ) );
						}
						sb.Append( closingElement );
						return;
					}
					// Defaults to the Object.ToString() method in any other case!
					sb.Append( openingElement ).Append( _openingElementAttributes ).Append( "String" ).Append( "\">" );
					// Any remaining type is written as its escaped ToString() text with the String
					// attribute.
					sb.Append( FormatString( o.ToString() ) );
					sb.Append( closingElement );
				}
			}
		}

		/// <summary>
		/// Escapes the XML entities &amp; ' &lt; &gt; and " with the suitable extended character entities:
		/// &amp;amp; &amp;apos; &amp;lt; &amp;gt; &amp;quot;
		/// </summary>
		private static String FormatString( String value )
		{
			// Not suposed to happen, but just to be safe.
			if ( value == null )
			{
				// StringBuilder.Append ignores a null string, so a null result produces an empty
				// element body.
				return null;
			}
			if ( value.IndexOf( '&' ) >= 0 )
			{
				// Ampersands must be replaced first; doing so after the other replacements would
				// turn "&lt;" into "&amp;lt;".
				value = value.Replace( "&", "&amp;" );
			}
			if ( value.IndexOf( '\'' ) >= 0 )
			{
				value = value.Replace( "'", "&apos;" );
			}
			if ( value.IndexOf( '<' ) >= 0 )
			{
				value = value.Replace( "<", "&lt;" );
			}
			if ( value.IndexOf( '>' ) >= 0 )
			{
				value = value.Replace( ">", "&gt;" );
			}
			if ( value.IndexOf( '"' ) >= 0 )
			{
				value = value.Replace( "\"", "&quot;" );
			}
			return value;
		}

		/// <summary>
		/// Normalizes a candidate element name by trimming it, turning hyphens and underscores into
		/// spaces and allowing only ASCII letters, digits and spaces.
		/// </summary>
		private static String FormatElementName( String value )
		{
			if ( value == null )
			{
				throw new ArgumentNullException();
			}
			// Whitespace-only input becomes empty after Trim and is rejected by the next check.
			value = value.Trim();
			if ( value.Equals( String.Empty ) )
			{
				throw new ArgumentException( "The element name cannot be empty!" );
			}
			// These characters will not be checked and will simply be replaced with
			// the empty space.
			value = value.Replace( '-', ' ' );
			value = value.Replace( '_', ' ' );
			// For example " my_key " becomes "my key", while "a.b" throws because of the dot.
			for ( int index = 0, length = value.Length; index < length; index++ )
			{
				if ( VALID_ELEMENT_CHARACTERS.IndexOf( value[ index ] ) < 0 )
				{
					throw new ArgumentException( "An element name cannot contain the character '" + value[ index ] + "'" );
				}
			}
			return value;
		}

		public override DataFormatter Copy()
		{
			// The new formatter starts with default options, and the setter then replaces them and
			// rebuilds its tags.
			XMLDataFormatter formatter = new XMLDataFormatter();
			formatter.XMLFormatOptions = _xmlFormatOptions.Copy();
			// Type formatters are copied one by one, followed by the inherited format settings, so
			// the copy formats values the same way as this instance.
			TypeFormatter[] typeFormatters = TypeFormatters;
			for ( int index = 0; index < typeFormatters.Length; index++ )
			{
				formatter.AddTypeFormatter( typeFormatters[ index ].Copy() );
			}
			formatter._dateTimeFormat       = _dateTimeFormat;
			formatter._decimalFormat        = _decimalFormat;
			formatter._doubleFormat         = _doubleFormat;
			formatter._falseValue           = _falseValue;
			formatter._floatFormat          = _floatFormat;
			formatter._integerFormat        = _integerFormat;
			formatter._isKeySortingEnabled  = _isKeySortingEnabled;
			formatter._isListSortingEnabled = _isListSortingEnabled;
			formatter._longFormat           = _longFormat;
			formatter._trueValue            = _trueValue;
			return formatter;
		}
	}
}
