/*
 * A user control that paints its own text instead of using a label. Text and Label both read and
 * write the base text, and each text change triggers a repaint. OnPaint draws the text
 * anti-aliased and vertically centred, shifted right by the left margin, then optionally draws a
 * one-pixel underline along the bottom edge in the fore colour. The control is double-buffered and
 * cannot take focus.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace BraneRix.UI.BatchProcessing
{
    public class MyLabel : UserControl
    {
        private IContainer components;

        public MyLabel()
        {
            InitializeComponent();
            // The text is drawn only in OnPaint, so a change must force a repaint to show up.
            TextChanged += new System.EventHandler(this.MyLabel_TextChanged);
            this.DoubleBuffered = true;
            // Makes the control unable to receive focus, so tabbing and clicks pass over it.
            this.SetStyle(ControlStyles.Selectable, false);     
        }

        private void MyLabel_TextChanged(object sender, System.EventArgs e)
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Brush brush = new SolidBrush(ForeColor))
            {
                // The typographic format leaves out the extra padding of the default format, so
                // the text starts at the rectangle's edge.
                using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
                {
                    format.LineAlignment = StringAlignment.Center;
                    // The rendering hint is reset after drawing so later painting on the same
                    // Graphics keeps its default.
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    Rectangle rectangle = ClientRectangle;
                    // X moves right by Margin.Left while Width stays the same; with Margin.Left 3
                    // and width 685 the layout spans 3 to 688.
                    rectangle.X = rectangle.X + Margin.Left;
                    e.Graphics.DrawString(Text, Font, brush, rectangle, format);
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
                }
            }
            if (_drawUnderLine)
            {
                using (Pen p = new Pen(ForeColor))
                {
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    // Height - 1 is the last visible pixel row; a line drawn at Height would fall
                    // outside the control.
                    e.Graphics.DrawLine(p, 0, this.Height - 1, this.Width, this.Height - 1);
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                }
            }
        }

        /// <summary>
        /// An alias for Text, exposed under a second name.
        /// </summary>
        [Localizable(true)]
        public string Label
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        [Localizable(true)]
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }
        private bool _drawUnderLine = true;
        public bool DrawUnderLine
        {
            get 
            { 
                return _drawUnderLine; 
            }
            set
            { 
                // Repainting here makes the underline appear or vanish at once.
                _drawUnderLine = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            // MyLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MyLabel";
            this.Size = new System.Drawing.Size(685, 119);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
