/*
 * Acts as a splitter bar that reports drag positions through events instead of moving itself. A
 * press within 3 pixels of its leading edge captures the mouse. Each captured move stores the
 * cursor position in parent coordinates and raises DragUpdate, and the release raises DragDone.
 * Handlers read CurrentPos to get the position.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Docking
{
    public class SplitterPanel : Panel
    {
        /// <summary>
        /// Raised on every captured move, after CurrentPos has been updated.
        /// </summary>
        public event EventHandler DragUpdate;
        public event EventHandler DragDone;

        public enum SplitterPos
        {
            Horizontal,
            Vertical
        };
        private SplitterPos _splitterPos;
        private int _startDrag;
        /// <summary>
        /// The cursor position in parent coordinates along the drag axis; Left 200 with e.X 2 gives
        /// 202. Only OnMouseMove writes it.
        /// </summary>
        private int _currPos;


        public SplitterPanel(SplitterPos splitterPos)
            : base()
        {
            _splitterPos = splitterPos;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.Capture)
            {
                if (_splitterPos == SplitterPos.Vertical)
                {
                    _currPos = e.X + this.Left;
                }
                else
                {
                    _currPos = e.Y + this.Top;
                }

                if (DragUpdate != null)
                    DragUpdate(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Dragging starts only within 3 pixels of the leading edge, measured on X for a
            // vertical splitter and on Y for a horizontal one.
            if ((_splitterPos == SplitterPos.Vertical ? e.X : e.Y) < 3)
            {
                if (_splitterPos == SplitterPos.Vertical)
                {
                    this.Cursor = Cursors.SizeWE;
                }
                else
                {
                    this.Cursor = Cursors.SizeNS;
                }

                if (_splitterPos == SplitterPos.Vertical)
                {
                    _startDrag = e.X + this.Left;
                }
                else
                {
                    _startDrag = e.Y + this.Top;
                }

                // Capture keeps move and release messages coming when the cursor leaves the thin
                // panel.
                this.Capture = true;
            }
        }

        /// <summary>
        /// DragDone fires only for a drag that began in the grip. If the mouse never moved,
        /// CurrentPos keeps its earlier value, which is 0 before any drag.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.Capture)
            {
                this.Capture = false;
                if (DragDone != null)
                    DragDone(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fills the whole client area with light blue.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.LightBlue, this.ClientRectangle);
        }

        public int CurrentPos
        {
            get
            {
                return _currPos;
            }
        }
    }
}
