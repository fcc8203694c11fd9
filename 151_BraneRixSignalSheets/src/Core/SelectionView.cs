/*
 * Draws a time-range selection on a signal canvas and turns mouse input on it into cursors, resize
 * or move tasks and a context menu. The selection is kept as a start and stop time; Bounds
 * converts them to pixels through the time axis, and the Bounds setter, From, To and
 * SetStartStopTimes write them back, redraw and raise OnBoundsChanged and/or SelectionChanged.
 * Draw paints an optional marker preview, the translucent fill, a dotted edge, a duration label
 * and an action icon. The label rectangle is cached by Draw and reused by PixelBounds and by the
 * icon placement. Clicking the icon builds a menu whose handlers zoom, delete markers, sleep-stage
 * epochs or score a marker type over the selected range.
 */
using Data.Engine;
using System.Windows.Forms;
using BraneRix.SignalSheets.Drawing;
using System;
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Core;
using Lorvitor.CommonStrings;
using Lorvitor.CommonImages;
using System.Linq;
using BraneRix.SignalSheets.Core;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using Lorvitor.ComponentModel.UI;
using BraneRix.UI.Core;
using Lorvitor.SystemUtilities;

namespace BraneRix.SignalSheets.Core {
	public class SelectionView : Visual, ISelectedArea {
		private DateTime _startTime, _stopTime;
		private readonly ITimeAxis _timeAxis;
		/// <summary>
		/// Set only by a Draw call whose duration is non-zero; a zero-length selection leaves the
		/// previous rectangle in place.
		/// </summary>
		private Rectangle _textBounds = Rectangle.Empty;

		public SelectionView( ITimeAxis timeAxis ) {
			_timeAxis = timeAxis;

			// The edge uses alpha 255, so it is fully opaque; the fill uses alpha 16 of the
			// highlight colour, so signals stay visible through it.
			Stroke = new Stroke( Color.FromArgb( 255, Color.CornflowerBlue ) );
			Fill = new SolidFill( Color.FromArgb( 16, SystemColors.Highlight ) );
			Stroke.DashStyle = DashStyle.Dot;
			RenderEdge = true;
			RenderFill = true;
		}

		/// <summary>
		/// Paint order matters: the marker preview goes first so the fill, edge, label and icon are
		/// drawn on top of it.
		/// </summary>
		public override void Draw( DrawEventArgs args ) {
			Rectangle r = this.Bounds;
			MarkerTypeView mtv = ((SignalCanvas)this.Canvas).MarkerTypeView;

			// if a non-scoring marker type is selected, draw it in the focused signal view
			if( mtv != null ) {
				IEventType et = mtv.SelectedKey;
				if( et != null && !et.IsScoring ) {
					var view = ((SignalCanvas)this.Canvas).FocusView as ISignalView;
					if( view != null ) {
						var marker = new Marker( new Period( _startTime, _stopTime ) );
						var rect = r;
						// The preview covers only the focused view's rows, from its YPosition for
						// its Height, not the full selection height.
						rect.Y = view.YPosition;
						rect.Height = view.Height;
						MarkerDrawing.DrawMarker( marker, 0.6f, Double.NaN, string.Empty, et.Properties, Rectangle.Truncate( rect ), true, args.Canvas );
					}
				}
			}

			if( RenderFill ) {
				using( Brush brush = Fill.ToBrush( r, Opacity ) ) {
					args.Canvas.FillRectangle( brush, r.X, r.Y, r.Width, r.Height );
				}
			}

			if( RenderEdge ) {
				using( Pen pen = ( this.Stroke ?? new Stroke() ).ToPen( r, Opacity ) ) {
					// The edge starts one pixel above the fill and is one pixel taller, so the top
					// line sits just outside the filled area.
					args.Canvas.DrawRectangle( pen, r.X, r.Y - 1, r.Width, r.Height + 1 );
				}
			}

			TimeSpan duration = (_stopTime - _startTime);
			if( duration != TimeSpan.Zero ) {
				string durStr = TimeSpanUtils.TimespanToFormatText( duration, true, true );

				using( Font font = new System.Drawing.Font( "Tahoma", 8, System.Drawing.FontStyle.Regular ) ) {
					SizeF sz = args.Canvas.MeasureString( durStr, font );
					// The label sits 6 px right of the selection's left edge and 5 px below the
					// top of the layers, padded 4 px beyond the measured text.
					_textBounds = Rectangle.Truncate( new Rectangle(
						r.X + 6,
						this.Canvas.YLocation + this.Canvas.LayersStartPos + 5,
						(int)sz.Width + 4,
						(int)sz.Height + 4 ) );

					args.Canvas.FillRectangle( SystemBrushes.Info, _textBounds );

					StringFormat sf = new StringFormat();
					sf.LineAlignment = StringAlignment.Center;
					args.Canvas.DrawString( durStr, font, Brushes.Black, Rectangle.Truncate( _textBounds ), sf );
					sf.Dispose();
					args.Canvas.DrawRectangle( Pens.CornflowerBlue, Rectangle.Truncate( _textBounds ) );
				}
			}


			// The icon appears only when the selection is wider than 15 px. If it would overlap
			// the label, it moves below the label at the label's x. It is hidden while any mouse
			// button is held.
			if( r.Width > 15 ) {
				Rectangle actionBounds = this.ActionBounds;
				if( actionBounds.IntersectsWith( _textBounds ) ) {
					actionBounds.X = _textBounds.X;
					actionBounds.Y = _textBounds.Bottom + 5;
				}
				Image img = Images.Action;
				if( Control.MouseButtons == MouseButtons.None ) {
					args.Canvas.DrawImageUnscaled( img, actionBounds );
				}
			}
		}

		/// <summary>
		/// Places the icon 3 px inside the right edge at a fixed y of 50, 10 px taller than the
		/// image. The shift Draw makes when the label overlaps is applied to a copy and does not
		/// change this value.
		/// </summary>
		private Rectangle ActionBounds {
			get {
				Image img = Images.Action;
				Rectangle bounds = this.Bounds;
				var ab = bounds;
				ab.X = bounds.Right - img.Size.Width - 3;
				ab.Y = 50;
				ab.Width = img.Size.Width;
				ab.Height = img.Size.Height + 10;
				return Rectangle.Truncate( ab );
			}
		}

		public override void ButtonDown( Point location, MouseButtons whichButton, int clickCount ) {
			base.ButtonDown( location, whichButton, clickCount );

			if( ActionBounds.Contains( location ) ) {

				ContextMenuStrip menu = new ContextMenuStrip();
				this.PopulateContextMenu( menu, location );

				if( Canvas.Container != null ) {
					Canvas.Container.Cursor = Cursors.Arrow;
				}

				// The y offset converts the canvas location to container coordinates by removing
				// Canvas.YLocation; both axes get a 2 px nudge.
				menu.Show( Canvas.Container, new Point( location.X + 2, location.Y - Canvas.YLocation + 2 ) );
			}
		}

		/// <summary>
		/// Builds the menu in this order: zoom, delete, separator, the Sleep stage submenu, the
		/// Score marker submenu, then a separator followed by marker keys added directly at the top
		/// level.
		/// </summary>
		public override void PopulateContextMenu( ContextMenuStrip menu, Point location ) {
			SignalCanvas canvas = (SignalCanvas)this.Canvas;

			ToolStripMenuItem mnuZoomArea = new ToolStripMenuItem( Lorvitor.CommonStrings.Strings.ZoomToArea );
			
			ToolStripMenuItem mnuSleepStage = new ToolStripMenuItem( Lorvitor.CommonStrings.Strings.SleepStage );

			ToolStripMenuItem mnuDelete = new ToolStripMenuItem( Lorvitor.CommonStrings.Strings.DeleteMarkersCaption );

			#region sleep stages
			foreach( IEventType et in canvas.Document.Workspace.Application.Events.Types ) {
				// Only types of scoring classes are listed, each labelled as "label
				// (classification)". A shortcut text is shown only when the key code is non-zero.
				if( et.Class != null && et.Class.IsScoring ) {
					ToolStripMenuItem item = new ToolStripMenuItem( et.Properties.Label + " (" + ( string )( StringExpression )et.Type.Classification + ")" );
					if( ( int )et.Properties.ShortcutKey != 0 ) {
						item.ShortcutKeyDisplayString = AppUtilities.ParseKeyData( ( Keys )et.Properties.ShortcutKey );
					}
					item.Tag = et;
					item.Click += OnStagingItemClick;
					mnuSleepStage.DropDownItems.Add( item );
				}
			}
			#endregion

			#region score marker
			ToolStripMenuItem mnuScoreMarker = new ToolStripMenuItem( Lorvitor.CommonStrings.Strings.ScoreMarker );

			// Period and Technician classes are matched by name and left out; every other
			// non-scoring class gets one submenu of its types.
			var ignoreKeys = new HashSet<string>();
			ignoreKeys.Add( Types.Period.ToString() );
			ignoreKeys.Add( Types.Technician.ToString() );

			foreach( IEventClass clas in canvas.Document.Workspace.Application.Events.Classes ) {
				if( !clas.IsScoring && !ignoreKeys.Contains( clas.Name ) ) {
					ToolStripMenuItem item = new ToolStripMenuItem( clas.Label );
					foreach( IEventType et in canvas.Document.Workspace.Application.Events.Types.Find( clas ) ) {
						ToolStripMenuItem evType = new ToolStripMenuItem( et.Properties.Label );
						if( ( int )et.Properties.ShortcutKey != 0 ) {
							evType.ShortcutKeyDisplayString = AppUtilities.ParseKeyData( ( Keys )et.Properties.ShortcutKey );
						}
						evType.Tag = et;
						evType.Click += OnChangeMarkerToSelection;
						item.DropDownItems.Add( evType );
					}

					mnuScoreMarker.DropDownItems.Add( item );
				}
			}
			#endregion

			mnuDelete.Click += OnDeleteMarkersClick;
			mnuZoomArea.Click += OnZoomToSelection;

			menu.Items.Add( mnuZoomArea );
			menu.Items.Add( mnuDelete );
			menu.Items.Add( new ToolStripSeparator() );
			menu.Items.Add( mnuSleepStage );
			menu.Items.Add( mnuScoreMarker );


			#region scoring event
			int count = menu.Items.Count; // index of the separator, removed again when no marker keys are added
			menu.Items.Add( "-" );
			bool existingSleepStagingKeys = false;
			// With no active signal this block is skipped and the trailing separator remains.
			if( canvas.Document.ActiveSignal != null ) {

				foreach( IEventType kvp in MarkerTypeView.GetPossibleMarkerKeys( canvas.FocusView as ISignalView, canvas.Document.Workspace.Application.Events, canvas.Document.Workspace.Application.SignalTypes, canvas.Document.Workspace.Recording.Scorings.Active.MarkerKeys, true ) ) {
					// Scoring keys are offered only while a scoring caret exists.
					if( canvas.ScoringCaret.IsEmpty && kvp.IsScoring )
						continue;

					ToolStripMenuItem item = new ToolStripMenuItem( kvp.Properties.Label );
					if( ( int )kvp.Properties.ShortcutKey != 0 ) {
						item.ShortcutKeyDisplayString = AppUtilities.ParseKeyData( ( Keys )kvp.Properties.ShortcutKey );
					}
					item.Tag = kvp;
					item.Click += OnChangeMarkerToSelection;

					menu.Items.Add( item );
					existingSleepStagingKeys = true;
				}
				if( !existingSleepStagingKeys ) {
					menu.Items.RemoveAt( count );
				}
			}
			#endregion
		}

		private void OnDeleteMarkersClick( object sender, EventArgs e ) {
			((SignalCanvas)this.Canvas).DeleteSelectedMarkers();
		}

		/// <summary>
		/// The event type comes from the clicked item's Tag, which was set when the menu was built.
		/// </summary>
		private void OnChangeMarkerToSelection( object sender, EventArgs e ) {
			IEventType et = ( ( ToolStripMenuItem )sender ).Tag as IEventType;
			((SignalCanvas)this.Canvas).ScoreType( et );
		}

		/// <summary>
		/// All epochs are staged inside one transaction, and finally ends it even if staging
		/// throws. The loop includes the stop epoch: epochs 10 to 12 stage 10, 11 and 12. The
		/// selection is cleared afterwards.
		/// </summary>
		private void OnStagingItemClick( object sender, EventArgs e ) {
			SignalCanvas canvas = ((SignalCanvas)this.Canvas);
			try {
				canvas.Sheet.Workspace.ActionManager.BeginTransaction( Lorvitor.CommonStrings.Strings.SleepScoreArea );
				IEventType et = ( ( ToolStripMenuItem )sender ).Tag as IEventType;
				int start = canvas.Sheet.Workspace.DateToEpoch( _startTime );
				int stop = canvas.Sheet.Workspace.DateToEpoch( _stopTime );

				for( int i = start; i <= stop; i++ )
					canvas.SleepStageEpoch( i, et.Type );

				canvas.Sheet.Selections.Clear();
			} finally {
				canvas.Sheet.Workspace.ActionManager.EndTransaction();
			}
		}

		private void OnZoomToSelection( object sender, EventArgs e ) {
			((SignalCanvas)this.Canvas).ZoomToArea( _startTime, _stopTime );
		}

		/// <summary>
		/// The hit zones match CreateMouseTask. With Bounds X=100 and Width=50, the inflated box
		/// covers x 97–152; x 97–102 and 148–152 give a resize cursor, x 103–147 gives the move
		/// cursor, and the icon area gives a hand.
		/// </summary>
		public override void MouseMove( Point location, MouseButtons whichButton ) {
			
			if( ActionBounds.Contains( location ) ) {
				Canvas.Cursor = Cursors.Hand;
			} else {
				var b = this.Bounds;
				b.Inflate( 3, 0 );
				if( b.Contains( location ) ) {
					b.Inflate( -3, 0 );
					if( location.X < b.Left + 3 ) {
						Canvas.Cursor = Cursors.SizeWE;
						return;
					} else if( location.X > b.Right - 3 ) {
						Canvas.Cursor = Cursors.SizeWE;
						return;
					} else {
						Canvas.Cursor = Cursors.SizeAll;
						return;
					}
				}
			}
			Canvas.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Edge zones return a resize task for the left or right side. The interior returns a move
		/// task only for the left button away from the icon; otherwise null is returned.
		/// </summary>
		public override MouseTask CreateMouseTask( Point location, MouseButtons whichButton ) {
			var b = this.Bounds;
			b.Inflate( 3, 0 );
			if( b.Contains( location ) ) {
				b.Inflate( -3, 0 );
				if( location.X < b.Left + 3 ) {
					return new ResizeSelectionTask( Canvas, true, this );
				} else if( location.X > b.Right - 3 ) {
					return new ResizeSelectionTask( Canvas, false, this );
				} else {
					if( !ActionBounds.Contains( location ) && whichButton == MouseButtons.Left ) {
						return new MoveSelectionTask( Canvas );
					}
				}
			}
			return null;
		}

		public TimeSpan Duration { get { return _stopTime - _startTime; } }

		/// <summary>
		/// The label is re-anchored to the current left edge plus 6 px and grown by 1 px, and the
		/// whole area is widened by 2 px per side, so it covers the label and the edge lines.
		/// </summary>
		public override Rectangle PixelBounds {
			get {
				Rectangle r = base.PixelBounds;
				if( _textBounds != Rectangle.Empty ) {
					Rectangle t = _textBounds;
					t.X = r.X + 6;
					t.Inflate( 1, 1 );
					r = Rectangle.Union( t, r );
				}
				r.Inflate( 2, 0 );

				return r;
			}
		}

		/// <summary>
		/// The first Redraw marks the old area before the times change. The duration is taken as an
		/// absolute value before the swap. Clamping keeps that length: with Min 10:00, start 09:58
		/// and stop 10:03, the range becomes 10:00–10:05. Only SelectionChanged is raised.
		/// </summary>
		public void SetStartStopTimes( DateTime start, DateTime stop ) {
			if( Bounds != Rectangle.Empty ) {
				// redraw bounds
				Redraw();
			}

			_startTime = start;
			_stopTime = stop;
			TimeSpan duration = ( _stopTime - _startTime ).Duration();

			if( _startTime > _stopTime ) {
				var d = _stopTime;
				_stopTime = _startTime;
				_startTime = d;
			}

			var doc = ((SignalCanvas)this.Canvas).Document;
			if (_startTime < doc.TimeAxis.Min) {
				_startTime = doc.TimeAxis.Min;
				_stopTime = _startTime + duration;
			}
			if (_stopTime > doc.TimeAxis.Max) {
				_stopTime = doc.TimeAxis.Max;
				_startTime = _stopTime - duration;
			}

			// While a scoring caret exists, it is rebuilt to begin at the epoch containing the
			// start and to run through the end of the epoch containing the stop.
			if( !doc.SignalCanvas.ScoringCaret.IsEmpty ) {
				int start_ep = doc.Workspace.DateToEpoch( _startTime );
				int stop_ep = doc.Workspace.DateToEpoch( _stopTime );
				doc.SignalCanvas.ScoringCaret = new ScoringCaret(
					doc.Workspace.EpochToDate( start_ep ),
				doc.Workspace.EpochToDate( stop_ep ) - doc.Workspace.EpochToDate( start_ep ) + doc.Workspace.EpochSize );
			}

			Redraw();

			if( SelectionChanged != null ) {
				SelectionChanged( this, EventArgs.Empty );
			}
		}

		public DateTime From {
			get {
				return _startTime;
			}
			// Unlike SetStartStopTimes, this does no clamping and no caret snapping. The order is
			// restored by swapping, and OnBoundsChanged fires before SelectionChanged.
			set {
				this.Redraw();
				_startTime = value;
				if( _startTime > _stopTime ) {
					var d = _stopTime;
					_stopTime = _startTime;
					_startTime = d;
				}
				this.Redraw();

				if( OnBoundsChanged != null ) {
					OnBoundsChanged( this, EventArgs.Empty );
				}

				if( SelectionChanged != null ) {
					SelectionChanged( this, EventArgs.Empty );
				}
			}
		}

		public DateTime To {
			get {
				return _stopTime;
			}
			// Mirrors From: it swaps if needed, redraws before and after, then raises
			// OnBoundsChanged and SelectionChanged.
			set {
				this.Redraw();
				_stopTime = value;
				if( _startTime > _stopTime ) {
					var d = _stopTime;
					_stopTime = _startTime;
					_startTime = d;
				}
				this.Redraw();

				if( OnBoundsChanged != null ) {
					OnBoundsChanged( this, EventArgs.Empty );
				}

				if( SelectionChanged != null ) {
					SelectionChanged( this, EventArgs.Empty );
				}
			}
		}

		/// <summary>
		/// Pixel bounds of the selection on the canvas. Setting it updates the start and stop times from its x and width.
		/// </summary>
		/// <returns>The bounds.</returns>
		public override Rectangle Bounds {
			// Empty while the start time is default, meaning no selection. Otherwise x is relative
			// to Canvas.XLocation, and the rectangle runs from the top of the layers to the bottom
			// of the canvas.
			get {
				Rectangle r = Rectangle.Empty;
				if( _startTime != default( DateTime ) ) {
					r.X = ( int )( _timeAxis.DateToPixel( _startTime ) - Canvas.XLocation );
					r.Width = ( int )( _timeAxis.DateToPixel( _stopTime ) - Canvas.XLocation ) - r.X;
					r.Y = Canvas.YLocation + Canvas.LayersStartPos;
					r.Height = Canvas.Bounds.Height - Canvas.LayersStartPos;
				}
				return r;
			}
			// Only X and Width are read; Y and Height are ignored. Only OnBoundsChanged is raised,
			// not SelectionChanged.
			set {
				this.Redraw();
				_startTime = _timeAxis.Low + _timeAxis.PixelToTimeSpan( value.X );
				_stopTime = _startTime + _timeAxis.PixelToTimeSpan( value.Width );
				this.Redraw();

				if( OnBoundsChanged != null ) {
					OnBoundsChanged( this, EventArgs.Empty );
				}
			}
		}

		/// <summary>
		/// Raised by SetStartStopTimes, From and To.
		/// </summary>
		public event EventHandler SelectionChanged;
	}
}
