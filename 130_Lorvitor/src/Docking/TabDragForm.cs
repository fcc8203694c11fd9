/*
 * A layered overlay that shows a copy of a dragged DockingTab. The copy is drawn at the top left,
 * above a translucent blue body from y=28 down, and the body is outlined in CornflowerBlue. SetTab
 * must be called for the tab to appear; until then only the body is drawn. UpdateLocation keeps
 * the form at a fixed offset from a given point. The window is topmost, non-activating, absent
 * from the taskbar and click-through.
 */
namespace Docking {
    using System;
    using BraneRix.UI.Forms;
    using System.Windows.Forms;
    using System.Drawing;
    using BraneRix.CommonStrings;
    using BraneRix.Viewer.Properties;
    using Galnolia.Cropper;

    internal class TabDragForm : LayeredForm
    {
        internal enum WindowExStyles {
			WS_EX_TOOLWINDOW  = 128,
			WS_EX_NOACTIVATE = 134217728,
			WS_EX_TOPMOST = 8,
		}

        private Point _cursorDiff;
		/// <summary>
		/// Holds the result of tab.Clone(); the Bounds and CanClose changes below are made on this
		/// object, not on the argument.
		/// </summary>
		private DockingTab _tab;

		internal TabDragForm() {
			ShowInTaskbar = false;
			this.SetStyle(ControlStyles.Selectable, false);
			this.Enabled = false;
		}

        /// <summary>
        /// Sets X to 0 so the tab draws at the form's left edge while keeping its Y and size.
        /// Opacity is set to full.
        /// </summary>
        public void SetTab( DockingTab tab)
        {
            _tab = tab.Clone();
            Rectangle rect = _tab.Bounds;
            rect.X = 0;
            _tab.Bounds = rect;
            LayerOpacity = 1.0;
        }

		protected override CreateParams CreateParams {
			get {
				CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= (int)(WindowExStyles.WS_EX_TOOLWINDOW |
                                                WindowExStyles.WS_EX_NOACTIVATE |
                                                WindowExStyles.WS_EX_TOPMOST);
				return createParams;
			}
		}

		/// <summary>
		/// Offsets the form by (-3, -19) from the point; (500, 300) becomes (497, 281).
		/// </summary>
		internal void UpdateLocation(Point newLocation) {
            this.Location = new Point(newLocation.X - 3, newLocation.Y - 19);
		}

		protected override bool ShowWithoutActivation {
			get { return true; }
		}

		internal void ShowForm() {
			this.Show();
        }

        internal Point CursorDiff
        {
            get { return _cursorDiff; }
            set { _cursorDiff = value; }
        }

		/// <summary>
		/// A new renderer and a 10-point Segoe UI font are created on every paint. CanClose is
		/// forced off on the copy before drawing the tab.
		/// </summary>
		protected override void OnPaintLayer(PaintLayerEventArgs e) {
            base.OnPaintLayer(e);
            if (_tab != null)
            {
                TabPanelRenderer renderer = new TabPanelRenderer();
                _tab.CanClose = false;
                renderer.UseGdiTextDrawing = false;
                renderer.DrawTab(e.Graphics, _tab, true, TabHitTest.None, false, new Font("Segoe UI", 10.0f));
            }

            using (Brush b = new SolidBrush(Color.FromArgb(130, Color.CornflowerBlue)))
            {
                Rectangle rect = this.ClientRectangle;
                // The body starts at y=28, below the tab drawing, and its alpha of 130 makes it
                // half transparent.
                rect.Y = 28;
                e.Graphics.FillRectangle(b, rect);
            }
            e.Graphics.DrawLine(Pens.CornflowerBlue, 0, 28, this.Width - 1, 28);
            // The outline runs along the body's top, right, bottom and left; the right line starts
            // at y=27.
            e.Graphics.DrawLine(Pens.CornflowerBlue, this.Width - 1, 27, this.Width - 1, this.Height - 1);
            e.Graphics.DrawLine(Pens.CornflowerBlue, this.Width - 1, this.Height - 1, 0, this.Height - 1);
            e.Graphics.DrawLine(Pens.CornflowerBlue, 0, 28, 0, this.Height - 1);
		}

        protected override void WndProc(ref Message m)
        {
            const int WM_NCHITTEST = 0x84;
            const int HTTRANSPARENT = -1;
            if (m.Msg == WM_NCHITTEST)
            {
                // Click-through, so the area under the cursor still receives hit tests during the
                // drag.
                m.Result = (IntPtr)(HTTRANSPARENT); //ignore the click
                return;
            }
            base.WndProc(ref m);
        }
	}
}
