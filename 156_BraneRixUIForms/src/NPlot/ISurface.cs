using System.Windows.Forms;

namespace NPlot
{
	/// <summary>
	/// A surface that handles painting and mouse input of a control.
	/// </summary>
	public interface ISurface
	{
		/// <summary>
		/// Paints the surface.
		/// </summary>
		void DoPaint( PaintEventArgs pe, int width, int height );

		/// <summary>
		/// Handles a mouse up event.
		/// </summary>
		void DoMouseUp( MouseEventArgs e, Control ctr );

		/// <summary>
		/// Handles a mouse move event.
		/// </summary>
		void DoMouseMove( MouseEventArgs e, Control ctr );

		/// <summary>
		/// Handles a mouse down event.
		/// </summary>
		void DoMouseDown( MouseEventArgs e );
	}
}
