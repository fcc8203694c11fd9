/*
 * A text box that paints a dimmed prompt string over its client area while it is empty and
 * unfocused, drawing after the native paint on each WM_PAINT.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms
{

	public class TextBoxEx : System.Windows.Forms.TextBox
	{
		/// <summary>
		/// The prompt text, which defaults to a shared localized string and can be replaced through
		/// SplashText.
		/// </summary>
		private string _splashText = Strings.SearchFor;
		#region Constants

		const int _caretPadding = 3;
		const int _workAreaPadding = 16;

		const int WM_PAINT = 0x0F;
		#endregion

		#region Components
		private System.ComponentModel.Container components = null;
		#endregion

		public TextBoxEx()
		{
			InitializeComponent();
		}

		public string SplashText
		{
			get{return _splashText;}
			set{_splashText = value;}
		}

		#region Override methods and properties

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Clearing the text forces a repaint so the prompt reappears.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);

			if (this.Text.Length == 0)
				this.Refresh();
		}

		private bool ShouldShowWatermark
		{
			get{
				//no watermark if there's text
				if (this.Text.Length > 0)
					return false;

				//watermark if we don't have the focus
				return !this.Focused;
			}
		}

		/// <summary>
		/// Blends 30% of the window text color with 70% white on each channel; with black text each
		/// channel is 255 × 0.7 = 178.5, truncated to 178.
		/// </summary>
		private Brush WatermarkBrush
		{
			get{
				Color txtBackColor = Color.White;
				Color txtForeColor = SystemColors.WindowText;

				return new SolidBrush(Color.FromArgb((int)(short)(txtForeColor.R*0.3 + txtBackColor.R*0.7),
					(int)(short)(txtForeColor.G*0.3 + txtBackColor.G*0.7),
					(int)(short)(txtForeColor.B*0.3 + txtBackColor.B*0.7)));
			}
		}
		
		/// <summary>
		/// The prompt is drawn after the base handler so it covers the native painting; the client
		/// area is filled white first and the text is centered horizontally at the top.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			base.WndProc(ref m);

			if (m.Msg == WM_PAINT)
			{
				if (this.ShouldShowWatermark)
				{
					StringFormat format = new StringFormat();
					format.Alignment = StringAlignment.Center;
					Rectangle rectClient = ClientRectangle;

					using (Graphics graphics = this.CreateGraphics())
					{
						graphics.FillRectangle(Brushes.White, rectClient);
						graphics.DrawString(_splashText, this.Font, WatermarkBrush, rectClient, format);
					}
				}
			}

		}
		#endregion
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// TextBoxEx
			// 
			this.ResumeLayout(false);

		}
	}
}
