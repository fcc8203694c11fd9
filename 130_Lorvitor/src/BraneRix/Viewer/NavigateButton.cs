///-------------------------------------------------------------------------------
//As a workaround  of .Net control design issue, this button is used in the 
//ToolStrip to provide two buttons: navigate left and navigate right.
//when add this item to the toolstrip, the toolstrip understands this 
//as one button, and if the toolstrip is not long enough to display the button,
//this button is clipped and the navigate left button will not be visible.
///-------------------------------------------------------------------------------
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.Viewer.Properties;

namespace BraneRix.Viewer
{
	public class NavigateButton : ToolStripItem
	{
		private bool _leftEnabled;
		private bool _rightEnabled;
		private bool _leftHover;
		private bool _rightHover;

		public event EventHandler GotoNext;
		public event EventHandler GoToPrevious;

		public NavigateButton()
		{
			// Drawing is done entirely in OnPaint, so the item shows no text or image of its own.
			DisplayStyle = ToolStripItemDisplayStyle.None;
		}

		protected override void OnMouseMove(MouseEventArgs mea)
		{
			// X from 27 on counts as the right (next) half, the rest as left (previous).
			if(mea.X >= 27)
			{
				_rightHover = true;
				_leftHover = false;
			}
			else
			{
				_leftHover = true;
				_rightHover = false;
			}
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			_rightHover = false;
			_leftHover = false;
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(e.X >= 27)
			{
				_rightHover = true;
				_leftHover = false;
			}
			else
			{
				_leftHover = true;
				_rightHover = false;
			}

			// Fires only if the clicked half is enabled and has subscribers.
			if(_rightHover && _rightEnabled && GotoNext != null)				
				GotoNext(this, EventArgs.Empty);

			if(_leftHover && _leftEnabled && GoToPrevious != null)				
				GoToPrevious(this, EventArgs.Empty);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The flags are reset on every paint: previous stays disabled, next enabled.
			_leftEnabled = false;
			_rightEnabled = true;

			System.Drawing.Drawing2D.GraphicsState graphicsState = e.Graphics.Save();

			// Two 27×19 halves side by side; clipping limits each sprite draw to its half.
			Rectangle leftHalf = new Rectangle(0, 1, 27, 19);
			Rectangle rightHalf = new Rectangle(27, 1, 27, 19);

			e.Graphics.SetClip(leftHalf);
			if (_leftEnabled)
			{
				if(_leftHover)
				{
					// The sprite sheet holds rows 19 px high: row 0 disabled, row 1 normal, row 2
					// hover, so shifting up 38 px shows the hover row.
					e.Graphics.TranslateTransform(0F, -38F);
					e.Graphics.DrawImage(Resources.navigateButtons,new Point(0,1));
					e.Graphics.TranslateTransform(0F, 38F);
				}
				else
				{
					e.Graphics.TranslateTransform(0F, -19F);
					e.Graphics.DrawImage(Resources.navigateButtons,new Point(0,1));
					e.Graphics.TranslateTransform(0F, 19F);
				}
			}
			else
				e.Graphics.DrawImage(Resources.navigateButtons,new Point(0,1));

			e.Graphics.SetClip(rightHalf);
			if (_rightEnabled)
			{
				if(_rightHover)
				{
					e.Graphics.TranslateTransform(0F, -38F);
					e.Graphics.DrawImage(Resources.navigateButtons,new Point(0,1));
					e.Graphics.TranslateTransform(0F, 38F);
				}
				else
				{
					e.Graphics.TranslateTransform(0F, -19F);
					e.Graphics.DrawImage(Resources.navigateButtons,new Point(0,1));
					e.Graphics.TranslateTransform(0F, 19F);
				}
			}
			else
				e.Graphics.DrawImage(Resources.navigateButtons,new Point(0,1));

			// Restores the clip and transform so later painting is not affected.
			e.Graphics.Restore(graphicsState);
		}
	}
}
