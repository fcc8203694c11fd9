/*
 * Paints a template preview tile with a thumbnail, a soft drop shadow, a page-like border, an
 * optional highlight and a caption strip along the bottom. OnPaint passes the whole client area to
 * Draw with no highlight. Draw paints the shadow, then the overridable DrawImage and DrawBorder,
 * then the highlight and caption, so each later step paints over the earlier ones. Setting Text
 * repaints at once; setting ThumbNail does not.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraneRix.UI.Forms
{
	public class TemplateThumbItem : UserControl
	{
		Image _thumbNail = null;
		private System.ComponentModel.IContainer components;
		string _text = string.Empty;
		public TemplateThumbItem()		
		{
			this.InitializeComponent();
		}

	    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
	    {
	        this.Draw(e.Graphics, this.ClientRectangle, this.Font, false);
	    }

	    public override string Text
	    {
	        get { return _text; }
	        set
	        {
	            _text = value;
	            this.Refresh();
	        }
	    }

	    internal virtual void Draw(Graphics g, Rectangle bounds, Font font, bool selected)
	    {
	        StringFormat stringFormat1 = new StringFormat(StringFormat.GenericTypographic);
	        stringFormat1.Alignment = StringAlignment.Center;
	        stringFormat1.LineAlignment = StringAlignment.Center;
	        Rectangle r3;
	        // The page frame leaves 15 px on each side and 4 px at the top, and keeps the bottom
	        // 26 px for the caption. The image area sits one pixel inside the frame.
	        Rectangle pageBounds = new Rectangle(bounds.Left + 15, bounds.Top + 4, bounds.Width - 30, bounds.Height - 30);
	        Rectangle imageBounds = new Rectangle(bounds.Left + 16, bounds.Top + 5, bounds.Width - 31, bounds.Height - 31);
	        // The shadow is filled at quarter scale into a bitmap three quarters the image size.
	        // It is then stretched about four times into a box three times the image size, and
	        // bicubic filtering softens its edges. Example: for 100×100 bounds at the origin the
	        // image area is (16,5,69,69) and the bitmap is 51×51. r2 scales to about (1.5,1.25)
	        // and lands near (22,10), about 6 px right of and 5 px below the image.
	        Rectangle shadowBounds = new Rectangle(imageBounds.Left, imageBounds.Top, imageBounds.Width*3, imageBounds.Height*3);
	        Bitmap shadowBitmap = new Bitmap(shadowBounds.Width/4, shadowBounds.Height/4);
	        Graphics tg = Graphics.FromImage(shadowBitmap);
	        tg.Transform = new Matrix(0.25f, 0, 0, 0.25f, 0, 0);
	        Rectangle r2 = imageBounds;
	        r2.X -= 10;
	        tg.FillRectangle(new SolidBrush(Color.FromArgb(80, Color.Black)), r2);
	        tg.Dispose();
	        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(shadowBitmap, shadowBounds, 0, 0, shadowBitmap.Width, shadowBitmap.Height, GraphicsUnit.Pixel);
	        this.DrawImage(g, imageBounds);
	        this.DrawBorder(g, pageBounds);
	        // Two yellow outlines, one on the frame and one a pixel inside it, make a two-pixel
	        // highlight; OnPaint never requests it.
	        if (selected)
	        {
	            Pen selectedPen = new Pen(Color.FromArgb(255, 240, 0));
	            g.DrawRectangle(selectedPen, bounds.Left + 15, bounds.Top + 4, bounds.Width - 30, bounds.Height - 30);
	            g.DrawRectangle(selectedPen, bounds.Left + 16, bounds.Top + 5, bounds.Width - 32, bounds.Height - 32);
	            selectedPen.Dispose();
	        }


	        // The caption is centred in a 25 px strip along the bottom edge.
	        r3 = new Rectangle(bounds.Left + 1, bounds.Bottom - 25, bounds.Width - 2, 25);
	        g.DrawString(this.Text, font, Brushes.Black, r3, stringFormat1);
	    }

	    protected virtual void DrawImage(Graphics g, Rectangle imageBounds)
	    {
	        if (this.ThumbNail != null)
	        {
	            g.DrawImage(this.ThumbNail, imageBounds.X, imageBounds.Y, imageBounds.Width, imageBounds.Height);
	            g.ResetClip();
	        }
	    }

	    public Image ThumbNail
	    {
	        get { return _thumbNail; }
	        set { _thumbNail = value; }
	    }

	    protected virtual void DrawBorder(Graphics g, Rectangle pageBounds)
	    {
	        Pen p = new Pen(Color.Gray);
	        g.DrawRectangle(p, pageBounds);
	        p.Dispose();
	        // Black lines drawn one pixel outside the gray frame's right and bottom edges give the
	        // page a hard edge on those sides.
	        p = new Pen(Color.Black);
	        g.DrawLine(p, pageBounds.Right + 1, pageBounds.Top, pageBounds.Right + 1, pageBounds.Bottom);
	        g.DrawLine(p, pageBounds.Left, pageBounds.Bottom + 1, pageBounds.Right + 1, pageBounds.Bottom + 1);
	        p.Dispose();
	    }
	    
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateThumbItem));
			this.SuspendLayout();
			// 
			// TemplateThumbItem
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.DoubleBuffered = true;
			this.Name = "TemplateThumbItem";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
