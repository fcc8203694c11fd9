/*
 * Draws a two-half tool strip item from one sprite image, with the left 27 pixels for previous and
 * the rest for next. It raises GoToPrevious or GotoNext when the mouse is released over the
 * matching half. Mouse movement records which half is hovered and repaints, and painting picks the
 * sprite row for each half from its enabled and hover state. NavigateEntry is a minimal
 * INavigateEntry holding only a Click event.
 */
namespace BraneRix.Viewer {
    using BraneRix.ComponentModel;
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class NavigateButton : ToolStripItem {
        EventHandler _gotoNext;

        public event EventHandler GotoNext {
            add { _gotoNext += value; }
            remove { _gotoNext -= value; }
        }

        EventHandler _gotoPrevious;

        public event EventHandler GoToPrevious {
            add { _gotoPrevious += value; }
            remove { _gotoPrevious -= value; }
        }

        bool _leftEnabled;
        bool _rightEnabled;

        bool _leftHover;
        bool _rightHover;

        public NavigateButton() {
            DisplayStyle = ToolStripItemDisplayStyle.None;
        }

        /// <summary>
        /// X at or above 27 counts as the right half; for example X = 30 hovers next and X = 10
        /// hovers previous.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs mea) {
            if (mea.X >= 27) {
                _rightHover = true;
                _leftHover = false;
            } else {
                _leftHover = true;
                _rightHover = false;
            }
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            _rightHover = false;
            _leftHover = false;
            Invalidate();
        }

        /// <summary>
        /// Recomputes the half from the release point rather than relying on the last move, then
        /// raises that half's event only if the half is enabled and the event has subscribers.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {


            if (e.X >= 27) {
                _rightHover = true;
                _leftHover = false;
            } else {
                _leftHover = true;
                _rightHover = false;
            }

            if (_rightHover==true && _rightEnabled && _gotoNext != null) {
                _gotoNext(this, EventArgs.Empty);
            }
            if (_leftHover==true && _leftEnabled && _gotoPrevious != null) {
                _gotoPrevious(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// The enabled flags are assigned here on every paint, and OnMouseUp reads them.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            _leftEnabled = false;
            _rightEnabled = true;
            GraphicsState state = e.Graphics.Save();
            // Each half is a 27 by 19 clip rectangle starting one pixel down.
            Rectangle rectLeft = new Rectangle(0, 1, 27, 19);
            Rectangle rectRight = new Rectangle(27, 1, 27, 19);

            e.Graphics.SetClip(rectLeft);
            if (_leftEnabled) {
                if (_leftHover) {
                    // The sprite stacks 19-pixel rows. Shifting up 38 shows the third (hover) row,
                    // shifting up 19 shows the second (normal) row, and no shift shows the first
                    // (disabled) row. The opposite translate restores the transform for the other
                    // half.
                    e.Graphics.TranslateTransform(0, -38);
                    e.Graphics.DrawImage(Properties.Resources.navigateButtons, new Point(0, 1));
                    e.Graphics.TranslateTransform(0, 38);
                } else {
                    e.Graphics.TranslateTransform(0, -19);
                    e.Graphics.DrawImage(Properties.Resources.navigateButtons, new Point(0, 1));
                    e.Graphics.TranslateTransform(0, 19);
                }
            } else {
                e.Graphics.DrawImage(Properties.Resources.navigateButtons, new Point(0, 1));
            }
            // The sprite is drawn at x 0 for both halves, so this clip shows its columns 27 to 53
            // for the right half.
            e.Graphics.SetClip(rectRight);
            if (_rightEnabled) {
                if (_rightHover) {
                    e.Graphics.TranslateTransform(0, -38);
                    e.Graphics.DrawImage(Properties.Resources.navigateButtons, new Point(0, 1));
                    e.Graphics.TranslateTransform(0, 38);
                } else {
                    e.Graphics.TranslateTransform(0, -19);
                    e.Graphics.DrawImage(Properties.Resources.navigateButtons, new Point(0, 1));
                    e.Graphics.TranslateTransform(0, 19);
                }
            } else {
                e.Graphics.DrawImage(Properties.Resources.navigateButtons, new Point(0, 1));
            }
            // Restoring the saved state also removes the clip set above.
            e.Graphics.Restore(state);
        }
    }


    /// <summary>
    /// Holds a Click event stored in an explicit backing delegate.
    /// </summary>
    class NavigateEntry : INavigateEntry {

        public NavigateEntry() {
        }
        EventHandler _click;

        public event EventHandler Click {
            add { _click += value; }
            remove { _click -= value; }
        }
    }


}
