using System;
using System.Text;
using System.Drawing;

namespace NPlot
{
	/// <summary>
	/// The IPlot interface exposes the most important characteristics of a 
	/// plot object that can be added to a PlotSurface2D instance.
    /// All <see cref="IPlot"/>s are also <see cref="IDrawable"/>s.
	/// </summary>
	/// <remarks>
	/// Typical use of an NPlot class, one that inherits from <see cref="BaseDrawable"/> and
    /// deals with data, will involve implementing a plot object deriving from <see cref="Plot"/>
    /// or <see cref="Plot2D"/>.  There is little need to implement the <see cref="IPlot"/> interface
    /// itself (unless you don't deal with data), nor the <see cref="IDrawable"/> interface.
    /// </remarks>
	public interface IPlot : IDrawable
	{
        /// <summary>
        /// Gets or sets the legend label for the plot.  This is used in <see cref="PlotSurface2D.Legend"/>
        /// to draw legends.
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Draw an appropriate representative figure in the region given by startEnd,
        /// for the plot object on g.
        /// </summary>
        /// <param name="g">Graphics object to draw on.</param>
        /// <param name="startEnd">Rectangle to draw representative figure in.</param>
        void DrawInLegend( Graphics g, Rectangle startEnd );

        /// <summary>
        /// A flag indicating whether this plot object should appear in the legend or not.
        /// </summary>
        bool ShowInLegend { get; set; }

        /// <summary>
        /// The suggested x axis for this plot object.
        /// </summary>
        /// <remarks>
        /// This property is used by <see cref="PlotSurface2D"/> when drawing axes on the sides.
        /// IPlot objects may return null if they want to have no influence, e.g. legends do this.
        /// </remarks>
        Axis SuggestXAxis();

        /// <summary>
        /// The suggested y axis for this plot object.
        /// </summary>
        /// <remarks>
        /// This property is used by <see cref="PlotSurface2D"/> when drawing axes on the sides.
        /// IPlot objects may return null if they want to have no influence, e.g. legends do this.
        /// </remarks>
        Axis SuggestYAxis();

		/// <summary>
        /// Write the part of this plot within the world region given by <paramref name="region"/> to
        /// <paramref name="sb"/>.
		/// </summary>
		/// <param name="sb">String builder to write plotted data to.</param>
        /// <param name="region">The world region to restrict writing within.</param>
		/// <param name="onlyInRegion">If true, then only points within
		/// world region <see cref="RectangleD"/> are written.</param>
		void WriteData( StringBuilder sb, RectangleD region, bool onlyInRegion );
	}

    /// <summary>
    /// Represents a IPlot who's data is specified as <see cref="DataSource"/>, <see cref="DataMember"/>, <see cref="AbscissaData"/>
    /// and <see cref="OrdinateData"/>.  These are interpreted similarly to in the ASP.NET Chart control.
    /// If <see cref="DataSource"/> is not null, then it is assumed to be the sequence of data identified by <see cref="AbscissaData"/> and
    /// <see cref="OrdinateData"/>, otherwise they are.
    /// </summary>
    public interface ISequencePlot
    {
        /// <summary>
        /// See <see cref="ISequencePlot"/> for a description.
        /// </summary>
        object DataSource { get; set; }

        /// <summary>
        /// See <see cref="ISequencePlot"/> for a description.
        /// </summary>
        string DataMember { get; set; }

        /// <summary>
        /// See <see cref="ISequencePlot"/> for a description.
        /// </summary>
        object AbscissaData { get; set; }

        /// <summary>
        /// See <see cref="ISequencePlot"/> for a description.
        /// </summary>
        object OrdinateData { get; set; }
    }
}
