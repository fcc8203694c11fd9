/*
 * Paints a clickable tile with an image, a title and a smaller wrapped instruction line, and links
 * it to one child of a sibling Panel tagged "ContentControl" whose Name equals the tile's Tag. A
 * click shows that child and brings it to the front, and painting checks the same child: the tile
 * looks selected when it is the panel's first visible control, and dimmed when it is missing or
 * disabled.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using BraneRix.UI.Forms;

namespace BraneRix.PelmeRel
{
	/// <summary>
	/// Summary description for StartPageItemControl.
	/// </summary>
	public class StartPageItemControl : System.Windows.Forms.UserControl
	{
		private System.Drawing.Image _image;
		private string _label;
		private string _instructionLabel;
		private System.ComponentModel.IContainer components;

		public StartPageItemControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.DoubleBuffered = true;
		}

		/// <summary>
		/// The image that launches the wizard
		/// </summary>
		public Image Picture
		{
			get { return _image; }
			set  {_image = value;}
		}


		protected override void OnMouseMove(MouseEventArgs e)
		{
			Cursor = Cursors.Hand;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			//let the parent know that this is on;
			if(Tag == null) 
				Tag = string.Empty;

			// The string indexer finds the child whose Name matches the key, ignoring case, and
			// returns null when none does.
			Control ct = ParentPanel.Controls[Tag.ToString()];
			if(ct != null)
			{
				// Returning here skips base.OnMouseDown and the refresh, so clicking a tile whose
				// target is disabled has no effect.
				if(ct.Enabled == false ) return;
				ct.Visible = true;
				// BringToFront moves the target to index 0 of the panel's Controls, which is where
				// ActiveContentControl looks, so this tile paints as selected next time.
				ct.BringToFront();
			}
			else if(DesignMode == true)
			{
				//hide instead of show
				foreach(Control c in ParentPanel.Controls)
					c.Visible = false;
			}
		
			base.OnMouseDown (e);
			// Repaints the parent and its children so every tile redraws its selected state, and
			// DoEvents handles the pending paint messages before returning.
			this.Parent.Refresh();
			System.Windows.Forms.Application.DoEvents();
		}

		Panel ParentPanel
		{
			get
			{
				foreach(Control c in this.Parent.Controls)
				{
					// The first sibling tagged "ContentControl" wins; the as cast yields null if
					// that sibling is not a Panel.
					if(c.Tag != null && c.Tag.ToString() == "ContentControl")
						return c as Panel;
				}
				return null;
			}
		}
		
		Control ActiveContentControl
		{
			get
			{
				if(this.ParentPanel != null && this.ParentPanel.Controls.Count > 0)
				{
					Control c = this.ParentPanel.Controls[0];
					if(c.Visible == true)
						return c;
				}
				return null;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			bool bSelected = false;
			Panel parentP = ParentPanel;
			Control acctC = ActiveContentControl;
			if(Tag == null) Tag = string.Empty;
			if(acctC != null && acctC.Name == Tag.ToString())
				bSelected = true;
			Control ac = null;
			if(parentP != null) ac = ParentPanel.Controls[Tag.ToString()];
			bool bEnabled = false;
			if(ac != null)
				bEnabled = ac.Enabled;
			Rectangle rCtrl = ClientRectangle;
			if(bEnabled == false)
			{
				e.Graphics.FillRectangle(Brushes.White, rCtrl);
			}
			else if(bSelected == true)
			{
				if(ac!=null)
				{
					using (Brush br = new LinearGradientBrush(rCtrl, Color.White, Color.White, LinearGradientMode.Vertical))
					{
						e.Graphics.FillRectangle(br, rCtrl);
					}
				}
			}
			else
			{
				e.Graphics.FillRectangle(Brushes.White, rCtrl);
			}

			// Identity matrix except for an alpha scale of 0.40, so a disabled tile's image is
			// drawn at 40 percent opacity.
			float[][] matrix ={new float[]{1,0,0,0,0},
								  new float[]{0,1,0,0,0},
								  new float[]{0,0,1,0,0},
								  new float[]{0,0,0,.40f,0},
								  new float[]{0,0,0,0,1}};

			System.Drawing.Imaging.ColorMatrix matrix1 = new System.Drawing.Imaging.ColorMatrix(matrix);
			System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();

			attributes.SetColorMatrix(matrix1, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);


			Point pt = new Point(6, 6); //offset image
			if(_image != null) 
			{
				if(bEnabled == false)
					e.Graphics.DrawImage(_image,new Rectangle(pt, _image.Size), 0, 0, _image.Width, _image.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
				else
					e.Graphics.DrawImage(_image, pt);
			}

			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			if(bSelected == false)
			{
				using ( Pen p = new Pen(Color.FromArgb(225, 225, 225), 2.0f))
				{
					rCtrl.Width -= 1;
					e.Graphics.DrawRectangle(p, rCtrl);
					rCtrl.Width += 1;
				}
			}
			else
			{
				Rectangle rct2 = this.ClientRectangle;
				rct2.Height = 2;
				rct2.X -= 1;
				rct2.Width += 1;
				using (Brush br = new SolidBrush(Color.FromArgb(65, 96, 142)))
				{
				}

			}
			StringFormat drawFormat = new StringFormat();
			drawFormat.Alignment = StringAlignment.Near;
			drawFormat.LineAlignment = StringAlignment.Far;

			// Setup the brush
			Font f = this.Font;
			Brush b = Brushes.Black;
			if(bSelected == false) b = Brushes.DarkBlue;
			// Order matters: gray for a disabled tile overrides dark blue for an unselected one,
			// and black is left only for a selected, enabled tile.
			if(bEnabled == false) b = SystemBrushes.GrayText;
			Size szImage = Size.Empty;
			if(_image != null) szImage = _image.Size;
			// Draw the text
			Rectangle rLbl = new Rectangle(szImage.Width + 9, -10, this.Width - szImage.Width  - 9 - 6 , szImage.Height);
			// The title box starts 9 pixels right of the image and spans the image height from y =
			// -10, with text aligned to its bottom; with a 48x48 image at the 380x187 default size
			// it is 317 wide and ends at y = 38.
			e.Graphics.DrawString(Label, f, b , rLbl, drawFormat);

			// second label
			Font fLbl2 = new Font("Tahoma",7.0f, FontStyle.Regular);
			Rectangle rLbl2 = rLbl;
			// The instruction box starts 2 pixels below the title and fills down to 6 pixels above
			// the bottom; in the same example it starts at y = 40 with height 141.
			rLbl2.Y = rLbl.Bottom + 2;
			rLbl2.Height = this.Height - rLbl2.Y - 6;
			Color lblColor = Color.Black;
			if(bEnabled == false)
				lblColor = SystemColors.GrayText;
			TextFormatFlags flags =  TextFormatFlags.WordBreak | TextFormatFlags.WordEllipsis;
			TextRenderer.DrawText(e.Graphics, _instructionLabel, fLbl2, rLbl2, lblColor, Color.Transparent, flags);
			fLbl2.Dispose();
			drawFormat.Dispose();
		}

		/// <summary>
		/// This Label
		/// </summary>
		public string Label
		{
			get {return _label;}
			set {_label = value;}
		}
		/// <summary>
		/// This Label
		/// </summary>
		public string Instructionlabel
		{
			get {return _instructionLabel;}
			set {_instructionLabel = value;}
		}

		#region Component Designer generated code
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
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// StartPageItemControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.Name = "StartPageItemControl";
			this.Size = new System.Drawing.Size(380, 187);
			this.ResumeLayout(false);
			
		}
		#endregion		
	}
}
