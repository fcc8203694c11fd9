/*
 * Holds display settings for a marker, such as colours, visibility flags, label, shortcut key,
 * default duration and display type, and pairs each setting with a dirty flag that records whether
 * it was set on this object. While a flag is clear and a parent exists, the getter returns the
 * parent's value, so unset settings are inherited. Otherwise it returns the local field, which
 * starts at its initializer default. Every setter sets its flag, and Load goes through the setters
 * too. Save, ToXml and ApplyProperties only act on flagged settings, so saved XML and copies hold
 * only the overrides, and FromXml reads back what ToXml writes.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using BraneRix.ComponentModel;
using System.IO;

namespace BraneRix.DataEngine.MarkerTypes
{
	#region MarkerProperties
	public class MarkerProperties : IMarkerProperties, IPersistsXML
	{
		/// <summary>
		/// Only the second constructor sets this; when it is null every getter returns the local
		/// field.
		/// </summary>
		private readonly MarkerProperties _parentProperties;

		#region Private Properties

		/// <summary>
		/// Ten seconds. These initial values are returned only when there is no parent or once the
		/// matching setting has been assigned.
		/// </summary>
		private TimeSpan _defaultDuration = new TimeSpan(0, 0, 10);
		private Keys _shortcutKey;
		private string _label = string.Empty;
		private bool _canMove = true;
		private bool _showBackground = false;
		private bool _showCaption = true;
		private bool _showDuration = false;
		private bool _showPeakToPeak = false;
		private bool _showLabel = true;
		private Color _captionColor = Color.Black;
		private Color _backgroundColor = Color.LightGray;
		private MarkerDisplayType _displayType;
		private bool _showInOverviewList = true;
		private bool _drawAsMark = false;
		private bool _drawAccented = false;
		private Color _accentedColor = Color.Red;
		private bool _isVisible = true;
		private bool _isSubMarker = false;
		private bool _isShowOnAllSignals;

		/// <summary>
		/// No code here ever clears these flags, so once a setting has been assigned it stops
		/// following the parent for the life of the object.
		/// </summary>
		private bool _defaultDurationDirty = false;
		private bool _shortcutKeyDirty = false;
		private bool _labelDirty = false;
		private bool _canMoveDirty = false;
		private bool _showBackgroundDirty = false;
		private bool _showCaptionDirty = false;
		private bool _showDurationDirty = false;
		private bool _showPeakToPeakDirty = false;
		private bool _showLabelDirty = false;
		private bool _captionColorDirty = false;
		private bool _backgroundColorDirty = false;
		private bool _displayTypeDirty = false;
		private bool _showInOverviewListDirty = false;
		private bool _drawAsMarkDirty = false;
		private bool _drawAccentedDirty = false;
		private bool _accentedColorDirty = false;
		private bool _isVisibleDirty = false;
		private bool _isSubMarkerDirty = false;
		private bool _isShowOnAllSignalsDirty;

		#endregion

		public MarkerProperties()
		{

		}
		/// <summary>
		/// The parent can have its own parent, so reading an unset setting walks up the chain until
		/// it reaches an object where the setting is flagged or that has no parent.
		/// </summary>
		public MarkerProperties(MarkerProperties parentProperties)
		{
			_parentProperties = parentProperties;
		}

		/// <summary>
		/// Copies the dirty properties from this MarkerProperties object to
		/// another MarkerProperites object. This is used to 
		/// copy property settings to a different set of properties, such as
		/// when the user picks a new marker type from a combobox or list box.
		/// </summary>
		/// <param name="properties"></param>
		public void ApplyProperties(IMarkerProperties properties)
		{

			// Copies through the target's setters, so on a MarkerProperties target each copied
			// setting becomes flagged there too; settings never set here leave the target's value
			// alone.
			if (_backgroundColorDirty)
				properties.BackgroundColor = BackgroundColor;
			if (_canMoveDirty)
				properties.CanMove = CanMove;
			if (_captionColorDirty)
				properties.CaptionColor = CaptionColor;
			if (_defaultDurationDirty)
				properties.DefaultDuration = DefaultDuration;
			if (_labelDirty)
				properties.Label = Label;
			if (_shortcutKeyDirty)
				properties.ShortcutKey = ShortcutKey;
			if (_showBackgroundDirty)
				properties.ShowBackground = ShowBackground;
			if (_displayTypeDirty)
				properties.DisplayType = DisplayType;
			if (_showLabelDirty)
				properties.ShowLabel = ShowLabel;
			if (_showCaptionDirty)
				properties.ShowCaption = ShowCaption;
			if (_showDurationDirty)
				properties.ShowDuration = ShowDuration;
			if (_showPeakToPeakDirty)
				properties.ShowPeakToPeak = ShowPeakToPeak;
			if (_showInOverviewListDirty)
				properties.ShowInOverviewList = ShowInOverviewList; ;
			if (_accentedColorDirty)
				properties.AccentedColor = AccentedColor;
			if (_drawAccentedDirty)
				properties.DrawAccented = DrawAccented;
			if (_drawAsMarkDirty)
				properties.DrawAsMark = DrawAsMark;
			if (_isSubMarkerDirty)
				properties.SubMarker = SubMarker;
			if (_isShowOnAllSignalsDirty)
				properties.ShowOnAllSignals = ShowOnAllSignals;
			if (_isVisibleDirty)
				properties.Visible = Visible;
		}

		public bool ShowOnAllSignals
		{
			get
			{
				// Example: if the parent's value is true and this object's is unset, the getter
				// returns true; after setting false here it returns false, even if the parent
				// changes later.
				if (!_isShowOnAllSignalsDirty && (_parentProperties != null))
					return _parentProperties.ShowOnAllSignals;
				return _isShowOnAllSignals;
			}
			set
			{
				// The flag is set even when the new value equals the inherited one, so that value
				// is then saved and applied on its own.
				this._isShowOnAllSignals = value;
				_isShowOnAllSignalsDirty = true;
			}
		}

		public bool SubMarker
		{
			get
			{
				if (!_isSubMarkerDirty && _parentProperties != null)
					return _parentProperties.SubMarker;
				return _isSubMarker;
			}
			set
			{
				this._isSubMarker = value;
				_isSubMarkerDirty = true;
			}
		}

		public TimeSpan DefaultDuration
		{
			get
			{
				if (!_defaultDurationDirty && _parentProperties != null)
					return _parentProperties.DefaultDuration;
				return _defaultDuration;
			}
			set
			{
				_defaultDuration = value;
				_defaultDurationDirty = true;
			}
		}

		public Keys ShortcutKey
		{
			get
			{
				if (!_shortcutKeyDirty && _parentProperties != null)
					return _parentProperties.ShortcutKey;
				return _shortcutKey;
			}
			set
			{
				_shortcutKey = value;
				_shortcutKeyDirty = true;
			}
		}

		public string Label
		{
			get
			{
				if (!_labelDirty && _parentProperties != null)
					return _parentProperties.Label;
				return _label;
			}
			set
			{
				_label = value;
				_labelDirty = true;
			}
		}

		public bool CanMove
		{
			get
			{
				if (!_canMoveDirty && _parentProperties != null)
					return _parentProperties.CanMove;
				return _canMove;
			}
			set
			{
				_canMove = value;
				_canMoveDirty = true;
			}
		}

		public bool ShowBackground
		{
			get
			{
				if (!_showBackgroundDirty && _parentProperties != null)
					return _parentProperties.ShowBackground;
				return _showBackground;
			}
			set
			{
				_showBackground = value;
				_showBackgroundDirty = true;
			}
		}

		public bool ShowCaption
		{
			get
			{
				if (!_showCaptionDirty && _parentProperties != null)
					return _parentProperties.ShowCaption;
				return _showCaption;
			}
			set
			{
				_showCaption = value;
				_showCaptionDirty = true;
			}
		}

		public bool ShowDuration
		{
			get
			{
				if (!_showDurationDirty && _parentProperties != null)
					return _parentProperties.ShowDuration;
				return _showDuration;
			}
			set
			{
				_showDuration = value;
				_showDurationDirty = true;
			}
		}

		public bool ShowPeakToPeak
		{
			get
			{
				if (!_showPeakToPeakDirty && _parentProperties != null)
					return _parentProperties.ShowPeakToPeak;
				return _showPeakToPeak;
			}
			set
			{
				_showPeakToPeak = value;
				_showPeakToPeakDirty = true;
			}
		}

		public bool ShowLabel
		{
			get
			{
				if (!_showLabelDirty && _parentProperties != null)
					return _parentProperties.ShowLabel;
				return _showLabel;
			}
			set
			{
				_showLabel = value;
				_showLabelDirty = true;
			}
		}

		public Color CaptionColor
		{
			get
			{
				if (!_captionColorDirty && _parentProperties != null)
					return _parentProperties.CaptionColor;
				return _captionColor;
			}
			set
			{
				_captionColor = value;
				_captionColorDirty = true;
			}
		}

		public Color BackgroundColor
		{
			get
			{
				if (!_backgroundColorDirty && _parentProperties != null)
					return _parentProperties.BackgroundColor;
				return _backgroundColor;
			}
			set
			{
				_backgroundColor = value;
				_backgroundColorDirty = true;
			}
		}

		public MarkerDisplayType DisplayType
		{
			get
			{
				if (!_displayTypeDirty && _parentProperties != null)
					return _parentProperties.DisplayType;
				return _displayType;
			}
			set
			{
				_displayType = value;
				_displayTypeDirty = true;
			}
		}

		public bool ShowInOverviewList
		{
			get
			{
				if (!_showInOverviewListDirty && _parentProperties != null)
					return _parentProperties.ShowInOverviewList;
				return _showInOverviewList;
			}
			set
			{
				_showInOverviewList = value;
				_showInOverviewListDirty = true;
			}
		}

		public bool DrawAsMark
		{
			get
			{
				if (!_drawAsMarkDirty && _parentProperties != null)
					return _parentProperties.DrawAsMark;
				return _drawAsMark;
			}
			set
			{
				_drawAsMark = value;
				_drawAsMarkDirty = true;
			}
		}

		public bool DrawAccented
		{
			get
			{
				if (!_drawAccentedDirty && _parentProperties != null)
					return _parentProperties.DrawAccented;
				return _drawAccented;
			}
			set
			{
				_drawAccented = value;
				_drawAccentedDirty = true;
			}
		}

		public Color AccentedColor
		{
			get
			{
				if (!_accentedColorDirty && _parentProperties != null)
					return _parentProperties.AccentedColor;
				return _accentedColor;
			}
			set
			{
				_accentedColor = value;
				_accentedColorDirty = true;
			}
		}

		public bool Visible
		{
			get
			{
				if (!_isVisibleDirty && _parentProperties != null)
					return _parentProperties.Visible;
				return _isVisible;
			}
			set
			{
				_isVisible = value;
				_isVisibleDirty = true;
			}
		}


		/// <summary>
		/// Writes one element per flagged setting and no wrapper element. Load looks elements up by
		/// name, so the order in which the groups are written does not matter.
		/// </summary>
		void IPersistsXML.Save(XmlWriter writer)
		{
			color_save(writer);
			bool_save(writer);
			label_save(writer);
			shortcut_save(writer);
			timespan_save(writer);
			enum_save(writer);
		}

		void IPersistsXML.Load(XmlNode node)
		{
			// Elements that are absent leave their setting and flag as they were, so Load overlays
			// values and resets nothing; malformed text throws from the parse call.
			color_load(node);
			bool_load(node);
			label_load(node);
			shortcut_load(node);
			timespan_load(node);
			enum_load(node);
		}
		bool IPersistsXML.IsDirty
		{
			// Always reports dirty, whatever the flags hold.
			get { return true; }
		}

		#region [.private.]

		#region enum_save/load

		private void enum_load(XmlNode node)
		{
			if (node["displayType"] != null)
			{
				// Parsed by enum name, which is the form enum_save writes with ToString.
				DisplayType = (MarkerDisplayType)Enum.Parse(typeof(MarkerDisplayType), node["displayType"].InnerText);
			}
				// v1.1
			else if (node["showAsMark"] != null)
			{
				// The older showAsMark element is read only when displayType is missing: true maps
				// to Tick, and false leaves DisplayType unset.
				bool m_isMark = bool.Parse(node["showAsMark"].InnerText);
				if (m_isMark)
					DisplayType = MarkerDisplayType.Tick;
			}
		}
		private void enum_save(XmlWriter writer)
		{
			// Writes the field instead of the getter, which gives the same value because the flag
			// being set means the getter returns the field.
			if (_displayTypeDirty)
				writer.WriteElementString("displayType", _displayType.ToString());
		}
		#endregion

		#region color_save/load
		private void color_load(XmlNode node)
		{
			// ================================================================
			// COLOR PROPERTIES
			// ================================================================

			if (node["captionColor"] != null)
				CaptionColor = (Color)StringToValue(node["captionColor"].InnerText, typeof(Color));

			// StringToValue uses ColorTranslator.FromHtml, which reads either the "#RRGGBB" form
			// or the colour name that ToHtml writes in color_save.
			if (node["backgroundColor"] != null)
				BackgroundColor = (Color)StringToValue(node["backgroundColor"].InnerText, typeof(Color));

			if (node["accentedColor"] != null)
				AccentedColor = (Color)StringToValue(node["accentedColor"].InnerText, typeof(Color));

		}

		private void color_save(XmlWriter writer)
		{
			// ================================================================
			// COLOR PROPERTIES
			// ================================================================
			if (_captionColorDirty)
				writer.WriteElementString("captionColor", ValueToString(_captionColor));

			// ColorTranslator.ToHtml writes no alpha channel, so a translucent colour comes back
			// opaque after a save and load.
			if (_backgroundColorDirty)
				writer.WriteElementString("backgroundColor", ValueToString(_backgroundColor));

			if (_accentedColorDirty)
				writer.WriteElementString("accentedColor", ValueToString(_accentedColor));

		}

		#endregion

		#region bool_save/load
		private void bool_save(XmlWriter writer)
		{
			// ================================================================
			// BOOLEAN PROPERTIES
			// ================================================================
			if (_canMoveDirty)
				writer.WriteElementString("canMove", _canMove.ToString());

			if (_showBackgroundDirty)
				writer.WriteElementString("showBackground", _showBackground.ToString());
			
			if (_showCaptionDirty)
				writer.WriteElementString("showCaption", _showCaption.ToString());

			if (_showDurationDirty)
				writer.WriteElementString("showDuration", _showDuration.ToString());

			if (_showPeakToPeakDirty)
				writer.WriteElementString("showPeakToPeak", _showPeakToPeak.ToString());

			if (_showInOverviewListDirty)
				writer.WriteElementString("showInOverviewList", _showInOverviewList.ToString());

			if (_showLabelDirty)
				writer.WriteElementString("showLabel", _showLabel.ToString());

			if (_drawAccentedDirty)
				writer.WriteElementString("drawAccented", _drawAccented.ToString());

			if (_drawAsMarkDirty)
				writer.WriteElementString("drawAsMark", _drawAsMark.ToString());

			if (_isSubMarkerDirty)
				writer.WriteElementString("subMarker", _isSubMarker.ToString());

			// The element name here differs from the property name, and bool_load must use the
			// same key for the value to round-trip.
			if (_isShowOnAllSignalsDirty)
				writer.WriteElementString("isShowOnAllSignals", _isShowOnAllSignals.ToString());

			if (_isVisibleDirty)
				writer.WriteElementString("isVisible", _isVisible.ToString());
		}
		private void bool_load(XmlNode node)
		{
			// ================================================================
			// BOOLEAN PROPERTIES
			// ================================================================

			// v1.1
			if (node["canMove"] != null)
				CanMove = bool.Parse(node["canMove"].InnerText);

			// v1.1
			if (node["showBackground"] != null)
				ShowBackground = bool.Parse(node["showBackground"].InnerText);

			// v1.1
			if (node["showCaption"] != null)
				ShowCaption = bool.Parse(node["showCaption"].InnerText);

			// v1.1
			if (node["showDuration"] != null)
				ShowDuration = bool.Parse(node["showDuration"].InnerText);

			// v1.1
			if (node["showPeakToPeak"] != null)
				ShowPeakToPeak = bool.Parse(node["showPeakToPeak"].InnerText);

			// v1.1
			if (node["showInOverviewList"] != null)
				ShowInOverviewList = bool.Parse(node["showInOverviewList"].InnerText);

			// v1.1
			if (node["showLabel"] != null)
				ShowLabel = bool.Parse(node["showLabel"].InnerText);

			// V1.9.6
			if (node["drawAsMark"] != null)
				DrawAsMark = bool.Parse(node["drawAsMark"].InnerText);

			// v1.9.6
			if (node["drawAccented"] != null)
				DrawAccented = bool.Parse(node["drawAccented"].InnerText);

			// v1.9.6
			if (node["subMarker"] != null)
				SubMarker = bool.Parse(node["subMarker"].InnerText);

			// v1.9.9
			if (node["isShowOnAllSignals"] != null)
				ShowOnAllSignals = bool.Parse(node["isShowOnAllSignals"].InnerText);

			// v1.9.8
			if (node["isVisible"] != null)
				Visible = bool.Parse(node["isVisible"].InnerText);
		}
		#endregion

		#region label_save/load
		private void label_load(XmlNode node)
		{
			// v1.1
			if (node["label"] != null)
				Label = node["label"].InnerText;
		}
		private void label_save(XmlWriter writer)
		{
			if (_labelDirty)
				writer.WriteElementString("label", _label);
		}

		#endregion

		#region shortcut_save/load
		private void shortcut_load(XmlNode node)
		{
			// ================================================================
			// KEYBOARD SHORTCUT PROPERTIES
			// ================================================================

			// v1.1
			if (node["shortcutKey"] != null)
			{
				// Keys is a flags enum, so a combination is saved as comma-separated names, and
				// Enum.Parse accepts that form.
				ShortcutKey = (Keys)StringToValue(node["shortcutKey"].InnerText, typeof(Keys));
			}
		}
		private void shortcut_save(XmlWriter writer)
		{
			// v1.1
			if (_shortcutKeyDirty)
				writer.WriteElementString("shortcutKey", _shortcutKey.ToString());
		}
		#endregion

		#region timespan_save/load
		private void timespan_save(XmlWriter writer)
		{
			// ================================================================
			// TIME PROPERTIES
			// ================================================================
			if (_defaultDurationDirty)
				writer.WriteElementString("defaultDuration", _defaultDuration.ToString());
		}

		private void timespan_load(XmlNode node)
		{
			// v1.1
			if (node["defaultDuration"] != null)
				DefaultDuration = (TimeSpan)StringToValue(node["defaultDuration"].InnerText, typeof(TimeSpan));

		}
		#endregion

		/// <summary>
		/// Chooses the format by exact runtime type, so value must not be null: Color becomes HTML
		/// colour text, double goes through the Utilities helper, and anything else uses ToString.
		/// </summary>
		public static string ValueToString(object value)
		{
			string result = null;

			if (value.GetType() == typeof(Color))
			{
				Color color = (Color)value;
				result = ColorTranslator.ToHtml(color);
			}
			else if (value.GetType() == typeof(double))
			{
				double dbl = (double)value;
				result = Utilities.DoubleValueToString(dbl);
			}
			else
			{
				result = value.ToString();
			}

			return result;
		}

		/// <summary>
		/// Inverse of ValueToString, chosen by the requested type: Keys goes through Enum.Parse,
		/// and any type not listed falls back to Convert.ChangeType, which throws for text it
		/// cannot convert.
		/// </summary>
		public static object StringToValue(string value, Type dataType)
		{
			object oValue;

			if (dataType == typeof(Color))
			{
				oValue = ColorTranslator.FromHtml(value);
			}
			else if (dataType == typeof(TimeSpan))
			{
				oValue = TimeSpan.Parse(value);
			}
			else if (dataType == typeof(Keys))
			{
				oValue = Enum.Parse(dataType, value);
			}
			else if (dataType == typeof(double))
			{
				oValue = Utilities.DoubleStringToValue(value);
			}
			else
			{
				oValue = Convert.ChangeType(value, dataType);
			}

			return oValue;
		}

		#endregion

		#region IMarkerProperityProvider Members

		public string ToXml()
		{
			// Produces bare sibling elements with no root, for example
			// "<label>A</label><canMove>False</canMove>", and an object with no flags set gives an
			// empty string.
			StringWriter buffer = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(buffer);

			((IPersistsXML)this).Save(writer);

			return buffer.ToString();
		}

		public void FromXml(string xml)
		{
			if (!string.IsNullOrEmpty(xml))
			{
				// Wrapping the elements in a properties root turns several sibling elements into
				// one well-formed document for LoadXml, and elements that Load does not recognise
				// are ignored.
				string toLoad = string.Format("<properties>{0}</properties>", xml);

				XmlDocument doc = new XmlDocument();
				doc.LoadXml(toLoad);

				((IPersistsXML)this).Load(doc.DocumentElement);
			}
		}

		#endregion
	}
	#endregion
}
