/*
 * A layered overlay painted solid gray, used as the resize preview strip. SlidePanel sizes it to
 * its grip edge and moves it as the cursor drags. It is a topmost tool window that never takes
 * activation and is click-through, so it does not take focus or mouse hits from the panel being
 * resized.
 */
using System;
using BraneRix.UI.Forms;
using Galnolia.Cropper;
using System.Windows.Forms;
using System.Drawing;
using BraneRix.CommonStrings;
using BraneRix.Viewer.Properties;
namespace Docking
{
    internal class SplitterDragForm : LayeredForm
    {
        internal enum WindowExStyles
        {
            WS_EX_TOOLWINDOW = 128,
            WS_EX_NOACTIVATE = 134217728,
            WS_EX_TOPMOST = 8,
        }

        private Point _cursorDiff;
        internal SplitterDragForm()
        {
            ShowInTaskbar = false;
            this.SetStyle(ControlStyles.Selectable, false);
            this.Enabled = false;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= (int)(  WindowExStyles.WS_EX_TOOLWINDOW |
                                                WindowExStyles.WS_EX_NOACTIVATE |
                                                WindowExStyles.WS_EX_TOPMOST);
                return createParams;
            }
        }

        /// <summary>
        /// Places the form 3 pixels left of and 19 pixels above the given point; (100, 50) becomes
        /// (97, 31).
        /// </summary>
        internal void UpdateLocation(Point newLocation)
        {
            this.Location = new Point(newLocation.X - 3, newLocation.Y - 19);
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Because ShowWithoutActivation returns true, showing the form leaves focus unchanged.
        /// </summary>
        internal void ShowForm()
        {
            this.Show();
        }

        /// <summary>
        /// Plain storage for an offset that callers set and read.
        /// </summary>
        internal Point CursorDiff
        {
            get { return _cursorDiff; }
            set { _cursorDiff = value; }
        }

        protected override void OnPaintLayer(PaintLayerEventArgs e)
        {
            base.OnPaintLayer(e);
            // Covers the whole layer in opaque gray after the base layer paint.
            e.Graphics.FillRectangle(Brushes.Gray, this.ClientRectangle);

        }

        protected override void WndProc(ref Message m)
        {
            const int WM_NCHITTEST = 0x84;
            const int HTTRANSPARENT = -1;
            if (m.Msg == WM_NCHITTEST)
            {
                // HTTRANSPARENT makes hit tests fall through to the window underneath.
                m.Result = (IntPtr)(HTTRANSPARENT); //ignore the click
                return;
            }
            base.WndProc(ref m);
        }
    }
}
