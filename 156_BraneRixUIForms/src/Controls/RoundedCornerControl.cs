/*
 * User control that paints its own frame: an anti-aliased rounded border, a square selection frame
 * and an optional rounded fill, each switched by a flag and styled through designer-visible
 * properties. Paint draws them in that order from the current fields, so later layers cover
 * earlier ones. Resize and the flag setters invalidate the control, so the next paint shows the
 * change.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using Lorvitor.SystemUI;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// Custom user control with rounded corners
    /// </summary>
    public partial class RoundedCornerControl : UserControl
    {
        /// <summary>
        /// Defaults are a 10 px radius, a 1 px border, a 3 px selection frame, the border shown, no
        /// fill and not selected.
        /// </summary>
        public RoundedCornerControl()
        {
            InitializeComponent();

            _cornerRadius = 10;
            _borderThickness = 1;
            _selectionBorderThickness = 3;

            _borderColor = Color.DarkGray;
            _fillColor = Color.LightGray;
            _selectionBorderColor = Color.DeepSkyBlue;

            _showBorder = true;
            _fillRectangle = false;

            _selected = false;
        }

        private int _cornerRadius;
        private int _borderThickness;
        private int _selectionBorderThickness;
        private Color _borderColor;
        private Color _selectionBorderColor;
        private Color _fillColor;
        private bool _showBorder;
        private bool _fillRectangle;
        private bool _selected;

        /// <summary>
        /// Setting the radius, a thickness or a color does not invalidate, so the change appears
        /// only at the next repaint, for example after a resize or a flag change.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public int CornerRadius
        {
            get { return _cornerRadius; }
            set { _cornerRadius = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public int BorderThickness
        {
            get { return _borderThickness; }
            set { _borderThickness = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public int SelectionBorderThickness
        {
            get { return _selectionBorderThickness; }
            set { _selectionBorderThickness = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public Color SelectionColor
        {
            get { return _selectionBorderColor; }
            set { _selectionBorderColor = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public Color FillColor
        {
            get { return _fillColor; }
            set { _fillColor = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public bool ShowBorder
        {
            get { return _showBorder; }
            set
            {
                // Invalidate only queues a repaint, so setting the field after it still reaches
                // the next Paint.
                Invalidate();

                _showBorder = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public bool FillRectangle
        {
            get { return _fillRectangle; }
            set 
            {
                Invalidate();

                _fillRectangle = value; 
            }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                Invalidate();

                _selected = value;
            }
        }

        private void RoundedCornerControl_Resize(object sender, EventArgs e)
        {
            // Every shape is sized from Width and Height, so a resize needs a full repaint.
            Invalidate();
        }

        private void RoundedCornerControl_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (_showBorder)
                GraphicsExtension.DrawRoundedRectangle(g, new Pen(_borderColor, _borderThickness), 0, 0, Width - 1, Height - 1, _cornerRadius);

            if(_selected)
            {
                // The handler is attached to this control's own Paint event, so sender is this
                // control.
                var senderControl = sender as Control;

                // This frame is drawn on the client rectangle and is square, so its corners are
                // not rounded.
                ControlPaint.DrawBorder(e.Graphics, senderControl.ClientRectangle,
                                        _selectionBorderColor, SelectionBorderThickness, ButtonBorderStyle.Solid, // left
                                        _selectionBorderColor, SelectionBorderThickness, ButtonBorderStyle.Solid, // top
                                        _selectionBorderColor, SelectionBorderThickness, ButtonBorderStyle.Solid, // right
                                        _selectionBorderColor, SelectionBorderThickness, ButtonBorderStyle.Solid);// bottom
            }

            // The fill is drawn last, so with both flags set it is painted over the border and the
            // selection frame.
            if (_fillRectangle)
                GraphicsExtension.FillRoundedRectangle(g, new SolidBrush(_fillColor), 0, 0, Width - 1, Height - 1, _cornerRadius);
        }
    }
}
