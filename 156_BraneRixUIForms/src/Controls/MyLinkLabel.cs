/*
 * A Label that acts like a hyperlink. It shows a hand cursor, switches to the hover colour, hover
 * image and an underline while the mouse is over it, and raises LinkClicked on mouse-up. LinkColor
 * and LinkImage hold the resting look, which the label returns to when the mouse leaves.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace BraneRix.UI.Forms.Controls
{
    public class MyLinkLabel : Label
    {
        private bool _mouseInside;
        private Color _linkColor;
        private Image _linkImage;
        private IContainer components;


        public event System.Windows.Forms.LinkLabelLinkClickedEventHandler LinkClicked;


        public MyLinkLabel()
        {
            InitializeComponent();
            Cursor = System.Windows.Forms.Cursors.Hand;
            TextAlign = ContentAlignment.MiddleLeft;
            ImageAlign = ContentAlignment.MiddleRight;
            AutoSize = false;
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Raised on every mouse-up the control receives, whatever the button, with no link
            // object in the event data.
            if (this.LinkClicked != null) this.LinkClicked(this, new System.Windows.Forms.LinkLabelLinkClickedEventArgs(null));
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Set on each move, but the setter only acts when the value changes, so fonts are not
            // rebuilt on every move.
            MouseInside = true;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MouseInside = false;
        }

        public LinkBehavior LinkBehavior
        {
            get; set;
        }

        private bool MouseInside
        {
            get {return _mouseInside;}
            set
            {
                if (_mouseInside != value)
                {
                    _mouseInside = value;
                    ForeColor = _mouseInside ? HoverLinkColor : _linkColor;
                    Image = _mouseInside ? HoverImage : _linkImage;

                    // Any behaviour other than NeverUnderline underlines while hovering. Leaving
                    // always resets to FontStyle.Regular, which also drops any other style the
                    // font had.
                    if (_mouseInside && LinkBehavior != LinkBehavior.NeverUnderline)
                    {
                        Font = new Font(Font, FontStyle.Underline);
                        return;
                    }

                    Font = new Font(Font, FontStyle.Regular);
                }
            }
        }

        /// <summary>
        /// Stores the resting colour that is restored when the mouse leaves, and applies it right
        /// away.
        /// </summary>
        public Color LinkColor
        {
            get { return _linkColor; }
            set
            {
                _linkColor = value;
                ForeColor = _linkColor;
            }
        }

        public Color HoverLinkColor { get; set; }


        public Image LinkImage
        {
            get { return _linkImage; }
            set
            {
                _linkImage = value;
                Image = _linkImage;
            }
        }

        public Image HoverImage { get; set; }

        /// <summary>
        /// Disposes the container that InitializeComponent creates, and then the label itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }
    }
}
