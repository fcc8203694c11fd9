using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
	/// <summary>
	/// A label with an single pixel 'underline'
	/// </summary>
	public class LabelWithUnderline : Label
	{
		private Color _underLineColor = Color.LightGray;

		/// <summary>
		/// Constructor
		/// </summary>
		public LabelWithUnderline()
		{
		}

        /// <summary>
        /// Overrides <see cref="Control.OnPaint"/>
        /// </summary>
        /// <param name="args">Paint event arguments, see <seealso cref="PaintEventArgs"/></param>
        protected override void OnPaint(PaintEventArgs args)
        {
            base.OnPaint(args);
            using (var p = new Pen(_underLineColor))
            {
                // Height - 1 is the last visible row: a 20-pixel-high label draws the line at y =
                // 19.
                args.Graphics.DrawLine(p, 0, Height - 1, Width, Height - 1);
            }
        }

        /// <summary>
        ///	Gets or sets the underline color
        /// </summary>
		public Color UnderlineColor
		{
			get
			{
				return _underLineColor;
			}

			set
			{
				// No Invalidate here, so a new color shows only on the next repaint.
				_underLineColor = value;
			}
		}
	}
}
