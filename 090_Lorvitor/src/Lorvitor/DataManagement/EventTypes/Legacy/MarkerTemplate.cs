/*
 * Holds one legacy marker's display settings in a PropertyBag keyed by setting name. Each typed
 * property reads its key through GetProperty, which returns a fixed default when the key is
 * absent. Colors, the shortcut key and the display type are stored as strings, and the duration is
 * stored as ticks. FromXml wraps a stored XML fragment in a root element and passes it to Load.
 * Load runs the Load* helpers, and each of them sets a property only when an element with the
 * matching name exists, so missing elements keep their defaults.
 */
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement.EventTypes.Legacy;
using Lorvitor.SystemUtilities;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Lorvitor.DataManagement.EventTypes.Legacy
{
    public class MarkerTemplate
    {
        #region Fields

        /// <summary>
        /// The bag starts empty, so every property reports its default until Load or a setter
        /// stores a value.
        /// </summary>
        private PropertyBag properties = new PropertyBag();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of MarkerTemplate.
        /// </summary>
        internal MarkerTemplate()
        {
        }

        #endregion

        #region Internal Methods

        internal PropertyBag GetPropertyBag()
        {
            return properties;
        }

        #endregion

        #region Public Properties

        public bool ShowOnAllSignals
        {
            get { return (bool)GetProperty( "ShowOnAllSignals", false ); }
            set { SetProperty( "ShowOnAllSignals", value ); }
        }

        public bool SubMarker
        {
            get { return (bool)GetProperty( "SubMarker", false ); }
            set { SetProperty( "SubMarker", value ); }
        }

        public TimeSpan DefaultDuration
        {
            // Convert.ToInt64 accepts any numeric type that might be stored. The default is 10
            // seconds, which is 100,000,000 ticks.
            get { return TimeSpan.FromTicks( Convert.ToInt64( GetProperty( "DefaultDuration", (TimeSpan.FromSeconds( 10 )).Ticks ) ) ); }
            set { SetProperty( "DefaultDuration", value.Ticks ); }
        }

        public Keys ShortcutKey
        {
            // The key is stored by name, for example "F2", and parsed back on each read. The
            // default is "None".
            get { return (Keys)Enum.Parse( typeof( Keys ), (string)GetProperty( "ShortcutKey", Keys.None.ToString() ) ); }
            set { SetProperty( "ShortcutKey", value.ToString() ); }
        }

        public string Label
        {
            get { return (string)GetProperty( "Label", String.Empty ); }
            set { SetProperty( "Label", value ); }
        }

        public string SmallLabel
        {
            get { return (string)GetProperty( "SmallLabel", String.Empty ); }
            set { SetProperty( "SmallLabel", value ); }
        }

        public bool CanMove
        {
            get { return (bool)GetProperty( "CanMove", true ); }
            set { SetProperty( "CanMove", value ); }
        }

        public bool ShowBackground
        {
            get { return (bool)GetProperty( "ShowBackground", false ); }
            set { SetProperty( "ShowBackground", value ); }
        }

        public bool ShowCaption
        {
            get { return (bool)GetProperty( "ShowCaption", true ); }
            set { SetProperty( "ShowCaption", value ); }
        }

        public bool ShowDuration
        {
            get { return (bool)GetProperty( "ShowDuration", false ); }
            set { SetProperty( "ShowDuration", value ); }
        }

        public bool ShowPeakToPeak
        {
            get { return (bool)GetProperty( "ShowPeakToPeak", false ); }
            set { SetProperty( "ShowPeakToPeak", value ); }
        }

        public bool ShowLabel
        {
            get { return (bool)GetProperty( "ShowLabel", true ); }
            set { SetProperty( "ShowLabel", value ); }
        }

        public Color CaptionColor
        {
            // Colors are kept as HTML strings and rebuilt on each read. The default Color.Black is
            // stored as "Black".
            get { return ColorTranslator.FromHtml( (string)GetProperty( "CaptionColor", ColorTranslator.ToHtml( Color.Black ) ) ); }
            set { SetProperty( "CaptionColor", ColorTranslator.ToHtml( value ) ); }
        }

        public Color BackgroundColor
        {
            get { return ColorTranslator.FromHtml( (string)GetProperty( "BackgroundColor", ColorTranslator.ToHtml( Color.Black ) ) ); }
            set { SetProperty( "BackgroundColor", ColorTranslator.ToHtml( value ) ); }
        }

        /// <summary>
        /// Type of Marker.
        /// </summary>
        public EventDisplayType DisplayType
        {
            // Stored by name; the default is Bar (the old Region).
            get { return (EventDisplayType)Enum.Parse( typeof( EventDisplayType ), (string)GetProperty( "DisplayType", EventDisplayType.Bar.ToString() ) ); }
            // Storing the name means the getter's Enum.Parse round-trips every defined
            // EventDisplayType value.
            set { SetProperty( "DisplayType", value.ToString() ); }
        }

        public bool ShowInOverviewList
        {
            get { return (bool)GetProperty( "ShowInOverviewList", true ); }
            set { SetProperty( "ShowInOverviewList", value ); }
        }

        public bool DrawAsMark
        {
            get { return (bool)GetProperty( "DrawAsMark", false ); }
            set { SetProperty( "DrawAsMark", value ); }
        }

        public bool DrawAccented
        {
            get { return (bool)GetProperty( "DrawAccented", false ); }
            set { SetProperty( "DrawAccented", value ); }
        }

        public Color AccentedColor
        {
            // The default accent color is red, unlike the black default of the other colors.
            get { return ColorTranslator.FromHtml( (string)GetProperty( "AccentedColor", ColorTranslator.ToHtml( Color.Red ) ) ); }
            set { SetProperty( "AccentedColor", ColorTranslator.ToHtml( value ) ); }
        }

        public bool Visible
        {
            get { return (bool)GetProperty( "Visible", true ); }
            set { SetProperty( "Visible", value ); }
        }

        #endregion

        #region Public Methods

        [Obsolete( "Converted to SettingsProperties." )]
        public void Save( XmlWriter writer )
        {
        }

        [Obsolete( "Converted to SettingsProperties." )]
        public void Load( XmlNode node )
        {
            // The helpers write to separate keys, so their order does not change the result. A
            // parse failure in any helper stops the ones after it.
            LoadColors( node );
            LoadFlags( node );
            LoadLabels( node );
            LoadShortcutKey( node );
            LoadDefaultDuration( node );
            LoadDisplayType( node );
        }

        public bool IsDirty
        {
            get { return true; }
        }

        #endregion

        #region Private Methods

        private void LoadDisplayType( XmlNode node )
        {
            // An explicit DisplayType element wins over the IsFlag element; IsFlag set to true
            // maps to Box (the old MultiRegion), otherwise the Bar default remains.
            if ( node[ "DisplayType" ] != null )
            {
                // Enum.Parse here is case-sensitive and throws for any name outside
                // EventDisplayType.
                DisplayType = (EventDisplayType)Enum.Parse( typeof( EventDisplayType ), node[ "DisplayType" ].InnerText );
            }
            else if ( node[ "IsFlag" ] != null && Boolean.Parse( node[ "IsFlag" ].InnerText ) )
            {
                DisplayType = EventDisplayType.Box;
            }
        }

        /// <summary>
        /// Each color goes through StringToValue, that is ColorTranslator.FromHtml, so both
        /// "#FF0000" and "Red" give red.
        /// </summary>
        private void LoadColors( XmlNode node )
        {
            if ( node[ "CaptionColor" ] != null )
                CaptionColor = (Color)StringToValue( node[ "CaptionColor" ].InnerText, typeof( Color ) );
            if ( node[ "BackgroundColor" ] != null )
                BackgroundColor = (Color)StringToValue( node[ "BackgroundColor" ].InnerText, typeof( Color ) );
            if ( node[ "AccentedColor" ] != null )
                AccentedColor = (Color)StringToValue( node[ "AccentedColor" ].InnerText, typeof( Color ) );
        }

        /// <summary>
        /// Boolean.Parse accepts "True" or "false" in any case, with surrounding whitespace, and
        /// throws on values such as "1" or "yes".
        /// </summary>
        private void LoadFlags( XmlNode node )
        {
            if ( node[ "CanMove" ] != null )
                CanMove = Boolean.Parse( node[ "CanMove" ].InnerText );
            if ( node[ "ShowBackground" ] != null )
                ShowBackground = Boolean.Parse( node[ "ShowBackground" ].InnerText );
            if ( node[ "ShowCaption" ] != null )
                ShowCaption = Boolean.Parse( node[ "ShowCaption" ].InnerText );
            if ( node[ "ShowDuration" ] != null )
                ShowDuration = Boolean.Parse( node[ "ShowDuration" ].InnerText );
            // The legacy element is named ShowP2P, but it sets ShowPeakToPeak.
            if ( node[ "ShowP2P" ] != null )
                ShowPeakToPeak = Boolean.Parse( node[ "ShowP2P" ].InnerText );
            if ( node[ "ShowInOverviewList" ] != null )
                ShowInOverviewList = Boolean.Parse( node[ "ShowInOverviewList" ].InnerText );
            if ( node[ "ShowLabel" ] != null )
                ShowLabel = Boolean.Parse( node[ "ShowLabel" ].InnerText );
            if ( node[ "DrawAsMark" ] != null )
                DrawAsMark = Boolean.Parse( node[ "DrawAsMark" ].InnerText );
            if ( node[ "DrawAccented" ] != null )
                DrawAccented = Boolean.Parse( node[ "DrawAccented" ].InnerText );
            if ( node[ "SubMarker" ] != null )
                SubMarker = Boolean.Parse( node[ "SubMarker" ].InnerText );
            if ( node[ "ShowOnAllSignals" ] != null )
                ShowOnAllSignals = Boolean.Parse( node[ "ShowOnAllSignals" ].InnerText );
            if ( node[ "Visible" ] != null )
                Visible = Boolean.Parse( node[ "Visible" ].InnerText );
        }

        /// <summary>
        /// Only the Label element is read, so SmallLabel keeps its empty default.
        /// </summary>
        private void LoadLabels( XmlNode node )
        {
            if ( node[ "Label" ] != null )
                Label = node[ "Label" ].InnerText;
        }

        private void LoadShortcutKey( XmlNode node )
        {
            // The text is parsed by Enum.Parse, so a combined name such as "Control, S" is
            // accepted. The setter then stores the name of the result.
            if ( node[ "ShortcutKey" ] != null )
                ShortcutKey = (Keys)StringToValue( node[ "ShortcutKey" ].InnerText, typeof( Keys ) );
        }

        private void LoadDefaultDuration( XmlNode node )
        {
            // TimeSpan.Parse turns "00:00:30" into 30 seconds, which the setter stores as
            // 300,000,000 ticks.
            if ( node[ "DefaultDuration" ] != null )
                DefaultDuration = (TimeSpan)StringToValue( node[ "DefaultDuration" ].InnerText, typeof( TimeSpan ) );
        }

        /// <summary>
        /// Chooses the conversion by exact runtime type: colors become HTML strings, doubles go
        /// through DoubleUtils, and anything else uses ToString. A null value throws when GetType
        /// is called.
        /// </summary>
        public static string ValueToString( object value )
        {
            string res;
            if ( value.GetType() == typeof( Color ) )
            {
                res = ColorTranslator.ToHtml( (Color)value );
            }
            else if ( value.GetType() == typeof( Double ) )
            {
                res = DoubleUtils.DoubleValueToString( (Double)value );
            }
            else
            {
                res = value.ToString();
            }
            return res;
        }

        /// <summary>
        /// Does the reverse of ValueToString for a requested type. Unlisted types use
        /// Convert.ChangeType with the current culture, so ("true", bool) gives true and ("42",
        /// int) gives 42.
        /// </summary>
        public static object StringToValue( string value, Type dataType )
        {
            object res;
            if ( dataType == typeof( Color ) )
            {
                res = ColorTranslator.FromHtml( value );
            }
            else if ( dataType == typeof( TimeSpan ) )
            {
                res = TimeSpan.Parse( value );
            }
            else if ( dataType == typeof( Keys ) )
            {
                res = Enum.Parse( dataType, value );
            }
            else if ( dataType == typeof( Double ) )
            {
                res = DoubleUtils.DoubleStringToValue( value );
            }
            else
            {
                res = Convert.ChangeType( value, dataType );
            }
            return res;
        }

        public string ToXml()
        {
            StringWriter sw = new StringWriter();
            XmlWriter writer = new XmlTextWriter( sw );
            Save( writer );
            return sw.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Stored fragments can hold several sibling elements, which would not form a valid
        /// document alone. "&lt;Label&gt;A&lt;/Label&gt;&lt;CanMove&gt;false&lt;/CanMove&gt;"
        /// becomes a single root with two children, and Load reads those children by name. Null or
        /// empty input leaves the template unchanged, and malformed XML makes LoadXml throw.
        /// </summary>
        public void FromXml( string xml )
        {
            if ( !string.IsNullOrEmpty( xml ) )
            {
                string s = string.Format( "<root>{0}</root>", xml );

                var doc = new XmlDocument();
                doc.LoadXml( s );
                Load( doc.DocumentElement );
            }
        }

        /// <summary>
        /// Returns the stored object without conversion, so callers cast it. A value stored under a
        /// key with a different type makes that cast throw.
        /// </summary>
        public object GetProperty( string name, object defaultValue )
        {
            if ( properties != null && properties.ValueExists( name ) )
            {
                return properties[name];
            }
            else
            {
                return defaultValue;
            }
        }

        public void SetProperty( string name, object value )
        {
            // A null value is ignored, so setting Label to null keeps the earlier value or the
            // default.
            if ( value == null )
            {
                return;
            }
            properties[name] = value;
        }

        #endregion
    }
}
