/*
 * Toolbar item drawn as two side-by-side arrows, each 27 pixels wide, cut from one sprite image.
 * Mouse movement tracks which arrow is under the pointer and repaints. Releasing the button raises
 * GotoNext for the right arrow or GoToPrevious for the left one, but only when that arrow's
 * enabled flag is set. OnPaint sets those flags and picks a 19-pixel band of the sprite for each
 * arrow: the top band when disabled, the next when enabled, the third when hovered.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Lorvitor.CommonImages;

namespace Lorvitor.Dalbevik
{
    public class NavigateButton : ToolStripItem
    {
        // Fields

        private bool _leftEnabled;
        /// <summary>
        /// Read by OnMouseUp to decide whether an arrow may raise its event; OnPaint assigns both
        /// flags on every paint.
        /// </summary>
        private bool _rightEnabled;
        private bool _leftHover;
        private bool _rightHover;
        

        // Public interface

        //=====================================================================
        /// <summary>
        /// Constructor
        /// </summary>

        public NavigateButton()
        {
            // No built-in text or image is drawn; OnPaint paints the whole item.
            DisplayStyle = ToolStripItemDisplayStyle.None;
        }

        // Overriden methods

        //=====================================================================
        /// <summary>
        /// Mouse moves
        /// </summary>

        protected override void OnMouseMove(MouseEventArgs mea)
        {
            // Each arrow is 27 pixels wide; x from 27 on counts as the right arrow.
            if(mea.X >= 27)
            {
                _rightHover = true;
                _leftHover = false;
            }
            else
            {
                _leftHover = true;
                _rightHover = false;
            }
            // Repaints so the hovered arrow switches to its highlighted band.
            Invalidate();
        }

        //=====================================================================
        /// <summary>
        /// Mouse leave client
        /// </summary>

        protected override void OnMouseLeave(EventArgs e)
        {
            // Clearing both flags makes both arrows drop back to their unhovered band.
            base.OnMouseLeave(e);
            _rightHover = false;
            _leftHover = false;
            Invalidate();
        }

        //=====================================================================
        /// <summary>
        /// Mouse up
        /// </summary>

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The side is taken again from the release point, so a click without a prior move
            // still picks the right arrow.
            if (e.X >= 27)
            {
                _rightHover = true;
                _leftHover = false;
            }
            else
            {
                _leftHover = true;
                _rightHover = false;
            }

            if(_rightHover && _rightEnabled && GotoNext != null)
            {
                GotoNext(this, EventArgs.Empty);
            }
            if (_leftHover && _leftEnabled && GoToPrevious != null)
            {
                GoToPrevious(this, EventArgs.Empty);
            }
        }

        //=====================================================================
        /// <summary>
        /// Paint
        /// </summary>

        protected override void OnPaint(PaintEventArgs e)
        {
            // OnMouseUp later checks these values: after any paint the left arrow's event stays
            // silent and the right arrow's can fire.
            _leftEnabled = false;
            _rightEnabled = true;

            // Saved so the clip changes below do not carry over into later painting.
            GraphicsState state = e.Graphics.Save();
            Rectangle leftRect = new Rectangle(0 , 1 , 27 , 19);
            Rectangle rightRect = new Rectangle(27 , 1 , 27 , 19);
            
            e.Graphics.SetClip(leftRect);
            if (_leftEnabled)
            {
                if (_leftHover)
                {
                    // Shifting up 38 pixels moves the sprite's third band (rows 38 to 56) onto the
                    // clip area at rows 1 to 19; the shift is undone right after.
                    e.Graphics.TranslateTransform(0, -38);
                    e.Graphics.DrawImage(Images.NavigateButtons, new Point(0, 1));
                    e.Graphics.TranslateTransform(0, 38);
                }
                else
                {
                    e.Graphics.TranslateTransform(0, -19);
                    e.Graphics.DrawImage(Images.NavigateButtons, new Point(0, 1));
                    e.Graphics.TranslateTransform(0, 19);
                }
            }
            else
            {
                // Without a shift the top band shows, which is used for a disabled arrow.
                e.Graphics.DrawImage(Images.NavigateButtons, new Point(0, 1));
            }

            // The sprite is drawn at the same origin, so this clip shows its columns 27 to 53, the
            // right arrow's part.
            e.Graphics.SetClip(rightRect);
            if (_rightEnabled)
            {
                if (_rightHover)
                {
                    e.Graphics.TranslateTransform(0, -38);
                    e.Graphics.DrawImage(Images.NavigateButtons, new Point(0, 1));
                    e.Graphics.TranslateTransform(0, 38);
                }
                else
                {
                    e.Graphics.TranslateTransform(0, -19);
                    e.Graphics.DrawImage(Images.NavigateButtons, new Point(0, 1));
                    e.Graphics.TranslateTransform(0, 19);
                }
            }
            else
            {
                e.Graphics.DrawImage(Images.NavigateButtons, new Point(0, 1));
            }

            e.Graphics.Restore(state);
        }

        // Events

        //=================================================================
        /// <summary>
        /// Navigate to next item
        /// </summary>

        public event EventHandler GotoNext;

        //=================================================================
        /// <summary>
        /// Navigate to previous item 
        /// </summary>

        public event EventHandler GoToPrevious;

    }
}
