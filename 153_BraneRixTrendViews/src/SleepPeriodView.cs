/*
 * Draws each sleep period of the report period's analysis as a thick horizontal line across the
 * middle of the view, with short vertical ticks just inside both ends.
 */
using System;
using System.Drawing;
using Lorvitor.ComponentModel;
using System.Drawing.Drawing2D;

namespace BraneRix.TrendViews
{
	/// <summary>
	/// Shows the sleep periods of the report period.
	/// </summary>
	public class SleepPeriodView : ResultView
	{
		
		public SleepPeriodView( SleepPlotInfo info, int height ) : base( info, height )
		{
		}		
		protected override void Draw(Graphics canvas, bool isPrinting)
		{
			DrawSleepPeriods( canvas, Bounds, isPrinting );
		}
		public override void Clear()
		{
		}
		public override void Dispose()
		{
		}
		private void DrawSleepPeriods( Graphics graphics, Rectangle bounds, bool isPrinting )
		{
			foreach( Period period in Info.ReportPeriod.InAnalysis[Lorvitor.ParameterLibrary.Periods.NamedPeriods.Sleep].Periods.Content )
			{
				if( !period.IsEmpty )
				{
					if( period.From == DateTime.MinValue || period.To == DateTime.MinValue)
						continue;

					int xStart	= (int) this.Info.TimeAxis.DateToPixel( period.From );
					int xEnd	= (int) this.Info.TimeAxis.DateToPixel( period.To );
				
					int xWidth	= xEnd - xStart;
					// A period shorter than a pixel still gets a 1-pixel line.
					if( xWidth == 0 )
						xWidth = 1;

					int yLocation = bounds.Y + (bounds.Height / 2);
						
					// Smoothing is set for each period and left at None afterwards, not at its
					// earlier value.
					graphics.SmoothingMode = SmoothingMode.AntiAlias;
					// Translucent blue on screen, opaque light blue when printing.
					Color color = Color.FromArgb(100, Color.CornflowerBlue );
					if( isPrinting )
						color = Color.FromArgb(184, 205, 246);
					using( Pen pen = new Pen(color) )
					{
						pen.Width = 3;
						graphics.DrawLine( pen, xStart, yLocation, xStart + xWidth, yLocation );
						
						// The ticks sit 2 pixels inside each end and reach 5 pixels above and
						// below the line.
						graphics.DrawLine( pen, xStart + 2, yLocation, xStart + 2, yLocation - 5 );
						graphics.DrawLine( pen, xStart + 2, yLocation, xStart + 2, yLocation + 5 );
						
						graphics.DrawLine( pen, xEnd - 2, yLocation, xEnd - 2, yLocation - 5 );
						graphics.DrawLine( pen, xEnd - 2, yLocation, xEnd - 2, yLocation + 5 );
					}
					graphics.SmoothingMode = SmoothingMode.None;
				}
			}
		}
	}
}
