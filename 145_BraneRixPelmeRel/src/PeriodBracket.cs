/*
 * Draws a small colored bracket mark at a period marker's time on a plot. The constructor turns
 * the marker's time into an x pixel and its type into a start/stop flag and a period kind. Draw
 * then paints a "[" for a start or a "]" for a stop in the color of that kind, offset by the
 * parent location.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel;
using System.Collections.Generic;
using System.Drawing;

namespace BraneRix.PelmeRel
{
    internal class PeriodBracket
    {
        private enum PeriodType
        {
            PrePAP,
            PAP,
            OptimalPAP,
            Nap
        }

        private const int BRACKET_LINE_WIDTH = 2;
        private const int BRACKET_WIDTH = 4;
        private const int BRACKET_HEIGHT = 16;
        private const int BRACKET_MARGIN = 8;

        /// <summary>
        /// Offset added to every drawn rectangle, so the bracket is placed relative to its parent
        /// area.
        /// </summary>
        private readonly Point _parentLocation;
        private readonly int _xLocation;

        /// <summary>
        /// Both stay null when the marker type matches none of the known period types.
        /// </summary>
        private bool? _isStart;
        private PeriodType? _periodType;

        /// <summary>
        /// PAP and Nap share the same blue, so only a start or stop shape tells their brackets
        /// apart in color alone.
        /// </summary>
        private readonly Dictionary<PeriodType, Color> _periodType2Colors = new Dictionary<PeriodType, Color>
        {
            { PeriodType.PrePAP,        Colors.Yellow.Primary },
            { PeriodType.PAP,           Colors.Blue.Primary },
            { PeriodType.OptimalPAP,    Colors.Green.Primary },
            { PeriodType.Nap,           Colors.Blue.Primary },
        };

        public PeriodBracket(PeriodMarker marker, ITimeAxis timeAxis, Point location)
        {
            _parentLocation = location;
            // The pixel position is cut down to an int, dropping any fractional part.
            _xLocation = (int)timeAxis.DateToPixel(marker.Time);

            ParseMarkerType(marker.MarkerType);
        }

        /// <summary>
        /// Each period kind has a start and a stop type; the first match sets both fields and the
        /// rest are skipped.
        /// </summary>
        private void ParseMarkerType(MarkerType markerType)
        {
            if (markerType.IsTheSameTypeAs(FullTypes.Period.PrePapStart))
            {
                _isStart = true;
                _periodType = PeriodType.PrePAP;
            }
            else if (markerType.IsTheSameTypeAs(FullTypes.Period.PrePapStop))
            {
                _isStart = false;
                _periodType = PeriodType.PrePAP;
            }
            else if (markerType.IsTheSameTypeAs(FullTypes.Period.PapTitrationStart))
            {
                _isStart = true;
                _periodType = PeriodType.PAP;
            }
            else if (markerType.IsTheSameTypeAs(FullTypes.Period.PapTitrationStop))
            {
                _isStart = false;
                _periodType = PeriodType.PAP;
            }
            else if (markerType.IsTheSameTypeAs(FullTypes.Period.OptimalPapStart))
            {
                _isStart = true;
                _periodType = PeriodType.OptimalPAP;
            }
            else if (markerType.IsTheSameTypeAs(FullTypes.Period.OptimalPapStop))
            {
                _isStart = false;
                _periodType = PeriodType.OptimalPAP;
            }
            else if (markerType.IsTheSameTypeAs(FullTypes.Period.NapStart))
            {
                _isStart = true;
                _periodType = PeriodType.Nap;
            }
            else if (markerType.IsTheSameTypeAs(FullTypes.Period.NapStop))
            {
                _isStart = false;
                _periodType = PeriodType.Nap;
            }
        }

        public void Draw(Graphics canvas)
        {
            // Unknown marker types or a kind without a color draw nothing.
            if (!_isStart.HasValue || !_periodType.HasValue || !_periodType2Colors.TryGetValue(_periodType.Value, out var color))
            {
                return;
            }

            bool isStart = _isStart.Value;

            using (SolidBrush brush = new SolidBrush(color))
            {
                //Draw the horizontal lines
                canvas.FillRectangle(brush, _parentLocation.X + _xLocation - (BRACKET_WIDTH / 2), _parentLocation.Y + BRACKET_MARGIN, BRACKET_WIDTH, BRACKET_LINE_WIDTH);
                // Bottom bar sits at BRACKET_MARGIN + 16 - 2, so both bars lie inside the 16-pixel
                // height; with parent (10,20) and x 100, bars span x 108 to 112 at y 28 and y 42.
                canvas.FillRectangle(brush, _parentLocation.X + _xLocation - (BRACKET_WIDTH / 2), _parentLocation.Y + BRACKET_MARGIN + BRACKET_HEIGHT - BRACKET_LINE_WIDTH, BRACKET_WIDTH, BRACKET_LINE_WIDTH);

                //Draw the vertical line
                if (isStart)
                {
                    // A start bracket puts its vertical bar on the left edge, x 108 to 110 in that
                    // example, giving a "[" shape.
                    canvas.FillRectangle(brush, _parentLocation.X + _xLocation - (BRACKET_WIDTH / 2), _parentLocation.Y + BRACKET_MARGIN, BRACKET_LINE_WIDTH, BRACKET_HEIGHT);
                }
                else
                {
                    // A stop bracket's bar starts at the marker pixel, x 110 to 112, which is the
                    // right edge of the 4-pixel bars, giving a "]" shape.
                    canvas.FillRectangle(brush, _parentLocation.X + _xLocation, _parentLocation.Y + BRACKET_MARGIN, BRACKET_LINE_WIDTH, BRACKET_HEIGHT);
                }
            }
        }
    }
}
