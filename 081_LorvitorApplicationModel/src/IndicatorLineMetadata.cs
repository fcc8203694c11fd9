/*
 * Holds the width, color and always-visible flag of an indicator line, and raises PropertyChanged
 * whenever one of them actually changes. The color is written to XML as an integer attribute named
 * Color through ColorArgb, because the Color property itself is excluded from serialization.
 */
using System.Drawing;
using Lorvitor.ComponentModel;
using System.Xml.Serialization;
using System;

namespace Lorvitor.ApplicationModel
{
    public class IndicatorLineMetadata
    {
        /// <summary>
        /// The defaults are width 1 and an opaque color, since the three-argument FromArgb sets
        /// alpha to 255.
        /// </summary>
        private float _width = 1;
        private Color _color = Color.FromArgb(255, 154, 150);
        private bool _alwaysVisible;

        public event EventHandler PropertyChanged;

        /// <summary>
        /// Thickness of the indicator line.
        /// </summary>
        [XmlAttribute]
        public float Width
        {
            get { return this._width; }
            set
            {
                // Assigning the current value returns early, so PropertyChanged fires only on real
                // changes; the float comparison is exact.
                if (this._width == value)
                    return;
                
                this._width = value;
                this.PropertyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Color of the indicator line.
        /// </summary>
        [XmlIgnore]
        public Color Color
        {
            get { return this._color; }
            set
            {
                if (this._color == value)
                    return;
                
                this._color = value;
                this.PropertyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// ARGB value of the indicator line color, used when the settings are stored as XML.
        /// </summary>
        [XmlAttribute("Color")]
        public int ColorArgb
        {
            // ToArgb packs alpha, red, green and blue into one int, so an opaque color with alpha
            // 255 comes out negative; the setter goes through Color, so loading from XML also
            // raises PropertyChanged when the value differs.
            get { return this._color.ToArgb(); }
            set { this.Color = Color.FromArgb(value); }
        }
        
        [XmlAttribute]
        public bool AlwaysVisible
        {
            get { return this._alwaysVisible; }
            set
            {
                if (this._alwaysVisible == value)
                    return;
                
                this._alwaysVisible = value;
                this.PropertyChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
