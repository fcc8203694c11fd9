/*
 * Button that paints itself as a plain X glyph. It uses ForeColor and DefaultWeight normally, and
 * OverColor and OverWeight while the mouse is over it. The mouse enter and leave handlers, wired
 * in InitializeComponent, only flip a flag that the next OnPaint reads. The appearance properties
 * repaint right away when their value changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class DialogXButton : Button
    {
        private Color _overColor;
        private float _defaultWeight;
        private float _overWeight;
        /// <summary>
        /// Set by the mouse handlers and read only in OnPaint.
        /// </summary>
        private bool _isMouseOver;
        private System.ComponentModel.IContainer components;

        public DialogXButton()
        {
            InitializeComponent();
            _isMouseOver = false;
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Specifies color to use when mouse is over the button")]
        [Editor(typeof(System.Windows.Forms.Design.WindowsFormsComponentEditor),
                typeof(System.Drawing.Color))]
        public Color OverColor
        {
            get => _overColor;
            set
            {
                // Setting an equal value returns early, so no repaint is queued.
                if (_overColor == value) return;
                _overColor = value;
                Invalidate();
            }
        }
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Weight to draw lines of button glyph")]
        [Editor(typeof(System.Windows.Forms.Design.WindowsFormsComponentEditor),
                typeof(System.Single))]
        public float DefaultWeight
        {
            get => _defaultWeight;
            set
            {
                if (_defaultWeight == value) return;
                _defaultWeight = value;
                Invalidate();
            }
        }
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Weight to draw lines of button glyph when mouse is over button")]
        [Editor(typeof(System.Windows.Forms.Design.WindowsFormsComponentEditor),
                typeof(System.Single))]
        public float OverWeight
        {
            get => _overWeight;
            set
            {
                if (_overWeight == value) return;
                _overWeight = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Replaces the standard button painting: base.OnPaint is not called, so only the cleared
        /// background and the X appear.
        /// </summary>
        protected override void OnPaint(PaintEventArgs p)
        {
            p.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            p.Graphics.Clear(this.BackColor);
            using var brush = new SolidBrush(_isMouseOver ? _overColor : ForeColor);
            using var linePen = new Pen(brush, _isMouseOver ? _overWeight : _defaultWeight);
            //Draws a pair of lines to form an X, kept inside the padding
            p.Graphics.DrawLine(linePen, Padding.Left, Padding.Top, Width - Padding.Right, Height - Padding.Bottom);
            // Second stroke runs from bottom left to top right. With a 20 by 20 button and padding
            // 4, the strokes run (4,4)-(16,16) and (4,16)-(16,4).
            p.Graphics.DrawLine(linePen, Padding.Left, Height - Padding.Bottom, Width - Padding.Right, Padding.Top);
        }

        private void DialogXButton_MouseEnter(object sender, EventArgs e)
        {
            // No Invalidate here; the new state shows at the next paint.
            _isMouseOver = true;
        }

        private void DialogXButton_MouseLeave(object sender, EventArgs e)
        {
            _isMouseOver = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DialogXButton
            // 
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Size = new System.Drawing.Size(20, 20);
            this.UseVisualStyleBackColor = false;
            this.MouseEnter += new System.EventHandler(this.DialogXButton_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.DialogXButton_MouseLeave);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
