/*
 * A user control that draws its own text, vertically centred and indented by the left margin, and
 * by default underlines it with a one-pixel line along the bottom row. The Text and Label
 * properties both forward to the base Text. Changing the text raises TextChanged, whose handler
 * invalidates the control. Setting DrawUnderLine also invalidates, so either change triggers a
 * fresh OnPaint.
 */
namespace BraneRix.UI.StartPageSheet
{
    using System;
   
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    public class MyLabel : UserControl
    {
        private System.ComponentModel.IContainer components;
        private bool m_drawUnderLine = true;

        public MyLabel()
        {
            this.InitializeComponent();
            // UserControl does not redraw on its own when the text changes, so this handler forces
            // a repaint that uses the new text.
            TextChanged += MyLabel_TextChanged;
        }

        private void MyLabel_TextChanged(object sender, EventArgs e)
        {
           this.Invalidate();
        }

        /// <summary>
        /// GenericTypographic drops GDI+ padding, so text starts exactly at the left margin. The
        /// rectangle moves right by Margin.Left without getting narrower. Base OnPaint is not
        /// called, so Paint event handlers are not raised.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            
            Brush brush = new SolidBrush(ForeColor);
            try
            {
                StringFormat format = new StringFormat(StringFormat.GenericTypographic);
                try
                {
                    format.LineAlignment = StringAlignment.Center;
                    e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                    Rectangle clientRectangle = ClientRectangle;
              
                   clientRectangle.X = clientRectangle.X + this.Margin.Left;
                    e.Graphics.DrawString(base.Text, this.Font, brush, clientRectangle, format);
                    // The hint is put back to SystemDefault so the underline and any later drawing
                    // on this Graphics do not inherit text anti-aliasing.
                    e.Graphics.TextRenderingHint = TextRenderingHint.SystemDefault;
                }
                finally
                {
                    format.Dispose();
                }
            }
            finally
            {
                brush.Dispose();
            }
            
            if (this.m_drawUnderLine)
            {
                Pen pen = new Pen(this.ForeColor);
                try
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    // The underline runs along row Height - 1, the last visible pixel row, across
                    // the full width, in ForeColor.
                    e.Graphics.DrawLine(pen, 0, this.Height - 1, this.Width, this.Height - 1);
                    e.Graphics.SmoothingMode = SmoothingMode.Default;
                  
                }
                finally
                {
                    pen.Dispose();
                }
            }
        }

        /// <summary>
        /// Label and Text both read and write the base Text, so setting either raises TextChanged
        /// and triggers a repaint.
        /// </summary>
        public string Label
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

        public string Text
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

        /// <summary>
        /// Defaults to true; the setter invalidates so the underline appears or disappears on the
        /// next paint.
        /// </summary>
        public bool DrawUnderLine
        {
            get
            {
                return this.m_drawUnderLine;
            }
            set
            {
                this.m_drawUnderLine = value;
                this.Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
           base.Name = BraneRix.UI.StartPageSheet.Resources.@__ApplicationResources.MyLabel_Name;
            this.Size = new System.Drawing.Size(685, 119);
            this.ResumeLayout(false);
        }
    }
}
