/*
 * Holds the colours used to draw a signal sheet and tells listeners when any of them is set. Every
 * property setter stores the value and then raises ColorChanged, so a subscriber can redraw after
 * each assignment. BackgroundColor is the one exception: it refuses Color.Transparent, leaving the
 * old colour in place and raising no event. The constructor fills every colour with a default:
 * light greys for the grid, tab and axis background, white background, red axis line and a
 * transparent staging view.
 */
using System;
using System.Drawing;

namespace BraneRix.ComponentModel
{
    public class SignalSheetColors
    {
        /// <summary>
        /// Raised after each assignment, even when the new colour equals the old one, and once per
        /// property, so setting five colours raises it five times.
        /// </summary>
        public event EventHandler ColorChanged;

        private Color _majorGridColor;
        private Color _minorGridColor;
        private Color _backgroundColor;
        private Color _stagingViewColor;

        private Color _sheetTabColor;
        private Color _axisLineColor;

        private Color _axisBackColor;
        private Color _viewBorderColor;
        private Color _viewBorderColor1;
        private Color _viewBorderColor2;
        private Color _viewBorderColor3;

        /// <summary>
        /// The later of the two assignments leaves SheetTabColor as the light grey (220, 220, 220).
        /// </summary>
        public SignalSheetColors()
        {
            _majorGridColor = Color.FromArgb(230, 230, 230);
            _minorGridColor = Color.FromArgb(240, 240, 240);
            _backgroundColor = Color.White;
            // The staging view can start transparent, unlike the background, whose setter rejects
            // Color.Transparent.
            _stagingViewColor = Color.Transparent;
            _axisLineColor = Color.Red;
            _sheetTabColor = SystemColors.InactiveCaption;
            _sheetTabColor = Color.FromArgb(220, 220, 220);

            _axisBackColor = Color.FromArgb(238, 240, 244);
            // The four view border colours are kept apart and each has its own property.
            _viewBorderColor = Color.FromArgb(145, 170, 157);
            _viewBorderColor1 = Color.FromArgb(179, 201, 222);
            _viewBorderColor2 = Color.FromArgb(206, 231, 255);
            _viewBorderColor3 = Color.FromArgb(236, 231, 255);
        }

        public Color MajorGridColor
        {
            get { return _majorGridColor; }
            set { _majorGridColor = value; RaiseColorChanged(); }
        }

        public Color MinorGridColor
        {
            get { return _minorGridColor; }
            set { _minorGridColor = value; RaiseColorChanged(); }
        }

        public Color ViewBorderColor
        {
            get { return _viewBorderColor; }
            set { _viewBorderColor = value; RaiseColorChanged(); }
        }

        public Color ViewBorderColor1
        {
            get { return _viewBorderColor1; }
            set { _viewBorderColor1 = value; RaiseColorChanged(); }
        }


        public Color ViewBorderColor2
        {
            get { return _viewBorderColor2; }
            set { _viewBorderColor2 = value; RaiseColorChanged(); }
        }

        public Color ViewBorderColor3
        {
            get { return _viewBorderColor3; }
            set { _viewBorderColor3 = value; RaiseColorChanged(); }
        }

        public Color AxisBackColor
        {
            get { return _axisBackColor; }
            set { _axisBackColor = value; RaiseColorChanged(); }
        }

        /// <summary>
        /// The background must stay opaque enough to draw on, so a transparent value is ignored.
        /// </summary>
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                // Only a value equal to Color.Transparent is refused; the old colour stays and no
                // event is raised, so a caller cannot tell the assignment was dropped.
                if (value != Color.Transparent)
                {
                    _backgroundColor = value;
                    RaiseColorChanged();
                }
            }
        }

        public Color StagingViewColor
        {
            get { return _stagingViewColor; }
            set { _stagingViewColor = value; RaiseColorChanged(); }
        }

        public Color AxisLineColor
        {
            get { return _axisLineColor; }
            set { _axisLineColor = value; RaiseColorChanged(); }
        }

        public Color SheetTabColor
        {
            get { return _sheetTabColor; }
            set { _sheetTabColor = value; RaiseColorChanged(); }
        }

        /// <summary>
        /// Sends EventArgs.Empty with this instance as sender; with no subscribers it does nothing.
        /// </summary>
        private void RaiseColorChanged()
        {
            if (ColorChanged != null) ColorChanged(this, EventArgs.Empty);
        }
    }
}
