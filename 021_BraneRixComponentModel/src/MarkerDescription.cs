/*
 * Describes one kind of marker: its type, label, caption colour, default duration and two display
 * flags. None of these can be changed after construction. ToString builds a localized sentence
 * from the Strings.UsesMarker format.
 */
using System;
using System.Text;
using BraneRix.ComponentModel.Resources;
namespace BraneRix.ComponentModel
{
	public class MarkerDescription
	{
		private MarkerType _type;
		private string _label;
		private System.Drawing.Color _captionColor;
		private bool _showDuration;
		private bool _scoringType;
		private TimeSpan _defaultDuration;
		public MarkerType Type
		{
			get
			{
				return this._type;
			}
		}
		public string Label
		{
			get
			{
				return this._label;
			}
		}
		public System.Drawing.Color CaptionColor
		{
			get
			{
				return this._captionColor;
			}
		}
		public bool ShowDuration
		{
			get
			{
				return this._showDuration;
			}
		}
		public bool ScoringType
		{
			get
			{
				return this._scoringType;
			}
		}
		public TimeSpan DefaultDuration
		{
			get
			{
				return this._defaultDuration;
			}
		}
		public MarkerDescription(MarkerType type, string label, System.Drawing.Color captionColor, TimeSpan defaultDuration, bool showDuration, bool scoringType)
		{
			// Keeps the result of type.Clone() instead of the caller's instance; a null type
			// throws here.
			this._type = (MarkerType)type.Clone();
			this._label = label;
			this._captionColor = captionColor;
			this._showDuration = showDuration;
			this._scoringType = scoringType;
			this._defaultDuration = defaultDuration;
		}
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// UsesMarker gets the label as {0} and the type's string as {1}.
			stringBuilder.Append(string.Format(Strings.UsesMarker, this.Label, this.Type.ToString()));
			return stringBuilder.ToString();
		}
	}
}
