using System.Drawing;

namespace NPlot
{
	/// <summary>
	/// This interface should be implemented by any object which should 
	/// be drawable on a <see cref="PlotSurface2D"/> using a call to 
	/// <see cref="PlotSurface2D.Add"/>.
	/// </summary>
	/// <remarks>
	/// If an existing <see cref="IDrawable"/> instance does not do what you want, make a new one that 
    /// inherits from <see cref="BaseDrawable"/> and overrides just the methods you need.
	/// </remarks>
	public interface IDrawable
	{
		/// <summary>
        /// Draw this object according to the <see cref="PhysicalAxis"/> objects
        /// provided.  Typically this the actual <see cref=" PhysicalAxis"/>
        /// objects from the <see cref="PlotSurface2D"/>, but might be specified 
        /// differently if the <see cref="IDrawable"/> object maps its own logical axis.
		/// </summary>
		/// <param name="g">
		/// The <see cref="Graphics"/> instance on which to draw.
		/// </param>
		/// <param name="xAxis">
		/// The <see cref="PhysicalAxis"/> on which to draw, on the x dimension.
		/// </param>
		/// <param name="yAxis">
		/// The <see cref="PhysicalAxis"/> on which to draw, on the y dimension.		
		/// </param>
		void Draw( Graphics g, PhysicalAxis xAxis, PhysicalAxis yAxis );
	}
}
