/*
 * Draws one line across a transparent control, using LineColor and PenWidth. The line runs
 * horizontally along y = 1 when the control is wider than it is tall, and vertically along x = 1
 * otherwise. With UseGradient on, the pen fades from LineColor to transparent.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraneRix.UI.Forms
{
	public class DividerLine : UserControl 
	{

		public DividerLine() : base()
		{
			InitializeComponent();
		}
		

		/// <summary>
		/// Setting PenWidth only invalidates, so the new width appears on the next paint. LineColor
		/// and UseGradient call Refresh and repaint immediately.
		/// </summary>
		int _penWidth = 1;
        public int PenWidth
        {
            get { return _penWidth; }
            set 
            { 
                _penWidth = value;
                this.Invalidate();
            }
        }

		protected override void OnPaint(PaintEventArgs e)
		{
			using (SolidBrush b = new SolidBrush(this.BackColor))
			{

				// The background is filled first with BackColor, which InitializeComponent sets to
				// Transparent.
				e.Graphics.FillRectangle(b, this.ClientRectangle);
			}
				

			if(_useGradient)
			{
				// The gradient always runs left to right across Width. A vertical line at x = 1
				// therefore stays close to LineColor along its whole length.
				Pen pen = new Pen(new LinearGradientBrush(new Point(0,1), new Point(this.Width,1), _lineColor, Color.Transparent), (float)_penWidth);

				if (this.Width > this.Height)
				{
					e.Graphics.DrawLine(pen, new Point(0, 1), new Point(this.Width, 1));
				}
				else
				{
					e.Graphics.DrawLine(pen, new Point(1, 1), new Point(1, this.Height));
				}
			
				pen.Dispose();
			}
			else
			{
				using (Pen pen = new Pen(_lineColor, (float)_penWidth))
				{
					if (this.Width > this.Height)
					{
						e.Graphics.DrawLine(pen, new Point(0,1), new Point(this.Width,1));
					}
					else
					{
						e.Graphics.DrawLine(pen, new Point(1, 1), new Point(1, this.Height));
					}
				}
			}
		}


		Color _lineColor = Color.CornflowerBlue;
		public Color LineColor
		{
			get{ return _lineColor;}
			set
			{
				_lineColor = value;
				Refresh();
			}
		}

		bool _useGradient = true;
		public bool UseGradient
		{
			get{ return _useGradient;}
			set
			{
				_useGradient = value;
				Refresh();
			}
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;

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
			// 
			// DividerLine
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Name = "DividerLine";
			this.Size = new System.Drawing.Size(105, 24);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
