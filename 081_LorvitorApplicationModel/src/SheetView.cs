/*
 * Abstract base for a view drawn inside a signal sheet. It keeps display flags, a label, a time
 * axis and links to its container and sheet. Bounds, ContentPadding and Redraw are forwarded to
 * the container, and SignalCanvas to the sheet. Drawing, mouse, context menu, disposal and
 * property persistence are empty virtual hooks for subclasses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public abstract class SheetView
    {
        private bool _drawBorder;
        private bool _drawGrid;
        private bool _drawGridBordered;
        private bool _drawTimeAxis;
        private string _label;
        /// <summary>
        /// Set through ViewContainer. Bounds and ContentPadding dereference it without a check, so
        /// it must be set before they are used; Redraw does nothing while it is null.
        /// </summary>
        private ISheetView _viewContainer;
        private ISignalSheet _signalSheet;
        private ITimeAxis _timeAxis;

        public event EventHandler LabelChanged;

        public virtual void Draw(Graphics canvas, RectangleF bounds)
        {
        }

        public virtual int DrawAxis(Graphics canvas, Rectangle axisBounds, bool uiRendering)
        {
            return 0;
        }

        public RectangleF Bounds
        {
            get { return _viewContainer.Bounds; }
        }

        public Padding ContentPadding
        {
            get { return _viewContainer.ContentPadding; }
            set { _viewContainer.ContentPadding = value; }
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// The setter raises LabelChanged on every assignment, even when the value has not changed.
        /// </summary>
        public virtual string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                if (LabelChanged != null)
                    LabelChanged(this, EventArgs.Empty);
            }
        }

        public virtual string ToolTip
        {
            get { return string.Empty; }
        }

        public void Redraw()
        {
            if (_viewContainer != null)
                _viewContainer.Redraw();
        }

        public virtual void MouseMove(Point location, MouseButtons whichButton)
        {
        }

        public virtual bool DrawTimeAxis
        {
            get { return _drawTimeAxis; }
            set { _drawTimeAxis = value; }
        }

        public virtual bool DrawAxisGrid
        {
            get { return _drawGrid; }
            set { _drawGrid = value; }
        }

        public virtual bool DrawAxisGridBordered
        {
            get { return _drawGridBordered; }
            set { _drawGridBordered = value; }
        }

        public virtual bool DrawBorder
        {
            get { return _drawBorder; }
            set { _drawBorder = value; }
        }

        public ITimeAxis TimeAxis
        {
            get
            {
                return _timeAxis;
            }
            set
            {
                _timeAxis = value;
            }
        }

        /// <summary>
        /// ParentSet runs after the new sheet is stored, so an override can already read
        /// SignalSheet and SignalCanvas. It runs on every set, including a set to null.
        /// </summary>
        public ISignalSheet SignalSheet
        {
            get { return _signalSheet; }
            set
            {
                _signalSheet = value;
                ParentSet();
            }
        }

        /// <summary>
        /// The base returns null here, as it does for MarkerGroup and MarkerKey, so callers must
        /// allow for views without a signal.
        /// </summary>
        public virtual ISignal Signal
        {
            get { return null; }
        }

        public virtual IEventGroup MarkerGroup
        {
            get { return null; }
        }

        public virtual MarkerKey MarkerKey
        {
            get { return null; }
        }

        public virtual void ParentSet()
        {
        }

        /// <summary>
        /// Needs SignalSheet to be set; the base does not check it for null.
        /// </summary>
        public ISignalCanvas SignalCanvas
        {
            get { return _signalSheet.SignalCanvas; }
        }

        public ISheetView ViewContainer
        {
            set { _viewContainer = value; }
            get { return _viewContainer; }
        }

        public virtual void SaveProperties(PropertyBag bag)
        {
        }

        public virtual void RestoreProperties(PropertyBag bag)
        {
        }

        public virtual void PopulateContextMenu(ContextMenuStrip menu, Point location)
        {
        }
    }
}
