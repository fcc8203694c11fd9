/*
 * Holds the colour palette for signal sheets: grid, background, axis, sheet tab and four view
 * border colours. The constructor sets the defaults. Each setter stores its value and raises
 * ColorChanged, so a single subscriber can redraw after any change; assigning the same colour
 * again still raises the event. The one exception is BackgroundColor, which refuses
 * Color.Transparent.
 */
using System;
using System.Drawing;

namespace Lorvitor.ApplicationModel
{
    public class SignalSheetColors
    {
        private Color _axisBackColor;
        private Color _axisLineColor;
        private Color _backgroundColor;
        private Color _majorGridColor;
        private Color _minorGridColor;
        private Color _sheetTabColor;
        private Color _viewBorderColor;
        /// <summary>
        /// The three numbered border colours are separate settings from ViewBorderColor, each with
        /// its own property and default.
        /// </summary>
        private Color _viewBorderColor1;
        private Color _viewBorderColor2;
        private Color _viewBorderColor3;

        /// <summary>
        /// Defaults are fixed RGB values plus named colours; the major grid grey (230) is slightly
        /// darker than the minor one (240).
        /// </summary>
        public SignalSheetColors()
        {
            _majorGridColor = Color.FromArgb(230, 230, 230);
            _minorGridColor = Color.FromArgb(240, 240, 240);
            _backgroundColor = Color.White;
            _axisLineColor = Color.Red;
            _sheetTabColor = SystemColors.InactiveCaption;
            _sheetTabColor = Color.FromArgb(220, 220, 220);
            _axisBackColor = Color.FromArgb(238, 240, 244);
            _viewBorderColor = Color.FromArgb(145, 170, 157);
            _viewBorderColor1 = Color.FromArgb(179, 201, 222);
            _viewBorderColor2 = Color.FromArgb(206, 231, 255);
            _viewBorderColor3 = Color.FromArgb(236, 231, 255);
        }

        public Color MajorGridColor
        {
            get { return _majorGridColor; }
            set
            {
                _majorGridColor = value;
                RaiseColorChanged();
            }
        }

        public Color MinorGridColor
        {
            get { return _minorGridColor; }
            set
            {
                _minorGridColor = value;
                RaiseColorChanged();
            }
        }

        public Color ViewBorderColor
        {
            get { return _viewBorderColor; }
            set
            {
                _viewBorderColor = value;
                RaiseColorChanged();
            }
        }

        public Color ViewBorderColor1
        {
            get { return _viewBorderColor1; }
            set
            {
                _viewBorderColor1 = value;
                RaiseColorChanged();
            }
        }

        public Color ViewBorderColor2
        {
            get { return _viewBorderColor2; }
            set
            {
                _viewBorderColor2 = value;
                RaiseColorChanged();
            }
        }

        public Color ViewBorderColor3
        {
            get { return _viewBorderColor3; }
            set
            {
                _viewBorderColor3 = value;
                RaiseColorChanged();
            }
        }

        public Color AxisBackColor
        {
            get { return _axisBackColor; }
            set
            {
                _axisBackColor = value;
                RaiseColorChanged();
            }
        }

        /// <summary>
        /// Color.Transparent is ignored and raises no event. Color equality also compares the
        /// known-colour identity, so only that named value is refused; a colour made with FromArgb
        /// and alpha 0 is still stored.
        /// </summary>
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                if (value == Color.Transparent)
                    return;

                _backgroundColor = value;
                RaiseColorChanged();
            }
        }

        public Color AxisLineColor
        {
            get { return _axisLineColor; }
            set
            {
                _axisLineColor = value;
                RaiseColorChanged();
            }
        }

        public Color SheetTabColor
        {
            get { return _sheetTabColor; }
            set
            {
                _sheetTabColor = value;
                RaiseColorChanged();
            }
        }

        /// <summary>
        /// Carries no detail of which colour changed, so handlers must reread the properties they
        /// use.
        /// </summary>
        public event EventHandler ColorChanged;

        /// <summary>
        /// The null-conditional call reads the delegate once, so a handler detaching on another
        /// thread cannot cause a call on null here.
        /// </summary>
        private void RaiseColorChanged()
        {
            ColorChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
