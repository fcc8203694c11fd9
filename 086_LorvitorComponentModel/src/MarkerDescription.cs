/*
 * Immutable display description of a marker type: a label, a caption color, a default duration and
 * two flags. ToString formats the label and type through a localized string.
 */
using System.Drawing;
using System.Text;

namespace Lorvitor.ComponentModel
{
	using System;
	using Lorvitor.CommonStrings;

	public class MarkerDescription
	{
		public MarkerDescription(MarkerType type, string label, Color captionColor, TimeSpan defaultDuration, bool showDuration, bool scoringType)
		{
			// Stores a clone, so later changes to the caller's type instance, such as its
			// inversion flag, do not reach this description.
			_type = (MarkerType)type.Clone();
			_label = label;
			_captionColor = captionColor;
			_showDuration = showDuration;
			_scoringType = scoringType;
			_defaultDuration = defaultDuration;
		}

		public MarkerType Type
		{
			get { return _type; }
		}

		public string Label
		{
			get { return _label; }
		}

		public Color CaptionColor
		{
			get { return _captionColor; }
		}

		public bool ShowDuration
		{
			get { return _showDuration; }
		}

		public bool ScoringType
		{
			get { return _scoringType; }
		}

		public TimeSpan DefaultDuration
		{
			get { return _defaultDuration; }
		}

		public override string ToString()
		{
			var resultBuilder = new StringBuilder();
			// Uses the UsesMarker format with the label as the first argument and the type as the
			// second.
			resultBuilder.Append(string.Format(Strings.UsesMarker, Label, Type));
			return resultBuilder.ToString();
		}

		private MarkerType _type;
		private string _label;
		private Color _captionColor;
		private bool _showDuration;
		private bool _scoringType;
		private TimeSpan _defaultDuration;
	}
}
