/*
 * Presents a SheetView as a TimeView row on the canvas. Drawing, the value axis, mouse moves,
 * tooltip, label, draw flags and the signal or marker sources all pass through to the wrapped
 * view. The wrapper itself adds a Remove menu item, sets focus on click and disposes the child.
 * The constructors chain so that height defaults to 40 unless one is given.
 */
using System.Drawing;
using BraneRix.SignalSheets.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets.Core {
	public class SheetViewWrapper : TimeView {
		private readonly SheetView _sheetView;

		public SheetViewWrapper( ITimeAxis timeAxis ) : base( timeAxis ) {
			Height = 40;
		}

		public SheetViewWrapper( ITimeAxis timeAxis, SheetView sheetView ) : this( timeAxis ) {
			_sheetView = sheetView;
		}

		public SheetViewWrapper( ITimeAxis timeAxis, SheetView sheetView, int height )
			: this( timeAxis, sheetView ) {
			Height = height;
		}

		public override void Draw( DrawEventArgs args ) {
			// The child draws into the wrapper's Bounds, so layout stays with the wrapper.
			_sheetView.Draw( args.Canvas, Bounds );
		}

		public override int DrawValueAxis( Graphics canvas, Rectangle axisBounds, double opacity, Color backColor, bool uiRendering ) {
			return _sheetView.DrawAxis( canvas, axisBounds, uiRendering );
		}

		public override void PopulateContextMenu( ContextMenuStrip menu, Point location ) {
			// Remove is added before the child's own items, so it always appears first.
			ToolStripMenuItem remove = new ToolStripMenuItem( Strings.Remove, null, OnRemoveView );
			menu.Items.Add( remove );
			_sheetView.PopulateContextMenu( menu, location );
		}

		public override MouseTask CreateMouseTask( Point location, MouseButtons whichButton ) {
			// Any click focuses this row. The left button starts a move-or-selection task; other
			// buttons use the base behaviour.
			StudyCanvas.FocusView = this;
			if( whichButton == MouseButtons.Left ) {
				return new MoveViewOrSelectionMouseTask( Canvas, this );
			}
			return base.CreateMouseTask( location, whichButton );
		}

		private void OnRemoveView( object sender, System.EventArgs args ) {
			ISignalSheet sheet = StudyCanvas.Document;

			// Only one source is removed, in order of precedence: signal, then marker group, then
			// marker key. A view with none of these is removed from the canvas directly.
			if( _sheetView.Signal != null ) {
				sheet.Remove( _sheetView.Signal );

			} else if( _sheetView.MarkerGroup != null ) {
				sheet.Remove( _sheetView.MarkerGroup );

			} else if( _sheetView.MarkerKey != null ) {
				sheet.Remove( _sheetView.MarkerKey );

			} else {
				sheet.SignalCanvas.RemoveView( this );
			}
		}

		public override void MouseMove( Point location, MouseButtons whichButton ) {
			_sheetView.MouseMove( location, whichButton );
		}

		public override void Dispose() {
			// The base is disposed before the child view.
			base.Dispose();
			_sheetView.Dispose();
		}

		public SheetView ChildView { get { return _sheetView; } }

		public override string ToolTip {
			get {
				return _sheetView.ToolTip;
			}
		}

		public override string Label {
			get {
				return _sheetView.Label;
			}
			set {
				// A null or empty label is ignored, so the current child label stays.
				if( !string.IsNullOrEmpty( value ) )
					_sheetView.Label = value;
			}
		}

		public override bool IsGroupable {
			get {
				return true;
			}
		}


		public override bool DrawTimeAxis {
			get {
				return _sheetView.DrawTimeAxis;
			}
			set {
				_sheetView.DrawTimeAxis = value;
			}
		}

		public override bool DrawAxisGrid {
			get {
				return _sheetView.DrawAxisGrid;
			}
			set {
				_sheetView.DrawAxisGrid = value;
			}
		}

		public override bool DrawAxisGridBordered {
			get {
				return _sheetView.DrawAxisGridBordered;
			}
			set {
				_sheetView.DrawAxisGridBordered = value;
			}
		}

		public override bool DrawBorder {
			get {
				return _sheetView.DrawBorder;
			}
			set {
				_sheetView.DrawBorder = value;
			}
		}

		public override ISignal Signal {
			get {
				return _sheetView.Signal;
			}
		}

		public override IEventGroup MarkerGroup {
			get {
				return _sheetView.MarkerGroup;
			}
		}

		public override MarkerKey MarkerKey {
			get {
				return _sheetView.MarkerKey;
			}
		}
	}
}
