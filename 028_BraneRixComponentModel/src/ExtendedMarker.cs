/*
 * Describes a marker by id, name, definition text, integer value and mask, and an ARGB colour kept
 * as a "#AARRGGBB" string, and saves and loads itself as a Marker XML element. Only name changes
 * count as edits: IsDirty turns true when MarkerName is set to a different value and is reset by
 * Load. PrecidenceComparer orders markers by mask, then by value.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Xml;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/ExtendedMarker.xmldoc' file='Type[@name="ExtendedMarker"]/*'/>
	[DesignerCategory("Code")]
	public class ExtendedMarker : IPersistsXML
	{
		string _markerName;
		/// <summary>
		/// Stays true once set. The constructors assign the backing field directly, so a new marker
		/// starts clean.
		/// </summary>
		bool _markerChanged = false;

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Constructor[@name="Constructor"]/*'/>
		public ExtendedMarker()
		{
			MarkerID = 0;
			_markerName = CultureSetting.UnknownMarker;
			HexColorValue = "#FF000000";
			MarkerDefinition = "0";
			MarkerValue = 0;
			MarkerMask = 0;
		}

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Constructor[@name="Constructor1"]/*'/>
		public ExtendedMarker(MarkerType invalidMarker)
			: this(invalidMarker, CultureSetting.UnknownMarker, Color.FromArgb(-16777216))
		{ }

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Constructor[@name="Constructor2"]/*'/>
		public ExtendedMarker(MarkerType mType, string newName, Color newColor)
		{
			MarkerID = 0;
			_markerName = newName;
			// Alpha is always written as FF and newColor.A is ignored. R=255, G=128, B=0 gives
			// "#FFFF8000".
			HexColorValue = "#FF" + newColor.R.ToString("X2") + newColor.G.ToString("X2") + newColor.B.ToString("X2");
			MarkerDefinition = mType.Definition;
			MarkerValue = mType.Value;
			MarkerMask = mType.Mask;
		}

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Method[@name="ToString"]/*'/>
		public override string ToString()
		{
			return string.Format("{0} - [{1},{2}]", MarkerDefinition, MarkerValue, MarkerMask);
		}

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Method[@name="Equals"]/*'/>
		public override bool Equals(object other)
		{
			if (other == this)
				return true;

			ExtendedMarker em = other as ExtendedMarker;

			// Equality uses name, value, mask and colour, and leaves out MarkerID and
			// MarkerDefinition.
			return (em == null) ? false
				: MarkerName == em.MarkerName &&
				MarkerValue == em.MarkerValue &&
				MarkerMask == em.MarkerMask &&
				HexColorValue == em.HexColorValue;
		}

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Method[@name="GetHashCode"]/*'/>
		public override int GetHashCode()
		{
			// Built only from fields that Equals also compares, so equal markers hash alike. A
			// null MarkerName throws NullReferenceException.
			return MarkerName.GetHashCode() ^ MarkerValue ^ MarkerMask;
		}

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Field[@name="MarkerID"]/*'/>
		public int MarkerID;

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Field[@name="MarkerDefinition"]/*'/>
		public string MarkerDefinition;

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Field[@name="MarkerValue"]/*'/>
		public int MarkerValue;

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Field[@name="MarkerMask"]/*'/>
		public int MarkerMask;

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Field[@name="HexColorValue"]/*'/>
		public string HexColorValue;

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Property[@name="PublicMarkerColor"]/*'/>
		public Color MarkerColor
		{
			// Parses the eight hex digits after '#' as AARRGGBB. Convert.ToInt32 with base 16
			// keeps the bit pattern, so "#FF000000" becomes -16777216, opaque black. A string
			// shorter than nine characters throws ArgumentOutOfRangeException.
			get
			{ return Color.FromArgb(Convert.ToInt32(HexColorValue.Substring(1, 8), 16)); }
		}

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Property[@name="PublicMarkerName"]/*'/>
		public string MarkerName
		{
			get
			{ return _markerName; }
			set
			{
				// Setting the same name again leaves the flag as it was.
				_markerChanged = _markerChanged || _markerName != value;
				_markerName = value;
			}
		}

		/// <include path='Docs/ExtendedMarker.xmldoc' file='Property[@name="PublicIsDirty"]/*'/>
		public bool IsDirty
		{
			get
			{ return _markerChanged; }
		}

		#region IPersistsXML Members
		void IPersistsXML.Save(XmlWriter writer)
		{
			writer.WriteStartElement("Marker");
			writer.WriteElementString("MarkerID", MarkerID.ToString());
			writer.WriteElementString("MarkerName", MarkerName);
			writer.WriteElementString("MarkerDefinition", MarkerDefinition);
			writer.WriteElementString("MarkerValue", MarkerValue.ToString());
			writer.WriteElementString("MarkerMask", MarkerMask.ToString());
			writer.WriteElementString("HexColorValue", HexColorValue);
			writer.WriteEndElement();
		}

		void IPersistsXML.Load(XmlNode node)
		{
			// All six child elements are required. A missing one throws NullReferenceException
			// before the rest are read.
			MarkerID = Convert.ToInt32(((XmlElement)node)["MarkerID"].InnerText);
			MarkerName = ((XmlElement)node)["MarkerName"].InnerText;
			MarkerDefinition = ((XmlElement)node)["MarkerDefinition"].InnerText;
			MarkerValue = Convert.ToInt32(((XmlElement)node)["MarkerValue"].InnerText);
			MarkerMask = Convert.ToInt32(((XmlElement)node)["MarkerMask"].InnerText);
			HexColorValue = ((XmlElement)node)["HexColorValue"].InnerText;
			// Cleared last, because assigning MarkerName above can set the flag.
			_markerChanged = false;
		}
	}
	#endregion

	// This class is used to sort markers in the order that they should be 
	// processed. The assumption is that more specific markers need to be 
	// validated before more generic markers to make sure that overlap is
	// handled correctly.
	/// <include path='Docs/ExtendedMarker.xmldoc' file='Type[@name="PrecidenceComparer"]/*'/>
	public class PrecidenceComparer : IComparer
	{
		/// <include path='Docs/ExtendedMarker.xmldoc' file='Method[@name="Compare"]/*'/>
		public int Compare(object left, object right)
		{
			var leftMarker = left as ExtendedMarker;
			var rightMarker = right as ExtendedMarker;
			// A null or non-marker argument on either side gives -1.
			if (leftMarker == null || rightMarker == null)
				return -1;

			// Equal masks sort by value: mask 7 with values 2 and 5 gives -3, so value 2 comes
			// first. Otherwise mask 3 against mask 7 gives -4, so the smaller mask comes first.
			if (leftMarker.MarkerMask == rightMarker.MarkerMask)
				return (int)(leftMarker.MarkerValue - rightMarker.MarkerValue);

			return (int)(leftMarker.MarkerMask - rightMarker.MarkerMask);
		}
	}
}
