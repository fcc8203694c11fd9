/*
 * Draws a sleep hypnogram as a step line over the time axis, with one level per type of the
 * selected event group; DrawAxis draws labels at the same levels. The constructor picks a default
 * group and builds the markers, and SetScoringGroup swaps the group. Each rebuild first returns
 * the old markers to HypnoMarkersCache and unhooks them. When the markers raise Stopped, the view
 * reports to the workspace's work-done service. WorkDone shows or hides the parent depending on
 * whether any entries exist.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.CommonStrings;
using BraneRix.DataEngine;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using ITimeAxis = Lorvitor.ApplicationModel.ITimeAxis;

namespace BraneRix.TrendViews
{
	/// <summary>
	/// Sleep hypnogram. 
	/// </summary>
	public class HypnogramView : ResultView, IWorkDone
	{		
		/// <summary>
		/// Holds the name of the selected group, or empty when none is selected; SetScoringGroup
		/// keeps it in step with _markerGroup.
		/// </summary>
		string				_scoringGroupID;
		/// <summary>
		/// The group whose types set the hypnogram levels and their order; null means no markers
		/// are built and nothing is plotted.
		/// </summary>
		IEventGroup			_markerGroup;
		/// <summary>
		/// Obtained from HypnoMarkersCache and held until ResetMarkers hands it back; it is null
		/// while no group is selected.
		/// </summary>
		HypnogramMarkers	_hypnoMarkers;
		IMarkers			_markers;

		bool				_canShowHypnogram = true;
		
		public HypnogramView( SleepPlotInfo info, int height ) : base( info, height )
		{
			AxisImage = TrendViews.Properties.Resources.hypnogramIcon;
			_scoringGroupID	= string.Empty;
			// The group is chosen before SetMarkers, because building the hypnogram needs a group.
			_markerGroup = SelectDefaultGroup();
			SetMarkers( Info.Workspace.Recording.Scorings.Active );
		}
		protected override void Draw(Graphics canvas, bool isPrinting)
		{
			Rectangle bounds = this.LayoutBounds;
			base.Draw(canvas, isPrinting);
			// Shrinks the area by 4 pixels at the top and bottom; DrawHypnoMarkers then takes off
			// 3 more on each side, as DrawAxis does with its own bounds.
			bounds.Inflate(0, -4);
			DrawHypnoMarkers( canvas, bounds );
		}
		public override void Clear()
		{
		}

		public override void MouseMove( Point pt )
		{
		}
		/// <summary>
		/// Maps a type to its level number. The group's first type gets Types.Length and the last
		/// gets 1, so with 5 types the second type is level 4. A type not in the group gets 0.
		/// </summary>
		int GetMarkerTypeIndex( MarkerType type )
		{
			int index = 0;
			foreach( IEventType mtype in _markerGroup.Types )
			{
				if( mtype.Type.IsTheSameTypeAs( type ))
					break;
				index++;
			}
			return _markerGroup.Types.Length - index;
		}
		bool IsPartOfGroup( MarkerType type )
		{
			if( _markerGroup != null )
			{
				foreach( IEventType mtype in _markerGroup.Types )
				{
					if( mtype.Type.IsTheSameTypeAs( type ) && mtype.Class != null && mtype.Class.IsScoring )
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Returns the cached hypnogram and unhooks its Stopped handler.
		/// </summary>
		public override void Dispose()
		{
			ResetMarkers();
		}
		void SetMarkers( IMarkers markers )
		{
			_markers = markers;

			ResetMarkers();
			CreateHypnoMarkers();
		}
		/// <summary>
		/// Reports this view, with a null work item, to the workspace's INotifyAsynchWorkDone
		/// service; it does nothing when there is no workspace.
		/// </summary>
		void OnMarkersStopped( object sender, EventArgs e )
		{
			if( Info.Workspace != null )
			{
				INotifyAsynchWorkDone notifyService = ((IServiceProvider)Info.Workspace).GetService( typeof( INotifyAsynchWorkDone ) ) as INotifyAsynchWorkDone;
				notifyService.NotifyWorkDone( this, null );
			}
		}
		public override void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
		{
			base.DrawAxis(canvas, axisWidth, isPrinting);
		}
		/// <summary>
		/// Draws one right-aligned label per group type at the levels DrawHypnoMarkers uses, each
		/// with a 4-pixel tick at the right edge. Returns the widest measured label in pixels, or 0
		/// when nothing is drawn.
		/// </summary>
		public int DrawAxis(Graphics canvas, Rectangle axisBounds)
		{
			axisBounds.Y += 3;
			axisBounds.Height -= 6;
			int maxLabelWidth = 0;
			if( _markerGroup != null )
			{
				int itemCount = _markerGroup.Types.Length;
				float heightStep = (float) axisBounds.Height / (float) ( itemCount - 1 );

				// Labels are left out when the levels are under 8 pixels apart: with 5 types and a
				// height of 28 the step is 7, so 0 is returned.
				if( heightStep >= 8 )
				{
					using( Font font = new Font( "Tahoma", 6, FontStyle.Regular ) )
					{
						StringFormat stringFormat	= new StringFormat();
						stringFormat.Alignment		= StringAlignment.Far;
						stringFormat.LineAlignment	= StringAlignment.Near;
	
						int typeIndex = 0;
						foreach( IEventType markerType in _markerGroup.Types )
						{
							RectangleF layoutBounds		= axisBounds;
							layoutBounds.X				= axisBounds.X;
							layoutBounds.Width			= axisBounds.Width;
							// Index 0 is at the top and each later type sits one step lower;
							// the label is then centred on that level.
							layoutBounds.Y				= axisBounds.Top + heightStep * typeIndex;
							layoutBounds.Y					-= font.Height / 2;
							layoutBounds.Height			= (float) font.Height;
							string textData = markerType.Properties.Label;
							if( string.IsNullOrEmpty(textData) )
								textData = markerType.Type.ToString();
							
							maxLabelWidth = Math.Max( maxLabelWidth, (int) canvas.MeasureString( textData, font ).Width );
							// Keeps 5 pixels free at the right for the tick; the width is restored
							// before the tick is placed at the right edge.
							layoutBounds.Width -= 5;
						
							TextRenderer.DrawText(
								canvas, 
								textData, 
								font, 
								Rectangle.Truncate( layoutBounds ),
								Color.Black, 
								Color.Transparent, 
								TextFormatFlags.Right | TextFormatFlags.PreserveGraphicsTranslateTransform
							);
							layoutBounds.Width += 5;
							canvas.DrawLine( Pens.LightGray, new PointF( layoutBounds.Right - 4, layoutBounds.Y + (layoutBounds.Height / 2)), new PointF(layoutBounds.Right, layoutBounds.Y + (layoutBounds.Height / 2)));
							typeIndex++;
						}

						stringFormat.Dispose();
					}
				}
			}
			return maxLabelWidth;
		}
		/// <summary>
		/// Releases the cached markers and unhooks Stopped so a released instance can no longer
		/// raise work-done for this view. The field is cleared, so nothing is released twice.
		/// </summary>
		void ResetMarkers()
		{
			if( _hypnoMarkers != null )
			{
				HypnoMarkersCache.Release( _hypnoMarkers );

				_hypnoMarkers.Stopped -= new EventHandler( OnMarkersStopped );
				_hypnoMarkers = null;
			}
		}
		/// <summary>
		/// Builds and starts the hypnogram for the current markers and group; without a group it
		/// leaves _hypnoMarkers as ResetMarkers left it.
		/// </summary>
		void CreateHypnoMarkers()
		{
			if( _markerGroup != null )
			{
				_hypnoMarkers = HypnoMarkersCache.Create( _markers, _markerGroup );
				_hypnoMarkers.Start();
					
				_hypnoMarkers.Stopped += new EventHandler( OnMarkersStopped );
			}
		}
		/// <summary>
		/// Passing null empties the view, so IsScoringAvailable becomes false; passing a group
		/// rebuilds the hypnogram from the current markers.
		/// </summary>
		public void SetScoringGroup( IEventGroup group )
		{
			if( group == null )
			{
				_scoringGroupID		= string.Empty;
				_markerGroup		= null;

				ResetMarkers();
			}
			else
			{
				_scoringGroupID		= group.Name;
				_markerGroup		= group;

				// Reset old markers and request new ones...
				ResetMarkers();
				CreateHypnoMarkers();
			}
		}
		public void WorkDone( object workItem )
		{
			bool isAvailable = IsScoringAvailable;
			Parent.Visible   = isAvailable;
		}
		IEventGroup SelectDefaultGroup()
		{
			// Take the first group holding a scoring type that is present in the active scoring
			foreach (MarkerKey key in ((IMarkerQuery)Info.Workspace.Recording.Scorings.Active).MarkerKeys)
			{
				IEventType type = Info.Workspace.Application.Events.Types[key.Type];
				if (type != null && type.IsScoring)
				{
					IEventGroup[] groups = Info.Workspace.Application.Events.Groups.Find(key.Type);
					if (groups.Length > 0)
					{                        
						return groups[0];
					}
				}
			}

			// Next try to find first group that is scoring
			if( Info.Workspace.Application.Events.Groups.Count > 0 )
			{
				foreach( IEventGroup mainFilter in Info.Workspace.Application.Events.Groups )
				{
					if( mainFilter.HasScoringEvents )
					{
						return mainFilter;
					}
				}
			}
			return null;
		}
		public bool IsScoringAvailable
		{
			get
			{
				return _hypnoMarkers != null && !_hypnoMarkers.IsEmpty;
			}
		}
		/// <summary>
		/// Each scoring entry draws a vertical step from the previous level to its own level, then
		/// a horizontal line across its time span. Other entries draw a thin bar at their own level
		/// and continue the previous line.
		/// </summary>
		void DrawHypnoMarkers( Graphics canvas, RectangleF bounds )
		{
			GraphicsState graphicsState = canvas.Save();
			
			Rectangle boundsTruncated	= Rectangle.Truncate( bounds );
			boundsTruncated.Y			+= 3;
			boundsTruncated.Height		-= 6;

			float prevPos = 0;
			float prevPosX = 0;

			if( Visible && IsScoringAvailable )
			{
				Pen linePen		= new Pen( System.Drawing.Color.Black, 0F );

				IEventGroup group	= _markerGroup;
				ITimeAxis timeAxis = Info.TimeAxis;
				// Levels are evenly spaced with level 1 at the bottom: with 5 types and a height
				// of 100 the step is 25, so level 4 sits 75 pixels above the bottom.
				double heightStep	= (float) boundsTruncated.Height / (float) (group.Types.Length-1);
				float axisStartPixel = timeAxis.DateToPixel( timeAxis.Low );

				IEventType lastTypeInfo	= null;
				int itemIter = 0;
				
				Dictionary<string, Pair<int, IEventType>> dict = new Dictionary<string, Pair<int, IEventType>>();
				while( itemIter < _hypnoMarkers.ItemCount )
				{
					HypnoEntry entry	= _hypnoMarkers.GetEntry( itemIter );
					DateTime fromTime	= entry.From;
					DateTime toTime		= fromTime + entry.Duration;
					MarkerType type			= entry.Type;

					itemIter ++;

					float pointX1		= timeAxis.DateToPixel( fromTime ) + boundsTruncated.X - axisStartPixel;
					float pointX2		= timeAxis.DateToPixel( toTime ) + boundsTruncated.X - axisStartPixel;
					
					
					// Entries that end left of the area are skipped; the first entry that starts
					// right of it ends the loop, so later entries are never read.
					if( pointX2 < boundsTruncated.X )
						continue;
					
					if( pointX1 > boundsTruncated.Right)
						break;

					int typeIndex		= -1;
					IEventType typeInfo = null;

					// Cache the type index and type info per classification
					Pair<int, IEventType> cachedInformation = default( Pair<int, IEventType> );
					// The key is the classification string, so types that share a classification
					// reuse the level and info of the first entry seen.
					if( dict.TryGetValue( (string)(StringExpression)type.Classification, out cachedInformation ) )
					{
						typeIndex	= cachedInformation.First;
						typeInfo	= cachedInformation.Second;
					}
					else
					{
						typeIndex = this.GetMarkerTypeIndex( type );
						typeInfo	= Info.Workspace.Application.Events.Types[ type ];
						
						cachedInformation = new Pair<int, IEventType>( typeIndex, typeInfo );
						// Any exception from Add is ignored, and the values just computed are
						// still used for this entry.
						try
						{
							dict.Add( (string)(StringExpression)type.Classification, cachedInformation );
						}
						catch { }
					}

					// Does this event exceed the timeaxis
					if( pointX2 < 0 || pointX1 > boundsTruncated.Right )
						lastTypeInfo = typeInfo;
					else
					{
						if( typeInfo == null )
							continue;

						// Draw non-scoring and mark type events as bars
						if( !typeInfo.IsScoring || typeInfo.Properties.DrawAsMark )
						{
							RectangleF rc = Rectangle.Empty;
							rc.X		+= timeAxis.DateToPixel( fromTime ) + boundsTruncated.X;
							rc.Width	= (float) (timeAxis.DateToPixel( toTime ) - timeAxis.DateToPixel( fromTime ));
							rc.Y		= boundsTruncated.Bottom - (float)( (typeIndex - 1) * heightStep );
							rc.Height	= 2;

							rc.X -= axisStartPixel;
							
							Color backgroundColor = typeInfo.Properties.BackgroundColor;
							using( SolidBrush brush = new SolidBrush(backgroundColor))
								canvas.FillRectangle( brush, Rectangle.Truncate( rc ) );

							// After the bar, the previous scoring level is continued across this
							// entry in the previous type's style; prevPos and lastTypeInfo are
							// left unchanged.
							if( lastTypeInfo != null && lastTypeInfo.Properties.DrawAccented )
							{
								using( Pen pn = new Pen(lastTypeInfo.Properties.AccentedColor, 2) )
								{
									canvas.SmoothingMode			= SmoothingMode.AntiAlias;
									canvas.DrawLine( pn, pointX1, boundsTruncated.Bottom - prevPos, pointX2, boundsTruncated.Bottom - prevPos );
									canvas.SmoothingMode			= SmoothingMode.Default;
								}
								continue;
							}

							canvas.DrawLine( linePen, pointX1, boundsTruncated.Bottom - prevPos, pointX2, boundsTruncated.Bottom - prevPos );
							continue;
						}

						// prevPos starts at 0, so the first scoring step rises from the bottom
						// edge.
						prevPosX = prevPos;
						prevPos = (float)( (typeIndex-1) * heightStep );
					
						canvas.DrawLine( linePen, pointX1, boundsTruncated.Bottom - prevPos, pointX1, boundsTruncated.Bottom - prevPosX );

						if( typeInfo.Properties.DrawAccented )
						{
							using( Pen pn = new Pen(typeInfo.Properties.AccentedColor, 2) )
							{
								canvas.SmoothingMode			= SmoothingMode.AntiAlias;
								canvas.DrawLine( pn, pointX1, boundsTruncated.Bottom - prevPos, pointX2, boundsTruncated.Bottom - prevPos );
								canvas.SmoothingMode			= SmoothingMode.Default;
							}
						}
						else
						{
							canvas.DrawLine( linePen, pointX1, boundsTruncated.Bottom - prevPos, pointX2, boundsTruncated.Bottom - prevPos );
						}

						lastTypeInfo = typeInfo;
					}
				}
				
				linePen.Dispose();
			}

			canvas.Restore( graphicsState );
		}
	}
}
