/*
 * Holds the set of colors used to draw a docking tab. The parameterless constructor sets fixed
 * defaults, and the copy constructor backs Clone and DockingTab.Clone. Only the BorderColor and
 * BackgroundSouth setters raise ColorsChanged. TextColor changes without any event, and the active
 * text, inactive text and glow colors cannot be changed after construction.
 */
using System;
using System.Drawing;
using Lorvitor.CommonStyles;

namespace Lorvitor.Dalbevik.Docking
{
    public class DockingTabColors
    {
        public event EventHandler ColorsChanged;

        private Color _borderColor = Color.FromArgb(119, 141, 164);
        private Color _backgroundSouth;
        private Color _inactiveTextColor;
        private Color _activeTextColor;
        /// <summary>
        /// Null until it is set; neither constructor assigns a default.
        /// </summary>
        private Color? _textColor;
        private Color _glow;

        public DockingTabColors()
        {
            _backgroundSouth = Color.FromArgb(197, 209, 203);
            _activeTextColor = Color.Black;
            _inactiveTextColor = Color.FromArgb(80, 80, 80);
            _glow = Color.FromArgb(48, 115, 206);
        }

        /// <summary>
        /// Copies every color, reading TextColor through its property. Event subscribers are not
        /// copied, so the new object starts with no ColorsChanged handlers.
        /// </summary>
        public DockingTabColors(DockingTabColors other)
        {
            _backgroundSouth = other._backgroundSouth;
            _inactiveTextColor = other._inactiveTextColor;
            _activeTextColor = other._activeTextColor;
            _borderColor = other._borderColor;
            _textColor = other.TextColor;
            _glow = other._glow;
        }

        public DockingTabColors Clone()
        {
            return new DockingTabColors(this);
        }

        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }

            set
            {
                _borderColor = value;
                RaiseColorsChanged();
            }
        }

        /// <summary>
        /// Returns BorderColor; there is no separate stored value for the active border.
        /// </summary>
        public Color ActiveBorderColor
        {
            get
            {
                return BorderColor;
            }
        }

        public Color BackgroundSouth
        {
            get
            {
                return _backgroundSouth;
            }

            set
            {
                _backgroundSouth = value;
                RaiseColorsChanged();
            }
        }

        public Color ActiveTextColor
        {
            get
            {
                return _activeTextColor;
            }
        }

        public Color InactiveTextColor
        {
            get
            {
                return _inactiveTextColor;
            }
        }

        /// <summary>
        /// Setting this raises no ColorsChanged, so a DockingTab using these colors is not told of
        /// the change.
        /// </summary>
        public Color? TextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                _textColor = value;
            }
        }

        private void RaiseColorsChanged()
        {
            if (ColorsChanged != null)
            {
                ColorsChanged(this, EventArgs.Empty);
            }
        }

        public Color Glow
        {
            get
            {
                return _glow;
            }
        }
    }
}
