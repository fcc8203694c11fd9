/*
 * Draws its own text: vertically centred, anti-aliased, and shifted right by Margin.Left. An
 * optional one-pixel underline can be drawn along the bottom edge. Changing the text or
 * DrawUnderLine invalidates the control, so OnPaint redraws it with the new value. The control is
 * double-buffered, cannot take focus, and exposes Label as a second name for Text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Summary description for MyLabel.
    /// </summary>
    public class MyLabel : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private bool _drawUnderLine = true;

        public MyLabel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // OnPaint reads Text, so without this handler a new value would not appear until some
            // other event caused a repaint.
            TextChanged += MyLabel_TextChanged;
            DoubleBuffered = true;
            SetStyle(ControlStyles.Selectable, false);
        }

        private void MyLabel_TextChanged(object sender, System.EventArgs e)
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Brush b = new SolidBrush(ForeColor))
            using (StringFormat sf = new StringFormat(StringFormat.GenericTypographic))
            {
                // Centres the text vertically in the rectangle; the horizontal alignment keeps its
                // default.
                sf.LineAlignment = StringAlignment.Center;
                e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                Rectangle rect = ClientRectangle;
                
                // The width is not reduced. With Margin.Left 3 and width 100, the rectangle spans
                // 3 to 103, and drawing is clipped at the control edge.
                rect.X += Margin.Left;
                e.Graphics.DrawString(Text, Font, b, rect, sf);
                // Resets the hint so that the later line drawing does not inherit anti-aliased
                // text mode.
                e.Graphics.TextRenderingHint = TextRenderingHint.SystemDefault;
            }
            if (_drawUnderLine)
            {
                using (Pen p = new Pen(ForeColor))
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    // Height-1 is the last visible pixel row; a height of 119 draws the line at y
                    // 118.
                    e.Graphics.DrawLine(p, 0, Height-1, Width, Height-1);
                    e.Graphics.SmoothingMode = SmoothingMode.Default;
                }
            }
        }

        /// <summary>
        /// Gets and sets the same value as Text and is marked localizable, so designers can set
        /// either name.
        /// </summary>
        [Localizable(true)]
        public string Label
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Hides the base Text only to add the Localizable attribute; both accessors forward to
        /// base.Text.
        /// </summary>
        [Localizable(true)]
        public new string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        public bool DrawUnderLine
        {
            get { return _drawUnderLine; }
            set
            {
                _drawUnderLine = value;
                // Repaints so that the underline appears or disappears at once.
                Invalidate();
            }
        }
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if  (components != null) 
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // MyLabel
            //
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "MyLabel";
            Size = new Size(685, 119);
            ResumeLayout(false);
        }
        #endregion
    }
}
