/*
 * Plays a looping sprite-strip animation. Each DrawAfterTick call copies one 16x16 frame from the
 * throbber image, advances the frame index and wraps it to zero, then draws a small red dot over
 * the frame.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using BraneRix.ParameterLibrary;

namespace BraneRix.SignalSheets.Core
{
    public class ThrobberAnimation
    {
        Image _throbberImage;

        int _frameIdx = 0;

        int _frameCount;
        Size _frameSize;

        public ThrobberAnimation()
        {
            _throbberImage = BraneRix.SignalSheets.Properties.Resources.throbber;
            // The frame count is the small strip's width divided by its height, taking one square
            // frame per height, so a 128x16 strip gives 8 frames.
            _frameCount = BraneRix.SignalSheets.Properties.Resources.throbberSmall.Width / BraneRix.SignalSheets.Properties.Resources.throbberSmall.Height;

            _frameSize = new Size(16, 16);

        }

        public void DrawAfterTick(Graphics canvas, Point location)
        {
            // The source rectangle selects frame _frameIdx by horizontal offset; for example,
            // frame 3 starts at x = 48.
            canvas.DrawImage(_throbberImage,
                    location.X,
                    location.Y + 2,
                    new Rectangle(_frameIdx * _frameSize.Width,
                        0,
                        _frameSize.Width,
                        _frameSize.Height),
                    GraphicsUnit.Pixel);


            _frameIdx++;

            if (_frameIdx >= _frameCount)
            {
                _frameIdx = 0;
            }

            canvas.SmoothingMode = SmoothingMode.AntiAlias;
            canvas.FillEllipse(Brushes.Red, new Rectangle(location.X + 5, location.Y + 7, 5, 5));
            canvas.DrawEllipse(Pens.Brown, new Rectangle(location.X + 5, location.Y + 7, 5, 5));
        }
    }
}
