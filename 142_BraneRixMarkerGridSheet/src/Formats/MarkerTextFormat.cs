// Written from its callers: TextFormat (the grid's column format of the same job), on MarkerFormat base.
using Lorvitor.ComponentModel;
using System;
using System.Drawing;
using System.Xml;

namespace BraneRix.MarkerGridSheet.Formats
{
    /// <summary>
    /// Column format for text alignment and colour. The defaults are Near and Black.
    /// </summary>
    public class MarkerTextFormat : MarkerFormat
    {
        private StringAlignment _alignment;
        private Color _textColor;

        public MarkerTextFormat(): this(StringAlignment.Near, Color.Black)
        {
        }

        public MarkerTextFormat(StringAlignment alignment, Color textColor)
        {
            _alignment = alignment;
            _textColor = textColor;
        }

        public StringAlignment Alignment
        {
            get { return _alignment; }
            set { _alignment = value; }
        }

        public Color TextColor
        {
            get { return _textColor; }
            set { _textColor = value; }
        }

        public override void Apply(MarkerFormat format)
        {
            if (format is MarkerTextFormat)
            {
                MarkerTextFormat lf = format as MarkerTextFormat;
                _alignment = lf.Alignment;
                _textColor = lf.TextColor;

                RaisePropertyChanged();
            }
        }

        internal override void GenerateDescription(XmlWriter writer)
        {
            writer.WriteStartElement(this.GetType().Name);
            // ToHtml writes named colours by name and others as #RRGGBB, which FromHtml reads
            // back. Alpha is not stored.
            writer.WriteElementString("TextColor", ColorTranslator.ToHtml(_textColor));
            writer.WriteElementString("Alignment", _alignment.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Elements that are missing keep their current values. Enum.Parse throws on a name
        /// StringAlignment does not define.
        /// </summary>
        internal override void InitializeFromDescription(XmlNode node, MarkerGridSheet sheet)
        {
            if (node["TextColor"] != null)
            {
                _textColor = ColorTranslator.FromHtml(node["TextColor"].InnerText);
            }

            if (node["Alignment"] != null)
            {
                _alignment = (StringAlignment)Enum.Parse(typeof(StringAlignment), node["Alignment"].InnerText);
            }
        }

        internal override void PopulateProperties(PropertyBag properties)
        {
            if(properties != null) 
            {
                properties["TextColor"] = _textColor;
                properties["TextAlignment"] = _alignment; 
            }
        }

        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null) {
                // A value of the wrong type is ignored and the current value is kept.
                if (properties.ValueExists("TextColor") && properties["TextColor"] is Color) { _textColor = (Color)properties["TextColor"]; }
                if (properties.ValueExists("TextAlignment") && properties["TextAlignment"] is StringAlignment) { _alignment = (StringAlignment)properties["TextAlignment"]; }
                RaisePropertyChanged();
            }
          
        }
    }
}
