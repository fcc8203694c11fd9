/*
 * Draws the enclosure's body-position markers as labelled horizontal runs and builds a tooltip for
 * the markers under the mouse. DrawPeriods merges consecutive markers whose event properties are
 * the same object into one run and hands each run to DrawEntry. MouseMove looks at a two-pixel
 * window, and CreateBasicInformationString adds a block per marker that names the type only when
 * it changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using System.Drawing.Drawing2D;
using Lorvitor.ScoringEngine.Core;
using BraneRix.CommonStrings;

namespace BraneRix.TrendViews
{
	/// <summary>
	/// Shows the body position periods.
	/// </summary>
	public class PositionView : ResultView
	{
		Periods _sleepPeriods;

		public PositionView(SleepPlotInfo info, int height ) : base( info, height )
		{			
			_sleepPeriods = null;
		}
		
		protected override void Draw(Graphics canvas, bool isPrinting)
		{
			Rectangle bounds = this.Bounds;

			DrawPeriods( canvas, bounds.Top + 1, Types.Position, isPrinting );
		}
		public override void Clear()
		{
		}
		
		private Font _txtFont		= new Font( "Tahoma", 8, FontStyle.Regular );
		
		public override void Dispose()
		{
			if( _txtFont != null )
			{
				_txtFont.Dispose();
				_txtFont = null;
			}

		}
		private void DrawPeriods( Graphics graphics, int yLocation, Expression expression, bool isPrinting )
		{
			// Nothing is drawn without a report period; smoothing is switched on for the runs and
			// restored afterwards.
			if( Info.ReportPeriod != null )
			{
				IMarkerStatistics stats = this.Info.Workspace.Statistics.RecordingStats[Info.Enclosure].Markers[expression].OverlappingReference;

				SmoothingMode oldSmoothning = graphics.SmoothingMode;
				graphics.SmoothingMode		= SmoothingMode.AntiAlias;

				int iterLine = -1;
				int xStart = -1;
				int xEnd = -1;


				IEventTemplate lastHypnoType = null;
				Marker marker = null;
				Marker runMarker = null;
				foreach( Marker virtualMarker in stats.Items.ToMarkers())
				{
					marker		= virtualMarker;
					if(marker.Period.IsEmpty)
						continue;
					
					IEventTemplate hypnoType = this.Info.Workspace.Application.Events.Types[ marker.Key.Type ].Properties;
					
					// xStart is set once, at the first non-empty marker; each later run begins
					// where the previous run ended.
					if( xStart == -1 )
						xStart = (int) Info.TimeAxis.DateToPixel(marker.Period.From);
					// runEnd keeps the previous marker's end pixel, which closes the current run
					// if this marker's type differs.
					int runEnd = xEnd;
					xEnd = (int) Info.TimeAxis.DateToPixel( marker.Period.To);

					// Properties are compared as references, so a run breaks wherever the lookup
					// returns a different object.
					if( hypnoType == lastHypnoType || null == lastHypnoType)
					{
						lastHypnoType = hypnoType;
					}
					else
					{
						// The closed run, up to its last marker's end, is drawn with its own type
						// and marker.
						iterLine	= DrawEntry( graphics, yLocation, iterLine, xStart, runEnd, runMarker, lastHypnoType, isPrinting );
						lastHypnoType = hypnoType;
						xStart		= runEnd;
					}
					runMarker = marker;
				}
				// Closes the last run at the last marker's end; with no non-empty markers
				// lastHypnoType is null and DrawEntry draws nothing.
				DrawEntry( graphics, yLocation, iterLine, xStart, xEnd, marker, lastHypnoType, isPrinting );
			
				graphics.SmoothingMode		= oldSmoothning;
			}
		}

		private int DrawEntry( Graphics graphics, int yLocation, int iterLine, int start, int stop, Marker marker, IEventTemplate markerProperties, bool isPrinting )
		{
			if( markerProperties != null)
			{
				string hypnoTypeLabel = markerProperties.Label;
				SizeF sz		= graphics.MeasureString( hypnoTypeLabel, _txtFont );
				RectangleF textRect	= new RectangleF( start + ((stop-start) / 2) - (sz.Width / 2), yLocation + 5, stop-start, sz.Height );
				// Translucent on screen and opaque when printing; supine runs follow the same rule
				// in brown.
				Color color		= Color.FromArgb( 50, Color.Black );
				if( isPrinting )
					color = color = Color.FromArgb( 255, Color.Black );

				using( Pen pen = new Pen(color, 2) )
				{
					if( marker.Key.Type.IsTheSameTypeAs( FullTypes.Position.Supine ) )
					{
						pen.Color = Color.FromArgb(100, Color.Brown);
						if( isPrinting )
							pen.Color = Color.FromArgb(255, Color.Brown);
					}
				
					// Vertical line
					graphics.DrawLine( pen, start, yLocation, start, yLocation + 8 );

					// Horizontal line
					graphics.DrawLine( pen, start, yLocation + 4, stop, yLocation + 4 );
				}
				
				// textRect.Width is the run width, so the label is left out on runs too narrow for
				// it.
				if( textRect.Width > sz.Width )
				{
					if( isPrinting )
					{
						graphics.DrawString( hypnoTypeLabel , _txtFont, Brushes.Black, textRect.Location );
					}
					else
					{
						TextRenderer.DrawText(
							graphics, 
							hypnoTypeLabel, 
							_txtFont, 
							Point.Truncate( textRect.Location), 
							Color.Black, 
							Color.Transparent);
					}
				}
			}
			return iterLine;
		}

		public override void MouseMove( Point pt )
		{
			// Looks one pixel either side of the cursor for position markers in the active
			// scoring; if none are found the tooltip is cleared.
			DateTime from		= Info.TimeAxis.PixelToDate(pt.X-1);
			DateTime to			= Info.TimeAxis.PixelToDate(pt.X+1);

			IFindResult result	= this.Info.Workspace.Recording.Scorings.Active.Find(new Period(from,to), Types.Position);

			System.Text.StringBuilder builder = new System.Text.StringBuilder();

			if( result.Count == 0 )
				this.Info.ToolTip = string.Empty;
			else
			{
				Marker lastMarker = null;
				foreach( Marker marker in result.ToMarkers() )
				{
					IEventType typeInfo = this.Info.Workspace.Application.Events.Types[ marker.Key.Type ];
					// Markers whose type the application does not know are left out and do not
					// count as the previous marker.
					if( typeInfo != null )
					{
						CreateBasicInformationString( marker, lastMarker, ref builder, typeInfo );
						lastMarker = marker;
					}
				}
			
				this.Info.ToolTip = builder.ToString().Trim();
			}

			base.MouseMove (pt);
		}

		/// <summary>
		/// Appends a line with the type label, falling back to the classification text, only when
		/// the type differs from the previous marker. It then appends a line with the start time
		/// and duration. MouseMove's Trim removes the leading line break.
		/// </summary>
		private void CreateBasicInformationString( Marker marker, Marker lastMarker, ref System.Text.StringBuilder builder, IEventType typeInfo )
		{
			TimeSpan duration = marker.Period.Duration;

			if( lastMarker == null || lastMarker.Key.Type != marker.Key.Type )
			{
				builder.AppendLine();
				builder.Append(string.Format("{0}: ", Strings.Type));

				// Is there a label for this type?
				string typeLabel = typeInfo.Properties.Label;
				if( string.IsNullOrEmpty(typeLabel) )
					typeLabel = (string)(StringExpression)marker.Key.Type.Classification;

				builder.Append(typeLabel);
			}
					
			builder.AppendLine();
			builder.Append(string.Format("{0}: ", Strings.Start));
			builder.Append( marker.Period.From.ToLongTimeString() );
			builder.Append(" , ");

			builder.Append(string.Format("{0}: ", Strings.Duration));
			builder.Append( BraneRix.ComponentModel.Utilities.TimespanToFormatText( duration, true ) );
		}
	}
}
