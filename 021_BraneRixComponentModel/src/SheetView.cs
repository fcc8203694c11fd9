using System.Drawing;
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;




namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Represents a view in a <see cref="ISheetView"/> that draws a signal of a signal sheat within some a specific area on screen.
    /// </summary>
    public abstract class SheetView
    {
        private ITimeAxis _timeAxis;
        private ISignalSheet _signalSheet;
        private string _label;
		private ISheetView _viewContainer;
        private bool _drawBorder;
		private bool _drawGrid;
		private bool _drawGridBordered;
		private bool _drawTimeAxis;

        /// <summary>
        /// Initializes a new instance of the <see cref="SheetView" /> class.
        /// </summary>
        public SheetView()
        {
        }

        /// <summary>
        /// Occurs when the label has changed.
        /// </summary>
        /// <seealso cref="Label" />
        public event EventHandler LabelChanged;

		/// <summary>
		/// Calls the view to draw it self.
		/// </summary>
		/// <param name="canvas">The graphic device context.</param>
		/// <param name="bounds">The area that the view should draw in.</param>
        public virtual void Draw(Graphics canvas, RectangleF bounds) { }

        /// <summary>
        /// Call the view to draw its axis.
        /// </summary>
        /// <param name="canvas">The graphic device context.</param>
        /// <param name="axisBounds">The area that the axis should be drawn.</param>
        /// <param name="uiRendering">Indicates had the underlying canvas should render the axis or not.</param>
        /// <returns>Returns the width (or height depending on the axis type) in units that the view needed for the axis.</returns>
        public virtual int DrawAxis(Graphics canvas,  Rectangle axisBounds, bool uiRendering) { return 0; }

        /// <summary>
        /// Gets the bounds that this view is assigned.
        /// </summary>
		/// <value>A <see cref="RectangleF" /> structure that represents the area that the view is assigned to draw in.</value>
		public RectangleF Bounds
		{
			// Needs ViewContainer to be set first; otherwise reading Bounds throws a
			// NullReferenceException.
			get { return _viewContainer.Bounds; }
		}

        /// <summary>
        /// Gets or sets a padding value that this view wants to use when it draws itself.
        /// </summary>
        /// <value>A padding object specifying how many units the view wants to be padded with.</value>
		public Padding ContentPadding 
		{
			// Padding is stored on the container, not the view, so it needs ViewContainer to be
			// set.
			get { return _viewContainer.ContentPadding; }
			set { _viewContainer.ContentPadding = value; }
		}

		/// <summary>
		/// Called to dispose the any resources that this view has allocated.
		/// </summary>
		/// <remarks>Override and put clean up code in this method.</remarks>
		public virtual void Dispose() {}

        /// <summary>
        /// Gets or sets a label that describes what is drawn in the view.
        /// </summary>
        /// <value>A <see cref="String"/> structure that represents the label; empty if no label is set.</value>
        /// <remarks><para>If the view is hosted in a <see cref="ISheetCell"/> that does not already have a label set, the sheet cell itself may use the label text of the view - depending on implementation.</para>
        /// <para><see cref="SheetView"/> provides a simple implementation of this property by simply storing the passed string.</para>
        /// </remarks>
        public virtual string Label
		{
			// The label is null until it is set.
			get { return _label; }
			set
			{
				_label = value;
                // LabelChanged is raised on every set, even when the value is the same.
                if (LabelChanged != null) { LabelChanged(this, EventArgs.Empty); }
			}
		}
        /// <summary>
        /// Gets a string identifier used for a tool tip on the view
        /// </summary>
        /// <value>A <see cref="String"/> structure that represents the tool (a empty string by default).</value>
        public virtual string ToolTip
        {
            get { return string.Empty; }
        }
		/// <summary>
		/// Calling this method orders the view to redraw itself, for example when something in the data model has changed.
		/// </summary>
		public void Redraw()
		{
			// Without a container, a redraw request is ignored.
			if (_viewContainer != null)
			{
				_viewContainer.Redraw();
			}
		}

		/// <summary>
		/// Is called when the user has move the cursor over the view's display canvas in the sheet cell.
		/// </summary>
		/// <param name="location">The pixel location of the cursor on the screen.</param>
		/// <param name="whichButton">which mouse button the user has pressed down before moving the mouse. To check if no button is down use if (e.Button == <see cref="MouseButtons.None"/>)</param>
		public virtual void MouseMove(Point location, MouseButtons whichButton)
		{
		}

        /// <summary>
        /// Set or get value indicating if this view wants the sheet host it resides in to draw a time axis for it.
        /// </summary>
        /// <value>Default value is <see langword="false"/> - i.e. if the time axis should be drawn; otherwise not.</value>
        /// <remarks>"Host it resides in" - the view hosts another home tree where this view may not be directly registered as a value it self. This is because the view 
        /// container may hide the fact that the view is a composite view. However a ISheetCell will pick up on this value and try to draw a time axis accordingly.
        /// </remarks>
		public virtual bool DrawTimeAxis
		{
			// Only stores the flag; drawing the time axis is up to the host cell.
			get { return _drawTimeAxis; } 
			set { _drawTimeAxis = value; }
		}

        /// <summary>
        /// Set or get value indicating if this view wants the host sheet it resides in to draw a grid for it.
        /// </summary>
        /// <value>Default value is <see langword="false"/> - i.e. if the grid should be drawn; otherwise not.</value>
        /// <remarks>"Host it resides in" - the view hosts another home tree where this view may not be directly registered as a value it self. This is because the view 
        /// container may hide the fact that the view is a composite view. However a ISheetCell will pick up on this value and try to draw a grid accordingly.
        /// </remarks>
		public virtual bool DrawAxisGrid
		{
			// Only stores the flag; drawing the grid is up to the host cell.
			get { return _drawGrid; } 
			set { _drawGrid = value; }
		}

        /// <summary>
        /// Set or get value indicating if this view wants the host sheet it resides in to draw a larger, darker grid for it.
        /// </summary>
        /// <value>Default value is <see langword="false"/> - i.e. if the larger, darker grid should be drawn; otherwise not.</value>
        /// <remarks>"Host it resides in" - the view hosts another home tree where this view may not be directly registered as a value it self. This is because the view 
        /// container may hide the fact that the view is a composite view. However a ISheetCell will pick up on this value and try to draw a grid accordingly.
        /// </remarks>
		public virtual bool DrawAxisGridBordered
		{
			// Only stores the flag; drawing the bordered grid is up to the host cell.
			get { return _drawGridBordered; } 
			set { _drawGridBordered = value; }
		}

        /// <summary>
        /// Set or get value indicating if this view wants a gray border to be drawn around the drawing canvas area.
        /// </summary>
        /// <value>Default value is <see langword="false"/> - i.e. if the border should be drawn; otherwise not.</value>
		public virtual bool DrawBorder
		{
			// Only stores the flag; drawing the border is up to the host.
			get { return _drawBorder; }
			set { _drawBorder = value; }
		}

        /// <summary>
        /// Gets or sets what time axis this view should synchronize to when drawing itself or sharing the time axis with others.
        /// </summary>
        /// <value>An <see cref="ITimeAxis"/> interface set/returned by the property that this view should use a time axis source. Default value is <see langword="null"/>.</value>
		public ITimeAxis TimeAxis {
			get { return _timeAxis; }
			set { _timeAxis = value; }
		}

		/// <summary>
		/// Gets or sets the signal sheet that this view resides in.
		/// </summary>
		/// <value>An <see cref="BraneRix.ComponentModel.ISignalSheet" /> interface that represents the signal sheet; or <see langword="null" /> if the view is not assigned to a signal sheet.</value>
		public ISignalSheet SignalSheet
		{
			get { return _signalSheet; }
			// ParentSet runs after the field is assigned, so overrides see the new sheet. It also
			// runs when the sheet is set to null.
			set { _signalSheet = value; this.ParentSet(); }
		}

		/// <summary>
		/// Retrieve the signal that this sheet view should display.
		/// </summary>
		/// <value>An <see cref="BraneRix.ComponentModel.ISignal" /> that this view should view; or <see langword="null" /> if this view is not associated with a signal.</value>
		public virtual ISignal Signal {	get	{ return null;	} }

		/// <summary>
		/// Gets the marker group it represents if this view represents a marker group header.
		/// </summary>
		/// <value>An <see cref="IEventGroup"/> that this view represents; or <see langword="null"/> if this view does not represent a marker group.</value>
		/// <remarks>Markers do not exist in the sense if a signal but is represeented by a sheet view and a <see cref="ISheetView"/> in order for the user to be able to display and edit them.</remarks>
		public virtual IEventGroup MarkerGroup
		{
			get { return null; }
		}

        public virtual MarkerKey MarkerKey {
            get { return null; }
        }

		/// <summary>
		/// This method is called whenever the parent property is set, either by setting the parent or if the view is just added to a parent view container.
		/// </summary>
		/// <remarks>As a convenience the method can be overridden to inspect the value of the parent.</remarks>
		public virtual void ParentSet()
		{
		}

		/// <summary>
		/// Gets the signal canvas that this view resides in.
		/// </summary>
		/// <value>An <see cref="ISignalCanvas" /> interface that represents the signal canvas that this tree of views belong to.</value>
		public ISignalCanvas SignalCanvas
		{
			// Needs SignalSheet to be set; otherwise this throws a NullReferenceException.
			get { return _signalSheet.SignalCanvas; }
		}

		public ISheetView ViewContainer
		{
			get { return _viewContainer; }
			// Bounds and ContentPadding read through this container, and Redraw skips it while it
			// is null.
			set { _viewContainer = value; }
		}


        /// <summary>
        /// By default no view state is saved; RestoreProperties is the matching hook.
        /// </summary>
        public virtual void SaveProperties(PropertyBag bag)
        {

        }

        public virtual void RestoreProperties(PropertyBag bag)
        {

        }

		/// <summary>
		/// Adds no menu items by default.
		/// </summary>
		public virtual void PopulateContextMenu(ContextMenuStrip menu, Point location)
		{
		}
    }
}
